/// <summary>
/// EDuplicateBattleType, as its callers use it (FightHudMainPanelSubBattleState). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EDuplicateBattleType
{
	MULT_CAMP = 0,
	ELITE_CAMP = 1,
}
