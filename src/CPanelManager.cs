/// <summary>
/// Panel id of ChangeGeneralSkinPanel (1121, CUIIDDefine).
/// </summary>
public static class CPanelManager
{
	public enum PANEL_ID
	{
		GENERAL_SKIN_PANEL = 1121,
	}
}
