/// <summary>
/// Shop a drop jump opens: the city's shop (DROP_SOCIAL_TYPE_SHOP, with DROP_UI_TYPE_SOCIAL) and
/// the mystery shop (DROP_SHOP_TYPE_MYSTERIOUS, with DROP_UI_TYPE_SHOP).
/// </summary>
public enum ENShopKindType
{
	ShopKindType_CityShop = (int)DROP_SOCIAL_TYPE.DROP_SOCIAL_TYPE_SHOP,		// 2
	ENSKT_SecrectShop = (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_MYSTERIOUS,		// 13
}
