/// <summary>
/// CActiveConditionConstData, as its callers use it (CActiveUnitData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CActiveConditionConstData
{
	public enum COMPARE_TYPE
	{
		NOT_GREATER_THAN = 0,
		GREATER_THAN = 1,
		EQUAL_TO = 2,
		BIT = 3,
	}
}
