/// <summary>
/// Plain data record: an attacker id, the attacker's name and a rank.
/// </summary>
public class CLastArenaFailUnitData
{
    public long n64AtkerID;

    public string szAtkerName;

    public int nRank;

    public CLastArenaFailUnitData()
    {
    }
}
