/// <summary>
/// eAnimationStatus, as its callers use it (CFightCheckOverlap). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eAnimationStatus
{
	Dead = 0,
}
