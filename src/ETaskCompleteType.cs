/// <summary>
/// ETaskCompleteType, as its callers use it (OperateActivePanelSubLayoutItem45). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ETaskCompleteType
{
	LegionWar = 0,
}
