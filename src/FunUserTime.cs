/// <summary>
/// Use counter of the corps tasks done today (CorpSubTaskPanel): CommonDefine.FUN_USER_TYPE.
/// </summary>
public enum FunUserTime
{
	FUT_CORP_TASK = (int)CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_CORPS_TASK_TIMES,		// 13
}
