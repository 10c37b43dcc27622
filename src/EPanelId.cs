/// <summary>
/// EPanelId, as its callers use it (MilitrayDuplicateMainPanel, MinBagPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EPanelId
{
	UIMilitrayDuplicateMainPanel = 0,
	UIMinBagPanel = 1,
}
/// <summary>
/// EPanelID, as its callers use it (CorpSubHistoryInfoPanel, ShopMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EPanelID
{
	CorpHistoryInfo = 0,
	Shop = 1,
}
