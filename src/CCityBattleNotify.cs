/// <summary>
/// Plain data record holding an action byte, a city id and two name strings.
/// </summary>
public class CCityBattleNotify
{
    public byte ucAct;

    public int nCityID;

    public string szName;

    public string szName2;

    public CCityBattleNotify()
    {
    }
}
