/// <summary>
/// ParamIndex, as its callers use it (RoleGrowUpPageTalentPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class ParamIndex
{
	public const int TalentUpgradeSuccess_OldTalent = 0;
	public const int TalentUpgradeSuccess_NewTalent = 1;
}
