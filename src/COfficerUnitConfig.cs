/// <summary>
/// Holds one officer rank row. Init reads nine cells in order into private fields that read-only
/// properties return: ID in column 0, the name in column 1, then seven integer bonuses in columns 2
/// to 8, ending with vitality. Each bonus is a whole-number percentage, so a cell value of 15 means
/// fifteen percent, not 0.15. Unlike the integer fields, m_strName has no initializer, so it stays
/// null until Init runs.
/// </summary>
public class COfficerUnitConfig
{
    private int m_nID = 0;
    private string m_strName;
    private int m_nGongxunAdd = 0;
    private int m_nOfficalMoneyAdd = 0;
    private int m_nMoneyAdd = 0;
    private int m_nArenaScoreAdd = 0;
    private int m_nTreasureChallengeScoreAdd = 0;
    private int m_nTacticsAdd = 0;
    private int m_nVitalityAdd = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public string strName
    {
        get { return m_strName; }
    } // 阶级名
    public int nGongxunAdd
    {
        get { return m_nGongxunAdd; }
    } // 战功增益百分比
    public int nOfficalMoneyAdd
    {
        get { return m_nOfficalMoneyAdd; }
    } // 官爵俸禄增益百分比
    public int nMoneyAdd
    {
        get { return m_nMoneyAdd; }
    } // 金币增益百分比
    public int nArenaScoreAdd
    {
        get { return m_nArenaScoreAdd; }
    } // 军功增益百分比
    public int nTreasureChallengeScoreAdd
    {
        get { return m_nTreasureChallengeScoreAdd; }
    } // 精忠增益百分比
    public int nTacticsAdd
    {
        get { return m_nTacticsAdd; }
    } // 战术点增益百分比
    public int nVitalityAdd
    {
        get { return m_nVitalityAdd; }
    } // 活力增益百分比

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_strName = td.GetValue(nColumn++);
        m_nGongxunAdd = td.GetValueI(nColumn++);
        m_nOfficalMoneyAdd = td.GetValueI(nColumn++);
        m_nMoneyAdd = td.GetValueI(nColumn++);
        m_nArenaScoreAdd = td.GetValueI(nColumn++);
        m_nTreasureChallengeScoreAdd = td.GetValueI(nColumn++);
        m_nTacticsAdd = td.GetValueI(nColumn++);
        m_nVitalityAdd = td.GetValueI(nColumn++);
    }
}
