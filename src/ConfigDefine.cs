/// <summary>
/// ConfigDefine, as its callers use it (ContinueLoginPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class ConfigDefine
{
	public enum PANEL_ID
	{
		CONTINUE_LOGIN_PANEL = 0,
	}
}
