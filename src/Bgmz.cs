/// <summary>
/// BGMZ duplicate requests (CMsgBgmzOpt) of CDuplicateData: the server's operation codes,
/// Network.stBgmzOpt.TYPE (1 query joined, 2 fight, 4 buy times, 5 auto fight).
/// </summary>
public enum Bgmz
{
	e_BgmzCmd_Query = (int)Network.stBgmzOpt.TYPE.TYPE_QUERY_IS_ALREADY_JOIN,
	e_BgmzCmd_Fight = (int)Network.stBgmzOpt.TYPE.TYPE_FIGHT_BGMZ,
	e_BgmzCmd_Buy_Times = (int)Network.stBgmzOpt.TYPE.TYPE_BUY_FIGHT_TIMES,
	e_BgmzCmd_AutoFight = (int)Network.stBgmzOpt.TYPE.TYPE_AUTO_FIGHT_BGMZ,
}
