/// <summary>
/// Item page types (CItemTypeUnitConfig.nPageType) the item tips tell apart: the numbers the code
/// uses for them elsewhere (1 equipment: CItemUnitData.IsEquipment; 17 and 18 the two treasure
/// pages: CItemUnitData.IsTreasure, shown together with the equipment).
/// </summary>
public enum BackpackPage
{
	EquipPage = 1,
	TreasurePage = 17,
	JewelPage = 18,
}
