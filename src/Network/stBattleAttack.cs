/*
 * Records one attack in a battle: attacker and target IDs, the damage and a short direction,
 * tagged with a TYPE whose only code is 1.
 */
using UnityEngine;

namespace Network
{
    public class stBattleAttack
    {
        // 战斗攻击类型
        public enum TYPE
        {
            TYPE_ONE_ATTACK = 1,	// 一次攻击
        }

	    public byte ucType;
        public int nBattleID;
        public int nGeneralsID;
        public int nTargetID;
        public int nDamage;
        public short usDirection;
    }
}
