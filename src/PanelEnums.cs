/// <summary>
/// PanelEnums, as its callers use it (CTaskData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class PanelEnums
{
	public enum PanelDef
	{
		UIPrivilege = 0,
		InitShop = 1,
	}
}
