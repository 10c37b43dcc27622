/*
 * Holds one peerage privilege row. Init reads its cells into fields that read-only properties
 * expose, and GetColorName returns the name formatted by CStringUtils for the row's quality. The
 * row spans 21 columns: Init reads ten leading cells, skips eight, then reads the icon and the two
 * descriptions.
 */
using System;

public class CPeeragePrivilegeUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private string m_strName = string.Empty;
    private int m_nLev = 0;
    private int m_nQuality = 0;
    private int m_nActiveType = 0;
    private int m_nActiveReqTypeID = 0;
    private int m_nAdditionType = 0;
    private int m_nAdditionPercent = 0;
    private string m_strItemDesc = string.Empty;
    private int m_nIcon = 0;
    private string m_strDesc = string.Empty;
    private string m_strDesc2 = string.Empty;

    public int nID
    {
        get { return m_nID; }
    } // ID
    public int nType
    {
        get { return m_nType; }
    } // 类型
    public string strName
    {
        get { return m_strName; }
    } // 特权名
    public int nLev
    {
        get { return m_nLev; }
    } // 特权等级
    public int nQuality
    {
        get { return m_nQuality; }
    } // 特权品质，0白色，1橙色
    public int nActiveType
    {
        get { return m_nActiveType; }
    } // 激活类型。0-按类型激活，1-特殊激活(除剿匪类型)，2-特殊激活(剿匪类型)
    public int nActiveReqTypeID
    {
        get { return m_nActiveReqTypeID; }
    } // 需要激活类型官爵ID
    public int nAdditionType
    {
        get { return m_nAdditionType; }
    } // 特权加成类型
    public int nAdditionPercent
    {
        get { return m_nAdditionPercent; }
    } // 加成百分比
    public string strItemDesc
    {
        get { return m_strItemDesc; }
    } // 特权条目
    public int nIcon
    {
        get { return m_nIcon; }
    }
    public string strDesc
    {
        get { return m_strDesc; }
    } // 特权描述
    public string strDesc2
    {
        get { return m_strDesc2; }
    } // 特权描述（中文超链）

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_nType = td.GetValueI(nColumn++);
        m_strName = td.GetValue(nColumn++);
        m_nLev = td.GetValueI(nColumn++);
        m_nQuality = td.GetValueI(nColumn++);
        m_nActiveType = td.GetValueI(nColumn++);
        m_nActiveReqTypeID = td.GetValueI(nColumn++);
        m_nAdditionType = td.GetValueI(nColumn++);
        m_nAdditionPercent = td.GetValueI(nColumn++);
        m_strItemDesc = td.GetValue(nColumn++);
        // After the item description is read, nColumn is 10, and this jump moves it to 18. The
        // icon, description and second description therefore come from columns 18, 19 and 20, and
        // cells 10 through 17 are never read. Changing the 8 moves all three of the later reads.
        nColumn += 8;  //这里注意，策划上不了VSS，多加了8个无用字段
        m_nIcon = td.GetValueI(nColumn++);
        m_strDesc = td.GetValue(nColumn++);
        m_strDesc2 = td.GetValue(nColumn++);
        // The newline conversion runs only on the two descriptions. The name and the item
        // description keep any backslash-n literally.
        m_strDesc = m_strDesc.Replace("\\n", "\n");
        m_strDesc2 = m_strDesc2.Replace("\\n", "\n");
    }

    /// <summary>
    /// Passes the raw name and the quality value through unchanged. The choice of color is made
    /// entirely inside CStringUtils.GetStringByQuality.
    /// </summary>
    public string GetColorName()
    {
        return CStringUtils.GetStringByQuality(m_strName,m_nQuality);
    }
}
