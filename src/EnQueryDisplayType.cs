/// <summary>
/// EnQueryDisplayType, as its callers use it (CRoleData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EnQueryDisplayType
{
	QD_GENERALS = 0,
	QD_PLAYER = 1,
	QD_SIMPLE_PLAYER = 2,
}
