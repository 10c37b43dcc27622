/// <summary>
/// Holds one peerage upgrade condition row. Init reads ID, type, amount and condition from columns
/// 0 to 3. IsDuplicateType reports whether nType equals one of five PeerageUpgradeCondition
/// members: gongxun, level, the two officer levels and vitality max. Any other type value,
/// including 0 from an empty cell, gives false.
/// </summary>
public class CPeerageUpgradeConditionUnitConfig
{
    private int m_nID = 0;
    private int m_nType = 0;
    private int m_nAmount;
    private int m_nCondition = 0;

    public int nID
    {
        get { return m_nID; }
    }
    public int nType
    {
        get { return m_nType; }
    }
    public int nAmount
    {
        get { return m_nAmount; }
    }
    public int nCondition
    {
        get { return m_nCondition; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_nType = td.GetValueI(nColumn++);
        m_nAmount = td.GetValueI(nColumn++);
        m_nCondition = td.GetValueI(nColumn++);
    }

    public bool IsDuplicateType()
    {
        if(nType == (int)PeerageUpgradeCondition.AUTO_REQ_GONGXUN || nType == (int)PeerageUpgradeCondition.AUTO_REQ_LEVEL ||
            nType == (int)PeerageUpgradeCondition.AUTO_REQ_OFFICERLEVEL || nType == (int)PeerageUpgradeCondition.AUTO_REQ_OFFICERLEVEL2
            || nType == (int)PeerageUpgradeCondition.AUTO_REQ_VITALITYMAX)
        {
            return true;
        }
        return false;
    }
}
