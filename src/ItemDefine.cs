/// <summary>
/// Item definitions as CItemTypeUnitConfig, CPeerageTypeUnitConfig and PlayerOptionPanel use them.
/// </summary>
public static class ItemDefine
{
	/// <summary>
	/// Treasure pages of CItemTypeUnitConfig.nPageType (17 and 18, as CItemUnitData.IsTreasure).
	/// </summary>
	public enum EPageType
	{
		treasure = 17,
		activity_treasure = 18,
	}

	/// <summary>
	/// Equipment slots of CItemTypeUnitConfig.nSpecificType (GetPositionName). Artifacts are 7
	/// (CItemUnitData: page 1, specific 7 is an artifact); the others are numbered as CItemData's slots (POS_*).
	/// Above 10 are treasure types.
	/// </summary>
	public enum ESpecificType
	{
		Specific_Weapon_Dual = 1,
		Specific_Weapon_Single = 2,
		Specific_Helment = 3,
		Specific_Clothes = 4,
		Specific_Shoes = 5,
		Specific_Jewely = 6,
		Specific_Artifact = 7,
	}

	// Award type ids of a peerage's awards (AwardInfo.awardTypeID): CommonDefine's AWARD_TYPE_ codes.
	public const int ITEM_TYPE_GUANJUE = CommonDefine.AWARD_TYPE_OFFICAL_MONEY;		// salary
	public const int ITEM_TYPE_GONGXUN = CommonDefine.AWARD_TYPE_GONG_XUN;
	public const int ITEM_TYPE_LING = CommonDefine.AWARD_TYPE_PROACTIVE_VALUE;		// orders: action points
	public const int ITEM_TYPE_MONEY = CommonDefine.AWARD_TYPE_MONEY;
	public const int ITEM_TYPE_RMB = CommonDefine.AWARD_TYPE_EMONEY;

	/// <summary>
	/// Gift items' page (PlayerOptionPanel). Not given by the code: the next page number after the
	/// ones it uses.
	/// </summary>
	public enum EItem_ItemPageType
	{
		Item_ItemPageType_Gift = 19,
	}
}
