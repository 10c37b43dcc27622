/// <summary>
/// GameConst, as its callers use it (PlayerOptionPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class GameConst
{
	public enum EPanelID
	{
		PlayerInfoId = 0,
	}
}
