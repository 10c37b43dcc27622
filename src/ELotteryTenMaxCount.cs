/// <summary>
/// ELotteryTenMaxCount, as its callers use it (LotteryEquipExtremePanel, LotteryEquipExtremePanelTen). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ELotteryTenMaxCount
{
	ELTMC_MaxCount = 0,
}
