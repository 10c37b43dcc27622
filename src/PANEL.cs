/// <summary>
/// Panel id of SignPanel (1115, CUIIDDefine).
/// </summary>
public enum PANEL
{
	SIGN_PANEL = 1115,
}
