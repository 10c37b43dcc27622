//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsMemberUnitData
{
    public long nUserID;
    public string strUserName;
    public int nFace;
    public int nLevel;
    public int nPosition;
    public int nAllDonate;
    public bool isOffline;
    public int nLoginTime;
    public int nVip;
    public int nForce;
    public int nJoinDelate;
    public int nCycleDonate;

    public string GetOffLineString()
    {
        string strOffline = string.Empty;
        // A login time of 0 shows a fixed localized text instead of an elapsed time.
        if (nLoginTime == 0)
        {
			strOffline = CConfig.CString.GetStr("corp_offline_max_time");
        }
        else
        {
            int ts = Utils.GetServerTimeStamp();
            // The elapsed value is server time minus login time, for example 1000 - 400 = 600,
            // passed with 30 to Utils.FormatPassTime.
            int offlineTs = ts - nLoginTime;
            strOffline = Utils.FormatPassTime(offlineTs,30);
        }
        return strOffline;
    }
}
