/// <summary>
/// EWorldBossStatus, as its callers use it (BigMapPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EWorldBossStatus
{
	EWBS_RUNNING = 0,
}
