/// <summary>
/// Holds one row of a role visual table as read-only integers: a model ID, paired texture IDs for
/// body, ride and weapon, three static effect IDs and a fight flag. Init fills every field from a
/// parsed CSV row, so it must run before the properties are read; until then each one returns 0.
/// </summary>
public class CRoleVisualUnitConfig
{
    private int m_nID;
    private int m_nModelID;
    private int m_nBodyTextureID;
    private int m_nBodyTextureSID;
    private int m_nRideTextureID;
    private int m_nRideTextureSID;
    private int m_nWeaponTextureID;
    private int m_nWeaponTextureSID;
    private int m_nRoleStaticEffect1;
    private int m_nRoleStaticEffect2;
    private int m_nRoleStaticEffect3;
    private int m_nZTestFightFlag;

    public int nID { get { return m_nID; } }
    public int nModelID { get { return m_nModelID; } }
    public int nBodyTextureID { get { return m_nBodyTextureID; } }
    public int nBodyTextureSID { get { return m_nBodyTextureSID; } }
    public int nRideTextureID { get { return m_nRideTextureID; } }
    public int nRideTextureSID { get { return m_nRideTextureSID; } }
    public int nWeaponTextureID { get { return m_nWeaponTextureID; } }
    public int nWeaponTextureSID { get { return m_nWeaponTextureSID; } }
    public int nRoleStaticEffect1 { get { return m_nRoleStaticEffect1; } }
    public int nRoleStaticEffect2 { get { return m_nRoleStaticEffect2; } }
    public int nRoleStaticEffect3 { get { return m_nRoleStaticEffect3; } }
    public int nZTestFightFlag { get { return m_nZTestFightFlag; } }

    /// <summary>
    /// Reads twelve columns strictly in field order with a post-incremented cursor, so column 0 is
    /// the ID and column 11 the fight flag; a column inserted or moved in the data shifts every
    /// later field by one.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nModelID = td.GetValueI(nCurIndex++);
        m_nBodyTextureID = td.GetValueI(nCurIndex++);
        m_nBodyTextureSID = td.GetValueI(nCurIndex++);
        m_nRideTextureID = td.GetValueI(nCurIndex++);
        m_nRideTextureSID = td.GetValueI(nCurIndex++);
        m_nWeaponTextureID = td.GetValueI(nCurIndex++);
        m_nWeaponTextureSID = td.GetValueI(nCurIndex++);
        m_nRoleStaticEffect1 = td.GetValueI(nCurIndex++);
        m_nRoleStaticEffect2 = td.GetValueI(nCurIndex++);
        m_nRoleStaticEffect3 = td.GetValueI(nCurIndex++);
        m_nZTestFightFlag = td.GetValueI(nCurIndex++);
    }

}
