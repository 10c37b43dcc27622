/*
 * Builds a MSG_BATTLE_OTHER_OPT request for a non-attack battle action: the action type as one
 * byte, the battle ID, a 64-bit role ID and a skill ID.
 */
namespace Network
{
    public class CMsgBattleOtherOptMsg : NetMsgBase
    {
        public CMsgBattleOtherOptMsg()
            : base()
        {
        }
        public CMsgBattleOtherOptMsg(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int actType, int nBattleID, long roleID, int skillID)
        {
            if (Init((short)MSGID_TYPE.MSG_BATTLE_OTHER_OPT) == false)
            {
                return false;
            }
			
			WriteByte((byte)actType);
			WriteInt(nBattleID);
			WriteInt64(roleID);
			WriteInt(skillID);
			return true;
        }
    }
}
