/// <summary>
/// EBossOpt, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EBossOpt
{
	BO_QueryRoleBossData = 0,
	BO_BuyFightTimes = 1,
	BO_BuyBuff = 2,
	BO_QueryBossDamage = 3,
	BO_QueryBossDamageList = 4,
	BO_JoinFight = 5,
}
