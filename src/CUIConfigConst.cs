/// <summary>
/// Panel id of CommonBuyPanel (1625, CUIIDDefine).
/// </summary>
public static class CUIConfigConst
{
	public const int COMM_BUY_PANEL = 1625;
}
