/// <summary>
/// Plain list entry: user id, look face, force, fight time, type id, amount and player name.
/// </summary>
public class CMinRevengePlayerListUnitData
{
    public long n64UserID;

    public int nLookface;

    public int nForce;

    public int nFightTime;

    public int nTypeID;

    public int nAmount;

    public string strPlayerName;

    public CMinRevengePlayerListUnitData()
    {
    }
}
