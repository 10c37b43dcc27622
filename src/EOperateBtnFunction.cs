/// <summary>
/// EOperateBtnFunction, as its callers use it (OperateActiveRecruitItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class EOperateBtnFunction
{
	public const int EOBF_Recruit = 0;
}
