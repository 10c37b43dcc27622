/// <summary>
/// enRoleDetailInfoRoleNameType, as its callers use it (GeneralShopExchangeSubUpgradeStarPage, GeneralShopExchangeSubActiveInfoPage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum enRoleDetailInfoRoleNameType
{
	Big = 0,
}
