/// <summary>
/// Item page types (CItemTypeUnitConfig.nPageType) as CommonAward and ItemTipsSubInfoPage tell
/// them apart: 1 equipment (CItemUnitData.IsEquipment), 17 and 18 the treasure pages
/// (CItemUnitData.IsTreasure), 5 and 13 the fragment pages the shops handle together (13 the
/// equipment fragments: UIDuplicateSubDuplicatePoint). CommonAward's comments give its branches:
/// the first is equipment shown with its suit quality, the second the two fragment kinds.
/// </summary>
public enum EItemType
{
	Equip = 1,
	TreasureDebris = 1,
	Treasure = 5,
	SuitEquipIron = 13,
	Baowu = 17,
	TimeBaowu = 18,
}
