/// <summary>
/// Function ids of the corps donation (a VIP function config id of CFunCostConfig) and of the
/// equipment draws (function open ids that LotteryEquipPanel checks beside the same numbers:
/// 8002 and 8001).
/// </summary>
public static class FunType
{
	public const int FUN_TYPE_CORPS_DONATION = CFunCostConfig.FUN_CONFIG_TYPE_CORPS_DONATION_TIMES;	// 3018
	public const int FUN_EQUIP_DRAW_PLUS = CFunOpenConfig.FUN_TYPE_VIP_SHOP_ITEM_EQUIP;				// 8001
	public const int FUN_EQUIP_DRAW_EXTREME = CFunOpenConfig.FUN_TYPE_LOTTERY_EQUIP_EXTREME;			// 8002
}
