/// <summary>
/// RES, as its callers use it (TreasureItemInfoPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum RES
{
	COMMTREASUREINFOPANEL = 0,
}
