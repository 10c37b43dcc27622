/// <summary>
/// DropType, as its callers use it (CItemDropUnitConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum DropType
{
	DROP_TYPE_ROLE = 0,
	DROP_TYPE_SEX = 1,
}
