/// <summary>
/// ERoleType, as its callers use it (CFightRoleAnger). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ERoleType
{
	ROLETYPE_BOSS = 0,
}
