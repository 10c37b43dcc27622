/// <summary>
/// Panel id of CommonBuyPanel (1625, CUIIDDefine).
/// </summary>
public static class CUIConfigConst
{
	public const int COMM_BUY_PANEL = CUIIDDefine.UI_COMMON_BUY_PANEL;
}
