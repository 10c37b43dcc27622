/// <summary>
/// mount_currency_type, as its callers use it (AppearanceAndMountPanelSubMount). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum mount_currency_type
{
	BD = 0,
}
