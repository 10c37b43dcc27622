/// <summary>
/// Holds one battle lose row of six ints (an ID, a type and four data values), filled by Init from
/// a CSV row and read through getters.
/// </summary>
public class CBattleLoseUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private int m_nData1 = 0;
    private int m_nData2 = 0;
    private int m_nData3 = 0;
    private int m_nData4 = 0;
    public CBattleLoseUnitConfig()
    {
    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public int nData1
    {
        get
        {
            return m_nData1;
        }
    }

    public int nData2
    {
        get
        {
            return m_nData2;
        }
    }

    public int nData3
    {
        get
        {
            return m_nData3;
        }
    }

    public int nData4
    {
        get
        {
            return m_nData4;
        }
    }

    /// <summary>
    /// Reads six int columns: ID at 0, type at 1, and data n at column n+1, so data 4 comes from
    /// column 5.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_nType = td.GetValueI(nNext++);
        m_nData1 = td.GetValueI(nNext++);
        m_nData2 = td.GetValueI(nNext++);
        m_nData3 = td.GetValueI(nNext++);
        m_nData4 = td.GetValueI(nNext++);
    }
}
