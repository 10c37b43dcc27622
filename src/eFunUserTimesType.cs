/// <summary>
/// Daily use counters read with CPlayerInfoData.GetFunUserTime (NetworkMgr, expedition replies):
/// CommonDefine.FUN_USER_TYPE.
/// </summary>
public enum eFunUserTimesType
{
	FUN_USER_TIMES_RESET_EXPEDITION_DUPLICATE = 55,		// FUN_USER_TYPE_RESET_EXPEDITION_TIMES
}
