/// <summary>
/// Holds one talent row read by position from a parsed CSV row: an ID, a cost type, two skill IDs,
/// an attribute type, force, icon and a name. All values are 0, or an empty name, until Init runs.
/// RoleTalentInfo is a separate plain holder that is filled only through its constructor.
/// </summary>
public class CRoleTalentUnitConfig
{
    private int m_nID;
    private string m_strName = string.Empty; //--技能名字，前端在显示技能名需要做斜体
    private int m_nCostType;
    private int m_nWuSkill_1;
    private int m_nWuSkill_2;
    private int m_nAttribTypeID;
    private int m_nIcon;
    private int m_nForce;

    public CRoleTalentUnitConfig()
    {
     	
    }
    public int nID
    {
        get { return m_nID; }
    }
    public int nCostType
    {
        get { return m_nCostType; }
    }

    public int nWuSkill_1
    {
        get { return m_nWuSkill_1; }
    }
    public int nWuSkill_2
    {
        get { return m_nWuSkill_2; }
    }
    public int nAttribTypeID
    {
        get { return m_nAttribTypeID; }
    }
    public int nIcon
    {
        get { return m_nIcon; }
    }
    public int nForce
    {
        get { return m_nForce; }
    }
    public string strName
    {
        get  { return m_strName; }
    }
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        m_nCostType = td.GetValueI(nIndex++);
        m_nWuSkill_1 = td.GetValueI(nIndex++);
        m_nWuSkill_2 = td.GetValueI(nIndex++);
        m_nAttribTypeID = td.GetValueI(nIndex++);
        // Force is read from column 5 and icon from column 6, the reverse of the field declaration
        // order, so the data layout follows the order of the lines in Init, not the order of the
        // fields.
        m_nForce = td.GetValueI(nIndex++);
        m_nIcon = td.GetValueI(nIndex++);
        m_strName = td.GetValue(nIndex++);
    }
}

/// <summary>
/// Field initializers run before the constructor body, so the empty-string defaults are always
/// replaced by the name and desc passed in, null included.
/// </summary>
public  class RoleTalentInfo
{
    public RoleTalentInfo(int talentID, string name, int lev, string desc)
    {
        nTalentID = talentID;
        strTalentName = name;
        nTalentLev = lev;
        strTalentDesc = desc;
    }
    public int nTalentID;
    public int nTalentLev;
    public string strTalentName = string.Empty;
    public string strTalentDesc = string.Empty;
}
