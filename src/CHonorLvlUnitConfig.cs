/*
 * Holds one honor level row from a CSV chunk: the level number, its experience value and a level
 * name. The name is an empty string until Init reads the three columns in order.
 */
using System.Xml.Serialization;

public class CHonorLvlUnitConfig
{
    private int m_nLev;
    private int m_nExp;
    private string m_strLvName = string.Empty;

    public int nLev
    {
        get
        {
            return m_nLev;
        }

    }

    public int nExp
    {
        get
        {
            return m_nExp;
        }

    }

    public string strLvName
    {
        get
        {
            return m_strLvName;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nLev = td.GetValueI( nIndex++ );
        m_nExp = td.GetValueI( nIndex++ );
        m_strLvName = td.GetValue( nIndex++ );
    }
}
