/*
 * Holds one system config entry, a type and five data ints, filled either from a CSV row or from
 * explicit values. Both Init overloads write the same six fields in the same order.
 */
using UnityEngine;

//系统配置条目
public class CConfigUnitConfig
{
    private int m_nType = 0;				// 系统配置类型
    private int m_nData1 = 0;				// 系统配置数据
    private int m_nData2 = 0;				// 系统配置数据
    private int m_nData3 = 0;				// 系统配置数据
    private int m_nData4 = 0;               // 系统配置数据
    private int m_nData5 = 0;               //系统配置数据

    public CConfigUnitConfig()
    {
    }

    #region 访问器

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public int nData1
    {
        get
        {
            return m_nData1;
        }
    }

    public int nData2
    {
        get
        {
            return m_nData2;
        }
    }

    public int nData3
    {
        get
        {
            return m_nData3;
        }
    }

    public int nData4
    {
        get
        {
            return m_nData4;
        }
    }

    public int nData5
    {
        get
        {
            return m_nData5;
        }
    }

    #endregion

    #region 公开方法

    // EXCEL初始化
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Reads six int columns: type at 0 and data n at column n, so data 5 comes from column 5.
        int nNext = 0;
        m_nType = td.GetValueI(nNext++);
        m_nData1 = td.GetValueI(nNext++);
        m_nData2 = td.GetValueI(nNext++);

        m_nData3 = td.GetValueI(nNext++);
        m_nData4 = td.GetValueI(nNext++);
        m_nData5 = td.GetValueI(nNext++);
    }

    /// <summary>
    /// Sets the same fields from arguments instead of a CSV row, so an entry can be built in code.
    /// It overwrites every field, including any values read earlier from a CSV row.
    /// </summary>
    public void Init(int nInitType, int nInitData1, int nInitData2, int nInitData3, int nInitData4, int nInitData5)
    {
        m_nType = nInitType;
        m_nData1 = nInitData1;
        m_nData2 = nInitData2;

        m_nData3 = nInitData3;
        m_nData4 = nInitData4;
        m_nData5 = nInitData5;
    }

    #endregion
}
