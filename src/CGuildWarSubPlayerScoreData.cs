//----------------------------------
// GameLogic
//----------------------------------
public class CGuildWarSubPlayerScoreData
{
    public long n64UserID;
    public int nRank;
    public int nScore;
    public int nKillAmount;
    public int nContinueKillAmount;
    /// <summary>
    /// Both name strings have no initialiser and stay null until assigned; numeric fields default
    /// to 0.
    /// </summary>
    public string strUserName;
    public string strCorpsName;
}
