/// <summary>
/// EAwardType, as its callers use it (FightHudMainPanelSubTopInfoBGMZDoor, TreasureActiveDuplicateButton, TreasureActiveDuplicateInfo). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EAwardType
{
	public const int AWARD_TYPE_BAGUAMEN = CAwardConfig.AWARD_TYPE_BGMZ_ONE_DUPLICATE_PRIZE;	// a gate's award, as the choose panel's cards read it
	public const int TreasureActiveMap = 1;
	public const int EAwardType_TreasureActiveStep = 2;
}
