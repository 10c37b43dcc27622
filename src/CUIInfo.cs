/// <summary>
/// CUIInfo, as its callers use it (FightResultPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CUIInfo
{
	public const int SkillName_Panel = 0;
}
