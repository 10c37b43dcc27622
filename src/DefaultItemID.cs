/// <summary>
/// DefaultItemID, as its callers use it (CommonBuySubHasTimePage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum DefaultItemID
{
	E_MONEY = 0,
}
