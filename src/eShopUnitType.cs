/// <summary>
/// eShopUnitType, as its callers use it (RechangeItemObject). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eShopUnitType
{
	eShopUnitType_MoneyCard = 0,
}
