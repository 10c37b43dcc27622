/// <summary>
/// RoleGuildWarLeftLifeOptType, as its callers use it (CGuildWarData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum RoleGuildWarLeftLifeOptType
{
	RoleGuildWarLeftLifeOpt_QueryGuildWarTowerRoleHp = 0,
}
