/// <summary>
/// PARAM_INDEX, as its callers use it (GuildWarSubBattleFieldReportPage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class PARAM_INDEX
{
	public const int ZERO = 0;
}
