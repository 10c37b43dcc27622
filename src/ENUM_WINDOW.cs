/// <summary>
/// Panel ids WorldMonsterMapPanel compares: its own (1626, CUIIDDefine); the server list has no panel
/// of its name: left at a small number.
/// </summary>
public enum ENUM_WINDOW
{
	ENUM_WINDOW_WORLD_MONSTER = 1626,
	ENUM_WINDOW_SELECT_SERVERLIST = 1,
}
