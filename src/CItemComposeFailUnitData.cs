//----------------------------------
// GameLogic
//----------------------------------
public class CItemComposeFailUnitData
{
    /// <summary>
    /// Pairs an item type id with an amount of that item.
    /// </summary>
    public int nItemTypeID;
    public int nAmount;
}
