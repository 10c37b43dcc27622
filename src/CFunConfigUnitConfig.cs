/*
 * Holds the fee settings of one function from a CSV chunk and computes the fee for a given use
 * count. GetFunFeeByTimes chooses by the cost flag: it either looks up the cost in the count-based
 * cost table through CConfig, or applies a linear base-plus-growth formula capped at a limit.
 */
using System.Xml.Serialization;

public class CFunConfigUnitConfig
{
    private int m_nFunID;
    private int m_nFunLevelReq;
    private int m_nFunCostType;
    private int m_nFunTimes;
    private int m_nFunBaseFee;
    private int m_nFunGrowFee;
    private int m_nFunLimitFee;
    private string m_strFunName = string.Empty;
    private int m_costFlag;


    public int nFunID
    {
        get
        {
            return m_nFunID;
        }
    }

    public int nFunLevelReq
    {
        get
        {
            return m_nFunLevelReq;
        }

    }
    
    public int nFunCostType
    {
        get
        {
            return m_nFunCostType;
        }

    }
    
    public int nFunTimes
    {
        get
        {
            return m_nFunTimes;
        }

    }
    
    public int nFunBaseFee
    {
        get
        {
            return m_nFunBaseFee;
        }

    }
    
    public int nFunGrowFee
    {
        get
        {
            return m_nFunGrowFee;
        }

    }
    
    public int nFunLimitFee
    {
        get
        {
            return m_nFunLimitFee;
        }

    }

    public string strFunName
    {
        get
        {
            return m_strFunName;
        }

    }
    
    public int nCostFlag
    {
        get
        {
            return m_costFlag;
        }
    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nFunID = td.GetValueI( nIndex++ );
        m_strFunName = td.GetValue( nIndex++ );
        m_nFunLevelReq = td.GetValueI( nIndex++ );
        m_nFunCostType = td.GetValueI( nIndex++ );
        m_nFunTimes = td.GetValueI( nIndex++ );
        m_nFunBaseFee = td.GetValueI( nIndex++ );
        m_nFunGrowFee = td.GetValueI( nIndex++ );
        m_nFunLimitFee = td.GetValueI( nIndex++ );
        m_costFlag = td.GetValueI(nIndex++);
    }

    public int GetFunFeeByTimes(int nTimes)
    {
        // A negative count returns 0 before either fee path runs.
        if (nTimes < 0)
        {
            return 0;
        }

        if (nCostFlag == (int)GameDefine_Globe.FUN_COST_TYPE.USE_COUNT_CONFIG)
        {
            //1000-》10
            int nColumID = nFunID / 100;
            // The cost-table column is the function id with its last two digits dropped by integer
            // division, so 1099 also maps to 10; if no entry is found, the fee is 0.
            CFunCostUnitConfig config = CConfig.FunCostConfig.GetCountFunConfigUnit(nColumID, nTimes);
            return config != null ? config.nCost : 0;
        }

        // Linear fee capped at the limit; e.g. base 10, grow 5, limit 40 gives 30 for 4 uses and
        // 50 for 8 uses, which is capped to 40.
        int nFee = nFunBaseFee + nTimes * nFunGrowFee;
        if (nFee > nFunLimitFee)
        {
            nFee = nFunLimitFee;
        }

        return nFee;
    }
    
}
