/// <summary>
/// The opening-server rankings of ForceRankActivePanel / ForceRankPanel: server rank type codes
/// (CRankData.RANK_TYPE_OPEN_SVR_*).
/// </summary>
public enum RankKind
{
	OpenServerCostRank = CRankData.RANK_TYPE_OPEN_SVR_EMONEY_SPEND,		// 21
	OpenServerForceRank = CRankData.RANK_TYPE_OPEN_SVR_GENERALS_FORCE,	// 22
}
