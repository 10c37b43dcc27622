/// <summary>
/// CHelp, as its callers use it (CorpMainSubActivePage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CHelp
{
	public enum CHelpEnum
	{
		CHelp_MainBoss = 0,
		CHelp_Formation = 1,
	}
}
