/// <summary>
/// First honor shop's type (HonorPanel / HonorShopChild: area n's shop is ENUM_SHOP_HONOR + n - 1,
/// which HonorPanel also writes as SHOP_TYPE_BASE 28 + n).
/// </summary>
public enum ENUM_Shop
{
	ENUM_SHOP_HONOR = 29,
}
