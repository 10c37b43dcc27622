/// <summary>
/// Duplicate types the fight HUD's sub panels check (CData.fight.GetDuplicateType()):
/// CDuplicateTypeConfig.DUPLICATE_TYPE_* (5 BGMZ, 17 multiple wheel war, 20 action task battle,
/// 21 city task).
/// </summary>
public static class _duplicate_type
{
	public const int bgmz = 5;					// CDuplicateTypeConfig.DUPLICATE_TYPE_BGMZ_NORMAL_DOOR
	public const int multipleWheelWar = 17;		// CDuplicateTypeConfig.DUPLICATE_TYPE_MULTIPLE_WHEEL_WAR
	public const int taskBattle = 20;			// CDuplicateTypeConfig.DUPLICATE_TYPE_ACTION_TASK
	public const int cityTask = 21;				// CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_TASK
}
