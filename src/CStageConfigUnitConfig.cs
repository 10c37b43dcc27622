/// <summary>
/// Holds one stage config row: a type followed by five generic integer data columns, filled by Init
/// from a parsed CSV row.
/// </summary>
public class CStageConfigUnitConfig 
{
    private int m_nType;
    private int m_nData1;
    private int m_nData2;
    private int m_nData3;
    private int m_nData4;
    private int m_nData5;

    public int nType { get { return m_nType; } }
    public int nData1 { get { return m_nData1; } }
    public int nData2 { get { return m_nData2; } }
    public int nData3 { get { return m_nData3; } }
    public int nData4 { get { return m_nData4; } }
    public int nData5 { get { return m_nData5; } }

    /// <summary>
    /// Unlike the other config rows, column 0 is the type rather than an ID, and the five data
    /// columns follow in order.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nType = td.GetValueI(nCurIndex++);
        m_nData1 = td.GetValueI(nCurIndex++);
        m_nData2 = td.GetValueI(nCurIndex++);
        m_nData3 = td.GetValueI(nCurIndex++);
        m_nData4 = td.GetValueI(nCurIndex++);
        m_nData5 = td.GetValueI(nCurIndex++);
    }

}
