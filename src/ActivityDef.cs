/// <summary>
/// ActivityDef, as its callers use it (ForceRankActivePanel, ForceRankPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ActivityDef
{
	ACTIVITYTYPE23 = 0,
	ACTIVITYTYPE25 = 1,
}
