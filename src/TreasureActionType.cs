/// <summary>
/// Treasure screen actions (CGlobalData.nowSelectTreasureAction) TreasureItemInfoPanel opens on:
/// the numbers of CommonDefine.NOW_SELECT_TREASURE_ACTION that CUIPanelContral sets (not numbered
/// by the code: 1 forging, 2 upgrade, 3 wash).
/// </summary>
public static class TreasureActionType
{
	public const int TREASURE_ACTION_FORGING = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_FORGING;
	public const int TREASURE_ACTION_LEVELUP = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_UPGRADE;
	public const int TREASURE_ACTION_WASH = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_WASH;
}
