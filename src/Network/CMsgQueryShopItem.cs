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
		/// <summary>
		/// Shop type as one byte.
		/// </summary>
		public bool Create(byte shop_type)
		{
			if (Init(1428) == false) {
				return false;
			}
			WriteByte(shop_type);
			return true;
		}
		// END GC_QUERY_SHOP_ITEM END CMsgQueryShopItem
	}
}
