/*
 * Holds one row from a CSV chunk as three integers, an id, a generals value and a luck draw value,
 * which Init reads in that column order.
 */
using System.Xml.Serialization;

public class CGeneralsWeeklyUnitcConfig
{
    private int m_nID;
    private int m_nGenerals;
    private int m_nLuckDraw;
    
    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    
    public int nGenerals
    {
        get
        {
            return m_nGenerals;
        }

    }
    
    public int nLuckDraw
    {
        get
        {
            return m_nLuckDraw;
        }

    }
    
    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_nGenerals = td.GetValueI( nIndex++ );
        m_nLuckDraw = td.GetValueI( nIndex++ );
    }
}
