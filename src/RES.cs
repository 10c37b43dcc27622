/// <summary>
/// Panel id of TreasureItemInfoPanel (1601, CUIIDDefine).
/// </summary>
public enum RES
{
	COMMTREASUREINFOPANEL = CUIIDDefine.UI_TREASURE_ITEM_INFO_PANEL_ID,
}
