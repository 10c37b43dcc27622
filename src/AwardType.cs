/// <summary>
/// Award table types (CAwardUnitConfig's type id) asked for by GuildWarSubAwardPanel and
/// OperateActivePanelSubLayout104: CAwardConfig.AWARD_TYPE_* (91-93 the guild war city awards).
/// The month/life card's daily currency (asked for with the card's id 3006/3007) has no type
/// there: a free id after CAwardConfig's 1103.
/// </summary>
public static class AwardType
{
	public const int GuildWarWinBig = 91;	// CAwardConfig.AWARD_TYPE_GUILD_WAR_BIG_CITY
	public const int GuildWarWinMid = 92;	// CAwardConfig.AWARD_TYPE_GUILD_WAR_MIDDLE_CITY
	public const int GuildWarWinSmall = 93;	// CAwardConfig.AWARD_TYPE_GUILD_WAR_SMALL_CITY
	public const int CurrencyBindByPayServer = 1104;
}
