/// <summary>
/// EUIPanel, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EUIPanel
{
	EUIP_TeamBossMainPanel = 0,
}
