/// <summary>
/// ELotteryTenMaxCount, as its callers use it (LotteryEquipExtremePanel, LotteryEquipExtremePanelTen). The max count is the ten draws'
/// results, the ten slots LotteryEquipExtremePanelTen holds.
/// </summary>
public enum ELotteryTenMaxCount
{
	ELTMC_MaxCount = 10,
}
