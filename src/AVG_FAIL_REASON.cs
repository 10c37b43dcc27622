/// <summary>
/// AVG_FAIL_REASON, as its callers use it (FightResultPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum AVG_FAIL_REASON
{
	FAIL_REASON_LOSE = 0,
}
