/// <summary>
/// EOperationEntryType, as its callers use it (BigMapPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EOperationEntryType
{
	E_WORLD_BOSS_CITY = 0,
}
