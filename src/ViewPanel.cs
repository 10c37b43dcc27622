/// <summary>
/// Panel ids and UI types ChatPanel compares: ChatPanel (6002) and the common loading panel (1007)
/// are CUIIDDefine ids; the others have no panel of their name: left at small numbers.
/// </summary>
public enum ViewPanel
{
	PANEL_CHAT = CUIIDDefine.UI_CHAT_PANEL,
	PANEL_LOADING = CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID,
	PANEL_CITY = 2,
	PANEL_WORLD = 3,
	PANEL_CORPS = 4,
	PANEL_AWAITFIGHT = 5,
	PANEL_NETWORKSTATE = 6,
}
