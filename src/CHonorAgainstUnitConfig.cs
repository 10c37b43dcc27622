/*
 * Holds one row of honor against data from a CSV chunk: an honor id, an against id and an against
 * rate. Init reads them in that column order, they are read-only afterwards, and the rate is kept
 * as the raw integer.
 */
using System.Xml.Serialization;

public class CHonorAgainstUnitConfig
{
    private int m_nHonorID;
    private int m_nAgainstID;
    private int m_nAgainstRate;

    public int nHonorID
    {
        get
        {
            return m_nHonorID;
        }

    }

    public int nAgainstID
    {
        get
        {
            return m_nAgainstID;
        }

    }

    public int nAgainstRate
    {
        get
        {
            return m_nAgainstRate;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nHonorID = td.GetValueI( nIndex++ );
        m_nAgainstID = td.GetValueI( nIndex++ );
        m_nAgainstRate = td.GetValueI( nIndex++ );
    }
}
