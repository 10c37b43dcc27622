/// <summary>
/// VIP function config ids of the strength and action point purchases (ProactiveBuyPanel,
/// StrengthBuyPanel, SimpleTipsPanel): CFunCostConfig's ids.
/// </summary>
public static class CFunConfig
{
	public enum FUNID
	{
		FID_BUY_STRENGTH = CFunCostConfig.FUN_CONFIG_TYPE_PLAYER_STRENGTH_BUY,		// 3001
		FID_BUY_EP = CFunCostConfig.FUN_CONFIG_TYPE_PLAYER_PROACTIVE_BUY,			// 3003
	}
}
