/// <summary>
/// Panel ids and UI types ChatPanel compares: ChatPanel (6002) and the common loading panel (1007)
/// are CUIIDDefine ids; the others have no panel of their name: left at small numbers.
/// </summary>
public enum ViewPanel
{
	PANEL_CHAT = 6002,
	PANEL_LOADING = 1007,
	PANEL_CITY = 2,
	PANEL_WORLD = 3,
	PANEL_CORPS = 4,
	PANEL_AWAITFIGHT = 5,
	PANEL_NETWORKSTATE = 6,
}
