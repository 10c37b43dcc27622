/// <summary>
/// ESystemModelID, as its callers use it (TeamBossPanel, TeamBossTeam). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ESystemModelID
{
	SYS_DAILY_TEAM_DUPLICATE = 0,
}
