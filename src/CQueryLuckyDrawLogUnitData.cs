/// <summary>
/// One lucky-draw log entry: the draw ID, a count and a byte fragment field.
/// </summary>
public class CQueryLuckyDrawLogUnitData
{
    public int nLuckyDrawID;
    public int nNum;
    public byte ucFragment;
}
