/// <summary>
/// Panel ids of LuckDrawCriclePanel (3017) and the mail screen (1507): CUIIDDefine / enUIPanelID.
/// </summary>
public enum CUIPanelType
{
	MAIN_LUCK_DRAW_CIRCLE = CUIIDDefine.UI_LUCK_DRAW_CRICLE,
	MAIN_MAIL_PANEL = CUIIDDefine.UI_MAIL_MAIN_PANEL,
}
