/// <summary>
/// UI_PANEL_TYPE, as its callers use it (FightResultPanel.Sub.Lose). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UI_PANEL_TYPE
{
	FirstPay = 0,
	SubPanelPayVipGift = 1,
}
