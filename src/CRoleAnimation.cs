/// <summary>
/// CRoleAnimation, as its callers use it (CSocialPortal). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class CRoleAnimation
{
	public const int STATUS_STOP = 0;
}
