/// <summary>
/// Plain record: action byte, 64-bit value, item type and amount.
/// </summary>
public class CMinOccupyUnitData
{
    public byte ucActType;

    public long n64Data;

    public int nItemTypeID;

    public int nAmount;

    public CMinOccupyUnitData()
    {
    }
}
