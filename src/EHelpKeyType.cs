/// <summary>
/// EHelpKeyType, as its callers use it (phalanxPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EHelpKeyType
{
	public const int ETYPE_MULTI_PHALANX = 0;
}
