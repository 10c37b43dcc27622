/// <summary>
/// Holds one record of an ID and three effect IDs, filled by Init from indexes 0 to 3 in
/// declaration order; until Init runs, every getter returns 0.
/// </summary>
public class CThreeAttackEffectUnitConfig
{
    private int m_nID = 0;
    private int m_nEffect1 = 0;
    private int m_nEffect2 = 0;
    private int m_nEffect3 = 0;
    public CThreeAttackEffectUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nEffect1 { get { return m_nEffect1; } }
    public int nEffect2 { get { return m_nEffect2; } }
    public int nEffect3 { get { return m_nEffect3; } }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nEffect1 = td.GetValueI(index++);
        m_nEffect2 = td.GetValueI(index++);
        m_nEffect3 = td.GetValueI(index++);
    }
}
