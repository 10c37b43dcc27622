/// <summary>
/// EDuplicateTeamOpt, as its callers use it (CDuplicateData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EDuplicateTeamOpt
{
	EDTO_CreateTeam = 0,
	EDTO_JoinTeam = 1,
	EDTO_LeaveTeam = 2,
	EDTO_FightStart = 3,
	EDTO_QueryTimes = 4,
	EDTO_BuyTimes = 5,
	EDTO_InviteFriend = 6,
	EDTO_RefuseTeam = 7,
	EDTO_QueryMyTeamID = 8,
}
