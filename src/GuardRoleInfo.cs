/// <summary>
/// Records a role guarding a city: its ID, city, guard position, city occupy time and position
/// index. The five-argument constructor sets all five fields, and CopyFrom overwrites all five from
/// another instance.
/// </summary>
public class GuardRoleInfo
{
  public long nRoleID;
  public int nCityID;
  public int nGuardPos;
  public int nCityOccupyTime;
  public int nPosIdx;
  public GuardRoleInfo()
  {
  }
  public GuardRoleInfo(
    long roleID,
    int cityID,
    int guardPos,
    int nOccupyTime,
    int posIdx)
  {
    this.nRoleID = roleID;
    this.nCityID = cityID;
    this.nGuardPos = guardPos;
    this.nCityOccupyTime = nOccupyTime;
    this.nPosIdx = posIdx;
  }
  public void CopyFrom(GuardRoleInfo info)
  {
    this.nRoleID = info.nRoleID;
    this.nCityID = info.nCityID;
    this.nGuardPos = info.nGuardPos;
    this.nCityOccupyTime = info.nCityOccupyTime;
    this.nPosIdx = info.nPosIdx;
  }
}
