/*
 * Carries a battle effect operation: a byte TYPE code of 1 or 2, a battle ID, a 64-bit general ID
 * and one data value.
 */
using UnityEngine;

namespace Network
{
    public class stBattleOtherOpt
    {
        // 效果表现处理类型
        public enum TYPE
        {
            ACT_RESCUE	= 1,	// 济助
            ACT_SKILL_CALL_GENERALS = 2,	// 战术技能召唤，是要计算评分的。通知客户端添加武将
        }

        public byte ucActType;
	    public int nBattleID;
        public long nGeneralsID;
        public int nData;
    }
}
