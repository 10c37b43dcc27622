/// <summary>
/// Steps of the single battle message (CMsgSingleBattle, 2001), read back from stSingleBattle.ucSetInfo
/// by NetworkMgr: the server's codes, SET_INFO_TYPE in Network/PsiNetDefine.cs (YES, MID, OVER_WIN, OVER_LOSE).
/// </summary>
public enum eSingleBattleMsgOpType
{
	SINGLE_BATTLE_MSG_OP_START = 1,		// SET_INFO_TYPE.TYPE_SET_INFO_YES
	SINGLE_BATTLE_MSG_OP_CONTENT = 2,		// SET_INFO_TYPE.TYPE_SET_INFO_MID
	SINGLE_BATTLE_MSG_OP_WIN = 3,		// SET_INFO_TYPE.TYPE_SET_INFO_OVER_WIN
	SINGLE_BATTLE_MSG_OP_LOSE = 4,		// SET_INFO_TYPE.TYPE_SET_INFO_OVER_LOSE
}
