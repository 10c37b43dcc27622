/// <summary>
/// ManZu, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ManZu
{
	e_ManZuCmd_Query = 0,
	e_ManZuCmd_QueryLeftLife = 1,
	e_ManZuCmd_Fight = 2,
	e_ManZuCmd_Buy_Times = 3,
	e_ManZuCmd_Auto_Battle = 4,
	e_ManZuCmd_Reset = 5,
}
