/// <summary>
/// Holds nFunOpenID and nLastTimes values; data only, no logic.
/// </summary>
public class CBackAwardUnitData
{
    public int nFunOpenID;
    public int nLastTimes;

    public CBackAwardUnitData()
    {
        
    }
}
