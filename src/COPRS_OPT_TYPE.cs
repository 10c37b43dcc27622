/// <summary>
/// COPRS_OPT_TYPE, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum COPRS_OPT_TYPE
{
	COPRS_OPT_CREATE_CORP = 0,
	COPRS_OPT_TRANSFER = 1,
	COPRS_OPT_MODIFY = 2,
	COPRS_OPT_BUY_FIRE_BUFF = 3,
	COPRS_OPT_BUFF_PLUS_QUERY = 4,
	COPRS_OPT_DISMISS = 5,
	COPRS_OPT_CHANGE_NAME = 6,
}
