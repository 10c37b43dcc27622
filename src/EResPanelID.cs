/// <summary>
/// EResPanelID, as its callers use it (phalanxPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EResPanelID
{
	ResPanelMultiPhalanxSetting = 0,
}
