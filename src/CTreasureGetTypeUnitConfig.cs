/// <summary>
/// 宝石获得类型
/// </summary>
public class CTreasureGetTypeUnitConfig
{
    private int m_nID = 0;
    private int m_nGetType = 0;
    private string m_strName = string.Empty;
    private int m_nGoldHeardID = 0;

    public CTreasureGetTypeUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nGetType { get { return m_nGetType; } }
    public int nGoldHeardID { get { return m_nGoldHeardID; } }
    public string strName { get { return m_strName; } }

    /// <summary>
    /// The name is read at index 1 before the get type at index 2, which differs from the
    /// declaration order; the input must follow this read order.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_strName = td.GetValue(index++);
        m_nGetType = td.GetValueI(index++);
        m_nGoldHeardID = td.GetValueI(index++);
    }
}
