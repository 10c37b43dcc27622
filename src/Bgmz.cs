/// <summary>
/// Bgmz, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum Bgmz
{
	e_BgmzCmd_Query = 0,
	e_BgmzCmd_Fight = 1,
	e_BgmzCmd_AutoFight = 2,
	e_BgmzCmd_Buy_Times = 3,
}
