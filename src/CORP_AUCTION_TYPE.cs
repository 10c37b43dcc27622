/// <summary>
/// CORP_AUCTION_TYPE, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CORP_AUCTION_TYPE
{
	CORP_AUCTION_QUERY_ITEM_LST = 0,
	CORP_AUCTION_ONE_PRICE_ITEM = 1,
	CORP_AUCTION_BID_ITEM = 2,
	CORP_AUCTION_CORP_LOG = 3,
}
