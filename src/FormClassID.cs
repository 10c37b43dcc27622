/// <summary>
/// FormClassID, as its callers use it (GuildWarSubBattleInfoPanel, GuildWarSubAwardPanel, GuildWarSubBattleFieldPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum FormClassID
{
	FormGuildWarSubAwardPanel = 0,
	FormGuildWarSubBattleField = 1,
	FormGuildWarSubBattleInfo = 2,
}
