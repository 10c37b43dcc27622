/// <summary>
/// Plain pair of a mount id and a state byte.
/// </summary>
public class CMountUnitData
{
    public int nMountID;

    public byte ucMountState;

    public CMountUnitData()
    {
    }
}
