/// <summary>
/// Holds one row describing a BGMZ duplicate: its ID and type as ints and four text fields, filled
/// by Init from a CSV row. The strings read as empty until Init runs.
/// </summary>
public class CBGMZInfoUnitConfig
{
    private int m_nDuplicateID = 0;
    private int m_nType = 0;
    private string m_strRequire = string.Empty;
    private string m_strFeature = string.Empty;
    private string m_strBattleType = string.Empty;
    private string m_strBuff = string.Empty;

    public CBGMZInfoUnitConfig()
    {
    }

    public int nDuplicateID
    {
        get
        {
            return m_nDuplicateID;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public string strRequire
    {
        get
        {
            return m_strRequire;
        }
    }

    public string strFeature
    {
        get
        {
            return m_strFeature;
        }
    }

    public string strBattleType
    {
        get
        {
            return m_strBattleType;
        }
    }

    public string strBuff
    {
        get
        {
            return m_strBuff;
        }
    }

    /// <summary>
    /// Column 0 is the duplicate ID and column 1 the type, both read as ints. Columns 2 to 5 are
    /// read as text into require, feature, battle type and buff.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nDuplicateID = td.GetValueI(nNext++);
        m_nType = td.GetValueI(nNext++);
        m_strRequire = td.GetValue(nNext++);
        m_strFeature = td.GetValue(nNext++);
        m_strBattleType = td.GetValue(nNext++);
        m_strBuff = td.GetValue(nNext++);
    }
}
