/// <summary>
/// PANEL, as its callers use it (SignPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum PANEL
{
	SIGN_PANEL = 0,
}
