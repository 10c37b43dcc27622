/// <summary>
/// Records an occupied city's ID, nOfficalIndex and occupy time. DeepClone builds a separate
/// instance that holds the same three values.
/// </summary>
public class OccupyCityInfo
{
  public int nCityID;
  public int nOfficalIndex;
  public int nOccupyTime;
  public OccupyCityInfo()
  {
  }
  public OccupyCityInfo(int nID, int nIndex, int nTime)
  {
    this.nCityID = nID;
    this.nOfficalIndex = nIndex;
    this.nOccupyTime = nTime;
  }
  public OccupyCityInfo DeepClone()
  {
    return new OccupyCityInfo(this.nCityID, this.nOfficalIndex, this.nOccupyTime);
  }
}
