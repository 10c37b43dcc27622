/// <summary>
/// ePanelNameType, as its callers use it (MainHUDMainPanelSubMyCityInfo). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class ePanelNameType
{
	public const int MiniMapPanel = 0;
}
