/// <summary>
/// EItemSpecificType, as its callers use it (TreasureItemListCell). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EItemSpecificType
{
	Treasure = 0,
}
