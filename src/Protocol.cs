/// <summary>
/// Server-side codes the opening-server rankings and the team boss use.
/// </summary>
public static class Protocol
{
	/// <summary>
	/// Opening-server rank types: CRankData.RANK_TYPE_OPEN_SVR_* (the same boards as RankKind).
	/// </summary>
	public enum RankListType
	{
		RANK_LIGHTSPEAR_COST = CRankData.RANK_TYPE_OPEN_SVR_EMONEY_SPEND,		// 21
		RANK_LIGHTSPEAR = CRankData.RANK_TYPE_OPEN_SVR_GENERALS_FORCE,		// 22
	}

	/// <summary>
	/// VIP function config id of the team boss fights: CFunCostConfig's.
	/// </summary>
	public enum EHeroVipFuncType
	{
		TEAM_BOSS_FIGHT_TIMES = CFunCostConfig.TEAM_FIGHT_BUY_TIMES,		// 3019
	}
}
