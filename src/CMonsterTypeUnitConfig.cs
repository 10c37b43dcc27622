/// <summary>
/// ???????
/// </summary>
public class CMonsterTypeUnitConfig
{
    #region ??
    public int nID
    {
        get { return m_nID; }
    }
    public int nDuplicateID
    {
        get { return m_nDuplicateID; }
    }
    public int nMonsterID
    {
        get { return m_nMonsterID; }
    }
    #endregion

    #region ??

    /// <summary>
    /// Reads three int columns in order: ID from 0, nDuplicateID from 1 and nMonsterID from 2.
    /// Swapping two reads swaps which column feeds which property.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        // ID
        m_nID = td.GetValueI(nIndex++);
        m_nDuplicateID = td.GetValueI(nIndex++);
        m_nMonsterID = td.GetValueI(nIndex++);
    }

    #endregion

    #region ????
    // ID
    private int m_nID;
    private int m_nDuplicateID;
    private int m_nMonsterID;
    #endregion
}
