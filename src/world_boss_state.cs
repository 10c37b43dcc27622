/// <summary>
/// world_boss_state, as its callers use it (MapTimerActivePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum world_boss_state
{
	WBS_KILLED = 0,
}
