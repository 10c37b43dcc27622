/// <summary>
/// ELuckyDrawType, as its callers use it (LotteryEquipExtremePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ELuckyDrawType
{
	ELDT_Extreme_One = 0,
	ELDT_Extreme_Ten = 1,
}
