/// <summary>
/// Panel id CorpBossPanel compares: its own, the guild boss panel (1117, CUIIDDefine).
/// </summary>
public enum EUIPanelType
{
	UIPANLE_WORLD_BOSS = 1117,
}
