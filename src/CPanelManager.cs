/// <summary>
/// CPanelManager, as its callers use it (ChangeGeneralSkinPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CPanelManager
{
	public enum PANEL_ID
	{
		GENERAL_SKIN_PANEL = 0,
	}
}
