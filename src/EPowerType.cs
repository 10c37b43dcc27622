/// <summary>
/// EPowerType, as its callers use it (OperateActivePanelSubLayoutItem10). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EPowerType
{
	EPower_CostEMoney = 0,
}
