/// <summary>
/// Panel id of SignPanel (1115, CUIIDDefine).
/// </summary>
public enum PANEL
{
	SIGN_PANEL = CUIIDDefine.UI_SIGN_PANEL_ID,
}
