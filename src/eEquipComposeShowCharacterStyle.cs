/// <summary>
/// eEquipComposeShowCharacterStyle, as its callers use it (EquipPanelComposeContainer). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eEquipComposeShowCharacterStyle
{
	Large = 0,
	Medium = 1,
}
