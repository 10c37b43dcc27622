/// <summary>
/// Item operation in stItemOpt.ucActType (NetworkMgr, MSG_ITEM): Network.stItemOpt.TYPE, the codes CItemData
/// sends (7 upgrade quality, 13 treasure star, 14 activate treasure, 17 break through).
/// </summary>
public enum ITEM_ACT_TYPE
{
	ITEM_ACT_TYPE_ADVANCE_QUALITY_SUCCESS = 7,		// ACT_ITEM_UPGRADE_QUALITY
	ITEM_ACT_TYPE_ADVANCE_QUALITY_FAIL = 8,		// ACT_ITEM_UPGRADE_QUALITY_FAIL
	ITEM_ACT_TYPE_UPGRADE_TREASURE = 13,		// ACT_ITEM_MEANING_UPGRADE
	ITEM_ACT_TYPE_ACTIVE_TREASURE = 14,		// ACT_ITEM_TREASURE_ACTIVE
	ITEM_ACT_TYPE_BREACH = 17,		// ACT_ITEM_BREAK_THROUGH
}
