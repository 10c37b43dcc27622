/// <summary>
/// CPanelConfig, as its callers use it (EquipUpgradeStarPanel, ExitGamePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CPanelConfig
{
	public enum ID
	{
		UI_Equip_UpgradeStar = 0,
		UI_Set_ExitPanel = 1,
	}
}
