/*
 * Builds a body-less MSG_QUERY_ACTIVITY request; Create returns what Init reports and writes
 * nothing after it.
 */
namespace Network
{
    public class CMsgQueryActivity : NetMsgBase
    {
        public CMsgQueryActivity()
            : base()
        {
        }
        public CMsgQueryActivity(NetPacket m)
            : base(m)
        {
        }
        public bool Create()
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_ACTIVITY) == false)
            {
                return false;
            }
            return true;
        }
        // END GC_QUERY_ACTIVITY END CMsgQueryActivity
    }
}
