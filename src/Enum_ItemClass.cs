/// <summary>
/// Enum_ItemClass, as its callers use it (RoleGrowUpPageTreasureListPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum Enum_ItemClass
{
	EIC_Treasure = 0,
}
