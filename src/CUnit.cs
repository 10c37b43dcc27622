/// <summary>
/// CUnit, as its callers use it (CAwardUnitConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CUnit
{
	public enum EBasicItemTypeId
	{
		Milsoldier = 0,
		Fighter = 1,
		Exp = 2,
		Moe = 3,
	}
}
