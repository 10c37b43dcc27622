/// <summary>
/// CItem, as its callers use it (EquipUpgradeStarPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CItem
{
	public enum GoodsSlot
	{
		SLOT_FATE = 0,
	}
}
