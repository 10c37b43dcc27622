/// <summary>
/// Guild war tower ids (nTowerID): 0-6, as the guild war panels check them (0 <= id <= 6).
/// </summary>
public static class GlobalDefine
{
	public enum TOWER_ID
	{
		TOWER_1 = 0,
		TOWER_2 = 1,
		TOWER_3 = 2,
		TOWER_4 = 3,
		TOWER_5 = 4,
		TOWER_6 = 5,
		TOWER_7 = 6,
	}
}
