/// <summary>
/// Amount types of a lottery result (LotteryGeneralPanel): a general drawn again comes as general
/// fragments, CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT (300004).
/// </summary>
public static class Item
{
	public enum ENUM_AMOUNT_TYPE
	{
		ENUM_AMOUNT_TYPE_GENERAL = CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT,
	}
}
