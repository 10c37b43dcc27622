/// <summary>
/// Screens of the city (CityMainPanel, CityMainSubShopJumpPanel): panel ids of CUIIDDefine (the
/// panel to open on arrival, CGlobalData.nowAutoOpenCityActionPanel, which Utils.JumpPanel sets to
/// 1555 for the pub), and the drop jumps of Utils.JumpPanel (DROP_UI_TYPE: 6 city functions, 7 shops;
/// the city's shop, the mystery shop standing there, is a shop jump).
/// The city master's stronghold has no panel id in CUIIDDefine: the free 1545.
/// </summary>
public enum ENInterfaceID
{
	InterfaceID_CityShop = (int)DROP_UI_TYPE.DROP_UI_TYPE_SHOP,					// 7
	InterfaceID_Shop = (int)DROP_UI_TYPE.DROP_UI_TYPE_SHOP,						// 7
	InterfaceID_CityMySteryShop = CUIIDDefine.UI_MYSTERIOUS_STORE_PANEL,	// 1528
	InterfaceID_CityMain = CUIIDDefine.UI_CITY_MAIN_PANEL,					// 1544
	InterfaceID_CityMaster = 1545,
	InterfaceID_CityTrade = CUIIDDefine.UI_CITY_TRADE_PANEL,				// 1552
	InterfaceID_CityAwardPub = CUIIDDefine.UI_CITY_PUB_PANEL,				// 1555
}
