/*
 * Holds one row of talent cost data: cost type, level, required level, required talent points and
 * required money. Init reads these five integers by position, and read-only properties expose
 * them; all are zero until Init runs.
 */
using System.Security.Cryptography;

/// <summary>
/// 升级模型
/// </summary>
public class CRoleTalentCostUnitConfig
{
    private int m_nCostType;
    private int m_nLevel;
    private int m_nReqLevel;
    private int m_nReqTelentPoint;
    private int m_nReqMoney;

    public CRoleTalentCostUnitConfig() { }

    public int nCostType
    {
        get
        {
            return m_nCostType; 
        }
    }
    public int nLevel 
    {
        get
        {
            return m_nLevel;
        }
    }

    public int nReqLevel 
    {
        get
        {
            return m_nReqLevel;
        }
    }

    public int nReqTelentPoint 
    {
        get
        {
            return m_nReqTelentPoint ;
        }
    }

    public int nReqMoney 
    {
        get { 
            return m_nReqMoney;
        }
    }
 



    /// <summary>
    /// Reads columns 0 to 4 in declaration order; any further columns are ignored.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIdx = 0;
        m_nCostType = td.GetValueI(nIdx++);
        m_nLevel = td.GetValueI(nIdx++);
        m_nReqLevel = td.GetValueI(nIdx++);
        m_nReqTelentPoint  = td.GetValueI(nIdx++);
        m_nReqMoney = td.GetValueI(nIdx++);
    }
}
