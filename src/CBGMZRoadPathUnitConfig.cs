/// <summary>
/// Holds one BGMZ road path row: an ID, eight duplicate IDs numbered 1 to 8, and one award config
/// value. All are ints, filled by Init from a CSV row and exposed read-only.
/// </summary>
public class CBGMZRoadPathUnitConfig
{
    private int m_nID = 0;
    private int m_nDuplicateID1 = 0;
    private int m_nDuplicateID2 = 0;
    private int m_nDuplicateID3 = 0;
    private int m_nDuplicateID4 = 0;
    private int m_nDuplicateID5 = 0;
    private int m_nDuplicateID6 = 0;
    private int m_nDuplicateID7 = 0;
    private int m_nDuplicateID8 = 0;
    private int m_nAwardConfigAll = 0;

    public CBGMZRoadPathUnitConfig()
    {
    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nDuplicateID1
    {
        get
        {
            return m_nDuplicateID1;
        }
    }

    public int nDuplicateID2
    {
        get
        {
            return m_nDuplicateID2;
        }
    }

    public int nDuplicateID3
    {
        get
        {
            return m_nDuplicateID3;
        }
    }

    public int nDuplicateID4
    {
        get
        {
            return m_nDuplicateID4;
        }
    }

    public int nDuplicateID5
    {
        get
        {
            return m_nDuplicateID5;
        }
    }

    public int nDuplicateID6
    {
        get
        {
            return m_nDuplicateID6;
        }
    }

    public int nDuplicateID7
    {
        get
        {
            return m_nDuplicateID7;
        }
    }

    public int nDuplicateID8
    {
        get
        {
            return m_nDuplicateID8;
        }
    }

    public int nAwardConfigAll
    {
        get
        {
            return m_nAwardConfigAll;
        }
    }

    /// <summary>
    /// Reads ten int columns in order: the ID at column 0, duplicate ID n at column n (so duplicate
    /// ID 5 comes from column 5), and the award config value at column 9.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Each read uses nNext and then advances it, so the order of the assignments below fixes
        // the column layout. Moving one line changes which column feeds which field.
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_nDuplicateID1 = td.GetValueI(nNext++);
        m_nDuplicateID2 = td.GetValueI(nNext++);
        m_nDuplicateID3 = td.GetValueI(nNext++);
        m_nDuplicateID4 = td.GetValueI(nNext++);
        m_nDuplicateID5 = td.GetValueI(nNext++);
        m_nDuplicateID6 = td.GetValueI(nNext++);
        m_nDuplicateID7 = td.GetValueI(nNext++);
        m_nDuplicateID8 = td.GetValueI(nNext++);
        m_nAwardConfigAll = td.GetValueI(nNext++);
    }
}
