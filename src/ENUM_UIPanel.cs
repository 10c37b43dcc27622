/// <summary>
/// Panel ids HonorPanel compares and opens (CUIIDDefine / enUIPanelID): the honor screen (1124),
/// the boss screen (1112), the item exchange (1575); the amount panel HonorPanel opens to add honor
/// with items is HonorBuyPanel (1125), which reads the area it leaves in CGlobalData.nHonorAreaID.
/// </summary>
public enum ENUM_UIPanel
{
	UIPanel_HonorShopPanel = 1124,
	UIPanel_BossMainPanel = 1112,
	UIPanel_EquipAmountPanel = 1125,
	UIPanel_ItemExchangePanel = 1575,
}
