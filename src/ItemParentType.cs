/// <summary>
/// ItemParentType, as its callers use it (EquipPanelEquipContainer). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ItemParentType
{
	Fragment = 0,
}
