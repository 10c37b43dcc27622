/// <summary>
/// Shop item requests of CItemData (CMsgShopItem, 1429): the server's actions,
/// Network.stShopItemOpt.TYPE (1 refresh, 2 buy, 3 the new-server rush buy).
/// </summary>
public static class LIMIT_SHOP_BUY_TYPE
{
	public const int LIMIT_SHOP_BUY_TYPE_ITEM_REFRESH = (int)Network.stShopItemOpt.TYPE.ACT_SHOP_ITEM_REFRESH;
	public const int LIMIT_SHOP_BUY_TYPE_ITEM_BUY = (int)Network.stShopItemOpt.TYPE.ACT_SHOP_ITEM_BUY;
	public const int LIMIT_SHOP_BUY_TYPE_NEW_SVR_RUSH_ITEM_BUY = (int)Network.stShopItemOpt.TYPE.ACT_SHOP_NEW_SYR_BUY;
}
