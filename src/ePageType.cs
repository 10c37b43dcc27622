/// <summary>
/// ePageType, as its callers use it (EquipPanelComposeContainer). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ePageType
{
	epageBuffBook = 0,
	epageIceBook = 1,
}
