/// <summary>
/// CPackageShopPanel, as its callers use it (MainHUDMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CPackageShopPanel
{
	public enum ShowType
	{
		SHOPPANEL = 0,
	}
}
