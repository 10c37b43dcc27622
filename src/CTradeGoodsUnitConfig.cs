/// <summary>
/// 交易的商品
/// </summary>
public class CTradeGoodsUnitConfig
{
    /// <summary>
    /// Every field starts at zero or an empty string and is set only by Init.
    /// </summary>
    private int m_nGoodID = 0;
    private string m_strGoodName = string.Empty;
    private int m_nLookFace = 0;
    private int m_nMoney = 0;
    private int m_nEMoney = 0;
    private int m_nSellMoney = 0;
    private int m_nSellEMoney = 0;
    private int m_nMoneyB = 0;
    private int m_nMoneyT = 0;
    private int m_nMoneyR = 0;
    private int m_nEMoneyB = 0;
    private int m_nEMoneyT = 0;
    private int m_nEMoneyR = 0;
    private string m_strGoodDesc = string.Empty;
    private int m_nFeatsB = 0;
    private int m_nFeatsT = 0;
    private int m_nSellHonor = 0;

    public CTradeGoodsUnitConfig() { }
    public int nGoodID { get { return m_nGoodID; } }
    public int nLookFace { get { return m_nLookFace; } }
    public int nMoney { get { return m_nMoney; } }
    public int nEMoney { get { return m_nEMoney; } }
    public int nSellMoney { get { return m_nSellMoney; } }
    public int nSellEMoney { get { return m_nSellEMoney; } }
    public int nMoneyB { get { return m_nMoneyB; } }
    public int nMoneyT { get { return m_nMoneyT; } }
    public int nMoneyR { get { return m_nMoneyR; } }
    public int nEMoneyB { get { return m_nEMoneyB; } }
    public int nEMoneyT { get { return m_nEMoneyT; } }
    public int nEMoneyR { get { return m_nEMoneyR; } }
    public int nFeatsB { get { return m_nFeatsB; } }
    public int nFeatsT { get { return m_nFeatsT; } }
    public int nSellHonor { get { return m_nSellHonor; } }
    public string strGoodName { get { return m_strGoodName; } }
    public string strGoodDesc { get { return m_strGoodDesc; } }

    /// <summary>
    /// Reads seventeen values, indexes 0 to 16. Only the name at index 1 and the description at
    /// index 13 are strings; all the rest are integers. The description keeps its raw text, with no
    /// backslash-n conversion.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nGoodID = td.GetValueI(index++);
        m_strGoodName = td.GetValue(index++);
        m_nLookFace = td.GetValueI(index++);
        m_nMoney = td.GetValueI(index++);
        m_nEMoney = td.GetValueI(index++);
        m_nSellMoney = td.GetValueI(index++);
        m_nSellEMoney = td.GetValueI(index++);
        m_nMoneyB = td.GetValueI(index++);
        m_nMoneyT = td.GetValueI(index++);
        m_nMoneyR = td.GetValueI(index++);
        m_nEMoneyB = td.GetValueI(index++);
        m_nEMoneyT = td.GetValueI(index++);
        m_nEMoneyR = td.GetValueI(index++);
        m_strGoodDesc = td.GetValue(index++);
        m_nFeatsB = td.GetValueI(index++);
        m_nFeatsT = td.GetValueI(index++);
        m_nSellHonor = td.GetValueI(index++);
    }

    /// <summary>
    /// Takes the last decimal digit of the goods ID: 123405 gives 5. Because C# keeps the sign of
    /// the remainder, a negative ID gives a negative quality, for example -123 gives -3.
    /// </summary>
    public int quality { get { return nGoodID % 10; } }
    /// <summary>
    /// Integer division drops the last two digits: 123405 gives 1234. So IDs that differ only in
    /// those two digits share a type, and quality reads the lower of those two digits.
    /// </summary>
    public int GoodTypeID { get { return nGoodID / 100; } }

    /// <summary>
    /// Returns the name unchanged, with no markup added.
    /// </summary>
    public string GetColorName()
    {
        return strGoodName;
    }
}
