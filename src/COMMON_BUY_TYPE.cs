/// <summary>
/// COMMON_BUY_TYPE, as its callers use it (CommBuyTimesPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class COMMON_BUY_TYPE
{
	public const int COMMON_BUY_TYPE_ONCE = 0;
}
