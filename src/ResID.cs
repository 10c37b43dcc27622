/// <summary>
/// Panel id of RankMainPanel (1509, CUIIDDefine).
/// </summary>
public enum ResID
{
	UI_RankPanlePanel = CUIIDDefine.UI_RANK_PANEL,
}
