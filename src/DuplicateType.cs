/// <summary>
/// Duplicate types whose fight camera can be dragged (CFightStage, CData.fight.GetDuplicateType()):
/// CDuplicateTypeConfig.DUPLICATE_TYPE_* (10 arena, 6 city guard, 15 wheel war, 19 mine,
/// 17 multiple wheel war, 27 family resource PVP, 28 family PVP). The left camp has no type
/// there: the free 29.
/// </summary>
public enum DuplicateType
{
	FIGHT_CITY_GUARD = 6,					// CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_GUARD
	FIGHT_ARENA = 10,						// CDuplicateTypeConfig.DUPLICATE_TYPE_ARENA
	FIGHT_WHEEL_WAR = 15,					// CDuplicateTypeConfig.DUPLICATE_TYPE_WHEEL_WAR
	FIGHT_GUILD_MULTIPLE_WHEEL_WAR = 17,	// CDuplicateTypeConfig.DUPLICATE_TYPE_MULTIPLE_WHEEL_WAR
	FIGHT_MINE_1 = 19,						// CDuplicateTypeConfig.DUPLICATE_TYPE_MINE
	FIGHT_FAMILY_USER_RES_PVP = 27,			// CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_RES_PVP
	FIGHT_FAMILY_PVP = 28,					// CDuplicateTypeConfig.DUPLICATE_TYPE_FAMILY_PVP
	FIGHT_LEFT_CAMP = 29,
}
