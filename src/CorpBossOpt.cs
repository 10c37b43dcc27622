/// <summary>
/// CorpBossOpt, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpBossOpt
{
	e_CorpBossCmd_QueryInfo = 0,
	e_CorpBossCmd_QueryStatus = 1,
	e_CorpBossCmd_QueryDamageRank = 2,
	e_CorpBossCmd_Fight = 3,
	e_CorpBossCmd_SpecialInspire = 4,
	e_CorpBossCmd_QueryInspire = 5,
}
