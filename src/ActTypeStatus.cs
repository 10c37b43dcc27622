/// <summary>
/// ActTypeStatus, as its callers use it (ArenaPointPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ActTypeStatus
{
	ACT_TYPE_STATUS_END = 0,
}
