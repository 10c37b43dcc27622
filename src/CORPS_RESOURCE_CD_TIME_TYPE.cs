/// <summary>
/// CORPS_RESOURCE_CD_TIME_TYPE, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CORPS_RESOURCE_CD_TIME_TYPE
{
	CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_BOSS = 0,
	CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_USER = 1,
}
