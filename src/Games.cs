/// <summary>
/// Games, as its callers use it (LotteryGeneralPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class Games
{
	public static class Item
	{
		public static class Shop
		{
			public enum ENUM_SHOP_TYPE
			{
				MONEY = 0,
			}
		}
	}
	public static class Role
	{
		public enum TimeActiveType
		{
			luckDrawGeneralDiscount = 0,
		}
	}
}
