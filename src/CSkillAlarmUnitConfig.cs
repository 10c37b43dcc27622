/// <summary>
/// Holds one skill alarm row of seven integers, from the ID to the immune time. Init fills them
/// from a parsed CSV row in column order, and the read-only properties stay 0 until Init runs.
/// </summary>
public class CSkillAlarmUnitConfig 
{
    private int m_nID;
    private int m_nSkillType;
    private int m_nDelayTime;
    private int m_nSkillSize;
    private int m_nAreaLight;
    private int m_nImmune;
    private int m_nImmuneTime;

    public int nID { get { return m_nID; } }
    public int nSkillType { get { return m_nSkillType; } }
    public int nDelayTime { get { return m_nDelayTime; } }
    public int nSkillSize { get { return m_nSkillSize; } }
    public int nAreaLight { get { return m_nAreaLight; } }
    public int nImmune { get{ return m_nImmune; } }
    public int nImmuneTime { get { return m_nImmuneTime; } }

    /// <summary>
    /// Reads columns 0 to 6 in field order, so moving a column in the data shifts every later
    /// field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nSkillType = td.GetValueI(nCurIndex++);
        m_nDelayTime = td.GetValueI(nCurIndex++);
        m_nSkillSize = td.GetValueI(nCurIndex++);
        m_nAreaLight = td.GetValueI(nCurIndex++);
        m_nImmune = td.GetValueI(nCurIndex++);
        m_nImmuneTime = td.GetValueI(nCurIndex++);
    }
}
