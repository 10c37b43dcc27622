/// <summary>
/// WorldBossOpt, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum WorldBossOpt
{
	e_WorldBossCmd_QueryInfo = 0,
	e_WorldBossCmd_QueryStatus = 1,
	e_WorldBossCmd_QueryDamageRank = 2,
	e_WorldBossCmd_Fight = 3,
	e_WorldBossCmd_NormalInspire = 4,
	e_WorldBossCmd_SpecialInspire = 5,
	e_WorldBossCmd_QueryInspire = 6,
}
