//----------------------------------
// GameLogic
//----------------------------------
public class CCorpBossDamageRankSubUnitData
{
    public int iRank;
    public int iDamage;
    public long lUserID;
    /// <summary>
    /// strUserName has no initialiser, so it is null until assigned.
    /// </summary>
    public string strUserName;
}
