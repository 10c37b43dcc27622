/// <summary>
/// EShopSubType, as its callers use it (LotteryEquipExtremePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EShopSubType
{
	ESST_Yuanbao = 0,
}
