/// <summary>
/// Panel id of the guild war battle field panel (6212, CUIIDDefine).
/// </summary>
public enum UIPageEnum
{
	PAGEGuildSubWarBattleField = 6212,
}
