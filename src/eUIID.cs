/// <summary>
/// eUIID, as its callers use it (TitlePrivilageListPanel, TitleTypeInfoPanel, TitleUpgradeResultPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class eUIID
{
	public enum UTUIName
	{
		Privilage = 0,
		TitleTypeInfo = 1,
		TitleResult = 2,
	}
}
