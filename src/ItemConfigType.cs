/// <summary>
/// ItemConfigType, as its callers use it (UITreasureItemObject). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ItemConfigType
{
	ICT_BAOWU = 0,
	ICT_GUIZI = 1,
}
