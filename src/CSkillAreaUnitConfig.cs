/// <summary>
/// Holds one skill area row of twenty-three integers covering shape, timing, lighting, following,
/// targeting, status slots, repeats, speed and effect settings. Init fills them from a parsed CSV
/// row in column order, and the read-only properties return them unchanged. Nothing here checks or
/// derives a value, so units and ranges come entirely from the data.
/// </summary>
public class CSkillAreaUnitConfig 
{
    private int m_nID;
    private int m_nType;
    private int m_nSkillRangeType;
    private int m_nAngle;
    private int m_nRadius;
    private int m_nLight;
    private int m_nFightLight;
    private int m_nBeFightLight;
    private int m_nContinueTime;
    private int m_nInteralTime;
    private int m_nFollowFlag;
    private int m_nTargetType;
    private int m_nDelayTime;
    /// <summary>
    /// Three status slots in consecutive columns; unlike CSingleStatusUnitConfig, nothing here
    /// splits them into parts, so they are returned exactly as stored.
    /// </summary>
    private int m_nStatus1;
    private int m_nStatus2;
    private int m_nStatus3;
    private int m_nRunTimes;
    private int m_nMoveSpeed;
    /// <summary>
    /// Start light, start delay and end light sit between move speed and effect in the column
    /// order, so they are read from the nineteenth to the twenty-first columns.
    /// </summary>
    private int m_nStartLight;
    private int m_nStartDelayTime;
    private int m_nEndLight;
    private int m_nEffect;
    private int m_nEffectPower;

    public int nID { get { return m_nID; } }
    public int nType { get { return m_nType; } }
    public int nSkillRangeType { get { return m_nSkillRangeType; } }
    public int nAngle { get { return m_nAngle; } }
    public int nRadius { get { return m_nRadius; } }
    public int nLight { get { return m_nLight; } }
    public int nFightLight { get { return m_nFightLight; } }
    public int nBeFightLight { get { return m_nBeFightLight; } }
    public int nContinueTime { get { return m_nContinueTime; } }
    public int nInteralTime { get { return m_nInteralTime; } }
    public int nFollowFlag { get { return m_nFollowFlag; } }
    public int nTargetType { get { return m_nTargetType; } }
    public int nDelayTime { get { return m_nDelayTime; } }
    public int nStatus1 { get { return m_nStatus1; } }
    public int nStatus2 { get { return m_nStatus2; } }
    public int nStatus3 { get { return m_nStatus3; } }
    public int nRunTimes { get { return m_nRunTimes; } }
    public int nMoveSpeed { get { return m_nMoveSpeed; } }
    public int nStartLight { get { return m_nStartLight; } }
    public int nStartDelayTime { get { return m_nStartDelayTime; } }
    public int nEndLight { get { return m_nEndLight; } }
    public int nEffect { get { return m_nEffect; } }
    public int nEffectPower { get { return m_nEffectPower; } }

    /// <summary>
    /// Reads columns 0 to 22 with a post-incremented cursor, in the same order the fields are
    /// declared. Inserting or moving a column in the data shifts every later field, and a new field
    /// must be read at its matching position.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nType = td.GetValueI(nCurIndex++);
        m_nSkillRangeType = td.GetValueI(nCurIndex++);
        m_nAngle = td.GetValueI(nCurIndex++);
        m_nRadius = td.GetValueI(nCurIndex++);
        m_nLight = td.GetValueI(nCurIndex++);
        m_nFightLight = td.GetValueI(nCurIndex++);
        m_nBeFightLight = td.GetValueI(nCurIndex++);
        m_nContinueTime = td.GetValueI(nCurIndex++);
        m_nInteralTime = td.GetValueI(nCurIndex++);
        m_nFollowFlag = td.GetValueI(nCurIndex++);
        m_nTargetType = td.GetValueI(nCurIndex++);
        m_nDelayTime = td.GetValueI(nCurIndex++);
        m_nStatus1 = td.GetValueI(nCurIndex++);
        m_nStatus2 = td.GetValueI(nCurIndex++);
        m_nStatus3 = td.GetValueI(nCurIndex++);
        m_nRunTimes = td.GetValueI(nCurIndex++);
        m_nMoveSpeed = td.GetValueI(nCurIndex++);
        m_nStartLight = td.GetValueI(nCurIndex++);
        m_nStartDelayTime = td.GetValueI(nCurIndex++);
        m_nEndLight = td.GetValueI(nCurIndex++);
        m_nEffect = td.GetValueI(nCurIndex++);
        m_nEffectPower = td.GetValueI(nCurIndex++);
    }

}
