//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsResourceRankUnitData
{
    public int nRank;
    public int nScore;
    /// <summary>
    /// Starts empty rather than null; rank and score default to 0.
    /// </summary>
    public string strCorpName = string.Empty;
}
