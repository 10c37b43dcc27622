/// <summary>
/// ENUM_UIPanel, as its callers use it (HonorPanel, ItemExchangePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ENUM_UIPanel
{
	UIPanel_HonorShopPanel = 0,
	UIPanel_BossMainPanel = 1,
	UIPanel_EquipAmountPanel = 2,
	UIPanel_ItemExchangePanel = 3,
}
