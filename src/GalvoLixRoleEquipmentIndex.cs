/// <summary>
/// GalvoLixRoleEquipmentIndex, as its callers use it (RoleGrowUpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum GalvoLixRoleEquipmentIndex
{
	RoleEquipmentIndexFirstTreasure = 0,
	RoleEquipmentIndexSecondTreasure = 1,
	RoleEquipmentIndexThreeTreasure = 2,
	RoleEquipmentIndexFourTreasure = 3,
	RoleEquipmentIndexTreasureUnlock = 4,
}
