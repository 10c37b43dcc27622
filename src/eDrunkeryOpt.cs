/// <summary>
/// Drunkery operation in stDrunkeryOpt.ucActType (NetworkMgr, MSG_DRUNKERY_OPT): Network.stDrunkeryOpt.TYPE,
/// the codes CCityInfoData sends (0 normal guess, 1 win model, 2 refresh, 3 award).
/// </summary>
public enum eDrunkeryOpt
{
	eDrunkeryOpt_Rob = 0,		// ACT_NORMAL
	eDrunkeryOpt_LimitRob = 1,		// ACT_WIN
	eDrunkeryOpt_Refresh = 2,		// ACT_REFRESH
	eDrunkeryOpt_GetAward = 3,		// ACT_AWARD
}
