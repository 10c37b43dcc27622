/// <summary>
/// Price currencies of the general shop (GeneralShopExchangePanel): the unit type ids
/// ShopCurrencyUnitItem.SetUnitType draws (1 coins, 2 gold, 4 arena, 13 treasure challenge,
/// 16 salary, 20 corps donation, 21 expedition: CommonDefine's AWARD_TYPE_ codes) and the item ids
/// it knows (300004 general fragments, 200004 equipment fragments, 400000/400002/400003 the forge
/// stones). The unidentified stone has no branch there: the free 400001 between them.
/// </summary>
public enum enGameCurrencyType
{
	GoldCoins = CommonDefine.AWARD_TYPE_MONEY,						// 1
	EMoney = CommonDefine.AWARD_TYPE_EMONEY,						// 2
	ArenaScore = CommonDefine.AWARD_TYPE_ARENA,						// 4
	TreasureActivePoint = CommonDefine.AWARD_TYPE_TREASURE_CHALLENGE,	// 13
	OfficialMoney = CommonDefine.AWARD_TYPE_OFFICAL_MONEY,			// 16
	CorpsDonate = CommonDefine.AWARD_TYPE_CORPS_DONATE,				// 20
	ExpeditionScore = CommonDefine.AWARD_TYPE_EXPEDITION_MONEY,		// 21
	BigForgeActiveStone = 200004,
	SoulStone = CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT,			// 300004
	SuperForgeStone = 400000,
	UnidentifiedStone = 400001,
	SuperPower = 400002,
	SuperStunt = 400003,
}
