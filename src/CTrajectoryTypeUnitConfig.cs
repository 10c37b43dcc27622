/// <summary>
/// 轨迹类型
/// </summary>
public class CTrajectoryTypeUnitConfig
{
    /// <summary>
    /// Every field starts at zero and is set only by Init, so an uninitialised record returns 0 for
    /// each value.
    /// </summary>
    private int m_nID = 0;
    private int m_nFlyType = 0;
    private int m_nType = 0;
    private int m_nEffect1 = 0;
    private int m_nEffect2 = 0;
    private int m_nLighttingEffect = 0;
    private int m_nFlySpeed = 0;
    private int m_nTrajectroyHeight = 0;
    private int m_nTrajectoryForward = 0;
    private int m_nBombRadius = 0;
    private int m_nEndEffect = 0;
    private int m_nParabolaHeighFlag = 0;
    private int m_nSkillArea = 0;
    public CTrajectoryTypeUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nFlyType { get { return m_nFlyType; } }
    public int nType { get { return m_nType; } }
    public int nEffect1 { get { return m_nEffect1; } }
    public int nEffect2 { get { return m_nEffect2; } }
    public int nLighttingEffect { get { return m_nLighttingEffect; } }
    public int nFlySpeed { get { return m_nFlySpeed; } }
    public int nTrajectroyHeight { get { return m_nTrajectroyHeight; } }
    public int nTrajectoryForward { get { return m_nTrajectoryForward; } }
    public int nBombRadius { get { return m_nBombRadius; } }
    public int nEndEffect { get { return m_nEndEffect; } }
    public int nParabolaHeighFlag { get { return m_nParabolaHeighFlag; } }
    public int nSkillArea { get { return m_nSkillArea; } }

    /// <summary>
    /// Reads thirteen integers, indexes 0 to 12, in declaration order, so adding a value in the
    /// middle shifts all later ones. Each value is kept as a raw integer with no scaling or range
    /// check, so a speed, height or radius arrives exactly as written, zero and negative values
    /// included.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nFlyType = td.GetValueI(index++);
        m_nType = td.GetValueI(index++);
        m_nEffect1 = td.GetValueI(index++);
        m_nEffect2 = td.GetValueI(index++);
        m_nLighttingEffect = td.GetValueI(index++);
        m_nFlySpeed = td.GetValueI(index++);
        m_nTrajectroyHeight = td.GetValueI(index++);
        m_nTrajectoryForward = td.GetValueI(index++);
        m_nBombRadius  = td.GetValueI(index++);
        m_nEndEffect = td.GetValueI(index++);
        m_nParabolaHeighFlag = td.GetValueI(index++);
        m_nSkillArea = td.GetValueI(index++);
    }
}
