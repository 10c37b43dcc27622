/// <summary>
/// ??NPC??
/// </summary>
public class CMonsterNPCUnitConfig
{
    #region ??
    public int nBattleID
    {
        get { return m_nBattleID; }
    }
    public int nNpcID
    {
        get { return m_nNpcID; }
    }
    public int nDuplicateID
    {
        get { return m_nDuplicateID; }
    }
    public int nRate
    {
        get { return m_nRate;  }
    }
    public int nLifeSec
    {
        get { return m_nLifeSec; }
    }
    public int nVisualModelID
    {
        get { return m_nVisualModelID; }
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
    public string strNPCName
    {
        get { return m_strNPCName; }
    }
    public int nTalkID
    {
        get { return m_nTalkID; }
    }
    public int nClassify
    {
        get { return m_nClassify; }
    }
    #endregion

    #region ??

    /// <summary>
    /// Reads twelve columns, 0 to 11, in the order of the lines below rather than the property
    /// order.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nBattleID = td.GetValueI(nIndex++);
        m_nNpcID = td.GetValueI(nIndex++);
        // nRate is column 2 and nDuplicateID column 3, the reverse of how the properties are
        // listed. The CSV must keep rate before duplicate ID.
        m_nRate = td.GetValueI(nIndex++);
        m_nDuplicateID = td.GetValueI(nIndex++);
        m_nLifeSec = td.GetValueI(nIndex++);
        m_nVisualModelID = td.GetValueI(nIndex++);
        // The three position values are columns 6, 7 and 8, each read as an int.
        m_nPosX = td.GetValueI(nIndex++);
        m_nPosY = td.GetValueI(nIndex++);
        m_nPosZ = td.GetValueI(nIndex++);
        // Column 9 is the only text column in this row. nTalkID and nClassify follow in columns 10
        // and 11.
        m_strNPCName = td.GetValue(nIndex++);
        m_nTalkID = td.GetValueI(nIndex++);
        m_nClassify = td.GetValueI(nIndex++);
    }

    #endregion

    #region ????
    private int m_nBattleID;

    private int m_nNpcID;

    private int m_nRate;

    private int m_nDuplicateID;

    private int m_nLifeSec;

    private int m_nVisualModelID;

    private int m_nPosX;

    private int m_nPosY;

    private int m_nPosZ;

    /// <summary>
    /// Starts as string.Empty, so strNPCName is not null before Init.
    /// </summary>
    private string m_strNPCName = string.Empty;

    private int m_nTalkID;

    private int m_nClassify;
    #endregion
}
