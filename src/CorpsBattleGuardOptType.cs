/// <summary>
/// CorpsBattleGuardOptType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpsBattleGuardOptType
{
	CorpsBattleOpt_Single = 0,
	CorpsBattleOpt_All = 1,
}
