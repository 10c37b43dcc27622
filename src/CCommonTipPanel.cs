/// <summary>
/// CCommonTipPanel, as its callers use it (MainHUDMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CCommonTipPanel
{
	public enum Type
	{
		TYPE_MONEY = 0,
		TYPE_EMONEY = 1,
		TYPE_SHOUSTRENGTH = 2,
		TYPE_STRENGTH = 3,
	}
}
