/// <summary>
/// EFACorpsAuctionAction, as its callers use it (CorpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFACorpsAuctionAction
{
	corpsAuctionAction_Time = 0,
	corpsAuctionAction_Bonus = 1,
}
