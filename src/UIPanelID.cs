/// <summary>
/// Panel ids RedCloudMountainPanel compares: its own (6020, CUIIDDefine); the reward pop-up has no
/// panel of its name: left at a small number.
/// </summary>
public enum UIPanelID
{
	ID_RedCloudExpedition = CUIIDDefine.UI_RED_CLOUD_MOUTAIN_PANEL,
	ID_PopReward = 1,
}
