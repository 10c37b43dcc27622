/// <summary>
/// Holds one battle force row of nine ints: an ID, a trigger value, a delay, and three pairs of
/// force gap and delay reduction, filled by Init from a CSV row. The fields have no initializers,
/// but as ints they read as 0 until Init runs.
/// </summary>
public class CBattleForceIntitateUnitConfig
{
    private int m_id;
    private int m_intitateTrigger;
    private int m_dealyTime;
    private int m_forceGap1;
    private int m_reduceDealyTime1;
    private int m_forceGap2;
    private int m_reduceDealyTime2;
    private int m_forceGap3;
    private int m_reduceDealyTime3;

    public CBattleForceIntitateUnitConfig()
    {    }

    public int id
    {
        get
        {
            return m_id;
        }
    }

    public int intitateTrigger
    {
        get
        {
            return m_intitateTrigger;
        }
    }

    public int dealyTime
    {
        get
        {
            return m_dealyTime;
        }
    }

    public int forceGap1
    {
        get
        {
            return m_forceGap1;
        }
    }

    public int reduceDealyTime1
    {
        get
        {
            return m_reduceDealyTime1;
        }
    }

    public int forceGap2
    {
        get
        {
            return m_forceGap2;
        }
    }

    public int reduceDealyTime2
    {
        get
        {
            return m_reduceDealyTime2;
        }
    }

    public int forceGap3
    {
        get
        {
            return m_forceGap3;
        }
    }

    public int reduceDealyTime3
    {
        get
        {
            return m_reduceDealyTime3;
        }
    }

    /// <summary>
    /// Reads nine int columns: id, trigger and delay at columns 0 to 2, then gap n and reduction n
    /// at columns 2n+1 and 2n+2. So the third pair comes from columns 7 and 8.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_id = td.GetValueI(nNext++);
        m_intitateTrigger = td.GetValueI(nNext++);
        m_dealyTime = td.GetValueI(nNext++);
        m_forceGap1 = td.GetValueI(nNext++);
        m_reduceDealyTime1 = td.GetValueI(nNext++);
        m_forceGap2 = td.GetValueI(nNext++);
        m_reduceDealyTime2 = td.GetValueI(nNext++);
        m_forceGap3 = td.GetValueI(nNext++);
        m_reduceDealyTime3 = td.GetValueI(nNext++);
    }
}
