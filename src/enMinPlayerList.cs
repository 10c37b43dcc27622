/// <summary>
/// enMinPlayerList, as its callers use it (CSocialData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum enMinPlayerList
{
	LIST_ADD_ATTACK_LIST = 0,
	LIST_ADD_REVENGE_LIST = 1,
	LIST_DEL_ATTACK_LIST = 2,
}
