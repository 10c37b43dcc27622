/// <summary>
/// EM_PS_Usetime_T, as its callers use it (ActionTaskSubActionTaskListPage): the use counter of the action
/// tasks handed in today, the server's counter id CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_TASK_PROACTIVE.
/// </summary>
public enum EM_PS_Usetime_T
{
	USE_TIME_TASK_COMPLETE = (int)CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_TASK_PROACTIVE,	// 6
}
