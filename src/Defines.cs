/// <summary>
/// Defines, as its callers use it (GuildWarSubBattleFieldPanel, GuildWarSubAwardPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class Defines
{
	public const int First = 0;
}
