/// <summary>
/// EItemDropType, as its callers use it (ItemTipsSubHelpPage, ItemTipsPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EItemDropType
{
	NormalDuplicateWipe = 0,
	EssenceDuplicateWipe = 1,
	ManualActivity = 2,
	Shop = 3,
	Honour = 4,
	NormalDuplicate = 5,
	EssenceDuplicate = 6,
}
