/// <summary>
/// EPanelStartType, as its callers use it (OperateActivePanelSubLayout6). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EPanelStartType
{
	WingMain = 0,
}
