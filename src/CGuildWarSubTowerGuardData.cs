//----------------------------------
// GameLogic
//----------------------------------
public class CGuildWarSubTowerGuardData  
{
    public const int STATS_BATTLE = 1;		// 战斗状态

    /// <summary>
    /// State code; STATS_BATTLE above names the value 1.
    /// </summary>
    public int nStats;
    public int nTowerID;
    public int nGuardID;
    public long nUserID;
    public long nCorpsID;
    /// <summary>
    /// Name strings stay null until assigned.
    /// </summary>
    public string strUserName;
    public string strCorpsName;
    /// <summary>
    /// Each array starts with three zeroed slots.
    /// </summary>
    public int[] arrRoleTypeID = new int[3];
    public int[] arrRoleRank = new int[3];
    public int[] arrRoleLife = new int[3];
}
