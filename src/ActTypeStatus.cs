/// <summary>
/// ActTypeStatus, as its callers use it (ArenaPointPanel): the arena reply type that ends a claim-all,
/// stArenaRankOpt.TYPE.ACT_TYPE_DRAW_DAYILY_PRIZE_ONE_KEY.
/// </summary>
public enum ActTypeStatus
{
	ACT_TYPE_STATUS_END = 12,
}
