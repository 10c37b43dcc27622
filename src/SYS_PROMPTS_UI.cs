/// <summary>
/// Panel ids of TipPanel (6004) and TitleMainPanel (1630), CUIIDDefine; the title upgrade tips have
/// no panel of their name: left at a small number.
/// </summary>
public enum SYS_PROMPTS_UI
{
	TIP_PANEL = 6004,
	TITLE_MAIN = 1630,
	TITLE_UPGRADE_TIPS = 2,
}
