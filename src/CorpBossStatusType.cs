/// <summary>
/// Corps boss status (CDuplicateData: 1 started, 2 dead): begun is 1.
/// </summary>
public enum CorpBossStatusType
{
	CORP_BOSS_STATUS_BEGIN = 1,
}
