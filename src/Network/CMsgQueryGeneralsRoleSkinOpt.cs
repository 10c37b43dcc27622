/*
 * Builds a MSG_QUERY_GENERALS_ROLE_SKIN request for one general, sending only its 64-bit ID after
 * Init. If Init fails, Create returns false and writes nothing.
 */
namespace Network
{
    public class CMsgQueryGeneralsRoleSkinOpt : NetMsgBase
    {
        public CMsgQueryGeneralsRoleSkinOpt()
            : base()
        {
        }
        public CMsgQueryGeneralsRoleSkinOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(long lGeneralID)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_GENERALS_ROLE_SKIN) == false)
            {
                return false;
            }
            WriteInt64(lGeneralID);
            return true;
        }
        // END GC_QUERY_GENERALS_ROLE_SKIN_OPT END CMsgQueryGeneralsRoleSkinOpt
    }
}
