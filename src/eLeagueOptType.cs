/// <summary>
/// League operation in stLeagueOpt.ucOperateType (NetworkMgr, MSG_LEAGUE): the server's code,
/// Network.stLeagueOpt.TYPE.
/// </summary>
public enum eLeagueOptType
{
	LEAGUE_OPT_BYU_FIGHT_TIMES = 7,		// stLeagueOpt.TYPE.ACT_BUY_FIGHT_TIMES
}
