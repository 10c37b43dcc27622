/// <summary>
/// EUIType, as its callers use it (ItemTipsPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EUIType
{
	ItemTipsUI = 0,
}
