/// <summary>
/// Holds one skill sound row: an ID, four integer entries for cast, trajectory, hit and dialogue,
/// and a volume, all filled by Init from a parsed CSV row.
/// </summary>
public class CSkillSoundUnitConfig 
{
    private int m_nID;
    private int m_nSkillCast;
    private int m_nSkillTrajectory;
    private int m_nSkillHit;
    private int m_nSkillDialogue;
    private int m_nVolume;

    public int nID { get { return m_nID; } }
    public int nSkillCast { get { return m_nSkillCast; } }
    public int nSkillTrajectory { get { return m_nSkillTrajectory; } }
    public int nSkillHit { get { return m_nSkillHit; } }
    public int nSkillDialogue { get { return m_nSkillDialogue; } }
    public int nVolume { get { return m_nVolume; } }

    /// <summary>
    /// Reads columns 0 to 5 in field order; a moved column shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nSkillCast = td.GetValueI(nCurIndex++);
        m_nSkillTrajectory = td.GetValueI(nCurIndex++);
        m_nSkillHit = td.GetValueI(nCurIndex++);
        m_nSkillDialogue = td.GetValueI(nCurIndex++);
        m_nVolume = td.GetValueI(nCurIndex++);
    }
}
