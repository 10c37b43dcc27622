/*
 * Builds a MSG_BATTLE_SKILL_ATTACK report of one skill hit, with the core fields of a normal
 * attack plus a skill ID and a cure amount.
 */
namespace Network
{
    public class CMsgBattleSkillAttackMsg : NetMsgBase
    {
        public CMsgBattleSkillAttackMsg()
            : base()
        {
        }
        public CMsgBattleSkillAttackMsg(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nBattleID, int time, int skillID, int crit, int attackIndex, long attackID, long targetID, int damage, int cure)
        {
            if (Init((short)MSGID_TYPE.MSG_BATTLE_SKILL_ATTACK) == false)
            {
                return false;
            }
            WriteInt(nBattleID);
            WriteInt(time);
            WriteInt(skillID);
            WriteByte((byte)crit);
			// Two constant zero bytes are written between crit and attackIndex.
			WriteByte(0);
            WriteByte(0);
            WriteByte((byte)attackIndex);
            WriteInt64(attackID);
            WriteInt64(targetID);
            WriteInt(damage);
            WriteInt(cure);
			// Six constant zero ints follow cure, so every message has the same length whatever
			// the inputs.
			WriteInt(0);
			WriteInt(0);
			

			WriteInt(0);
			WriteInt(0);

			WriteInt(0);
			WriteInt(0);
            return true;
        }
        // END GC_BATTLE_SKILL_ATTACK END CMsgBattleSkillAttackMsg
    }
}
