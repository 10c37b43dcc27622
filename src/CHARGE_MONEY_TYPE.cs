/// <summary>
/// CHARGE_MONEY_TYPE, as its callers use it (RechargeBuyPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CHARGE_MONEY_TYPE
{
	CHARGE_MONEY_TYPE_NORMAL = 0,
}
