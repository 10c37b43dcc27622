/// <summary>
/// Coin buy operation in stCoinBuyOpt.ucOperateType (NetworkMgr, MSG_MONEY_BUY): Network.stCoinBuyOpt.TYPE,
/// the codes CPlayerInfoData sends (0 query, 1 buy, 2 open chest). The chest's reply carries the new counts,
/// which the handler passes on as a times query.
/// </summary>
public enum eMoneyBuyOptType
{
	MONEY_BUY_OPT_QUERY_TIMES = 0,		// stCoinBuyOpt.TYPE.OPERATE_COIN_QUERY_BUY_TIMES
	MONEY_BUY_OPT_BUY = 1,		// stCoinBuyOpt.TYPE.OPERATE_COIN_BUY
	MONEY_BUY_OPT_QUERY_CUR_BUY_TIMES = 2,		// stCoinBuyOpt.TYPE.OPERATE_OPEN_CHEST
}
