/// <summary>
/// Panel id of ContinueLoginPanel (1118, CUIIDDefine).
/// </summary>
public static class ConfigDefine
{
	public enum PANEL_ID
	{
		CONTINUE_LOGIN_PANEL = CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID,
	}
}
