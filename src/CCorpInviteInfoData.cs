/// <summary>
/// Holds one corporation invite's ID, flag, level, user name and corporation name; both names start
/// empty.
/// </summary>
public class CCorpInviteInfoData : Singleton<CCorpInviteInfoData>
{
  public long nCorpID;
  public int nCorpFlag;
  public int nCorpLev;
  public string strUserName = string.Empty;
  public string strCorpName = string.Empty;
  public CCorpInviteInfoData()
  {
  }
}
