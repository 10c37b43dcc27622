/// <summary>
/// Relation operation in the relation reply's ucOperate (NetworkMgr, MSG_USER_RELATION_OPT):
/// Network.stUserRelationOpt.TYPE (1-15, 19 and 20 are handled as numbers).
/// </summary>
public enum eUserRelationOptType
{
	USER_RELATION_OPT_ADD_IS_BLACK = 16,		// OPERATE_USER_RELATION_APPLY_ADD_FAIL_IN_BLACK
	USER_RELATION_OPT_DEL_BLACK_CLEAR_ALL = 17,		// OPERATE_USER_RELATION_BLACK_DELETE_ONE_KEY
	USER_RELATION_OPT_ADD_ALREADY_BLACK = 18,		// OPERATE_USER_RELATION_APPLY_ADD_FAIL_IN_MY_BLACK
}
