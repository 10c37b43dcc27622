/// <summary>
/// DuplicateType, as its callers use it (CFightStage.2). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum DuplicateType
{
	FIGHT_ARENA = 0,
	FIGHT_CITY_GUARD = 1,
	FIGHT_LEFT_CAMP = 2,
	FIGHT_WHEEL_WAR = 3,
	FIGHT_MINE_1 = 4,
	FIGHT_GUILD_MULTIPLE_WHEEL_WAR = 5,
	FIGHT_FAMILY_USER_RES_PVP = 6,
	FIGHT_FAMILY_PVP = 7,
}
