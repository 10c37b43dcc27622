/// <summary>
/// Generals operation in stRoleOpt.ucActionType (NetworkMgr, MSG_GENERALS_OPT): Network.stRoleOpt.TYPE and
/// enGeneralsOptType, the codes CRoleData sends. Placing a general in the lineup has no code there:
/// enGeneralsOptType.ACT_GENERALS_EMBATTLE's 18. The all-ranks upgrade has none either: the next free code
/// after ACT_GENERALS_FATE_ACTIVE (21).
/// </summary>
public enum ROLE_UPDATE_TYPE
{
	ROLE_UPDATE_TYPE_BUY_SKIN = 15,		// ACT_GENERALS_BUY_SKIN
	ROLE_UPDATE_TYPE_WEAPON = 16,		// ACT_GENERALS_WEAPON_UPDATE
	ROLE_UPDATE_TYPE_SHOW_ON_GLOBAL = 17,		// ACT_GENERALS_SAVE_WORLD_SKIN
	ROLE_UPDATE_TYPE_SET_PHALNX = 18,		// enGeneralsOptType.ACT_GENERALS_EMBATTLE
	ROLE_UPDATE_TYPE_SKIN_ACTIVE = 19,		// ACT_GENERALS_SKIN_ACTIVE_TO_CLIENT
	ROLE_UPDATE_TYPE_WEAPON_ACTIVE = 20,		// ACT_GENERALS_WEAPON_ACTIVE_TO_CLIENT
	ROLE_UPDATE_TYPE_RANK_UPGRADE_ALL = 22,
}
