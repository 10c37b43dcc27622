/// <summary>
/// ENUM_ACTIVE_TYPE, as its callers use it (LotteryEquipExtremePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_ACTIVE_TYPE
{
	ENUM_ACTIVE_Active_50 = 0,
}
