/// <summary>
/// CItem, as its callers use it (EquipUpgradeStarPanel). The fate slot is the god-weapon slot, position
/// 7 (CItemData.POS_ARTIFACT): RoleGrowUpPageEquipmentInfoPanel gates stars of position 7 by function
/// 2009, as EquipUpgradeStarPanel gates SLOT_FATE.
/// </summary>
public static class CItem
{
	public enum GoodsSlot
	{
		SLOT_FATE = 7,
	}
}
