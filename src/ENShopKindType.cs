/// <summary>
/// Shop a drop jump (DROP_UI_TYPE_SHOP) opens: the city's shop (DROP_SHOP_TYPE_NORMAL, the shop
/// screen on CGlobalData.nowShopType, set to the mystery shop's type) and the mystery shop
/// (DROP_SHOP_TYPE_MYSTERIOUS, its type by the time of day).
/// </summary>
public enum ENShopKindType
{
	ShopKindType_CityShop = (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_NORMAL,		// 12
	ENSKT_SecrectShop = (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_MYSTERIOUS,		// 13
}
