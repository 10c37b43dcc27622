/// <summary>
/// NMRQ (ManZu) requests of CDuplicateData (CMsgManZuOpt): the server's operation codes,
/// Network.stManZuOpt.TYPE (1 step, 2 generals' life left, 3 fight, 4 auto battle, 5 buy times,
/// 6 reset).
/// </summary>
public enum ManZu
{
	e_ManZuCmd_Query = (int)Network.stManZuOpt.TYPE.TYPE_QUERY_MAN_ZU_STEP,
	e_ManZuCmd_QueryLeftLife = (int)Network.stManZuOpt.TYPE.TYPE_QUERY_GENERALS_LEFT_LIFE,
	e_ManZuCmd_Fight = (int)Network.stManZuOpt.TYPE.TYPE_FIGHT_MAN_ZU,
	e_ManZuCmd_Auto_Battle = (int)Network.stManZuOpt.TYPE.TYPE_FIGHT_AUTO_BATTLE,
	e_ManZuCmd_Buy_Times = (int)Network.stManZuOpt.TYPE.TYPE_FIGHT_BUY_TIMES,
	e_ManZuCmd_Reset = (int)Network.stManZuOpt.TYPE.TYPE_FIGHT_RESET_STEP,
}
