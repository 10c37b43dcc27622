/// <summary>
/// OpUserCDTimeType, as its callers use it (CTaskData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum OpUserCDTimeType
{
	CLEAR_FUNCTION_CD = 0,
}
