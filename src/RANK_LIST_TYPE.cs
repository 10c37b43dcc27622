/// <summary>
/// Rank types as RankLineCell draws their rows: the server's rank type codes (CRankData.RANK_TYPE_*).
/// The honor boards are 14-19 (RankLineCell's comment; HONOR_TYPE_BASE 13), 4 is the offical row
/// and 6 the arena (RankLineCell); the others by what each row shows.
/// </summary>
public enum RANK_LIST_TYPE
{
	USER = CRankData.RANK_TYPE_FORCE,						// 1: fight value
	LEVEL = CRankData.RANK_TYPE_LEVEL,						// 2: level
	OFFICAL = CRankData.RANK_TYPE_GONG_XUN,					// 4: peerage and merit
	DUPLICATE_STAR = CRankData.RANK_TYPE_DUPLICATE_STAR,	// 5
	PVPComp = CRankData.RANK_TYPE_ARENA,					// 6
	CORP = CRankData.RANK_TYPE_CORPS,						// 12
	ZHEN_FA = CRankData.RANK_TYPE_ZHEN_FA,					// 13
	HONOR_ACTIVITY_KILL = CRankData.RANK_TYPE_HONOR_LAND,	// 14
	HONOR_ACTIVITY_PROGRESS = CRankData.RANK_TYPE_HONOR_CLOUD,	// 19
	MAX_STAR_RECORD = CRankData.RANK_TYPE_CORPS_FORCE,		// 20: corps with fight value
	LEAGUE_MATCH = CRankData.RANK_TYPE_LEAGUE_BRONZE,		// 23
	LEAGUE_SUPPORT = CRankData.RANK_TYPE_LEAGUE_KING,		// 27
	PVP_STAR = CRankData.RANK_TYPE_GENERAL_FORCE,			// 28: a partner's fight value
	DUPLICATE = CRankData.RANK_TYPE_RANK_DUPLICATE,			// 29: a duplicate step
}
