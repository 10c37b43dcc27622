/// <summary>
/// Panel id of the equipment quality upgrade panel (1612, CUIIDDefine).
/// </summary>
public enum UiID
{
	ID_equip_quality_upgrade = CUIIDDefine.UI_EQUIP_UPGRADE_QUALITY_PANEL,
}
