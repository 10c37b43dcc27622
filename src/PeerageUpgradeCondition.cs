/// <summary>
/// PeerageUpgradeCondition, as its callers use it (CPeerageUpgradeConditionUnitConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum PeerageUpgradeCondition
{
	AUTO_REQ_GONGXUN = 0,
	AUTO_REQ_LEVEL = 1,
	AUTO_REQ_OFFICERLEVEL = 2,
	AUTO_REQ_OFFICERLEVEL2 = 3,
	AUTO_REQ_VITALITYMAX = 4,
}
