/// <summary>
/// CorpBossStatusType, as its callers use it (CorpBossPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpBossStatusType
{
	CORP_BOSS_STATUS_BEGIN = 0,
}
