/// <summary>
/// Holds one prize's extra flag, prize type and amount; data only.
/// </summary>
public class CAwardPrizeDataSub
{
    public byte ucExtra;
    public int nPrizeType;
    public int nAmount;

    public CAwardPrizeDataSub()
    {
    }
}
