/// <summary>
/// Shop whose items EquipStrengthenPanel prices its quick buy from: CShopItemConfig.SHOP_TYPE_VIP.
/// </summary>
public enum ShopType
{
	ST_VIPShop = CShopItemConfig.SHOP_TYPE_VIP,		// 9
}
