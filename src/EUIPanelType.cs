/// <summary>
/// EUIPanelType, as its callers use it (CorpBossPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EUIPanelType
{
	UIPANLE_WORLD_BOSS = 0,
}
