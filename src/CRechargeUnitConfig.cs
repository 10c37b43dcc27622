/// <summary>
/// Holds one recharge product row. Init reads nineteen cells into private fields, and read-only
/// properties return them. The table order differs from the declaration order. Type is column 1,
/// the two EMoney values are columns 2 and 3, and the name and description are columns 4 and 5.
/// Flag, buy limit, price and the three time values occupy columns 6 to 11, card type is 12 and
/// icon is 13. The two gift values are columns 14 and 15, the shop name is 16, and the two platform
/// values are columns 17 and 18. Prices and times are kept as the raw integers from the cells, with
/// no unit conversion. The three strings have no initializer and stay null until Init runs.
/// </summary>
public class CRechargeUnitConfig
{
    private int m_nID = 0;
    private int m_nEMoneyOld = 0;
    private int m_nEMoneyNew = 0;
    private int m_nFlag = 0;
    private int m_nBuyLimit = 0;
    private int m_nPrice = 0;
    private int m_nBeginTime = 0;
    private int m_nEndTime = 0;
    private int m_nIcon = 0;
    private int m_nType = 0;
    private int m_nLastTime = 0;
    private int m_nCardType = 0;
    private int m_nGiftGold = 0;
    private int m_nGiftTime = 0;
    private int m_nPlatformCode = 0;
    private int m_nPlatformDisplay = 0;
    private string m_strName;
    private string m_strDesc;
    private string m_strShopName;

    public int nID
    {
        get { return m_nID; }
    }
    public int nEMoneyOld
    {
        get { return m_nEMoneyOld; }
    }
    public int nEMoneyNew
    {
        get { return m_nEMoneyNew; }
    }
    public int nFlag
    {
        get { return m_nFlag; }
    }
    public int nBuyLimit
    {
        get { return m_nBuyLimit; }
    }
    public int nPrice
    {
        get { return m_nPrice; }
    }
    public int nBeginTime
    {
        get { return m_nBeginTime; }
    }
    public int nEndTime
    {
        get { return m_nEndTime; }
    }
    public int nIcon
    {
        get { return m_nIcon; }
    }
    public int nType
    {
        get { return m_nType; }
    }
    public int nLastTime
    {
        get { return m_nLastTime; }
    }
    public int nCardType
    {
        get { return m_nCardType; }
    }
    public int nPlatformCode
    {
        get { return m_nPlatformCode; }
    }
    public int nPlatformDisplay
    {
        get { return m_nPlatformDisplay; }
    }
    public string strDesc
    {
        get { return m_strDesc; }
    }
    public string strName
    {
        get { return m_strName; }
    }
    public string strShopName
    {
        get { return m_strShopName; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_nType = td.GetValueI(nColumn++);
        m_nEMoneyOld = td.GetValueI(nColumn++);
        m_nEMoneyNew = td.GetValueI(nColumn++);
        m_strName = td.GetValue(nColumn++);
        m_strDesc = td.GetValue(nColumn++);
        m_nFlag = td.GetValueI(nColumn++);
        m_nBuyLimit = td.GetValueI(nColumn++);
        m_nPrice = td.GetValueI(nColumn++);
        m_nBeginTime = td.GetValueI(nColumn++);
        m_nEndTime = td.GetValueI(nColumn++);
        m_nLastTime = td.GetValueI(nColumn++);
        m_nCardType = td.GetValueI(nColumn++);
        m_nIcon = td.GetValueI(nColumn++);
        m_nGiftGold = td.GetValueI(nColumn++);
        m_nGiftTime = td.GetValueI(nColumn++);
        m_strShopName = td.GetValue(nColumn++);
        m_nPlatformCode = td.GetValueI(nColumn++);
        m_nPlatformDisplay = td.GetValueI(nColumn++);
    }
}
