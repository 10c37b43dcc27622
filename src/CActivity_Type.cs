/// <summary>
/// CActivity_Type, as its callers use it (StrengthBuyPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CActivity_Type
{
	public enum ACTIVITY_TYPE
	{
		ACTIVITY_TYPE_BUY_TIME = 0,
	}
}
