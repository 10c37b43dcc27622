/// <summary>
/// Pairs an item type ID with an amount; data only, no logic.
/// </summary>
public class CAwardItemDataSub
{
    public int nItemTypeID;
    public int nAmount;

    public CAwardItemDataSub()
    {
    }
}
