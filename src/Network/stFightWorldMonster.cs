/*
 * Holds one field-monster notice as a single integer state; STATE_TYPE gives the explicit codes 1
 * to 4, so 0 matches none of them.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 野外战斗怪物通知
    // </sumary>  
    public class stFightWorldMonster
    {
        public stFightWorldMonster()
        {
        }

        public enum STATE_TYPE
        {
            MONSTER_REFRESH = 0x01,  // 刷新
            MONSTER_BATTING = 0x02,  // 战斗中
            MONSTER_CD_TIME = 0x03,  // 刷新倒计时
            MONSTER_ACTIVIFY_END = 0x04, // 本次活动结束
        };

        public int nState;
    }
}
