namespace Network
{
/// <summary>
/// Mystery shop request of CShopData: Network.stMysteryShopOpt.TYPE's query (3). In namespace Network,
/// where CShopData names it (Network.EMysteryShopAction, and unqualified under using Network).
/// </summary>
public enum EMysteryShopAction
{
	QUERY = (int)stMysteryShopOpt.TYPE.OPERATE_MYSTERY_SHOP_QUERY,
}
}
