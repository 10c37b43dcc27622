/// <summary>
/// Corps boss requests of CDuplicateData: the server's operation codes, Network.stCorpBossOpt.OPT_TYPE
/// (1 boss appearance/info, 2 time and life left, 3 damage ranking, 4 fight, 6 gold encouragement,
/// 7 encouragement bonus).
/// </summary>
public enum CorpBossOpt
{
	e_CorpBossCmd_QueryInfo = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_BOSS_APPEAR,
	e_CorpBossCmd_QueryStatus = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_QUERY_LEFT_INFO,
	e_CorpBossCmd_QueryDamageRank = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_QUERY_DAMAGE_LIST,
	e_CorpBossCmd_Fight = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_FIGHT_BOSS,
	e_CorpBossCmd_SpecialInspire = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_EMONEY_EXCITE,
	e_CorpBossCmd_QueryInspire = (int)Network.stCorpBossOpt.OPT_TYPE.TYPE_QUERY_EXCITE_ADDITION,
}
