/// <summary>
/// Ranking boards of the rank screen (RankMainPanel), as the server's rank type codes
/// (CRankData.RANK_TYPE_*, stRankOpt.TYPE) that CData.rankData keeps them under.
/// </summary>
public enum RankType
{
	PullllRankType = CRankData.RANK_TYPE_FORCE,						// 1 battle force
	LevelRankType = CRankData.RANK_TYPE_LEVEL,						// 2
	TreasureActiveRankType = CRankData.RANK_TYPE_TREASURE_ACTIVE,	// 3
	OfficalType = CRankData.RANK_TYPE_GONG_XUN,						// 4 peerage and merit (RankLineCell: 4 is the offical row)
	EliteQuickFinishRankType = CRankData.RANK_TYPE_DUPLICATE_STAR,	// 5
	ArenaRankType = CRankData.RANK_TYPE_ARENA,						// 6
	CorpsLevelRankType = CRankData.RANK_TYPE_CORPS,					// 12
	RoleArrayRankType = CRankData.RANK_TYPE_ZHEN_FA,				// 13
	ExploitLandRank = CRankData.RANK_TYPE_HONOR_LAND,				// 14, first honor board
	ExploitCloudRank = CRankData.RANK_TYPE_HONOR_CLOUD,				// 19, last honor board
	CorpsFightRankType = CRankData.RANK_TYPE_CORPS_FORCE,			// 20
	TopPeak1RankType = CRankData.RANK_TYPE_LEAGUE_BRONZE,			// 23
	TopPeak2RankType = CRankData.RANK_TYPE_LEAGUE_SILVER,
	TopPeak3RankType = CRankData.RANK_TYPE_LEAGUE_GOLD,
	TopPeak4RankType = CRankData.RANK_TYPE_LEAGUE_PLATINUM,
	TopPeak5RankType = CRankData.RANK_TYPE_LEAGUE_KING,				// 27
	PartnerScoreRankType = CRankData.RANK_TYPE_GENERAL_FORCE,		// 28
}
