/// <summary>
/// EEquipPosType, as its callers use it (CGuiZhenData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EEquipPosType
{
	EquipWeaponPos = 0,
}
