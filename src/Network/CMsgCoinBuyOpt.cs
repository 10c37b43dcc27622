/*
 * Builds a MSG_MONEY_BUY request: an operation byte, then a constant zero short, byte and int,
 * then nTime, which defaults to 1 when the caller omits it.
 */
namespace Network
{
    public class CMsgCoinBuyOpt : NetMsgBase
    {
        public CMsgCoinBuyOpt()
            : base()
        {
        }
        public CMsgCoinBuyOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucOperate, int nTime=1)
        {
            if (Init((short)MSGID_TYPE.MSG_MONEY_BUY) == false)
            {
                return false;
            }
            WriteByte(ucOperate);
            WriteShort(0);
            WriteByte(0);
            WriteInt(0);
            WriteInt(nTime);
            return true;
        }
        // END GC_COIN_BUY_OPT END CMsgCoinBuyOpt
    }
}
