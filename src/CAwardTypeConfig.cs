/// <summary>
/// CAwardTypeConfig, as its callers use it (ResRecoverSubCellItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CAwardTypeConfig
{
	public enum ENTYPE_ID
	{
		SENTRATH = 0,
		SHAS = 1,
	}
}
