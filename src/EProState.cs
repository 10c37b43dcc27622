/// <summary>
/// EProState, as its callers use it (CSocialData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EProState
{
	PRO_QUERY_END_FLG = 0,
}
