//----------------------------------
// GameLogic
//----------------------------------
public class CFightIntitateSortUnitData
{
    public long roleID;
    /// <summary>
    /// Pairs a role id with its intitate value.
    /// </summary>
    public int intitate;
}
