/// <summary>
/// Treasure forging functions of RoleGrowUpPageTreasureInfoPanel: function open ids of
/// CFunOpenConfig (forging is the treasure wash, raising the star the treasure upgrade star).
/// </summary>
public static class eFinOpenType
{
	public const int FUNCTION_TIANGONG_DUANZAO = CFunOpenConfig.FUN_TYPE_TREASURE_WASH;				// 2011
	public const int FUNCTION_TIANGONG_SHENGXING = CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR;	// 2010
}
