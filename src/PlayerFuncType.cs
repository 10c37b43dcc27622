/// <summary>
/// Function open ids (CFunOpenConfig) CTaskData checks before listing daily tasks: the day task (4003),
/// trade (1004), pub (1005; the pub tasks), the city task (1002; the city task's 129), achievements
/// (4004), the world boss (1006) and mystery shop (1007) rumours, and the proactive gift's extra job
/// taken as the action task (1001).
/// </summary>
public enum PlayerFuncType
{
	DayTask = 4003,
	ExJob = 1001,
	CityTrade = 1004,
	CityHouse = 1005,
	ArrestCriminal = 1002,
	AchieveBtn = 4004,
	WorldBossHearsay = 1006,
	MysterShopHearsay = 1007,
}
