/// <summary>
/// Shop types as GeneralShopExchangeItemPanel picks the price currency by them (the same shops as
/// enShopClassify in GeneralShopExchangePanel): CShopItemConfig.SHOP_TYPE_*.
/// </summary>
public static class CShopDataManager
{
	public enum eShopType
	{
		Arena = CShopItemConfig.SHOP_TYPE_ARENA,								// 1
		CorpsMoney = CShopItemConfig.SHOP_TYPE_CORPS,							// 7
		Treasure = CShopItemConfig.SHOP_TYPE_TREASURE_CHALLENGE,				// 8
		OfficalShop = CShopItemConfig.SHOP_TYPE_PEERAGE,						// 10
		CombatMeritShop = CShopItemConfig.SHOP_TYPE_GENERALS_FRAGMENT_CONVERT,	// 15, priced in item 300004
		BingMayShop = CShopItemConfig.SHOP_TYPE_EQUIP_CONVERT,					// 18, priced in item 200004
		CombatShop = CShopItemConfig.SHOP_TYPE_EXPEDITION,						// 21, priced in expedition score
	}
}
