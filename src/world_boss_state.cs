/// <summary>
/// World boss status (CDuplicateData: 1 started, 2 dead): killed is 2.
/// </summary>
public enum world_boss_state
{
	WBS_KILLED = 2,
}
