/// <summary>
/// LIMIT_SHOP_BUY_TYPE, as its callers use it (CItemData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class LIMIT_SHOP_BUY_TYPE
{
	public const int LIMIT_SHOP_BUY_TYPE_ITEM_BUY = 0;
	public const int LIMIT_SHOP_BUY_TYPE_NEW_SVR_RUSH_ITEM_BUY = 1;
	public const int LIMIT_SHOP_BUY_TYPE_ITEM_REFRESH = 2;
}
