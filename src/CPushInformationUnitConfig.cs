/// <summary>
/// Holds one push notification row. Init reads the notify time from column 0 and the content text
/// from column 1, and the content stays null until Init runs.
/// </summary>
public class CPushInformationUnitConfig
{

    private int m_nNotifyTime = 0;
    private string m_strNotifyContent;

    public int nNotifyTime
    {
        get { return m_nNotifyTime; }
    }
    public string strNotifyContent
    {
        get { return m_strNotifyContent; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nNotifyTime = td.GetValueI(nColumn++);
        m_strNotifyContent = td.GetValue(nColumn++);
    }
}
