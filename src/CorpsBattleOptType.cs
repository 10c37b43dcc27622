/// <summary>
/// CorpsBattleOptType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpsBattleOptType
{
	CorpsBattleOpt_AttackCastle = 0,
	CorpsBattleOpt_AttackGuard = 1,
	CorpsBattleOpt_SetFlag = 2,
	CorpsBattleOpt_SetCastleFlag = 3,
}
