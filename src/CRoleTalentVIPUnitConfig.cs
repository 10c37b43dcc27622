/// <summary>
/// Holds one row keyed by VIP level with two integers, nRecoverSec and nTalentLimit; all three stay
/// 0 until Init reads columns 0, 1 and 2 of a parsed CSV row.
/// </summary>
public class CRoleTalentVIPUnitConfig
{
    private int m_nVIPLevel;
    private int m_nRecoverSec;
    private int m_nTalentLimit;

    public CRoleTalentVIPUnitConfig()
    {
     	
    }
    public int nVIPLevel
    {
        get { return m_nVIPLevel; }
    }
    public int nRecoverSec
    {
        get { return m_nRecoverSec; }
    }
    public int nTalentLimit
    {
        get { return m_nTalentLimit; }
    }
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nVIPLevel = td.GetValueI(nIndex++);
        m_nRecoverSec = td.GetValueI(nIndex++);
        m_nTalentLimit = td.GetValueI(nIndex++);
    }
}
