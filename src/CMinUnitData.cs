/// <summary>
/// Plain record of a user's area, position, level and name; TYPE lists three values, 0 to 2.
/// </summary>
public class CMinUnitData
{
    public enum TYPE
    {
        MIN_PICK_COPPER,
        MIN_PICK_SILVER,
        MIN_PICK_GOLD
    }

    public long n64UserID;

    public int nArea;

    public int nPos;

    public int nLev;

    public string szUserName;

    public CMinUnitData()
    {
    }
}
