/*
 * Holds one past arena result as an attacker's 64-bit ID, the attacker's name and a rank.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 上次竞技场失败者
    // </sumary>  
    public class stLastArenaFail
    {
        public stLastArenaFail()
        {
        }

        public long n64AtkerID;
        public string szAtkerName;
        public int nRank;
    }
}
