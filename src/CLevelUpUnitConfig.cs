/// <summary>
/// Holds one row of the level-up table. Init reads seven integer columns, in order: id, type,
/// level, experience, the two discount values and a data value. Read-only properties expose them
/// without computing anything.
/// </summary>
public class CLevelUpUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private int m_nLev = 0;
    private int m_nExp = 0;
    private int m_nDiscountEMoney = 0;
    private int m_nDiscountMoney = 0;
    private int m_nData = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nType
    {
        get { return m_nType; }
    }

    public int nLev
    {
        get { return m_nLev; }
    }

    public int nExp
    {
        get { return m_nExp; }
    }

    public int nDiscountEMoney
    {
        get { return m_nDiscountEMoney; }
    }

    public int nDiscountMoney
    {
        get { return m_nDiscountMoney; }
    }

    public int nData
    {
        get { return m_nData; }
    }
    /// <summary>
    /// The column order is fixed by the sequence of these lines. All seven columns are read as
    /// integers.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nType = td.GetValueI(i++);
        m_nLev = td.GetValueI(i++);
        m_nExp = td.GetValueI(i++);
        m_nDiscountEMoney = td.GetValueI(i++);
        m_nDiscountMoney = td.GetValueI(i++);
        m_nData = td.GetValueI(i++);
    }
}
