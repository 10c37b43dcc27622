/*
 * Turns one CSV row into a refresh entry: an ID, a count, and a list of NPC entries. Init reads
 * the ID and count from columns 0 and 1. It then reads exactly 15 triples of NPC id, count and
 * rate from the columns after them. Each triple is copied into an NpcRateInfo and appended to the
 * list, which callers reach through npcList.
 */
using System.Collections.Generic;

/// <summary>
/// ??????
/// </summary>
public class CMonsterRefreshUnitConfig
{
    #region ??
    public int nID
    {
        get { return m_nID; }
    }
    public int nNpcCount
    {
        get { return m_nNpcCount; }
    }
    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers show up in this object.
    /// </summary>
    public List<NpcRateInfo> npcList
    {
        get { return m_lstNpcRate; }
    }
    #endregion

    #region ??
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        m_nNpcCount = td.GetValueI(nIndex++);

        // Empties the list first, so a second Init on the same object replaces the entries instead
        // of adding another 15.
        npcList.Clear();
        // Triple k starts at column 2 + 3k. For k = 14 that is columns 44, 45 and 46, so a row
        // needs 47 columns. Every triple is appended, so the list always holds 15 entries after
        // Init.
        for (int nLoop = 0; nLoop < 15; nLoop++)
        {
            int nNpcID = td.GetValueI(nIndex++);
            int nNpcCount = td.GetValueI(nIndex++);
            int nRate = td.GetValueI(nIndex++);

            m_lstNpcRate.Add(new NpcRateInfo(nNpcID, nNpcCount, nRate));
        }
    }

    #endregion
    #region ????
    // ID
    private int m_nID;

    // ?????
    private int m_nNpcCount;

    // ??NPCID??
    private List<NpcRateInfo> m_lstNpcRate = new List<NpcRateInfo>();
    #endregion
}

/// <summary>
/// NPC??
/// </summary>
public class NpcRateInfo
{
    public NpcRateInfo(int nID,int nCount,int nRate)
    {
        nNpcID = nID;
        nNpcCount = nCount;
        nNpcRate = nRate;
    }

    // ??NPC ID
    public int nNpcID;

    // ??NPC??? 
    public int nNpcCount;

    // ??NPC??
    public int nNpcRate;

}
