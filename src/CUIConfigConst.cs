/// <summary>
/// CUIConfigConst, as its callers use it (CommonBuyPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CUIConfigConst
{
	public const int COMM_BUY_PANEL = 0;
}
