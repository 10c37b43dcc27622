/// <summary>
/// FunConfigHeroVipType, as its callers use it (CorpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class FunConfigHeroVipType
{
	public const int CorpsBossMaxTime = 0;
}
