/// <summary>
/// Holds one auction row as nine read-only ints. Init fills them from a CSV row, and the getters
/// only return the stored values, which stay 0 until Init runs.
/// </summary>
public class CAuctionsUnitConfig
{
    private int m_nID = 0;
    private int m_nBatchID = 0;
    private int m_nItemID = 0;
    private int m_nItemCount = 0;
    private int m_nStartPrice = 0;
    private int m_nFinalPrice = 0;
    private int m_nRate = 0;
    private int m_nLiveSecond = 0;
    private int m_nBuyLimit = 0;


    public CAuctionsUnitConfig()
    {
    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nBatchID
    {
        get
        {
            return m_nBatchID;
        }
    }

    public int nItemID
    {
        get
        {
            return m_nItemID;
        }
    }

    public int nItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int nStartPrice
    {
        get
        {
            return m_nStartPrice;
        }
    }

    public int nFinalPrice
    {
        get
        {
            return m_nFinalPrice;
        }
    }

    public int nRate
    {
        get
        {
            return m_nRate;
        }
    }

    public int nLiveSecond
    {
        get
        {
            return m_nLiveSecond;
        }
    }

    public int nBuyLimit
    {
        get
        {
            return m_nBuyLimit;
        }
    }

    /// <summary>
    /// Reads nine int columns in field order: ID at column 0, batch at 1, item at 2, count at 3,
    /// start and final price at 4 and 5, rate at 6, live seconds at 7 and buy limit at 8.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData data)
    {
        // The post-increment makes each read use the current index and then advance it, so
        // inserting or reordering a line shifts every later column.
        int nNext = 0;
        m_nID = data.GetValueI(nNext++);
        m_nBatchID = data.GetValueI(nNext++);
        m_nItemID = data.GetValueI(nNext++);
        m_nItemCount = data.GetValueI(nNext++);
        m_nStartPrice = data.GetValueI(nNext++);
        m_nFinalPrice = data.GetValueI(nNext++);
        m_nRate = data.GetValueI(nNext++);
        m_nLiveSecond = data.GetValueI(nNext++);
        m_nBuyLimit = data.GetValueI(nNext++);
    }
}
