/// <summary>
/// Batch item requests of CItemData (CMsgItemBatchOpt): the server's codes, Network.stItemBatchOpt.TYPE
/// (0 sell, 1 disassemble, 2 strengthen, 3 equip, 4 unequip).
/// </summary>
public static class ITEM_BATCH_OPT_TYPE
{
	public const int ITEM_BATCH_OPT_TYPE_SELL = 0;
	public const int ITEM_BATCH_OPT_TYPE_REDUCE = 1;
	public const int ITEM_BATCH_OPT_TYPE_STRENGTH = 2;
	public const int ITEM_BATCH_OPT_TYPE_FAST_EQUIP = 3;
	public const int ITEM_BATCH_OPT_TYPE_FAST_UNEQUIP = 4;
}
