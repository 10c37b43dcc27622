/// <summary>
/// Summary of one hero on a ranking entry: ID, type, face, level and rank, all zero by default.
/// </summary>
public class CRankSubUnitData
{
    public long n64GeneralsID = 0;
    public int nGeneralsType = 0;
    public int nFace = 0;
    public int nLevel = 0;
    public int nGeneralsRank = 0;
}
