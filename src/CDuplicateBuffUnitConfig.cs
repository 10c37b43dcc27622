/// <summary>
/// Holds one duplicate buff row: an ID and three groups of status, target, range type and damage
/// type, numbered 1 to 3. All are ints, filled by Init from a CSV row and exposed read-only.
/// </summary>
public class CDuplicateBuffUnitConfig
{
    private int m_nID = 0;
    private int m_nStatus1 = 0;
    private int m_nTarget1 = 0;
    private int m_nRangeType1 = 0;
    private int m_nDamageType1 = 0;
    private int m_nStatus2 = 0;
    private int m_nTarget2 = 0;
    private int m_nRangeType2 = 0;
    private int m_nDamageType2 = 0;
    private int m_nStatus3 = 0;
    private int m_nTarget3 = 0;
    private int m_nRangeType3 = 0;
    private int m_nDamageType3 = 0;

    public CDuplicateBuffUnitConfig()
    {
    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nStatus1
    {
        get
        {
            return m_nStatus1;
        }
    }

    public int nTarget1
    {
        get
        {
            return m_nTarget1;
        }
    }

    public int nRangeType1
    {
        get
        {
            return m_nRangeType1;
        }
    }

    public int nDamageType1
    {
        get
        {
            return m_nDamageType1;
        }
    }

    public int nStatus2
    {
        get
        {
            return m_nStatus2;
        }
    }

    public int nTarget2
    {
        get
        {
            return m_nTarget2;
        }
    }

    public int nRangeType2
    {
        get
        {
            return m_nRangeType2;
        }
    }

    public int nDamageType2
    {
        get
        {
            return m_nDamageType2;
        }
    }

    public int nStatus3
    {
        get
        {
            return m_nStatus3;
        }
    }

    public int nTarget3
    {
        get
        {
            return m_nTarget3;
        }
    }

    public int nRangeType3
    {
        get
        {
            return m_nRangeType3;
        }
    }

    public int nDamageType3
    {
        get
        {
            return m_nDamageType3;
        }
    }

    /// <summary>
    /// Reads thirteen int columns: the ID at column 0, then group n at columns 4n-3 to 4n in the
    /// order status, target, range type, damage type. For example, group 2 reads status from column
    /// 5 and damage type from column 8.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Every assignment advances nNext by one, so a new column needs its read inserted at its
        // exact place, or every later group shifts by one.
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_nStatus1 = td.GetValueI(nNext++);
        m_nTarget1 = td.GetValueI(nNext++);
        m_nRangeType1 = td.GetValueI(nNext++);
        m_nDamageType1 = td.GetValueI(nNext++);
        m_nStatus2 = td.GetValueI(nNext++);
        m_nTarget2 = td.GetValueI(nNext++);
        m_nRangeType2 = td.GetValueI(nNext++);
        m_nDamageType2 = td.GetValueI(nNext++);
        m_nStatus3 = td.GetValueI(nNext++);
        m_nTarget3 = td.GetValueI(nNext++);
        m_nRangeType3 = td.GetValueI(nNext++);
        m_nDamageType3 = td.GetValueI(nNext++);
    }
}
