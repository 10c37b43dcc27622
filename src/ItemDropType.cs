/// <summary>
/// ItemDropType, as its callers use it (ItemTipsHelpCell). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ItemDropType
{
	ITEM_DROP_TYPE_DUPLICATE_NORMAL = 0,
	ITEM_DROP_TYPE_DUPLICATE_ELITE = 1,
}
