/// <summary>
/// Panel id of ChangeGeneralSkinPanel (1121, CUIIDDefine).
/// </summary>
public static class CPanelManager
{
	public enum PANEL_ID
	{
		GENERAL_SKIN_PANEL = CUIIDDefine.UI_CHANGE_GENERAL_SKIN,
	}
}
