/// <summary>
/// VIP function config id of the treasure duplicate reset (TreasureActivePanel): CFunCostConfig's.
/// </summary>
public enum EShopFunID
{
	EShop_DuplicateActive_Reset = CFunCostConfig.FUN_CONFIG_TYPE_TREASURE_CHALLENGE_RESET_TIMES,	// 3011
}
