/// <summary>
/// EAwardType, as its callers use it (FightHudMainPanelSubTopInfoBGMZDoor, TreasureActiveDuplicateButton, TreasureActiveDuplicateInfo). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EAwardType
{
	public const int AWARD_TYPE_BAGUAMEN = 0;
	public const int TreasureActiveMap = 1;
	public const int EAwardType_TreasureActiveStep = 2;
}
