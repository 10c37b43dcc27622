/// <summary>
/// 系统喇叭消息
/// </summary>
public class CTradeMessageUnitConfig
{
    private int m_nGoodTypeID = 0;
    private string m_strKey1 = string.Empty;
    private string m_strKey2 = string.Empty;
    private string m_strKey3 = string.Empty;
    private string m_strKey4 = string.Empty;
    private string m_strKey5 = string.Empty;

    public CTradeMessageUnitConfig() { }
    public int nGoodTypeID { get { return m_nGoodTypeID; } }
    public string strKey1 { get { return m_strKey1; } }
    public string strKey2 { get { return m_strKey2; } }
    public string strKey3 { get { return m_strKey3; } }
    public string strKey4 { get { return m_strKey4; } }
    public string strKey5 { get { return m_strKey5; } }

    /// <summary>
    /// Reads the goods type ID at index 0, then the five message strings at indexes 1 to 5.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nGoodTypeID = td.GetValueI(index++);
        m_strKey1 = td.GetValue(index++);
        m_strKey2 = td.GetValue(index++);
        m_strKey3 = td.GetValue(index++);
        m_strKey4 = td.GetValue(index++);
        m_strKey5 = td.GetValue(index++);
    }

    /// <summary>
    /// Maps levels 1 to 5 onto the five keys. Any other level, including 0, negative numbers or 6
    /// and up, returns an empty string.
    /// </summary>
    public string GetMessageByLevel(int nLevel)
    {
        if (nLevel == 1)
        {
            return strKey1;
        }
        else if (nLevel == 2)
        {
            return strKey2;
        }
        else if (nLevel == 3)
        {
            return strKey3;
        }
        else if (nLevel == 4)
        {
            return strKey4;
        }
        else if (nLevel == 5)
        {
            return strKey5;
        }
        return string.Empty;
    }
}
