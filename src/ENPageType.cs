/// <summary>
/// ENPageType, as its callers use it (ResRecoverSubCellItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENPageType
{
	Strength = 0,
	Force = 1,
}
