/// <summary>
/// PARAM, as its callers use it (FamilyHUDMainPanel, FamilySubFireAward). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class PARAM
{
	public const int FIRST = 0;
	public const int SECOND = 1;
	public const int THIRED = 2;
}
