/// <summary>
/// Panel ids of LuckDrawCriclePanel (3017) and the mail screen (1507): CUIIDDefine / enUIPanelID.
/// </summary>
public enum CUIPanelType
{
	MAIN_LUCK_DRAW_CIRCLE = 3017,
	MAIN_MAIL_PANEL = 1507,
}
