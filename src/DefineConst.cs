/// <summary>
/// The red packet view panel's id (CorpSubRedPacketViewPanel, 6116 in CUIIDDefine) and the highest
/// equipment star EquipUpgradeStarPanel draws (CommonDefine.MAX_STAR, 5).
/// </summary>
public static class DefineConst
{
	public enum UI_PANEL_TYPEID
	{
		SyndicateFiredPaperViewPanel = CUIIDDefine.UI_CORP_SUB_RED_PACKET_VIEW_PANEL,
	}
	public const int MAX_EQUIP_STAR_LEVEL = CommonDefine.MAX_STAR;
}
