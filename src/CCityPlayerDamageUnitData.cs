//----------------------------------
// GameLogic
//----------------------------------
public class CCityPlayerDamageUnitData
{
    public int nRank;
    public int nDamage;
    public long n64UserID;
    /// <summary>
    /// Both arrays start as three zeroed slots, and strUserName starts empty rather than null.
    /// </summary>
    public int[] nGeneralsTypeID = new int[3];
    public int[] nRankID = new int[3];
    public string strUserName = string.Empty;
}
