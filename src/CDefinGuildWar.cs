/// <summary>
/// Guild war definitions of the battle field panels: a guard holds 3 roles (the guard data's
/// arrRoleTypeID has 3 entries); the towers are the tower ids 0-6 (GlobalDefine.TOWER_ID) by size,
/// as CGuildWarData.GetTowerLevel gives it (0-3 tiny, 4-5 middle, 6 big; the same as TowerLocationID).
/// </summary>
public static class CDefinGuildWar
{
	public const int GUILD_WAR_TOWER_GUARD_COUNT = 3;
	public const int GUILD_WAR_TOWER_BIG_LEFT = 6;
	public const int GUILD_WAR_TOWER_MID_LEFT = 4;
	public const int GUILD_WAR_TOWER_MID_RIGHT = 5;
	public const int GUILD_WAR_TOWER_TINY_LEFT_TOP = 0;
	public const int GUILD_WAR_TOWER_TINY_LEFT_BOTTOM = 1;
	public const int GUILD_WAR_TOWER_TINY_RIGHT_TOP = 2;
	public const int GUILD_WAR_TOWER_TINY_RIGHT_BOTTOM = 3;
}
