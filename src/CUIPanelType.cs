/// <summary>
/// CUIPanelType, as its callers use it (LuckDrawCriclePanel, Mail). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CUIPanelType
{
	MAIN_LUCK_DRAW_CIRCLE = 0,
	MAIN_MAIL_PANEL = 1,
}
