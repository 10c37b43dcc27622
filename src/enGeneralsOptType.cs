/// <summary>
/// Operations of the generals message (CMsgGeneralsOpt, 1405), as CRoleData sends them: the
/// server's action codes, Network.stRoleOpt.TYPE, which NetworkMgr's MSG_GENERALS_OPT handler reads
/// back (1 star, 2 rank, 3 level, 4 one-key level, 24 skill, 25 skill point ...). Placing a general
/// in the lineup has no code there: the free 18.
/// </summary>
public enum enGeneralsOptType
{
	ACT_GENERALS_STARUP = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_STAR_UPGRADE,						// 1
	ACT_GENERALS_RANKUP = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_RANK_UPGRADE,						// 2
	ACT_GENERALS_LEVELUP = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_LEV_UPGRADE,						// 3
	ACT_GENERALS_ALLLEVELUP = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_LEV_UPGRADE_ONE_KEY,			// 4
	ACT_GENERALS_PHALANX_UPGRADE = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_PHALANX_LEV_UPDATE,		// 6
	ACT_GENERALS_ACTIVE_MAP = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_MAP,							// 9
	ACT_GENERALS_LEVELRANKLEVELWASH = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_TRANSFER_ALL,			// 10
	ACT_GENERALS_ACTIVE = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_COMPOSE,							// 11
	ACT_GENERALS_MILITARYEXP_CONVERT_BYSOUL = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_FRAGMENT_RANK_CONVERT,	// 12
	ACT_GENERALS_MILITARYEXP_CONVERT_BYCMNSLV = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_COMMON_RANK_CONVERT,	// 13
	ACT_GENERALS_CHANGESKIN = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_CHANGE_SKIN,					// 14
	ACT_GENERALS_BUYSKIN = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_BUY_SKIN,							// 15
	ACT_GENERALS_WEAPON_UPGRADE = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_WEAPON_UPDATE,				// 16
	ACT_GENERALS_SAVESKIN = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_SAVE_WORLD_SKIN,					// 17
	ACT_GENERALS_EMBATTLE = 18,
	ACT_GENERALS_ADVANCED = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_ADVANCED,						// 23
	ACT_JNUPGRADE = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_SKILL_UPGRADE,							// 24
	ACT_JNBUYJNDIAN = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_SKILL_POINT_BUY,						// 25
	ACT_GENERALS_CHANGE_ARMY = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_CHANGE_ARMY,					// 27
	ACT_GENERALS_LEVELWASH = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_TRANSFER_LEV,					// 28
	ACT_GENERALS_RANKLEVELWASH = (int)Network.stRoleOpt.TYPE.ACT_GENERALS_TRANSFER_RANK_LEV,			// 29
}
