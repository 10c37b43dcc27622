/// <summary>
/// Shop types of a shop item row (CShopItemUnitConfig.nShopType) as GeneralShopExchangePanel picks
/// the price currency by them: CShopItemConfig.SHOP_TYPE_* (1 arena, 7 corps, 8 treasure, 10 peerage,
/// 15 general fragments, 21 expedition; ShopItemCell uses the same numbers). The equipment fragment
/// shop (priced in item 200004) is taken as the equipment convert shop, 18.
/// </summary>
public enum enShopClassify
{
	ArenaShop = CShopItemConfig.SHOP_TYPE_ARENA,							// 1
	GuildShop = CShopItemConfig.SHOP_TYPE_CORPS,							// 7
	FateTreasureShop = CShopItemConfig.SHOP_TYPE_TREASURE_CHALLENGE,		// 8
	BuildShop = CShopItemConfig.SHOP_TYPE_PEERAGE,							// 10, priced in salary
	SoulStone = CShopItemConfig.SHOP_TYPE_GENERALS_FRAGMENT_CONVERT,		// 15
	FindShop = CShopItemConfig.SHOP_TYPE_EQUIP_CONVERT,						// 18
	ExpeditionShop = CShopItemConfig.SHOP_TYPE_EXPEDITION,					// 21
}
