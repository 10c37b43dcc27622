/// <summary>
/// EHelpTypes, as its callers use it (TreasureSubInheritPage). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EHelpTypes
{
	public const int EHelp_TreasureInheritPanel = 0;
}
