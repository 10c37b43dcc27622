/// <summary>
/// City functions of CityMainPanel: function open ids of CFunOpenConfig (the city master's
/// stronghold is the garrison).
/// </summary>
public enum ENFunctionType
{
	CityPrefect = CFunOpenConfig.FUN_TYPE_CITY_CARRISON,		// 1003
	CityTrade = CFunOpenConfig.FUN_TYPE_CITY_TRADE,				// 1004
	CityPUB = CFunOpenConfig.FUN_TYPE_CITY_PUB,					// 1005
	CityMySteryShop = CFunOpenConfig.FUN_TYPE_MYSTERIOUS,		// 1007
}
