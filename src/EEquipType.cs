/// <summary>
/// EEquipType, as its callers use it (phalanxPanelSubAttrInfoPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EEquipType
{
	ETYPE_SKILL = 0,
}
