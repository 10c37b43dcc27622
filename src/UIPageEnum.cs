/// <summary>
/// Panel id of the guild war battle field panel (6212, CUIIDDefine).
/// </summary>
public enum UIPageEnum
{
	PAGEGuildSubWarBattleField = CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL,
}
