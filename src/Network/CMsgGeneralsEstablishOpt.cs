/*
 * Builds a MSG_GENERALS_ESTABLISH request with an action byte, a type byte and three 64-bit role
 * IDs written in argument order, so every message has the same fields whatever IDs are passed.
 */
namespace Network
{
    public class CMsgGeneralsEstablishOpt : NetMsgBase
    {
        public CMsgGeneralsEstablishOpt()
            : base()
        {
        }
        public CMsgGeneralsEstablishOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, byte ucType, long nRoleID1, long nRoleID2, long nRoleID3)
        {
            if (Init((short)MSGID_TYPE.MSG_GENERALS_ESTABLISH) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteByte(ucType);
            WriteInt64(nRoleID1);
            WriteInt64(nRoleID2);
            WriteInt64(nRoleID3);
            return true;
        }
        // END GC_GENERALS_OPT END CMsgGeneralsEstablishOpt
    }
}
