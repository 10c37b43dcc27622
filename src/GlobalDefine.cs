/// <summary>
/// GlobalDefine, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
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
