/*
 * Holds one row of the map table. Init reads 19 columns: id, type, scene id, the name as text,
 * three spawn positions as X/Y/Z triples, and six link ids. Read-only properties expose each
 * value. GetLinkID picks a link by a 1-based index, so callers can loop from 1 to MAX_LINK_INDEX.
 * Until Init runs, every value is 0 or an empty string.
 */
using UnityEngine;

public class CMapUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private int m_nSceneID = 0;
    private string m_strName = string.Empty;
    private int m_nBornPosX1 = 0;
    private int m_nBornPosY1 = 0;
    private int m_nBornPosZ1 = 0;
    private int m_nBornPosX2 = 0;
    private int m_nBornPosY2 = 0;
    private int m_nBornPosZ2 = 0;
    private int m_nBornPosX3 = 0;
    private int m_nBornPosY3 = 0;
    private int m_nBornPosZ3 = 0;
    private int m_nLinkID1 = 0;
    private int m_nLinkID2 = 0;
    private int m_nLinkID3 = 0;
    private int m_nLinkID4 = 0;
    private int m_nLinkID5 = 0;
    private int m_nLinkID6 = 0;

    /// <summary>
    /// Equals the number of link slots read in Init. It is a public static field that is not
    /// read-only, and GetLinkID does not consult it.
    /// </summary>
    public static int MAX_LINK_INDEX = 6;

    public int nID
    {
        get { return m_nID; }
    }
    public int nType
    {
        get { return m_nType; }
    }
    public int nSceneID
    {
        get { return m_nSceneID; }
    }
    public string strName
    {
        get { return m_strName; }
    }
    public int nBornPosX1
    {
        get { return m_nBornPosX1; }
    }
    public int nBornPosY1
    {
        get { return m_nBornPosY1; }
    }
    public int nBornPosZ1
    {
        get { return m_nBornPosZ1; }
    }
    public int nBornPosX2
    {
        get { return m_nBornPosX2; }
    }
    public int nBornPosY2
    {
        get { return m_nBornPosY2; }
    }
    public int nBornPosZ2
    {
        get { return m_nBornPosZ2; }
    }
    public int nBornPosX3
    {
        get { return m_nBornPosX3; }
    }
    public int nBornPosY3
    {
        get { return m_nBornPosY3; }
    }
    public int nBornPosZ3
    {
        get { return m_nBornPosZ3; }
    }
    public int nLinkID1
    {
        get { return m_nLinkID1; }
    }
    public int nLinkID2
    {
        get { return m_nLinkID2; }
    }
    public int nLinkID3
    {
        get { return m_nLinkID3; }
    }
    public int nLinkID4
    {
        get { return m_nLinkID4; }
    }
    public int nLinkID5
    {
        get { return m_nLinkID5; }
    }
    public int nLinkID6
    {
        get { return m_nLinkID6; }
    }
    /// <summary>
    /// Column 3 is the name, read as text with GetValue. The other 18 columns are read as integers.
    /// The three spawn positions take columns 4 to 12 and the link ids take columns 13 to 18.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);
        m_nType = td.GetValueI(i++);
        m_nSceneID = td.GetValueI(i++);
        m_strName = td.GetValue(i++);
        m_nBornPosX1 = td.GetValueI(i++);
        m_nBornPosY1 = td.GetValueI(i++);
        m_nBornPosZ1 = td.GetValueI(i++);
        m_nBornPosX2 = td.GetValueI(i++);
        m_nBornPosY2 = td.GetValueI(i++);
        m_nBornPosZ2 = td.GetValueI(i++);
        m_nBornPosX3 = td.GetValueI(i++);
        m_nBornPosY3 = td.GetValueI(i++);
        m_nBornPosZ3 = td.GetValueI(i++);
        m_nLinkID1 = td.GetValueI(i++);
        m_nLinkID2 = td.GetValueI(i++);
        m_nLinkID3 = td.GetValueI(i++);
        m_nLinkID4 = td.GetValueI(i++);
        m_nLinkID5 = td.GetValueI(i++);
        m_nLinkID6 = td.GetValueI(i++);
    }

    /// <summary>
    /// Maps a 1-based index to a link slot, so GetLinkID(3) returns nLinkID3. Any index outside 1
    /// to 6, including 0 and negative values, returns 0. That is the same value as an empty slot,
    /// so the caller cannot tell an out-of-range index from an unset link.
    /// </summary>
    public int GetLinkID(int index)
    {
        if ( index == 1)
        {
            return nLinkID1;
        }
        if (index == 2)
        {
            return nLinkID2;
        }
        if (index == 3)
        {
            return nLinkID3;
        }
        if (index == 4)
        {
            return nLinkID4;
        }
        if (index == 5)
        {
            return nLinkID5;
        }
        if (index == 6)
        {
            return nLinkID6;
        }
        return 0;
    }
}
