/// <summary>
/// enActiveType, as its callers use it (LotteryEquipPanelTen). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum enActiveType
{
	ActiveType_LuckDrawDiscount = 0,
}
