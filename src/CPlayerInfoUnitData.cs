/// <summary>
/// Player summary with name, level, rank and force, plus three parallel slots for defender ID,
/// level and stars.
/// </summary>
public class CPlayerInfoUnitData
{
    public long nUserID;
    public int nFace;
    public int nLev;
    public int nRank;
    public int nForce;
    public int nGroupType;
    public string strUserName;
    public int[] defendIDs = new int[3];
    public int[] defendLevels = new int[3];
    public int[] defendStars = new int[3];
}
