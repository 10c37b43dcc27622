/// <summary>
/// Plain record of one general's id, type id and damage.
/// </summary>
public class CMyBossSubUnitData
{
    public long n64GeneralsID;

    public int nGeneralsTypeID;

    public int nDamage;

    public CMyBossSubUnitData()
    {
    }
}
