//----------------------------------
// GameLogic
//----------------------------------
public class CCityInfoUnitData
{

    public int nCityID;
    public long n64PrefectID;
    public int nPrefectEMoney;
    public int nOccupyTime;
    public int nForce;
    public byte ucLev;
    public int nFace;
	public int nLifePercent;
   
    /// <summary>
    /// Unlike the numeric fields, these two strings have no initialiser and stay null until
    /// assigned.
    /// </summary>
    public string strPrefectName;
    public string strCorpName;
}
