/// <summary>
/// EFACorpsAuctionRes, as its callers use it (CorpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFACorpsAuctionRes
{
	corpsAuctionRes_Lmtd = 0,
	corpsAuctionRes_Success = 1,
}
