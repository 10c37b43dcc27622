/*
 * Builds a MSG_QUERY_SHOP_ITEM request whose only body field is the shop type byte.
 */
namespace Network
{
	public class CMsgQueryShopItem : NetMsgBase
	{
		public CMsgQueryShopItem()
			: base()
		{
		}
		public CMsgQueryShopItem(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte shop_type)
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_SHOP_ITEM) == false) {
				return false;
			}
			WriteByte(shop_type);
			return true;
		}
		// END GC_QUERY_SHOP_ITEM END CMsgQueryShopItem
	}
}
