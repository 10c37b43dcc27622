/// <summary>
/// Panel id of PlayerOptionPanel (1501, CUIIDDefine).
/// </summary>
public static class GameConst
{
	public enum EPanelID
	{
		PlayerInfoId = 1501,
	}
}
