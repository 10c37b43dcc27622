/// <summary>
/// Corps auction requests of CCorpsData: the server's actions, Network.stCorpAuction.ACT (0 item
/// list, 1 buy at the fixed price, 2 bid, 3 log).
/// </summary>
public enum CORP_AUCTION_TYPE
{
	CORP_AUCTION_QUERY_ITEM_LST = (int)Network.stCorpAuction.ACT.ACT_QUERY_ITEM_LST,
	CORP_AUCTION_ONE_PRICE_ITEM = (int)Network.stCorpAuction.ACT.ACT_AUCTION_ONCE,
	CORP_AUCTION_BID_ITEM = (int)Network.stCorpAuction.ACT.ACT_AUCTION,
	CORP_AUCTION_CORP_LOG = (int)Network.stCorpAuction.ACT.ACT_QUERY_LOG_LST,
}
