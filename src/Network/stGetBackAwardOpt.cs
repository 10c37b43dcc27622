/*
 * Holds a reward-recovery request: a one-byte type, 1 or 2 per TYPE, and an integer nFunOpenID.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 找回奖励操作
    // </sumary>  
    public class stGetBackAwardOpt
    {
        public stGetBackAwardOpt()
        {
        }

        public enum TYPE
        {
            TYPE_PREFECT = 1,           // 90%概率
            TYPE_NORMAL = 2,            // 普通概率
        };

        public byte ucType; 
        public int nFunOpenID;
    }
}
