/*
 * Builds an MSG_QUERY_USER_BUY_ITEM request that carries only the shop type byte after Init.
 */
namespace Network
{
	public class CMsgQueryUserBuyShop : NetMsgBase
	{
		public CMsgQueryUserBuyShop ()
		{
		}
		public CMsgQueryUserBuyShop (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucShopType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_USER_BUY_ITEM)) {
				return false;
			}
			WriteByte (ucShopType);
			return true;
		}
	}
}
