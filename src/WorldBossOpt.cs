/// <summary>
/// World boss requests of CDuplicateData: the server's operation codes, Network.stWorldBossOpt.OPT_TYPE
/// (1 boss appearance/info, 2 time and life left, 3 damage ranking, 4 fight, 5/6 coin/gold
/// encouragement, 7 encouragement bonus).
/// </summary>
public enum WorldBossOpt
{
	e_WorldBossCmd_QueryInfo = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_BOSS_APPEAR,
	e_WorldBossCmd_QueryStatus = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_QUERY_LEFT_INFO,
	e_WorldBossCmd_QueryDamageRank = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_QUERY_DAMAGE_LIST,
	e_WorldBossCmd_Fight = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_FIGHT_BOSS,
	e_WorldBossCmd_NormalInspire = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_MONEY_EXCITE,
	e_WorldBossCmd_SpecialInspire = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_EMONEY_EXCITE,
	e_WorldBossCmd_QueryInspire = (int)Network.stWorldBossOpt.OPT_TYPE.TYPE_QUERY_EXCITE_ADDITION,
}
