/// <summary>
/// Holds one back award row with six ints and a name, filled by Init from a CSV row. The getters
/// only return what Init stored.
/// </summary>
public class CBackAwardUnitConfig
{
    private int m_nID = 0;
    private int m_nFunOpen = 0;
    private int m_nType = 0;
    private int m_nCostType = 0;
    private int m_nCost = 0;
    private int m_nLevel = 0;
    private string m_strName = string.Empty;
    public CBackAwardUnitConfig()
    {
    }
    
  public int nID
    {
        get
        {
            return m_nID;
        }
    }

    /// <summary>
    /// Returns m_nFunOpen, the value read from column 2.
    /// </summary>
    public int nFunOpenID
    {
        get
        {
            return m_nFunOpen;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public int nCostType
    {
        get
        {
            return m_nCostType;
        }
    }

    public int nCost
    {
        get
        {
            return m_nCost;
        }
    }

    public int nLevel
    {
        get
        {
            return m_nLevel;
        }
    }

    public string strName
    {
        get
        {
            return m_strName;
        }
    }

    /// <summary>
    /// The column order differs from the field order: ID at column 0, name as text at column 1,
    /// then fun open, type, cost type, cost and level at columns 2 to 6.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_strName = td.GetValue(nNext++);
        m_nFunOpen = td.GetValueI(nNext++);
        m_nType = td.GetValueI(nNext++);
        m_nCostType = td.GetValueI(nNext++);
        m_nCost = td.GetValueI(nNext++);
        m_nLevel = td.GetValueI(nNext++);
    }
}
