/// <summary>
/// AT, as its callers use it (LotteryEquipPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum AT
{
	equip_draw = 0,
}
