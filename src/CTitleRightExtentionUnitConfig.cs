/*
 * Holds one title extension record, loaded by Init from fourteen positional values that mix
 * integers and strings in the order shown there. After all reads finish, Init turns each literal
 * backslash-n sequence into a real line break in the description and in all four award texts. This
 * lets the input keep each text on one line. The name is left exactly as read.
 */
using System;

/// <summary>
/// 称号右边条配置
/// </summary>
public class CTitleRightExtentionUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private string m_strName = string.Empty;
    private int m_nLev = 0;
    private int m_nUpgradeTitleID = 0;
    private int m_nUpgradeReqTypeID = 0;
    private int m_nAdditionType = 0;
    private int m_nAdditionPercent = 0;
    private string m_strDesc = string.Empty;
    private string m_strAwardDesc1 = string.Empty;
    private string m_strAwardDesc2 = string.Empty;
    private int m_nIcon = 0;
    private string m_strMaxAwardDesc1 = string.Empty;
    private string m_strMaxAwardDesc2 = string.Empty;

    public CTitleRightExtentionUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nType { get { return m_nType; } }
    public string strName { get { return m_strName; } }
    public int nLev { get { return m_nLev; } }
    public int nUpgradeTitleID { get { return m_nUpgradeTitleID; } }
    public int nUpgradeReqTypeID { get { return m_nUpgradeReqTypeID; } }
    public int nAdditionType { get { return m_nAdditionType; } }
    public int nAdditionPercent { get { return m_nAdditionPercent; } }
    public string strDesc { get { return m_strDesc; } }
    public int nIcon { get { return m_nIcon; } }
    public string strAwardDesc1 { get { return m_strAwardDesc1; } }
    public string strAwardDesc2 { get { return m_strAwardDesc2; } }
    public string strMaxAwardDesc1 { get { return m_strMaxAwardDesc1; } }
    public string strMaxAwardDesc2 { get { return m_strMaxAwardDesc2; } }

    /// <summary>
    /// Reads indexes 0 to 13. The icon at index 11 sits between the two award texts and the two
    /// max-award texts, so these reads must stay in this order.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nType = td.GetValueI(index++);
        m_strName = td.GetValue(index++);
        m_nLev = td.GetValueI(index++);
        m_nUpgradeTitleID = td.GetValueI(index++);
        m_nUpgradeReqTypeID = td.GetValueI(index++);
        m_nAdditionType = td.GetValueI(index++);
        m_nAdditionPercent = td.GetValueI(index++);
        m_strDesc = td.GetValue(index++);
        m_strAwardDesc1 = td.GetValue(index++);
        m_strAwardDesc2 = td.GetValue(index++);
        m_nIcon = td.GetValueI(index++);
        m_strMaxAwardDesc1 = td.GetValue(index++);
        m_strMaxAwardDesc2 = td.GetValue(index++);

        // Runs after every read, so each replacement works on the raw stored text. For example, a
        // stored "a\nb" with a literal backslash becomes the two lines "a" and "b".
        m_strDesc = m_strDesc.Replace("\\n", "\n");
        m_strAwardDesc1 = m_strAwardDesc1.Replace("\\n", "\n");
        m_strAwardDesc2 = m_strAwardDesc2.Replace("\\n", "\n");
        m_strMaxAwardDesc1 = m_strMaxAwardDesc1.Replace("\\n", "\n");
        m_strMaxAwardDesc2 = m_strMaxAwardDesc2.Replace("\\n", "\n");
    }
}
