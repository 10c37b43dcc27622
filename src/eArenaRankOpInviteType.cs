/// <summary>
/// Arena operation in stArenaRankOpt.ucActType (NetworkMgr, MSG_ARENA_RANK_OPT): Network.stArenaRankOpt.TYPE
/// (1, 2, 3 and 12 are handled as numbers). The rank the server notifies (8) is the new rank
/// CArenaData.UpdateArenaRank stores; the paid refresh (7) changes the day's counts (fun users sync).
/// </summary>
public enum eArenaRankOpInviteType
{
	ARENA_RANK_OP_ACT_INVITE_CODE_FIGHT_WIN = 5,		// ACT_TYPE_WIN
	ARENA_RANK_OP_ACT_INVITE_CODE_FIGHT_LOSE = 6,		// ACT_TYPE_FAIL
	ARENA_RANK_OP_ACT_INVITE_CODE_YOUWHO_BEFORE_SWAP = 7,		// ACT_TYPE_REFRESH
	ARENA_RANK_OP_ACT_INVITE_CODE_GET_MY_RANK = 8,		// ACT_TYPE_UPDATE_RANK
	ARENA_RANK_OP_ACT_INVITE_CODE_DRAWE_ACH_PRIZE = 10,		// ACT_TYPE_DRAW_ACH_PRIZE
	ARENA_RANK_OP_ACT_INVITE_CODE_DRAWE_DAILY_PRIZE = 11,		// ACT_TYPE_DRAW_DAYILY_PRIZE
}
