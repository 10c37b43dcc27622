/// <summary>
/// ResID, as its callers use it (RankMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ResID
{
	UI_RankPanlePanel = 0,
}
