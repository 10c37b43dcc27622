/// <summary>
/// Drop jumps of the task go buttons (Utils.JumpPanel): the recharge screens, DROP_UI_TYPE_RECHARGE.
/// </summary>
public static class PanelEnums
{
	public enum PanelDef
	{
		UIPrivilege = 8,
		InitShop = 8,
	}
}
