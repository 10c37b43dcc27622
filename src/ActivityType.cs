/// <summary>
/// ActivityType, as its callers use it (RedCloudZhenItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class ActivityType
{
	public const int TYPE_CopyAward = 0;
}
