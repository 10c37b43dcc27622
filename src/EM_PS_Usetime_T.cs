/// <summary>
/// EM_PS_Usetime_T, as its callers use it (ActionTaskSubActionTaskListPage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EM_PS_Usetime_T
{
	USE_TIME_TASK_COMPLETE = 0,
}
