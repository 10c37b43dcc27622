/// <summary>
/// Holds one phalanx promotion row. Init reads five integers, in order ID, add rate, requirement
/// type and two requirement data values, from columns 0 to 4 into fields that read-only properties
/// return. Nothing here interprets the requirement type or its data.
/// </summary>
public class CPhalanxPromotionUnitConfig
{
    private int m_nID = 0;
    private int m_nAddRate = 0;
    private int m_nReqType = 0;
    private int m_nReqData1 = 0;
    private int m_nReqData2 = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nAddRate
    {
        get { return m_nAddRate; }
    }
    public int nReqType
    {
        get { return m_nReqType; }
    }
    public int nReqData1
    {
        get { return m_nReqData1; }
    }
    public int nReqData2
    {
        get { return m_nReqData2; }
    }

    public void Init(CSVFileHelper.stTrunkData data)
    {
        int nColumn = 0;

        m_nID = data.GetValueI(nColumn++);
        m_nAddRate = data.GetValueI(nColumn++);
        m_nReqType = data.GetValueI(nColumn++);
        m_nReqData1 = data.GetValueI(nColumn++);
        m_nReqData2 = data.GetValueI(nColumn++);
    }
}
