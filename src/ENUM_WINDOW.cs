/// <summary>
/// ENUM_WINDOW, as its callers use it (WorldMonsterMapPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_WINDOW
{
	ENUM_WINDOW_WORLD_MONSTER = 0,
	ENUM_WINDOW_SELECT_SERVERLIST = 1,
}
