/// <summary>
/// BroadCastTwistType, as its callers use it (MainHUDMainPanelSubNotice). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum BroadCastTwistType
{
	TYPE_NOTICE = 0,
}
