/// <summary>
/// EPvPBattleType, as its callers use it (FightHudMainPanelSubTopInfo). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EPvPBattleType
{
	public const int PVP_BATTLE_TYPE_PURSUIT = 0;
}
