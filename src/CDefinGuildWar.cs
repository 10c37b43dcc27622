/// <summary>
/// CDefinGuildWar, as its callers use it (GuildWarSubBattleInfoPanel, GuildWarSubBattleFieldPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CDefinGuildWar
{
	public const int GUILD_WAR_TOWER_GUARD_COUNT = 0;
	public const int GUILD_WAR_TOWER_BIG_LEFT = 1;
	public const int GUILD_WAR_TOWER_MID_LEFT = 2;
	public const int GUILD_WAR_TOWER_MID_RIGHT = 3;
	public const int GUILD_WAR_TOWER_TINY_LEFT_TOP = 4;
	public const int GUILD_WAR_TOWER_TINY_LEFT_BOTTOM = 5;
	public const int GUILD_WAR_TOWER_TINY_RIGHT_TOP = 6;
	public const int GUILD_WAR_TOWER_TINY_RIGHT_BOTTOM = 7;
}
