/// <summary>
/// EFunction, as its callers use it (TreasureActivePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFunction
{
	EFun_Duplicate_Active = 0,
}
