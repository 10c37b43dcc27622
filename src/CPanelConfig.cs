/// <summary>
/// Panel ids of the equipment upgrade star panel (1611) and the exit panel (1051), CUIIDDefine.
/// </summary>
public static class CPanelConfig
{
	public enum ID
	{
		UI_Equip_UpgradeStar = 1611,
		UI_Set_ExitPanel = 1051,
	}
}
