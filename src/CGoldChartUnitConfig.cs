/*
 * Holds one gold chart row from a CSV chunk: treasure count, required force, player level,
 * treasure star, attribute id, soul id, function-open id and force. All are plain column values
 * that are read-only after Init, with nothing derived from them here.
 */
using System.Xml.Serialization;

public class CGoldChartUnitConfig
{
    private int m_nID;
    private int m_nTreasureNum;
    private int m_nRequireForce;
    private int m_nPlayerLev;
    private int m_nTreasureStar;
    private int m_nAttrID;
    /// <summary>
    /// m_nForce is a separate column from m_nRequireForce, and neither value is computed from the
    /// other.
    /// </summary>
    private int m_nForce;
    private int m_nSouleID;
    private int m_nFunOpenID;

	
    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    
    public int nTreasureNum
    {
        get
        {
            return m_nTreasureNum;
        }

    }
    
    public int nRequireForce
    {
        get
        {
            return m_nRequireForce;
        }

    }
    
    public int nPlayerLev
    {
        get
        {
            return m_nPlayerLev;
        }

    }
    
    public int nTreasureStar
    {
        get
        {
            return m_nTreasureStar;
        }

    }
    
    public int nAttrID
    {
        get
        {
            return m_nAttrID;
        }

    }
    
    public int nSouleID
    {
        get
        {
            return m_nSouleID;
        }

    }
    
    public int nFunOpenID
    {
        get
        {
            return m_nFunOpenID;
        }

    }

    public int nForce
    {
        get
        {
            return m_nForce;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nID = td.GetValueI( nIndex++ );
        m_nTreasureNum = td.GetValueI( nIndex++ );
        m_nRequireForce = td.GetValueI( nIndex++ );
        m_nPlayerLev = td.GetValueI( nIndex++ );
        m_nTreasureStar = td.GetValueI( nIndex++ );
        m_nAttrID = td.GetValueI( nIndex++ );
        // Soul id and function-open id are read before force, even though nForce is declared
        // earlier among the fields; the CSV order, not the declaration order, decides the mapping,
        // and force is the ninth and last column.
        m_nSouleID = td.GetValueI( nIndex++ );
        m_nFunOpenID = td.GetValueI( nIndex++ );
        m_nForce = td.GetValueI( nIndex++ );
    }
}
