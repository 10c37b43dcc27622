/// <summary>
/// Panel ids of the title screens (CUIIDDefine / enUIPanelID: TitlePrivilageListPanel 1632,
/// TitleTypeInfoPanel 1633, TitleUpgradeResultPanel 1631).
/// </summary>
public static class eUIID
{
	public enum UTUIName
	{
		Privilage = CUIIDDefine.UI_TITLE_PRIVILAGE_PANEL,
		TitleTypeInfo = CUIIDDefine.UI_TITLE_TYPE_INFO_PANEL,
		TitleResult = CUIIDDefine.UI_TITLE_RESULE_PANEL,
	}
}
