/// <summary>
/// Shop and activity ids of the general lottery (LotteryGeneralPanel).
/// </summary>
public static class Games
{
	public static class Item
	{
		public static class Shop
		{
			/// <summary>
			/// Shop opened by the exchange button (CGlobalData.nowShopType, with the drop jump to
			/// the general exchange): CShopItemConfig's general fragment exchange.
			/// </summary>
			public enum ENUM_SHOP_TYPE
			{
				MONEY = 15,	// CShopItemConfig.SHOP_TYPE_GENERALS_FRAGMENT_CONVERT
			}
		}
	}
	public static class Role
	{
		/// <summary>
		/// Activity of the ten-draw discount: 41, as LotteryGeneralPanelTen reads it.
		/// </summary>
		public enum TimeActiveType
		{
			luckDrawGeneralDiscount = 41,
		}
	}
}
