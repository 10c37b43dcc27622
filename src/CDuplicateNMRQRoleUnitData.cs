//----------------------------------
// GameLogic
//----------------------------------
public class CDuplicateNMRQRoleUnitData
{
    public long nGeneralsID;
    /// <summary>
    /// Current life and maximum life for the role with id nGeneralsID.
    /// </summary>
    public int nLife;
    public int nMaxLife;
}
