/// <summary>
/// Plain pair of an item type id and an amount.
/// </summary>
public class CMinItemUnitData
{
    public int nItemTypeID;

    public int nAmount;

    public CMinItemUnitData()
    {
    }
}
