/// <summary>
/// Holds one transform-visual row of four integers, filled by Init from columns 0 to 3 in the order
/// the fields are declared; the class has no logic beyond storing and returning them.
/// </summary>
public class CRoleTransformVisualUnitConfig
{
    //转职形象配置
    private int m_nID;
    private int m_nTime; //--持续时间
    private int m_nRoleVisual; //--猎魂游侠默认形象
    private int m_nOverEffect; //--转职完成特效
    /// <summary>
    /// Leaves all four values at 0; the object carries table data only after Init is called.
    /// </summary>
    public CRoleTransformVisualUnitConfig()
    {
     	
    }
    public int nID
    {
        get { return m_nID; }
    }
    public int nTime
    {
        get { return m_nTime; }
    }
    public int nRoleVisual
    {
        get { return m_nRoleVisual; }
    }
    public int nOverEffect
    {
        get { return m_nOverEffect; }
    }
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);	
        m_nTime = td.GetValueI(nIndex++);
        m_nRoleVisual = td.GetValueI(nIndex++);
        m_nOverEffect = td.GetValueI(nIndex++);
    }
}
