/*
 * Builds a MSG_QUERY_RANK_REC request. The rank type is the only body field and is sent as a
 * single byte.
 */
namespace Network
{
    public class CMsgQueryRankRec : NetMsgBase
    {
        public CMsgQueryRankRec()
            : base()
        {
        }
        public CMsgQueryRankRec(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte rank_type)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_RANK_REC) == false)
            {
                return false;
            }
            WriteByte(rank_type);
            return true;
        }
        // END GC_QUERY_RANK_REC END CMsgQueryRankRec
    }
}
