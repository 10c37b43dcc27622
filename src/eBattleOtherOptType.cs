/// <summary>
/// Battle side effect in stBattleOtherOpt.ucActType (NetworkMgr, MSG_BATTLE_OTHER_OPT; both branches are
/// empty). Network.stBattleOtherOpt.TYPE has only 1 and 2: the horse fight results take the next codes.
/// </summary>
public enum eBattleOtherOptType
{
	BATTLE_OTHER_OPT_HORSEFIGHT_SUCCESS = 3,
	BATTLE_OTHER_OPT_HORSEFIGHT_FAIL = 4,
}
