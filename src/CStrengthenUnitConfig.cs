/// <summary>
/// 强化等级
/// </summary>
public class CStrengthenUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private int m_nReqLevel = 0;
    private int m_nLevel = 0;
    private int m_nAttribTypeID = 0;
    public CStrengthenUnitConfig() { }

    public int nID { get { return m_nID; } }
    public int nType { get { return m_nType; } }
    public int nReqLevel { get { return m_nReqLevel; } }
    public int nLevel { get { return m_nLevel; } }
    public int nAttribTypeID { get { return m_nAttribTypeID; } }

    /// <summary>
    /// Fills the five fields from indexes 0 to 4 in this order. The required level at index 2 comes
    /// before the level at index 3, so the input must list them that way round.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nType = td.GetValueI(index++);
        m_nReqLevel = td.GetValueI(index++);
        m_nLevel = td.GetValueI(index++);
        m_nAttribTypeID = td.GetValueI(index++);
    }
}
