/// <summary>
/// Panel ids the lost-fight screen reopens after the scene load: the first charge panel (1119); the
/// VIP gift sub page has no panel of its name: left at a small number.
/// </summary>
public enum UI_PANEL_TYPE
{
	FirstPay = 1119,
	SubPanelPayVipGift = 1,
}
