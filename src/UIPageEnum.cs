/// <summary>
/// UIPageEnum, as its callers use it (GuildWarSubBattleFieldReportPage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UIPageEnum
{
	PAGEGuildSubWarBattleField = 0,
}
