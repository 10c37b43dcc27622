/// <summary>
/// TitleConstValue, as its callers use it (TitlePrivilageListPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class TitleConstValue
{
	public enum PRIVILAGE_TYPE
	{
		PRIVILAGE_NETWORK_BENEFITS = 0,
	}
}
