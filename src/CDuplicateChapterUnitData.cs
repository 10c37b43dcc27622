//----------------------------------
// GameLogic
//----------------------------------
public class CDuplicateChapterUnitData
{
    /// <summary>
    /// Plain ints: a count plus first and last duplicate ids.
    /// </summary>
    public int count;
    public int firstDuplicateID;
    public int lastDuplicateID;
}
