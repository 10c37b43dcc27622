//----------------------------------
// GameLogic
//----------------------------------
public class CCorpBossOverSubUnitData
{
    /// <summary>
    /// One general id paired with an int damage value.
    /// </summary>
    public long lGeneralsID;
    public int iDamage;
}
