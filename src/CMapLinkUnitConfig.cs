
/// <summary>
/// Holds one row of the map-link table. The row gives a source map and position, a target map and
/// position, a model, a radius, an enabled flag and a lighting value. Init reads 14 columns in a
/// fixed order. Column 1, the name, is the only one read as text. Read-only properties expose every
/// value unchanged.
/// </summary>
public class CMapLinkUnitConfig
{
    private int m_nID = 0;
    private string m_strName = string.Empty;
    private int m_nModel = 0;
    private int m_nRadius = 0;
    private int m_nMapID = 0;
    private int m_nPosX = 0;
    private int m_nPosY = 0;
    private int m_nPosZ = 0;
    /// <summary>
    /// The target map and coordinates are kept separate from the source map and position above.
    /// </summary>
    private int m_nTargetMapID = 0;
    private int m_nTargetPosX = 0;
    private int m_nTargetPosY = 0;
    private int m_nTargetPosZ = 0;
    /// <summary>
    /// Stored as a raw integer. This class does not interpret the flag.
    /// </summary>
    private int m_nEnabledFlag = 0;
    private int m_nLighttingEffect = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public string strName
    {
        get { return m_strName; }
    }
    public int nModel
    {
        get { return m_nModel; }
    }
    public int nRadius
    {
        get { return m_nRadius; }
    }
    public int nMapID
    {
        get { return m_nMapID; }
    }
    public int nPosX
    {
        get { return m_nPosX; }
    }
    public int nPosY
    {
        get { return m_nPosY; }
    }
    public int nPosZ
    {
        get { return m_nPosZ; }
    }
    public int nTargetMapID
    {
        get { return m_nTargetMapID; }
    }

    public int nTargetPosX
    {
        get { return m_nTargetPosX; }
    }

    public int nTargetPosY
    {
        get { return m_nTargetPosY; }
    }

    public int nTargetPosZ
    {
        get { return m_nTargetPosZ; }
    }

    public int nEnabledFlag
    {
        get { return m_nEnabledFlag; }
    }

    public int nLighttingEffect
    {
        get { return m_nLighttingEffect; }
    }
    /// <summary>
    /// Reads column 0 as an integer, column 1 as text with GetValue, and columns 2 to 13 as
    /// integers. The order must match the table layout.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_strName = td.GetValue(i++);
        m_nModel = td.GetValueI(i++);
        m_nRadius = td.GetValueI(i++);
        m_nMapID = td.GetValueI(i++);
        m_nPosX = td.GetValueI(i++);
        m_nPosY = td.GetValueI(i++);
        m_nPosZ = td.GetValueI(i++);
        m_nTargetMapID = td.GetValueI(i++);
        m_nTargetPosX = td.GetValueI(i++);
        m_nTargetPosY = td.GetValueI(i++);
        m_nTargetPosZ = td.GetValueI(i++);
        m_nEnabledFlag = td.GetValueI(i++);
        m_nLighttingEffect = td.GetValueI(i++);
    }
}
