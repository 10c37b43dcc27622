/// <summary>
/// ActivityState, as its callers use it (MapTimerActivePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ActivityState
{
	ACT_START = 0,
	ACT_END = 1,
}
