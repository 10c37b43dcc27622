/// <summary>
/// Corps activity pages of CorpSubGiftPanel: function open ids of CFunOpenConfig.
/// </summary>
public static class EConfigJsonFunOpenItem
{
	public const int FIRE_ACTIVITY = CFunOpenConfig.FUN_TYPE_FAMILY_FIRE;	// 1016
	public const int UNION_DUEL = CFunOpenConfig.FUN_TYPE_GUILD_WAR;		// 4024
	public const int UNIONGIFT = CFunOpenConfig.FUN_TYPE_CORP_GIFT;			// 5002
	public const int UNION_BOSS = CFunOpenConfig.FUN_TYPE_CORP_BOSS;		// 5004
}
