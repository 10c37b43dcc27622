/// <summary>
/// STskillclient, as its callers use it (CFightSkillArea). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class STskillclient
{
	public const int eBOOLEAN_FALSE = 0;
}
