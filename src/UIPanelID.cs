/// <summary>
/// UIPanelID, as its callers use it (RedCloudMountainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UIPanelID
{
	ID_RedCloudExpedition = 0,
	ID_PopReward = 1,
}
