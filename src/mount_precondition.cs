/// <summary>
/// mount_precondition, as its callers use it (AppearanceAndMountPanelSubMount). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum mount_precondition
{
	VIP = 0,
	_RANK = 1,
	CHONGZHI = 2,
	ACTIVE = 3,
}
