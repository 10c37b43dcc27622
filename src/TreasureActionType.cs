/// <summary>
/// TreasureActionType, as its callers use it (TreasureItemInfoPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class TreasureActionType
{
	public const int TREASURE_ACTION_FORGING = 0;
	public const int TREASURE_ACTION_LEVELUP = 1;
	public const int TREASURE_ACTION_WASH = 2;
}
