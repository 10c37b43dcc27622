/// <summary>
/// Base of the treasure specific types (CItemTypeUnitConfig.GetPositionName: treasures are above 10;
/// TreasureItemListCell draws sprite x1, x2 ... for 11, 12 ...).
/// </summary>
public enum EItemSpecificType
{
	Treasure = 10,
}
