//----------------------------------
// GameLogic
//----------------------------------
public class CGeneralInfoUnitData
{
    public int nGeneralsTypeID;
    public int nGeneralsLev;
    /// <summary>
    /// Star level is a byte, so it ranges from 0 to 255.
    /// </summary>
    public byte ucStarLev;
}
