/// <summary>
/// Function open ids (CFunOpenConfig) CTaskData checks before listing daily tasks: the day task (4003),
/// trade (1004), pub (1005; the pub tasks), the city task (1002; the city task's 129), achievements
/// (4004), the world boss (1006) and mystery shop (1007) rumours, and the proactive gift's extra job
/// taken as the action task (1001).
/// </summary>
public enum PlayerFuncType
{
	DayTask = CFunOpenConfig.FUN_TYPE_DAY_TASK,
	ExJob = CFunOpenConfig.FUN_TYPE_ACTION_TASK,
	CityTrade = CFunOpenConfig.FUN_TYPE_CITY_TRADE,
	CityHouse = CFunOpenConfig.FUN_TYPE_CITY_PUB,
	ArrestCriminal = CFunOpenConfig.FUN_TYPE_CITY_TASK,
	AchieveBtn = CFunOpenConfig.FUN_TYPE_ACHIEVEMENT,
	WorldBossHearsay = CFunOpenConfig.FUN_TYPE_WORLD_BOSS,
	MysterShopHearsay = CFunOpenConfig.FUN_TYPE_MYSTERIOUS,
}
