/// <summary>
/// Panel id phalanxPanel compares: the phalanx panel (6030, CUIIDDefine).
/// </summary>
public enum EResPanelID
{
	ResPanelMultiPhalanxSetting = 6030,
}
