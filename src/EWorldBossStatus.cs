/// <summary>
/// World boss status (CDuplicateData: 1 started, 2 dead): running is 1.
/// </summary>
public enum EWorldBossStatus
{
	EWBS_RUNNING = 1,
}
