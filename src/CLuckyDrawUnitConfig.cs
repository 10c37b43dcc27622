
/// <summary>
/// Holds one row of the lucky-draw table. Init reads nine integer columns in a fixed order into
/// private fields, which read-only properties expose. They cover the draw type, the item kind and
/// id, a count, a points number, a lower and upper level, and a maximum count. The class stores
/// them only, without validating or combining them.
/// </summary>
public class CLuckyDrawUnitConfig
{
    private int m_nID = 0;
    private int m_nLuckyDrawType = 0;
    private int m_nItemType = 0;
    private int m_nItemTypeID = 0;
    private int m_nCount = 0;
    private int m_nPointsNumber = 0;
    private int m_nBottomLevel = 0;
    private int m_nTopLevel = 0;
    private int m_nCountMax = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nLuckyDrawType
    {
        get { return m_nLuckyDrawType; }
    }
    public int nItemType
    {
        get { return m_nItemType; }
    }
    public int nItemTypeID
    {
        get { return m_nItemTypeID; }
    }
    public int nCount
    {
        get { return m_nCount; }
    }
    public int nPointsNumber
    {
        get { return m_nPointsNumber; }
    }
    public int nBottomLevel
    {
        get { return m_nBottomLevel; }
    }
    public int nTopLevel
    {
        get { return m_nTopLevel; }
    }
    public int nCountMax
    {
        get { return m_nCountMax; }
    }

    /// <summary>
    /// Columns are read in sequence with GetValueI. Nothing checks that the bottom level is no
    /// greater than the top level, or that the count is within the maximum count.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nLuckyDrawType = td.GetValueI(i++);
        m_nItemType = td.GetValueI(i++);
        m_nItemTypeID = td.GetValueI(i++);
        m_nCount = td.GetValueI(i++);
        m_nPointsNumber = td.GetValueI(i++);
        m_nBottomLevel = td.GetValueI(i++);
        m_nTopLevel = td.GetValueI(i++);
        m_nCountMax = td.GetValueI(i++);
    }
}
