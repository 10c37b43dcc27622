/// <summary>
/// Treasure item pages (CItemTypeUnitConfig.nPageType) the treasure screens pick a background by:
/// the two treasure page numbers of CItemUnitData.IsTreasure (17, 18). Which of the two is which
/// is not given by the code (both get the same sprite).
/// </summary>
public enum EItemPageType
{
	EIPT_SHAPED_PART = 17,
	Story = 18,
}
