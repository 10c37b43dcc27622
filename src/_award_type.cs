/// <summary>
/// _award_type, as its callers use it (FightHudMainPanelSubInfoBGZ). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class _award_type
{
	public const int BGZ = 0;
}
