/// <summary>
/// CorpsBattleReportType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpsBattleReportType
{
	CorpsBattleRt_CaptureSite = 0,
	CorpsBattleRt_PlayerDead = 1,
}
