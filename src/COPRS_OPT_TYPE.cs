/// <summary>
/// Corps requests of CCorpsData (CMsgCorpsOpt): the server's operation codes,
/// Network.stCorpsOpt.OPERATE (the modify request sends every setting: the set operation; the fire
/// buff purchase and query are its fire codes).
/// </summary>
public enum COPRS_OPT_TYPE
{
	COPRS_OPT_CREATE_CORP = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_ADD,				// 1
	COPRS_OPT_TRANSFER = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_TRANSFER,				// 5
	COPRS_OPT_DISMISS = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_DEL,					// 6
	COPRS_OPT_MODIFY = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_MODIFY_SET,				// 10
	COPRS_OPT_BUY_FIRE_BUFF = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_FIRE_COST_EMONEY,	// 12
	COPRS_OPT_BUFF_PLUS_QUERY = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_FIRE_ADD,		// 13
	COPRS_OPT_CHANGE_NAME = (int)Network.stCorpsOpt.OPERATE.OPERATE_CORPS_MODIFY_CORPS_NAME,	// 14
}
