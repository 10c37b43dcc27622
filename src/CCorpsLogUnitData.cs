/*
 * Turns one corps log record into display text: a cached yyyymmdd day key, a localized date line,
 * and a detail line made of an HH:mm time prefix plus a message chosen by ucType. Times are
 * converted through Utils.GetTime and wording comes from CConfig.CString templates.
 */
using System;


//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsLogUnitData
{
	/// <summary>
	/// These values match the byte ucType codes, which GetDetailString compares after a byte cast.
	/// </summary>
	public enum LOG_TYPE
	{
		LOG_TYPE_JOIN = 1,
		LOG_TYPE_QUIT = 2,
		LOG_TYPE_CORPS_POSITION_UP = 3,
		LOG_TYPE_CORPS_POSITION_DOWN = 4,
		LOG_TYPE_CORPS_DONATE_ADD =5,
	}
	
    public byte ucType;
    public byte ucCorpsPosition;
    public string strHappenName;
    public string strExecuteName;
    public int nCount;
    public int nLogTime;

    private int m_logPubDay = 0;
    public int day
    {
        get
        {
			// 0 means not yet computed, so the day is built from nLogTime on the first read and
			// later changes to nLogTime are not reflected.
			if(m_logPubDay == 0)
			{
				DateTime dt = Utils.GetTime(nLogTime);
				m_logPubDay = dt.Year * 10000 + dt.Month * 100 + dt.Day;
			}
            return m_logPubDay;
        }
    }
    public string GetDayString()
    {
        // Unlike day, this converts nLogTime again on every call.
        DateTime dt = Utils.GetTime(nLogTime);
		string dtStr = CConfig.CString.FormatStr("corp_log_time_title_1",new object[]{dt.Year,dt.Month,dt.Day}); 
        return dtStr;
    }
    public string GetDetailString()
    {
        string strRet = GetLogTime();
        // A ucType outside 1 to 5 returns only the time prefix.
        switch (ucType)
        {
            case (byte)LOG_TYPE.LOG_TYPE_JOIN:
				strRet += CConfig.CString.FormatStr("corp_log_type_1",new object[]{strHappenName}); 
                break;
            case (byte)LOG_TYPE.LOG_TYPE_QUIT:
				strRet += CConfig.CString.FormatStr("corp_log_type_2",new object[]{strHappenName});
                break;
            case (byte)LOG_TYPE.LOG_TYPE_CORPS_POSITION_UP:
				strRet += CConfig.CString.FormatStr("corp_log_type_3",new object[]{strHappenName,CStringUtils.GetCorpPosition(ucCorpsPosition)});
                break;
            case (byte)LOG_TYPE.LOG_TYPE_CORPS_POSITION_DOWN:
				// Uses the fixed position 3 rather than ucCorpsPosition.
				strRet += CConfig.CString.FormatStr("corp_log_type_4",new object[]{strHappenName,CStringUtils.GetCorpPosition(3)});
                break;
            case (byte)LOG_TYPE.LOG_TYPE_CORPS_DONATE_ADD:
				strRet += CConfig.CString.FormatStr("corp_log_type_5",new object[]{strHappenName,nCount}); 
                break;
        }
        return strRet;
    }
    string GetLogTime()
    {
        DateTime dt = Utils.GetTime(nLogTime);
        // HH gives the 24-hour clock.
        string dtStr = dt.ToString("HH:mm");
		return CConfig.CString.FormatStr("corp_log_time_title_2",new object[]{dtStr}); 
    }
}
