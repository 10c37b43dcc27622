/*
 * Builds a MSG_SHOP_ITEM_OPT request: action and shop type bytes, then item ID, item type ID and
 * buy count as ints.
 */
namespace Network
{
	public class CMsgShopItem : NetMsgBase
	{
		public CMsgShopItem()
			: base()
		{
		}
		public CMsgShopItem(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte act_type, byte shop_type, int item_id, int nItemTypeID, int nBuyTimes)
		{
			if (Init((short)MSGID_TYPE.MSG_SHOP_ITEM_OPT) == false) {
				return false;
			}
			WriteByte(act_type);
			WriteByte(shop_type);
			WriteInt(item_id);
			WriteInt(nItemTypeID);
			WriteInt(nBuyTimes);
			return true;
		}
		// END GC_SHOP_ITEM END CMsgShopItem
	}
}
