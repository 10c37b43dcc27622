/// <summary>
/// CommonConst, as its callers use it (ShopMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CommonConst
{
	public enum FUN_TIMES_TYPE
	{
		FUN_TIMES_TYPE_SMYSTER_REFRUSH = 0,
	}
}
