/*
 * Builds a MSG_QUERY_GENERALS_LEFT_LIFE request whose single body field is the type byte passed to
 * Create; a failed Init makes Create return false.
 */
namespace Network
{
    public class CMsgQueryGeneralsLeftLife : NetMsgBase
    {
        public CMsgQueryGeneralsLeftLife()
            : base()
        {
        }
        public CMsgQueryGeneralsLeftLife(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucType)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_GENERALS_LEFT_LIFE) == false)
            {
                return false;
            }
            WriteByte(ucType);
            return true;
        }
        // END GC_QUERY_GENERLS_LEFT_LIFE END CMsgQueryGeneralsLeftLife
    }
}
