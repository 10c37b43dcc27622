//----------------------------------
// GameLogic
//----------------------------------
public class CGuildWarSubScoreData
{
	public const int TYPE_CAMP_ATTACK = 1;	// 攻城公会
	public const int TYPE_CAMP_DEFENSE = 2;	// 守城公会
    public long n64CorpsID;
    /// <summary>
    /// Camp code of this corps; the class names two camp values, TYPE_CAMP_ATTACK as 1 and
    /// TYPE_CAMP_DEFENSE as 2.
    /// </summary>
    public int nCamp;
    public int nBattleForce;
    public int nScore;
    public int nKillAmount;
    public string strCorpName;
}
