//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsApplyDetailUnitData
{
	public long nUserID;
	public int nFace;
	public int nLevel;
	public int nApplyTime;
	public int nForce;
	/// <summary>
	/// strUserName has no initialiser and stays null until assigned.
	/// </summary>
	public string strUserName;
}
