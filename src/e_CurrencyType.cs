/// <summary>
/// e_CurrencyType, as its callers use it (EquipPanelSellContainer). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum e_CurrencyType
{
	CURRENCY_TYPE_SILVER = 0,
}
