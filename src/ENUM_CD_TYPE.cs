/// <summary>
/// ENUM_CD_TYPE, as its callers use it (CorpAuctionInfoSubAuctionCell). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_CD_TYPE
{
	ECD_ONE_MINUTER = 0,
}
