/*
 * Builds a MSG_BATTLE_NORMAL_ATTACK report of one basic attack: battle ID, time, crit and attacker
 * index, attacker and target IDs, and damage.
 */
namespace Network
{
    public class CMsgBattleNormalAttackMsg : NetMsgBase
    {
        public CMsgBattleNormalAttackMsg()
            : base()
        {
        }
        public CMsgBattleNormalAttackMsg(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nBattleID, int time, int crit, int attackIndex, long attackID, long targetID, int damage)
        {
            if (Init((short)MSGID_TYPE.MSG_BATTLE_NORMAL_ATTACK) == false)
            {
                return false;
            }
            WriteInt(nBattleID);
            WriteInt(time);
            // crit and attackIndex are cast to byte, so only their low 8 bits are sent; an index
            // of 300 arrives as 44.
            WriteByte((byte)crit);
            WriteByte((byte)attackIndex);
            WriteInt64(attackID);
            WriteInt64(targetID);
            WriteInt(damage);
            return true;
        }
        // END GC_BATTLE_NOMMAL_ATTACK END CMsgBattleNormalAttackMsg
    }
}
