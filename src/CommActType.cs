/// <summary>
/// CommActType, as its callers use it (CommonBuyPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CommActType
{
	public enum COMM_ACT_TYPE_CUSTOMIZE
	{
		STRENGTH_BUY = 0,
	}
}
