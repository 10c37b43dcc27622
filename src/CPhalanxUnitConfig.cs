/// <summary>
/// Holds one phalanx slot row: ID, row, position, title and buff, from columns 0 to 4. The buff is
/// stored in thousandths, so GetRealBuff turns 1250 into 1.25. IsShowBuffAfterFloatPoint is true
/// only when the last digit is nonzero, so 1250 gives false and 1255 gives true.
/// </summary>
public class CPhalanxUnitConfig
{
    private int m_nID = 0;
    private int m_nRow;
    private int m_nPos;
    private int m_nTitle;
    private int m_nBuff;


    public int nID
    {
        get { return m_nID; }
    }
    public int nRow
    {
        get { return m_nRow; }
    }
    public int nPos
    {
        get { return m_nPos; }
    }
    public int nTitle
    {
        get { return m_nTitle; }
    }
    public int nBuff
    {
        get { return m_nBuff; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_nRow = td.GetValueI(nColumn++);
        m_nPos = td.GetValueI(nColumn++);
        m_nTitle = td.GetValueI(nColumn++);
        m_nBuff = td.GetValueI(nColumn++);
    }

    public float GetRealBuff()
    {
        return nBuff * 0.001f;
    }

    public bool IsShowBuffAfterFloatPoint()
    {
        bool bShow = false;
        int iLastBit = nBuff % 10;
        if (0 != iLastBit) bShow = true;

        return bShow;
    }

}
