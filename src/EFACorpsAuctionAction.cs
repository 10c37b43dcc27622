/// <summary>
/// Corps auction actions CorpMainPanel reads back (stCorpAuction.ucAction) beside
/// Network.stCorpAuction.ACT's 0-3: not numbered by the code, the next free codes 4 and 5.
/// </summary>
public enum EFACorpsAuctionAction
{
	corpsAuctionAction_Time = 4,
	corpsAuctionAction_Bonus = 5,
}
