/*
 * Reads an ID from column 0 and then MAX_INDEX (19) integers from columns 1 to 19 into a list that
 * listEffect returns directly.
 */
using System.Collections.Generic;

public  class CRoleVisualEffectUnitConfig
{
    private int m_nID;
    private List<int> m_listEffect = new List<int>();
    public const int MAX_INDEX = 19;

    public CRoleVisualEffectUnitConfig()
    {
     	
    }
    public int nID
    {
        get { return m_nID; }
    }

    public List<int> listEffect
    {
        get { return m_listEffect; }
    }
    
    /// <summary>
    /// Each call appends 19 more values after any already in the list.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        for (int i = 0; i < MAX_INDEX; i++ )
        {
            m_listEffect.Add(td.GetValueI(nIndex++));
        }
    }
}
