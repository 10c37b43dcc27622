/// <summary>
/// ePageType, as its callers use it (EquipPanelComposeContainer): the range of the compose books'
/// page types, the scrolls CItemTypeConfig.GetComposeRandomBook offers (30 white to 34 orange).
/// </summary>
public enum ePageType
{
	epageBuffBook = CItemTypeConfig.ITEM_PAGE_TYPE_SCROLL_CONSUME_WHITE,
	epageIceBook = CItemTypeConfig.ITEM_PAGE_TYPE_SCROLL_CONSUME_ORANGE,
}
