/// <summary>
/// Panel ids HonorPanel compares and opens (CUIIDDefine / enUIPanelID): the honor screen (1124),
/// the boss screen (1112), the item exchange (1575); the equipment amount panel has no panel of its
/// name: left at a small number.
/// </summary>
public enum ENUM_UIPanel
{
	UIPanel_HonorShopPanel = 1124,
	UIPanel_BossMainPanel = 1112,
	UIPanel_EquipAmountPanel = 2,
	UIPanel_ItemExchangePanel = 1575,
}
