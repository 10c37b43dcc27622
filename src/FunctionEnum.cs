/// <summary>
/// Use counter of the corps recruit draw (CorpMainSubActivePage): CommonDefine.FUN_USER_TYPE
/// (the corps lucky draw, as MainHUDMainPanel reads it: 34).
/// </summary>
public enum FunctionEnum
{
	FUN_CORPS_RECRUIT = (int)CommonDefine.FUN_USER_TYPE.FUN_USER_TYPE_CORPS_LUCKY_DRAW_TIMES,	// 34
}
