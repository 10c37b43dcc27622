/// <summary>
/// Panel id of ItemTipsPanel (1515, CUIIDDefine).
/// </summary>
public enum EUIType
{
	ItemTipsUI = 1515,
}
