/// <summary>
/// 神兵数据
/// </summary>
public class CArtifactUnitData
{

    public int nID;
    public bool bUnlock;
    /// <summary>
    /// Allocated with five slots for every new instance.
    /// </summary>
    public int[] arrayAttrib = new int[5];
    public CArtifactUnitData()
    {
        
    }
    
}
