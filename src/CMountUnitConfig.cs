/// <summary>
/// Mount config
/// </summary>
public class CMountUnitConfig
{

    #region ??
    /// <summary>
    /// Column 0 of a 15-column row read by Init.
    /// </summary>
    public int nID
    {
        get { return m_nID; }
    }
    /// <summary>
    /// Column 1, the only text column in the row. m_strName has no initializer, so this returns
    /// null until Init runs.
    /// </summary>
    public string strName
    {
        get { return m_strName; }
    }
    /// <summary>
    /// ????
    /// </summary>
    public int nPreCondition
    {
        get { return m_nPreCondition; }
    }
    /// <summary>
    /// ????
    /// </summary>
    public int nCondition
    {
        get { return m_nCondition; }
    }
    /// <summary>
    /// nCostType and nCostAmount are columns 4 and 5, read just after the two condition values in
    /// columns 2 and 3.
    /// </summary>
    public int nCostType
    {
        get { return m_nCostType; }
    }
    public int nCostAmount
    {
        get { return m_nCostAmount; }
    }
    public int nUseAttrID
    {
        get { return m_nUseAttrID; }
    }
    /// <summary>
    /// nUseAttrID is column 6 and nGlobalAttrID column 7.
    /// </summary>
    public int nGlobalAttrID
    {
        get { return m_nGlobalAttrID; }
    }
    /// <summary>
    /// 基础PK值
    /// </summary>
    public int nExtraBattleForce
    {
        get { return m_nExtraBattleForce; }
    }
    /// <summary>
    /// 模型ID
    /// </summary>
    public int nModelID
    {
        get { return m_nModelID; }
    }
    /// <summary>
    /// 头像
    /// </summary>
    public int nLookface
    {
        get { return m_nLookface; }
    }
    /// <summary>
    /// 排序
    /// </summary>
    public int nOrder
    {
        get { return m_nOrder; }
    }
    /// <summary>
    /// 效果ID
    /// </summary>
    public int nEffect1
    {
        get { return m_nEffect1; }
    }
    public int nEffect2
    {
        get { return m_nEffect2; }
    }
    public int nEffect3
    {
        get { return m_nEffect3; }
    }
    #endregion

    #region ??

    /// <summary>
    /// Reads columns 0 to 14 in the order of the lines below, which is also the property order. A
    /// new column must be read at its matching position.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData data)
    {
        
        // The column cursor. Each read takes the next column and moves it on by one.
        int nIndex = 0;
        m_nID = data.GetValueI(nIndex++);
        m_strName = data.GetValue(nIndex++);
        m_nPreCondition = data.GetValueI(nIndex++);
        m_nCondition = data.GetValueI(nIndex++);
        m_nCostType = data.GetValueI(nIndex++);
        m_nCostAmount = data.GetValueI(nIndex++);
        m_nUseAttrID = data.GetValueI(nIndex++);
        m_nGlobalAttrID = data.GetValueI(nIndex++);
        // Column 8. nModelID, nLookface and nOrder follow in columns 9, 10 and 11.
        m_nExtraBattleForce = data.GetValueI(nIndex++);
        m_nModelID = data.GetValueI(nIndex++);
        m_nLookface = data.GetValueI(nIndex++);
        m_nOrder = data.GetValueI(nIndex++);
        // The three effect values take the last columns, 12, 13 and 14. The cursor ends at 15.
        m_nEffect1 = data.GetValueI(nIndex++);
        m_nEffect2 = data.GetValueI(nIndex++);
        m_nEffect3 = data.GetValueI(nIndex++);
    }

    #endregion

    #region ????
    // ID
    private int m_nID;

    /// <summary>
    /// No initializer, unlike the name fields in the other configs, so it stays null before Init.
    /// </summary>
    private string m_strName;

    private int m_nPreCondition;

    private int m_nCondition;

    private int m_nCostType;

    private int m_nCostAmount;

    // ID
    private int m_nUseAttrID;

    // ID
    private int m_nGlobalAttrID;

    private int m_nExtraBattleForce;

    private int m_nModelID;

    private int m_nLookface;

    private int m_nOrder;

    // ID
    private int m_nEffect1;

    // ID
    private int m_nEffect2;

    // ID
    private int m_nEffect3;
    #endregion
}
