/// <summary>
/// Panel id CorpBossPanel compares: the world boss panel (1116, CUIIDDefine).
/// </summary>
public enum EUIPanelType
{
	UIPANLE_WORLD_BOSS = 1116,
}
