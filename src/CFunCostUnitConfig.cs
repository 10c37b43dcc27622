/*
 * Holds one count-based cost row from a CSV chunk: a function id, a cost and a name.
 * GetFunFeeByTimes just returns the stored cost; CFunConfigUnitConfig reads nCost after fetching a
 * row by column id and use count.
 */
using System.Xml.Serialization;

public class CFunCostUnitConfig
{
    private int m_nFunID;
    private int m_nCost;
    private string m_strFunName = string.Empty;

    public int nFunID
    {
        get
        {
            return m_nFunID;
        }

    }

    public int nCost
    {
        get
        {
            return m_nCost;
        }

    }

    public string strFunName
    {
        get
        {
            return m_strFunName;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nFunID = td.GetValueI(nIndex++);
        m_nCost = td.GetValueI(nIndex++);
        m_strFunName = td.GetValue(nIndex++);
    }

    public int GetFunFeeByTimes()
    {    
        return nCost;
    }

}
