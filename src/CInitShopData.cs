/// <summary>
/// CInitShopData, as its callers use it (CTaskData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CInitShopData
{
	public enum InitShopType
	{
		FIRST_RECHARGE = 0,
	}
}
