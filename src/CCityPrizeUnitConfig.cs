/// <summary>
/// Holds one city prize row of ints. Init fills them from a CSV row, and the getters return them
/// unchanged.
/// </summary>
public class CCityPrizeUnitConfig
{
    private int m_nID;
    private int m_nCityLevel = 0;
    private int m_nOfficalType = 0;
    private int m_nStone = 0;
    private int m_nGongXun = 0;
    private int m_nCovernmentItem = 0;
    public CCityPrizeUnitConfig()
    {    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nCityLevel
    {
        get
        {
            return m_nCityLevel;
        }

         
    }

    public int nOfficalType
    {
        get
        {
            return m_nOfficalType;
        }
    }

    public int nStone
    {
        get
        {
            return m_nStone;
        }
    }

    public int nGongXun
    {
        get
        {
            return m_nGongXun;
        }
    }

    public int nCovernmentItem
    {
        get
        {
            return m_nCovernmentItem;
        }
    }
    
    /// <summary>
    /// Reads five int columns: city level at column 0, then m_nOfficalType, m_nStone, m_nGongXun
    /// and m_nCovernmentItem at columns 1 to 4.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nCityLevel = td.GetValueI(nNext++);
        m_nOfficalType = td.GetValueI(nNext++);
        m_nStone = td.GetValueI(nNext++);
        m_nGongXun = td.GetValueI(nNext++);
        m_nCovernmentItem = td.GetValueI(nNext++);
    }
}
