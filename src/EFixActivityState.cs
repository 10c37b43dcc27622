/// <summary>
/// EFixActivityState, as its callers use it (CSocialData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFixActivityState
{
	STATE_BEGIN = 0,
}
