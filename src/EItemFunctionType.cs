/// <summary>
/// EItemFunctionType, as its callers use it (ImageItemCostObject). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EItemFunctionType
{
	Money = 0,
	EMoney = 1,
	ExpeditionScore = 2,
	TreasureActivePoint = 3,
}
