//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsCastleUnitData
{
	public int nCastleID;
	public int nWantedAmount;
	public int nDefenderAmount;
	public long n64CorpsID;
	public string strCorpName;
	public int nTimeStamp;
	/// <summary>
	/// The array is created with three null slots, so each CCorpsCastleUnitSubWantedData element
	/// must be constructed before its fields are set.
	/// </summary>
	public CCorpsCastleUnitSubWantedData[] arrayWantedCorps = new CCorpsCastleUnitSubWantedData[3];
}

public class CCorpsCastleUnitSubWantedData
{
	public int nBattleForce;
	public int nAttackerAmount;
	public string strWantedCorpName;
}
