/// <summary>
/// 竞技场排行 数据
/// </summary>
public class CArenaRankRecUnitData
{
    public int nID;
    public int nTime;
    public long nUserID;
    /// <summary>
    /// Old and new group type and rank sit side by side, so one record shows the change.
    /// </summary>
    public int nOldGroupType;
    public int nOldRank;
    public byte ucArenaFlag;
    public long nTargetID;
    public int nTargetLookface;
    public int nTargetLev;
    public byte ucWinFlag;
    public int nNewGroupType;
    public int nRank;
    public string szTargetName;

    public CArenaRankRecUnitData()
    {
        
    }
}
