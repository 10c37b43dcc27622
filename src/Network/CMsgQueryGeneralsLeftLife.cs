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
        /// <summary>
        /// The body is the single type byte.
        /// </summary>
        public bool Create(byte ucType)
        {
            if (Init(1054) == false)
            {
                return false;
            }
            WriteByte(ucType);
            return true;
        }
        // END GC_QUERY_GENERLS_LEFT_LIFE END CMsgQueryGeneralsLeftLife
    }
}
