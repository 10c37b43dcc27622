/// <summary>
/// eConfigIndex, as its callers use it (MainHUDMainPanelSubNotice). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eConfigIndex
{
	VIRTUAL_NOTICE_CHECK = 0,
}
