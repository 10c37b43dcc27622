/// <summary>
/// 关卡对象可视化 UNIT
/// </summary>
public class CStageObjectVisualUnitConfig
{
    /// <summary>
    /// Every field starts at zero or an empty string and is set only by Init, so an instance that
    /// was never initialised returns those defaults.
    /// </summary>
    private int m_nID = 0;
    private int m_nModeType = 0;
    private int m_nModelID = 0;
    private int m_nLightingEffectID = 0;
    private int m_nLightingEffectY = 0;
    private int m_nRandomActionFlag = 0;
    private string m_strRandom1 = string.Empty;
    private string m_strRandom2 = string.Empty;
    private string m_strRandom3 = string.Empty;
    private int m_nIntervalTime = 0;
    private int m_nModelScale = 0;
    private int m_lookRoleFlag = 0;
    public CStageObjectVisualUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nModeType { get { return m_nModeType; } }
    public int nModelID { get { return m_nModelID; } }
    public int nLightingEffectID { get { return m_nLightingEffectID; } }
    public int nLightingEffectY { get { return m_nLightingEffectY; } }
    public int nRandomActionFlag { get { return m_nRandomActionFlag; } }
    public int nIntervalTime { get { return m_nIntervalTime; } }
    public int nModelScale { get { return m_nModelScale; } }
    public string strRandom1 { get { return m_strRandom1; } }
    public string strRandom2 { get { return m_strRandom2; } }
    public string strRandom3 { get { return m_strRandom3; } }
    public int lookRoleFlag { get { return m_lookRoleFlag; } }
    /// <summary>
    /// Reads indexes 0 to 11 in declaration order; the order of these reads is the layout the input
    /// must follow. The three random strings are kept exactly as read, with no splitting and no
    /// backslash-n conversion.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nModeType = td.GetValueI(index++);
        m_nModelID = td.GetValueI(index++);
        m_nLightingEffectID = td.GetValueI(index++);
        m_nLightingEffectY = td.GetValueI(index++);
        m_nRandomActionFlag = td.GetValueI(index++);
        m_strRandom1 = td.GetValue(index++);
        m_strRandom2 = td.GetValue(index++);
        m_strRandom3 = td.GetValue(index++);
        m_nIntervalTime = td.GetValueI(index++);
        m_nModelScale = td.GetValueI(index++);
        m_lookRoleFlag = td.GetValueI(index++);
    }
}
