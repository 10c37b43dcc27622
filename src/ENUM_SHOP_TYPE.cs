/// <summary>
/// Shop tab a drop jump opens (Utils.JumpPanel's DROP_SHOP_TYPE): the mystery shop.
/// </summary>
public enum ENUM_SHOP_TYPE
{
	ENUM_SHOP_MYSTERY = (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_MYSTERIOUS,		// 13
}
