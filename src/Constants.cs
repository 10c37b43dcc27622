/// <summary>
/// Constants, as its callers use it (LotteryEquipExtremePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class Constants
{
	public const int EItemID_EquipFragment = 0;
}
