/// <summary>
/// ViewPanel, as its callers use it (ChatPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ViewPanel
{
	PANEL_CHAT = 0,
	PANEL_LOADING = 1,
	PANEL_CITY = 2,
	PANEL_WORLD = 3,
	PANEL_CORPS = 4,
	PANEL_AWAITFIGHT = 5,
	PANEL_NETWORKSTATE = 6,
}
