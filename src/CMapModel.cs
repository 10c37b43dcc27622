/// <summary>
/// CMapModel, as its callers use it (CSocialPortal). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CMapModel
{
	public const int MAP_TYPE_NORMAL = 0;
	public const int MAP_TYPE_MULTI_DUPLICATE = 1;
}
