/// <summary>
/// String table keys NetworkMgr shows as tips: CStringDefine's keys.
/// </summary>
public class eStringTable
{
	public const string MinRobInTheSameCorp = "MinRobInTheSameCorp";		// CStringDefine.STR_MIN_ROB_IN_THE_SAME_CORP
}
