//----------------------------------
// GameLogic
//----------------------------------
public class CCityTaskUnitData
{
    /// <summary>
    /// Plain task record; every field is an int that defaults to 0 until set.
    /// </summary>
    public int nPublishID;
    public int nTaskTemplateID;
    public int nCityLevel;
    public int nCompleteTimes;
    public int nDrawPrizeTime;
    public int nTaskState;
}
