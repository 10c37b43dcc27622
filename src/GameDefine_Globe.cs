/// <summary>
/// GameDefine_Globe, as its callers use it (CExchangeUnitConfig, CFormulaTypeUnitConfig, CFunConfigUnitConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class GameDefine_Globe
{
	public enum PACKAGE_ITEM_TYPE
	{
		ROLE = 0,
	}
	public enum ITEM_IDENTITY
	{
		GOLD = 0,
	}
	public enum FUN_COST_TYPE
	{
		USE_COUNT_CONFIG = 0,
	}
}
