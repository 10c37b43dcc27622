/// <summary>
/// _duplicate_type, as its callers use it (FightHudMainPanelSubFastComplete, FightHudMainPanelSubInfoBGZ, FightHudMainPanelSubInfoCityMaster). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class _duplicate_type
{
	public const int taskBattle = 0;
	public const int cityTask = 1;
	public const int bgmz = 2;
	public const int multipleWheelWar = 3;
}
