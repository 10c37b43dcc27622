/// <summary>
/// Holds one death skill row of five ints (an ID, target, radius, effect and effect light), filled
/// by Init from a CSV row.
/// </summary>
public class CDeathSkillUnitConfig
{
    private int m_nID = 0;
    private int m_nTarget = 0;
    private int m_nRadius = 0;
    private int m_nEffect = 0;
    private int m_nEffectLight = 0;

    public CDeathSkillUnitConfig()
    {
    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nTarget
    {
        get
        {
            return m_nTarget;
        }
    }

    public int nRadius
    {
        get
        {
            return m_nRadius;
        }
    }

    public int nEffect
    {
        get
        {
            return m_nEffect;
        }
    }

    public int nEffectLight
    {
        get
        {
            return m_nEffectLight;
        }
    }

    /// <summary>
    /// Reads five int columns in field order, from the ID at column 0 to the effect light at column
    /// 4.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_nTarget = td.GetValueI(nNext++);
        m_nRadius = td.GetValueI(nNext++);
        m_nEffect = td.GetValueI(nNext++);
        m_nEffectLight = td.GetValueI(nNext++);
    }
}
