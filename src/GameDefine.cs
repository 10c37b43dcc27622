/// <summary>
/// Shared definitions of the friend relations (CUserRelationData) and the world monster event
/// (CWorldMonsterData).
/// </summary>
public static class GameDefine
{
	/// <summary>
	/// Operations of the relation message (CMsgUserRelationOpt, 1414): the server's operation codes,
	/// Network.stUserRelationOpt.TYPE, which NetworkMgr's MSG_USER_RELATION_OPT handler reads back.
	/// </summary>
	public enum USER_RELATION_TYPE
	{
		USER_RELATION_ADD_USER = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_ADD,							// 1
		USER_RELATION_DEL_USER = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_DEL,							// 2
		USER_RELATION_OTHER_ADD_USER = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_OTHER_ADD,				// 4
		USER_RELATION_GIVE_STRENGTH = (int)Network.stUserRelationOpt.TYPE.PERATE_USER_RELATION_GIVE_STRENGTH,			// 5
		USER_RELATION_AUTO_GIVE = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_GIVE_STRENGTH_ONE_KEY,		// 6
		USER_RELATION_RECEIVE_STRENGTH = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_DRAW_GIVE_STRENGTH,	// 7
		USER_RELATION_AUTO_RECEIVE = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_DRAW_GIVE_STRENGTH_ONE_KEY,	// 8
		USER_RELATION_APPLY_ADD_USER = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_APPLY_ADD,				// 9
		USER_RELATION_QUERY_APPLY = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_QUERY_APPLY_LIST,			// 13
		USER_RELATION_AUTO_AGREE = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_AGREE_ADD_ONE_KEY,			// 14
		USER_RELATION_AUTO_REFUSE = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_REFUSE_ADD_ONE_KEY,		// 15
		USER_RELATION_CLEAR_BLACK_USER = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_BLACK_DELETE_ONE_KEY,	// 17
		USER_RELATION_AGREE_ADD = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_AGREE_ADD,					// 19
		USER_RELATION_REFUSE_ADD = (int)Network.stUserRelationOpt.TYPE.OPERATE_USER_RELATION_REFUSE_ADD,				// 20
	}

	/// <summary>
	/// Relation list asked for / acted on: Network.stUserRelationOpt.RELATION_TYPE (1 the blacklist).
	/// </summary>
	public enum USER_RELATION_QUERY_TYPE
	{
		USER_RELATION_QUERY_ALL_BLACK_USER = (int)Network.stUserRelationOpt.RELATION_TYPE.USER_RELATION_BLACK,	// 1
	}

	/// <summary>
	/// Use counters of the friends' strength gifts: CFunOpenConfig.FUN_USER_TYPE_FRIEND_STRENGTH_*.
	/// </summary>
	public enum USER_TIME_OPT_TYPE
	{
		USER_TIME_FRIEND_SEND_STRENGTH_TIMES = CFunOpenConfig.FUN_USER_TYPE_FRIEND_STRENGTH_GIVE_TIMES,		// 87
		USER_TIME_FRIEND_RECEIVE_STRENGTH_TIMES = CFunOpenConfig.FUN_USER_TYPE_FRIEND_STRENGTH_DRAW_TIMES,	// 88
	}

	/// <summary>
	/// World monster event state the server sends (CWorldMonsterData.UpdateActivifyState); the code
	/// gives no numbers: 0 ended, 1 started.
	/// </summary>
	public enum ACTIFVIFY_WORLD_MONSTER_STATE
	{
		ACTIFVIFY_END = 0,
		ACTIFVIFY_START = 1,
	}

	/// <summary>
	/// CD type asked for by CWorldMonsterData (CData.playerInfo.QueryCDInfo); the code gives no number:
	/// the one its answer is read as (CDTimeType.CD_TIME_TYPE_WORLD_MONSTER), as the other cooldowns are asked.
	/// </summary>
	public enum CTIMER_ASK_TYPE
	{
		CD_ASK_WORLD_MONSTER_FREE = 907,
	}
}
