/// <summary>
/// Equipment position of the god weapon (CommonDefine.R_Equip_Pos: 7).
/// </summary>
public enum EEquipPosType
{
	EquipWeaponPos = 7,
}
