/// <summary>
/// PlayerFuncType, as its callers use it (CTaskData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum PlayerFuncType
{
	DayTask = 0,
	ExJob = 1,
	CityTrade = 2,
	CityHouse = 3,
	ArrestCriminal = 4,
	AchieveBtn = 5,
	WorldBossHearsay = 6,
	MysterShopHearsay = 7,
}
