/*
 * Builds a MSG_BATTLE_STATUS report of a status change: action byte, battle ID, an ID, status ID,
 * attacker and target IDs, a data value and the skill ID.
 */
namespace Network
{
    public class CMsgBattleStatusMsg : NetMsgBase
    {
        /// <summary>
        /// Named action codes for actType. Create takes a plain byte, so callers cast a TYPE value;
        /// for example, ACT_SUB_LIFE is sent as 3.
        /// </summary>
        public enum TYPE
        {
            ACT_DELETE_STATUS = 1,
            ACT_RESTORE_LIFE = 2,
            ACT_SUB_LIFE = 3,
            ACT_ADD_STATUS = 4,
        };

        public CMsgBattleStatusMsg()
            : base()
        {
        }
        public CMsgBattleStatusMsg(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte actType, int nBattleID, int id, int statusID, long attackID, long targetID, int data,int skillID)
        {
            if (Init((short)MSGID_TYPE.MSG_BATTLE_STATUS) == false)
            {
                return false;
            }
            WriteByte(actType);
            WriteInt(nBattleID);
            WriteInt(id);
            WriteInt(statusID);
			WriteInt64(attackID);
            WriteInt64(targetID);
            WriteInt(data);
			WriteInt(skillID);
            return true;
        }
        // END GC_BATTLE_STATUS END CMsgBattleStatusMsg
    }
}
