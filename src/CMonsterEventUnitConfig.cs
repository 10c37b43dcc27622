/// <summary>
/// ?????
/// </summary>
public class CMonsterEventUnitConfig
{
    #region ??
    public int nID
    {
        get { return m_nID; }
    }
    public int nClassify
    {
        get { return m_nClassify; }
    }
    public string strDesc
    {
        get { return m_strDesc; }
    }
    public int nEventStarTime
    {
        get { return m_nEventStarTime; }
    }
    public int nEventEndTime
    {
        get { return m_nEventEndTime; }
    }
    public int nRefreshStarTime
    {
        get { return m_nRefreshStarTime; }
    }
    public int nRefreshEndTime
    {
        get { return m_nRefreshEndTime; }
    }
    public int nRefreshDelay
    {
        get { return m_nRefreshDelay; }
    }
    public int nMonsterRefreshID
    {
        get { return m_nMonsterRefreshID; }
    }
    #endregion

    #region ??

    /// <summary>
    /// Reads nine columns in order. The order differs from the property list: the description is
    /// column 1 and nClassify is column 2.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // The column cursor. Each read takes the next column, so swapping two lines swaps which
        // CSV columns feed those fields.
        int nIndex = 0;
        // ID
        m_nID = td.GetValueI(nIndex++);
        m_strDesc = td.GetValue(nIndex++);
        m_nClassify = td.GetValueI(nIndex++);
        m_nEventStarTime = td.GetValueI(nIndex++);
        m_nEventEndTime = td.GetValueI(nIndex++);
        m_nRefreshStarTime = td.GetValueI(nIndex++);
        m_nRefreshEndTime = td.GetValueI(nIndex++);
        m_nRefreshDelay = td.GetValueI(nIndex++);
        m_nMonsterRefreshID = td.GetValueI(nIndex++);

        // Replaces the two-character text backslash followed by n with a real newline, so a
        // description written on one CSV line can display as several lines.
        m_strDesc = m_strDesc.Replace("\\n", "\n");
    }

    #endregion

    #region ????
    // ID
    private int m_nID;

    /// <summary>
    /// Filled from column 2, after the description text in column 1.
    /// </summary>
    private int m_nClassify;

    // ????
    private int m_nEventStarTime;

    // ????
    private int m_nEventEndTime;

    // ???????
    private int m_nRefreshStarTime;

    // ?????????
    private int m_nRefreshEndTime;

    // ?????
    private int m_nRefreshDelay;

    // ??????ID
    private int m_nMonsterRefreshID;

    /// <summary>
    /// Starts as string.Empty, so strDesc is not null before Init.
    /// </summary>
    private string m_strDesc = string.Empty;
    #endregion
}
