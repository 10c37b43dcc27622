/*
 * Holds one row of the force suppress table from a CSV chunk: an id, a type, a min and max pair, a
 * parameter and a single-state resist value. Init fills them in column order, and they are
 * read-only afterwards.
 */
using System.Xml.Serialization;

public class CForceSuppressUnitConfig
{
    private int m_nID;
    private int m_nType;
    private int m_nMin;
    private int m_nMax;
    private int m_nParam;
    private int m_nSingleStateResist;

    public int nID
    {
        get
        {
            return m_nID;
        }
        
    }
    
    public int nType
    {
        get
        {
            return m_nType;
        }
        
    }
    
    public int nMin
    {
        get
        {
            return m_nMin;
        }
        
    }
    
    public int nMax
    {
        get
        {
            return m_nMax;
        }
        
    }
    
    public int nParam
    {
        get
        {
            return m_nParam;
        }
        
    }

    public int nSingleStateResist
    {
        get
        {
            return m_nSingleStateResist;
        }

    }

    /// <summary>
    /// The read order must match the CSV column order exactly; the resist value is the sixth and
    /// last column.
    /// </summary>
    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nID = td.GetValueI( nIndex++ );
        m_nType = td.GetValueI( nIndex++ );
        m_nMin = td.GetValueI( nIndex++ );
        m_nMax = td.GetValueI( nIndex++ );
        m_nParam = td.GetValueI( nIndex++ );
        m_nSingleStateResist = td.GetValueI(nIndex++);
    }
}
