/// <summary>
/// Holds one CSV row as an ID, a type and a word, read by Init from columns 0, 1 and 2.
/// </summary>
public class CNameUnitConfig
{

    #region ??
    public int nID
    {
        get { return m_nID; }
    }
    public int nType
    {
        get { return m_nType; }
    }
    public string strWord
    {
        get { return m_strWord; }
    }
    #endregion

    #region ??

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        // ID
        m_nID = System.Convert.ToInt32(td.GetValue(nIndex++));
        // Like the ID above, this column is read as text and converted with Convert.ToInt32 rather
        // than read with GetValueI. Non-numeric text throws a FormatException, and a null string
        // gives 0.
        m_nType = System.Convert.ToInt32(td.GetValue(nIndex++));
        m_strWord = td.GetValue(nIndex++);
    }

    #endregion

    #region ????
    // ID
    private int m_nID;
    private int m_nType;

    /// <summary>
    /// No initializer, so strWord returns null until Init has run.
    /// </summary>
    private string m_strWord;
    #endregion
}
