/// <summary>
/// CDType, as its callers use it (CorpBossPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CDType
{
	CD_TYPE_CORP_BOSS = 0,
}
