/// <summary>
/// Panel ids of the equipment upgrade star panel (1611) and the exit panel (1051), CUIIDDefine.
/// </summary>
public static class CPanelConfig
{
	public enum ID
	{
		UI_Equip_UpgradeStar = CUIIDDefine.UI_EQUIP_UPGRADE_STAR_PANEL,
		UI_Set_ExitPanel = CUIIDDefine.UI_EXIT_GAME_PANEL_ID,
	}
}
