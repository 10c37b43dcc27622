/// <summary>
/// Plain result record: rank, total damage and boss total life.
/// </summary>
public class CMyBossResultUnitData
{
    public int iRank;

    public int iTotalDamage;

    public int iBossTotalLife;

    public CMyBossResultUnitData()
    {
    }
}
