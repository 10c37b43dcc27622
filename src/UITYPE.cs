/// <summary>
/// UITYPE, as its callers use it (TreasureMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class UITYPE
{
	public const int UIT_Treasure = 0;
}
