/// <summary>
/// Holds one row of an effect time table: Init reads two integer columns, ID then time, and the
/// properties return them unchanged.
/// </summary>
public class CEffectTimeUnitConfig
{
    private int m_nID;
    private int m_nTime;

    public CEffectTimeUnitConfig()
    {

    }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nTime
    {
        get
        {
            return m_nTime;
        }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int pos = 0;
        m_nID = td.GetValueI(pos++);
        m_nTime = td.GetValueI(pos++);
    }
}
