/// <summary>
/// Personal boss requests of CDuplicateData (CMsgBossOpt, 1022): the server's operation codes,
/// Network.stBossOpt.TYPE, which NetworkMgr's reply handler reads back (1 boss info, 6 buff,
/// 7 bought fight times).
/// </summary>
public enum EBossOpt
{
	BO_QueryRoleBossData = (int)Network.stBossOpt.TYPE.TYPE_QUERY_FIGHT_TIMES,		// 1
	BO_QueryBossDamage = (int)Network.stBossOpt.TYPE.TYPE_QUERY_DETAIL_DAMAGE,		// 2
	BO_QueryBossDamageList = (int)Network.stBossOpt.TYPE.TYPE_QUERY_DAMAGE_LIST,		// 3
	BO_JoinFight = (int)Network.stBossOpt.TYPE.TYPE_FIGHT_BOSS,						// 4
	BO_BuyBuff = (int)Network.stBossOpt.TYPE.TYPE_BOSS_EXCITE,						// 6
	BO_BuyFightTimes = (int)Network.stBossOpt.TYPE.TYPE_BOSS_BUY_FIGHT_TIMES,		// 7
}
