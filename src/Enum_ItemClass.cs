/// <summary>
/// Item page of the treasures (17, CItemUnitData.IsTreasure).
/// </summary>
public enum Enum_ItemClass
{
	EIC_Treasure = 17,
}
