/*
 * Builds a MSG_QUERY_NEW_SERVER_SHOP request carrying the shop type as a full int, not as a byte
 * the way CMsgQueryShopItem sends it.
 */
namespace Network
{
    public class CMsgQueryNewSvrShopOpt : NetMsgBase
    {
        public CMsgQueryNewSvrShopOpt()
            : base()
        {
        }
        public CMsgQueryNewSvrShopOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nShopType)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_NEW_SERVER_SHOP) == false)
            {
                return false;
            }
            WriteInt(nShopType);
            return true;
        }
        // END GC_QUERY_NEWSVR_SHOP_OPT END CMsgQueryNewSvrShopOpt
    }
}
