/// <summary>
/// Functions of EquipStrengthenPanel: function open ids of CFunOpenConfig. Quick buy has no id
/// there: the next free id of the equipment group.
/// </summary>
public enum FunctionOpenIds
{
	FUNCTION_ID_EQUIPSTRENGTH = CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH,	// 2007
	FUNCTION_ID_QUICKBUY = 2019,
}
