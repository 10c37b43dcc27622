/// <summary>
/// Results of a corps auction action (stCorpAuction.ucRes): Network.stCorpAuction.TYPE_RES (0 success;
/// the time action's refusal is its time-over result, 1).
/// </summary>
public enum EFACorpsAuctionRes
{
	corpsAuctionRes_Success = (int)Network.stCorpAuction.TYPE_RES.SUCCESS,
	corpsAuctionRes_Lmtd = (int)Network.stCorpAuction.TYPE_RES.TIME_OVER,
}
