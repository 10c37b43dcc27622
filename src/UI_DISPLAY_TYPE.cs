/// <summary>
/// UI_DISPLAY_TYPE, as its callers use it (AwakeBoxPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UI_DISPLAY_TYPE
{
	UI_DISPLAY_PLAYER_CHAT = 0,
	UI_DISPLAY_ACTIVE = 1,
}
