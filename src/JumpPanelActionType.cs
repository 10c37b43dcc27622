/// <summary>
/// JumpPanelActionType, as its callers use it (MainHUDMainPanelSubMyCityInfo). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class JumpPanelActionType
{
	public const int eAutoFindCity = 0;
}
