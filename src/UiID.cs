/// <summary>
/// UiID, as its callers use it (Battle). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UiID
{
	ID_equip_quality_upgrade = 0,
}
