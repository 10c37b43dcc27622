/*
 * Builds a body-less MSG_QUERY_CONFIG request; a successful Init is all Create needs to return
 * true.
 */
namespace Network
{
    public class CMsgQueryConfig : NetMsgBase
    {
        public CMsgQueryConfig()
            : base()
        {
        }
        public CMsgQueryConfig(NetPacket m)
            : base(m)
        {
        }
        public bool Create()
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_CONFIG) == false)
            {
                return false;
            }
            return true;
        }
        // END GC_QUERY_CONFIG END CMsgQueryConfig
    }
}
