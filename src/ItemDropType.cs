/// <summary>
/// Drop types of an item's source (CItemDropSubUnitConfig.nDropType): Utils.JumpPanel's duplicate
/// jumps, DROP_UI_TYPE_COMMON_DUPLICATE (4) and DROP_UI_TYPE_ELITE_DUPLICATE (5).
/// </summary>
public enum ItemDropType
{
	ITEM_DROP_TYPE_DUPLICATE_NORMAL = 4,
	ITEM_DROP_TYPE_DUPLICATE_ELITE = 5,
}
