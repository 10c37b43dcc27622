/// <summary>
/// Panel ids of the guild war sub panels (CUIIDDefine / enUIPanelID).
/// </summary>
public enum FormClassID
{
	FormGuildWarSubAwardPanel = 6209,
	FormGuildWarSubBattleField = 6212,
	FormGuildWarSubBattleInfo = 6206,
}
