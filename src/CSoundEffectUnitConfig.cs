/// <summary>
/// Holds one sound effect row of five integers, ID first, filled by Init from a parsed CSV row in
/// column order; the read-only properties stay 0 until Init runs.
/// </summary>
public class CSoundEffectUnitConfig 
{
    private int m_nID;
    private int m_nStandDialog1;
    private int m_nDead;
    private int m_nStandDialog3;
    private int m_nSkill3;

    public int nID { get { return m_nID; } }
    public int nStandDialog1 { get { return m_nStandDialog1; } }
    public int nDead { get { return m_nDead; } }
    public int nStandDialog3 { get { return m_nStandDialog3; } }
    public int nSkill3 { get { return m_nSkill3; } }

    /// <summary>
    /// Column 2 fills nDead, which sits between the two stand dialog columns.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nStandDialog1 = td.GetValueI(nCurIndex++);
        m_nDead = td.GetValueI(nCurIndex++);
        m_nStandDialog3 = td.GetValueI(nCurIndex++);
        m_nSkill3 = td.GetValueI(nCurIndex++);
    }
    
}
