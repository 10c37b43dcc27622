/// <summary>
/// Panel ids of TipPanel (6004) and TitleMainPanel (1630), CUIIDDefine; the title upgrade tips have
/// no panel of their name: left at a small number.
/// </summary>
public enum SYS_PROMPTS_UI
{
	TIP_PANEL = CUIIDDefine.UI_COMMON_TIP_PANEL_ID,
	TITLE_MAIN = CUIIDDefine.UI_TITLE_MAIN_PANEL,
	TITLE_UPGRADE_TIPS = 2,
}
