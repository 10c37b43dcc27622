/// <summary>
/// Panel ids (CUIIDDefine / enUIPanelID): the military duplicate (1537), the mini bag (6104), the
/// corps history (1570) and the shop (1520).
/// </summary>
public enum EPanelId
{
	UIMilitrayDuplicateMainPanel = 1537,
	UIMinBagPanel = 6104,
}
/// <summary>
/// EPanelID, as its callers use it (CorpSubHistoryInfoPanel, ShopMainPanel): the CUIIDDefine ids of
/// those panels.
/// </summary>
public enum EPanelID
{
	CorpHistoryInfo = 1570,
	Shop = 1520,
}
