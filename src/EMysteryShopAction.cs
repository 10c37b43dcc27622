/// <summary>
/// EMysteryShopAction, as its callers use it (CShopData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EMysteryShopAction
{
	QUERY = 0,
}
