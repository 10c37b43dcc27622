/// <summary>
/// Panel id of TreasureItemInfoPanel (1601, CUIIDDefine).
/// </summary>
public enum RES
{
	COMMTREASUREINFOPANEL = 1601,
}
