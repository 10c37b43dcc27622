//----------------------------------
// GameLogic
//----------------------------------
public class CFateUnitData
{
    public long nRoleID;
    public int nType;
    public int nRoleType;
    public int nID;
    /// <summary>
    /// Plain ints plus a long role id; all default to 0 until set.
    /// </summary>
    public int nStar;
    public int nStarLast;
}
