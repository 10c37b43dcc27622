/// <summary>
/// Shop tabs of ShopMainPanel: function open ids of CFunOpenConfig (its shop group 4017-4022 and
/// the mystery shop), and the mystery shop refresh's VIP function config id (CFunCostConfig).
/// </summary>
public enum CONST_FUNCTION_OPEN_ID
{
	FUNC_RES_MISTORY_SHOP = CFunOpenConfig.FUN_TYPE_MYSTERIOUS,				// 1007
	FUNC_ENTRANCE_WARTORY = CFunOpenConfig.FUN_CONFIG_TYPE_EXPEDITION,		// 4017 expedition shop
	FUNC_RES_CORPS = CFunOpenConfig.FUN_CONFIG_TYPE_CORPS,					// 4018
	FUNC_ENTRANCE_ARENA = CFunOpenConfig.FUN_CONFIG_TYPE_ARENA,				// 4019
	FUNC_RES_POT = CFunOpenConfig.FUN_CONFIG_TYPE_PEERAGE,					// 4020 merit coin shop
	FUNC_RES_EQUIPMENT_MVALUE = CFunOpenConfig.FUN_CONFIG_TYPE_EQUPMENT,	// 4021 equipment fragments
	FUNC_RES_MISTORY_SHOP_VIP = CFunCostConfig.MYSTERY_SHOP_REFRESH_TIMES,	// 3021
}
