/// <summary>
/// eUIKey, as its callers use it (RechargePanel): the ids of the panels whose LoadUIComplete they
/// wait for (CUIIDDefine).
/// </summary>
public enum eUIKey
{
	eShop_Recharge = CUIIDDefine.UI_RECHANGE_PANEL,
}
