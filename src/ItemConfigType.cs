/// <summary>
/// Treasure item pages (CItemTypeUnitConfig.nPageType): 17 and 18, CItemUnitData.IsTreasure's pages.
/// </summary>
public enum ItemConfigType
{
	ICT_BAOWU = 17,
	ICT_GUIZI = 18,
}
