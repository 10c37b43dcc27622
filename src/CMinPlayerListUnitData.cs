/// <summary>
/// Plain list entry: user id, level, VIP level, force and name.
/// </summary>
public class CMinPlayerListUnitData
{
    public long n64UserID;

    public byte ucLev;

    public byte ucVipLev;

    public int nForce;

    public string strPlayerName;

    public CMinPlayerListUnitData()
    {
    }
}
