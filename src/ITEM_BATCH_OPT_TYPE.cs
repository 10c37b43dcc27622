/// <summary>
/// ITEM_BATCH_OPT_TYPE, as its callers use it (CItemData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class ITEM_BATCH_OPT_TYPE
{
	public const int ITEM_BATCH_OPT_TYPE_SELL = 0;
	public const int ITEM_BATCH_OPT_TYPE_REDUCE = 1;
	public const int ITEM_BATCH_OPT_TYPE_STRENGTH = 2;
	public const int ITEM_BATCH_OPT_TYPE_FAST_EQUIP = 3;
	public const int ITEM_BATCH_OPT_TYPE_FAST_UNEQUIP = 4;
}
