/// <summary>
/// Event names of the charge shop (NetworkMgr, MSG_QUERY_USER_RECHARGE): the name RechargePanel and
/// OperateActivePanelSubLayout104 register.
/// </summary>
public class eEventChargeShop
{
	public const string GetChargeShopInfo = "GetChargeShopInfo";
}
