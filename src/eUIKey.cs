/// <summary>
/// eUIKey, as its callers use it (RechargePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eUIKey
{
	eShop_Recharge = 0,
}
