/// <summary>
/// SYS_PROMPTS_UI, as its callers use it (TitleMainPanel, TipPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum SYS_PROMPTS_UI
{
	TIP_PANEL = 0,
	TITLE_MAIN = 1,
	TITLE_UPGRADE_TIPS = 2,
}
