/// <summary>
/// Panel ids of the title screens (CUIIDDefine / enUIPanelID: TitlePrivilageListPanel 1632,
/// TitleTypeInfoPanel 1633, TitleUpgradeResultPanel 1631).
/// </summary>
public static class eUIID
{
	public enum UTUIName
	{
		Privilage = 1632,
		TitleTypeInfo = 1633,
		TitleResult = 1631,
	}
}
