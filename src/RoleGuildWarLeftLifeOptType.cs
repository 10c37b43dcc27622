/// <summary>
/// RoleGuildWarLeftLifeOptType, as its callers use it (CGuildWarData): the guild war's query is 1054's
/// type 3, the type NetworkMgr's reply branch for it reads (1 and 2 are the treasure hunt's).
/// </summary>
public enum RoleGuildWarLeftLifeOptType
{
	RoleGuildWarLeftLifeOpt_QueryGuildWarTowerRoleHp = 3,
}
