/*
 * Builds a MSG_LUCKY_DRAW_OPT request from two ints, the draw type and a data value; unlike most
 * requests here, the type is an int rather than a byte.
 */
namespace Network
{
    public class CMsgLuckyDrawOpt : NetMsgBase
    {
        public CMsgLuckyDrawOpt()
            : base()
        {
        }
        public CMsgLuckyDrawOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nLuckyDrawType, int nData)
        {
            if (Init((short)MSGID_TYPE.MSG_LUCKY_DRAW_OPT) == false)
            {
                return false;
            }
            WriteInt(nLuckyDrawType);
            WriteInt(nData);
            return true;
        }
        // END GC_LUCKY_DRAW_OPT END CMsgLuckyDrawOpt
    }
}
