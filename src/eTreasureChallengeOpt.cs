/// <summary>
/// Treasure challenge operation in stTreasureChallengeOpt.ucType (NetworkMgr, MSG_TREASURE_CHALLENGE_OPT):
/// Network.stTreasureChallengeOpt.TYPE, the codes CDuplicateData sends (TreasureChallenge). The sweep (8)
/// is followed by a fresh query; the fighters' life reset (9) by a left-life query and a fresh query.
/// </summary>
public enum eTreasureChallengeOpt
{
	eQueryDuplicateStep = 0,		// TYPE_QUERY_TREASURE_CHALLENGE_DUPLICATE
	eEnterDuplicate = 1,		// TYPE_ENTER_TREASURE_CHALLENGE_DUPLICATE
	eResetDuplicate = 2,		// TYPE_RESET_TREASURE_CHALLENGE_DUPLICATE
	eQueryScore = 3,		// TYPE_QUERY_TREASURE_CHALLENGE_SCORE
	eBuyTimes = 4,		// TYPE_BUY_TREASURE_CHALLENGE_TIMES
	eTreasureChallengeAward = 5,		// TYPE_AWARD_TREASURE_CHALLENGE
	eBuyResetTimes = 6,		// TYPE_BUY_TREASURE_CHALLENGE_RESET_TIMES
	eBuyBuff = 7,		// TYPE_BUY_TREASURE_CHALLENGE_BUFF
	eBruteEmpty = 8,		// TYPE_TREASURE_AUTO
	eBruteEnter = 9,		// TYPE_TREASURE_RESET_LIFE
}
