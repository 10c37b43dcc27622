/// <summary>
/// Team duplicate requests of CDuplicateData (CMsgDuplicateTeamOpt): the server's codes,
/// Network.stDuplicateTeamOpt.TYPE.
/// </summary>
public enum EDuplicateTeamOpt
{
	/// <summary>
	/// Each value is cast from Network.stDuplicateTeamOpt.TYPE, so the codes sent follow that enum;
	/// the trailing numbers are only notes and will not change with it.
	/// </summary>
	EDTO_CreateTeam = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_CREATE_TEAM,				// 1
	EDTO_JoinTeam = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_JOIN_TEAM,					// 2
	EDTO_LeaveTeam = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_LEAVE_TEAM,				// 3
	EDTO_FightStart = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_START_TEAM_BATTLE,		// 4
	EDTO_QueryTimes = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_QUERY_LEFT_TIMES,		// 5
	EDTO_InviteFriend = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_INVITATE_FRIEND,		// 6
	/// <summary>
	/// The trailing numbers skip 7, 10 and 11, and this list has no members for those codes.
	/// </summary>
	EDTO_RefuseTeam = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_REFUSE_JOIN_TEAM,		// 8
	EDTO_QueryMyTeamID = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_MY_JOIN_TEAM_ID,		// 9
	EDTO_BuyTimes = (int)Network.stDuplicateTeamOpt.TYPE.TYPE_BUY_FIGHT_TIMES,			// 12
}
