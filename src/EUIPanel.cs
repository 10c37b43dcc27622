/// <summary>
/// Panel id of the team boss panel (1114, CUIIDDefine).
/// </summary>
public enum EUIPanel
{
	EUIP_TeamBossMainPanel = 1114,
}
