/// <summary>
/// Holds one quiz question row. The row order is ID, question text and three answer strings,
/// followed by nTrueIndex in column 5, which Init reads last even though the field is declared
/// second. Nothing here checks that nTrueIndex points to one of the three answers, or fixes whether
/// it counts from 0 or from 1.
/// </summary>
public class CQuestionUnitConfig
{
    private int m_nID = 0;
    private int m_nTrueIndex = 0;
    private string m_strQuestion = string.Empty;
    private string m_strAnswer1 = string.Empty;
    private string m_strAnswer2 = string.Empty;
    private string m_strAnswer3 = string.Empty;

    public int nID
    {
        get { return m_nID; }
    }
    public int nTrueIndex
    {
        get { return m_nTrueIndex; }
    }
    public string strQuestion
    {
        get { return m_strQuestion; }
    }
    public string strAnswer1
    {
        get { return m_strAnswer1; }
    }
    public string strAnswer2
    {
        get { return m_strAnswer2; }
    }
    public string strAnswer3
    {
        get { return m_strAnswer3; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_strQuestion = td.GetValue(nColumn++);
        m_strAnswer1 = td.GetValue(nColumn++);
        m_strAnswer2 = td.GetValue(nColumn++);
        m_strAnswer3 = td.GetValue(nColumn++);
        m_nTrueIndex = td.GetValueI(nColumn++);
    }
}
