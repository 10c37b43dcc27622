/// <summary>
/// CorpsBattleGuardSlotOptType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CorpsBattleGuardSlotOptType
{
	CorpsBattleOpt_Set = 0,
	CorpsBattleOpt_Reset = 1,
}
