/// <summary>
/// Panel ids LotteryEquipExtremePanel compares and closes (CUIIDDefine), and the shop as a drop
/// jump (Utils.JumpPanel's DROP_UI_TYPE_SHOP).
/// </summary>
public enum ENUM_UIID
{
	ENUM_SHOP = (int)DROP_UI_TYPE.DROP_UI_TYPE_SHOP,										// 7
	ENUM_LOTTERY_EQUIP_PANEL = CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID,				// 1104
	ENUM_LOTTERY_EQUIP_EXTREME_PANEL = CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID,	// 1128
}
