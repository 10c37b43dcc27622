/// <summary>
/// EMCurrencyType, as its callers use it (Battle). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EMCurrencyType
{
	EMMYSELFCURRENCYTYPE_MONEY = 0,
}
