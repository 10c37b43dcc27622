/// <summary>
/// DefineConst, as its callers use it (CorpSubRedPacketViewPanel, EquipUpgradeStarPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class DefineConst
{
	public enum UI_PANEL_TYPEID
	{
		SyndicateFiredPaperViewPanel = 0,
	}
	public const int MAX_EQUIP_STAR_LEVEL = 0;
}
