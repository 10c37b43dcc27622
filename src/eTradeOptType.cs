/// <summary>
/// Trade operation in the user trade reply's ucActType (NetworkMgr): Network.stUserTradeOpt.TYPE.
/// </summary>
public enum eTradeOptType
{
	eTradeOpt_Buy = 0,		// stUserTradeOpt.TYPE.ACT_TRADE_BUY
	eTradeOpt_Sale = 1,		// stUserTradeOpt.TYPE.ACT_TRADE_SALE
	eTradeOpt_Refres = 2,		// stUserTradeOpt.TYPE.ACT_TRADE_REFRESH
}
