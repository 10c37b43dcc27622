/// <summary>
/// _award_type, as its callers use it (FightHudMainPanelSubInfoBGZ). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class _award_type
{
	public const int BGZ = CAwardConfig.AWARD_TYPE_BGMZ_ONE_DUPLICATE_PRIZE;	// a gate's award, as the choose panel's cards read it
}
