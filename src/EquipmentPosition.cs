/// <summary>
/// EquipmentPosition, as its callers use it (EquipStrengthenPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EquipmentPosition
{
	ePOSITION_ARTIFACT = 0,
}
