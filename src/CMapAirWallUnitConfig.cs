
/// <summary>
/// Holds one row of the air-wall table for a map. Init reads 19 integer columns in a fixed order
/// into private fields, and read-only properties expose them. The row has a model with its own
/// position and angle. It also has a second position with width, height, angle and scale. Three
/// more values are named for monster step, enter show and dead show. Every value stays an integer
/// exactly as read, and no conversion or derivation happens in this class.
/// </summary>
public class CMapAirWallUnitConfig
{
    private int m_nID = 0;
    private int m_nAirWallID = 0;
    private int m_nLight = 0;
    private int m_nObject = 0;
    private int m_nModel = 0;
    /// <summary>
    /// Model position and angle. These are separate from the position set that begins at m_nPosX.
    /// </summary>
    private int m_nModelPosX = 0;
    private int m_nModelPosY = 0;
    private int m_nModelPosZ = 0;
    private int m_nModelAngle = 0;
    /// <summary>
    /// A second position, followed by width, height, angle and scale. These are stored
    /// independently of the model values above.
    /// </summary>
    private int m_nPosX = 0;
    private int m_nPosY = 0;
    private int m_nPosZ = 0;
    private int m_nWidth = 0;
    private int m_nHeight = 0;
    private int m_nAngle = 0;
    private int m_nScale = 0;
    private int m_nMonsterStep = 0;
    private int m_nEnterShow = 0;
    private int m_nDeadShow = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nAirWallID
    {
        get { return m_nAirWallID; }
    }
    public int nLight
    {
        get { return m_nLight; }
    }
    public int nObject
    {
        get { return m_nObject; }
    }
    public int nModel
    {
        get { return m_nModel; }
    }
    public int nModelPosX
    {
        get { return m_nModelPosX; }
    }
    public int nModelPosY
    {
        get { return m_nModelPosY; }
    }
    public int nModelPosZ
    {
        get { return m_nModelPosZ; }
    }
    public int nModelAngle
    {
        get { return m_nModelAngle; }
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
    public int nWidth
    {
        get { return m_nWidth; }
    }
    public int nHeight
    {
        get { return m_nHeight; }
    }
    public int nAngle
    {
        get { return m_nAngle; }
    }
    public int nScale
    {
        get { return m_nScale; }
    }
    public int nMonsterStep
    {
        get { return m_nMonsterStep; }
    }
    public int nEnterShow
    {
        get { return m_nEnterShow; }
    }
    public int nDeadShow
    {
        get { return m_nDeadShow; }
    }
    /// <summary>
    /// Reads columns 0 to 18 with GetValueI, in the order of the fields above. Changing the order
    /// of these lines changes which column fills which field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nAirWallID = td.GetValueI(i++);
        m_nLight = td.GetValueI(i++);
        m_nObject = td.GetValueI(i++);
        m_nModel = td.GetValueI(i++);
        m_nModelPosX = td.GetValueI(i++);
        m_nModelPosY = td.GetValueI(i++);
        m_nModelPosZ = td.GetValueI(i++);
        m_nModelAngle = td.GetValueI(i++);
        m_nPosX = td.GetValueI(i++);
        m_nPosY = td.GetValueI(i++);
        m_nPosZ = td.GetValueI(i++);
        m_nWidth = td.GetValueI(i++);
        m_nHeight = td.GetValueI(i++);
        m_nAngle = td.GetValueI(i++);
        m_nScale = td.GetValueI(i++);
        m_nMonsterStep = td.GetValueI(i++);
        m_nEnterShow = td.GetValueI(i++);
        m_nDeadShow = td.GetValueI(i++);
    }
}
