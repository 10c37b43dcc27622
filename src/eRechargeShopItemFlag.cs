/// <summary>
/// eRechargeShopItemFlag, as its callers use it (RechangeItemObject). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eRechargeShopItemFlag
{
	eShopItemFlag_New = 0,
	eShopItemFlag_Hot = 1,
	eShopItemFlag_Best = 2,
}
