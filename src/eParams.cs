/// <summary>
/// eParams, as its callers use it (OperateActiveRecruitPanel, OperateActiveRushShopDayItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eParams
{
	Eve_Para1 = 0,
}
