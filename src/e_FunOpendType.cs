/// <summary>
/// Equipment functions of EquipPanelEquipContainer: function open ids of CFunOpenConfig.
/// </summary>
public enum e_FunOpendType
{
	EquipStren = CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH,			// 2007
	EquipAdvance = CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR,		// 2008
}
