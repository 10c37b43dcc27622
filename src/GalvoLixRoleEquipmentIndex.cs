/// <summary>
/// Role equipment slots of RoleGrowUpMainPanel: the treasure slots 8-11 (CConfigConfig.GetTreasurePositionOpenStar);
/// the unlock slot has no number in the code: the next one, 12.
/// </summary>
public enum GalvoLixRoleEquipmentIndex
{
	RoleEquipmentIndexFirstTreasure = 8,
	RoleEquipmentIndexSecondTreasure = 9,
	RoleEquipmentIndexThreeTreasure = 10,
	RoleEquipmentIndexFourTreasure = 11,
	RoleEquipmentIndexTreasureUnlock = 12,
}
