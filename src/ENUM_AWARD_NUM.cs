/// <summary>
/// ENUM_AWARD_NUM, as its callers use it (CorpBossAwardChild). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_AWARD_NUM
{
	EAN_MAX_SHOW_NUM = 0,
}
