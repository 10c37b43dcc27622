/// <summary>
/// World and corps boss operation in the boss replies' ucType (NetworkMgr, MSG_WORLD_BOSS_OPT and
/// MSG_CORPS_BOSS_OPT): Network.stWorldBossOpt.OPT_TYPE / stCorpBossOpt.OPT_TYPE, which share their codes
/// (1, 2 and 5 are handled as numbers).
/// </summary>
public enum eWorldBossOpt
{
	eWorldBossOpt_Excite = 6,		// TYPE_EMONEY_EXCITE
	eWorldBossOpt_ExciteRefresh = 7,		// TYPE_QUERY_EXCITE_ADDITION
	eWorldBossOpt_Die = 8,		// TYPE_BOSS_DIE
	eWorldBossOpt_ExciteFail = 9,		// TYPE_MONEY_EXCITE_FAIL
}
