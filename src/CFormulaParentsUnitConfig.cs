/*
 * Maps one item id to the non-zero ids found in the next four CSV columns, which Init collects
 * into listParents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CFormulaParentsUnitConfig
{
    private int m_iItemID;
    private List<int> m_listParents = new List<int>();

    public int iItemID
    {
        get
        {
            return m_iItemID;
        }

    }

    public List<int> listParents
    {
        get
        {
            return m_listParents;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_iItemID = td.GetValueI( nIndex++ );
        for ( int i = 0; i < 4; ++i )
        {
            int iParent = td.GetValueI( nIndex++ );
            // Zero marks an empty slot, so the list holds 0 to 4 ids in column order, and a second
            // call to Init appends to it again.
            if ( iParent != 0 )
            {
                m_listParents.Add( iParent );
            }
        }
    }
}
