/// <summary>
/// Recharge screen page of a drop jump (Utils.JumpPanel with DROP_UI_TYPE_RECHARGE): the first
/// recharge, DROP_RECHARGE_TYPE_FIRST (2).
/// </summary>
public static class CInitShopData
{
	public enum InitShopType
	{
		FIRST_RECHARGE = 2,
	}
}
