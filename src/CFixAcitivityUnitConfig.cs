/*
 * Describes a weekly recurring activity loaded from one CSV chunk and answers time questions about
 * it against the server clock. Start and end are compared with the current second of the day, and
 * the week-day field is a bit mask tested by IsOpenToday. GetState builds on IsOpenToday,
 * GetNextOpenSeconds builds on both, and GetLeftTimes uses only the time window.
 */
using System;
using System.Xml.Serialization;

public class CFixAcitivityUnitConfig
{
    private int m_nID;
    private string m_strNmae;
    private int m_nIcon;
    /// <summary>
    /// Bit mask of open days, with bit 0 for Monday through bit 6 for Sunday as IsOpenToday reads
    /// it; e.g. 5 (bits 0 and 2) opens Monday and Wednesday.
    /// </summary>
    private int m_nWeekDay;
    /// <summary>
    /// Start and end are seconds since midnight, compared directly with the server clock's second
    /// of the day, e.g. 10:30:05 is 37805.
    /// </summary>
    private int m_nStartTime;
    private int m_nEndTime;
    private string m_strDesc_1;
    private string m_strDesc_2;
    private int m_nAwardItem_1;
    private int m_nAwardItem_2;
    private int m_nAwardItem_3;
    private int m_nFunOpen;
    private int m_nShowFlag;
    private string m_strTimeDesc;

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public string strName
    {
        get
        {
            return m_strNmae;
        }
    }

    public int nIcon
    {
        get
        {
            return m_nIcon;
        }
    }

    public int nWeekDay
    {
        get
        {
            return m_nWeekDay;
        }
    }

    public int nStartTime
    {
        get
        {
            return m_nStartTime;
        }
    }

    public int nEndTime
    {
        get
        {
            return m_nEndTime;
        }
    }

    public string strDesc_1
    {
        get
        {
            return m_strDesc_1;
        }

    }

    public string strDesc_2
    {
        get
        {
            return m_strDesc_2;
        }

    }

    public int nAwardItem_1
    {
        get
        {
            return m_nAwardItem_1;
        }

    }

    public int nAwardItem_2
    {
        get
        {
            return m_nAwardItem_2;
        }

    }

    public int nAwardItem_3
    {
        get
        {
            return m_nAwardItem_3;
        }

    }

    public int nFunOpen
    {
        get
        {
            return m_nFunOpen;
        }

    }

    public int nShowFlag
    {
        get
        {
            return m_nShowFlag;
        }

    }

    public string strTimeDesc
    {
        get
        {
            return m_strTimeDesc;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_strNmae = td.GetValue( nIndex++ );
        m_nIcon = td.GetValueI( nIndex++ );
        m_nWeekDay = td.GetValueI( nIndex++ );
        m_nStartTime = td.GetValueI( nIndex++ );
        m_nEndTime = td.GetValueI( nIndex++ );
        m_strDesc_1 = td.GetValue( nIndex++ );
        m_strDesc_2 = td.GetValue( nIndex++ );
        m_nAwardItem_1 = td.GetValueI( nIndex++ );
        m_nAwardItem_2 = td.GetValueI( nIndex++ );
        m_nAwardItem_3 = td.GetValueI( nIndex++ );
        m_nFunOpen = td.GetValueI( nIndex++ );
        m_nShowFlag = td.GetValueI( nIndex++ );
        m_strTimeDesc = td.GetValue( nIndex++ );
    }

    public string GetStringTime()
    {
        string strStartTime = Utils.FormatMinuteTimeBySec( nStartTime, false, true );
        string strEndTime = Utils.FormatMinuteTimeBySec(nEndTime, false, true);

        return strStartTime + "-" + strEndTime;
    }

    //according to time, 0:not open, 1:is openning, 2:closed
    public int GetState()
    {
        DateTime curDateTime = Utils.GetServerTime();
        int nSecond = curDateTime.Hour * 3600 + curDateTime.Minute * 60 + curDateTime.Second;
        if (nSecond > nStartTime && nSecond < nEndTime && IsOpenToday())
        {
            return 1;
        }

        // A day the mask leaves out counts as closed for the whole day, even before the start
        // time.
        if (nSecond > nEndTime || !IsOpenToday())
        {
            return 2;
        }

        // Besides the states listed above, this returns 3 when the start lies within the lead time
        // from GetFixActivitySecond. It is reached only on an open day that is not past its end;
        // e.g. lead 600, now 35500, start 36000 gives 3.
        if (CConfig.Config.GetFixActivitySecond() + nSecond > nStartTime)
        {
            return 3;
        }

        return 0;
    }

    public int GetLeftTimes()
    {
        int nLeftTime = 0;
        DateTime curDateTime = Utils.GetServerTime();
        int nSecond = curDateTime.Hour * 3600 + curDateTime.Minute * 60 + curDateTime.Second;
        // Strict bounds and no weekday check, so outside the window, including exactly at start or
        // end, the result is 0.
        if (nSecond > nStartTime && nSecond < nEndTime)
        {
            nLeftTime = nEndTime - nSecond;
        }

        return nLeftTime;
    }

    public bool IsOpenToday()
    {
        DateTime curDateTime = Utils.GetServerTime();
        // DayOfWeek counts Sunday as 0, so subtracting 1 puts Monday on bit 0, and the wrap to 6
        // puts Sunday on bit 6.
        int nWeekDay = (int)curDateTime.DayOfWeek - 1;
        if (nWeekDay < 0)
        {
            nWeekDay = 6;
        }

        if ( (this.nWeekDay & (1<<nWeekDay)) != 0)
        {
            return true;
        }

        return false;
    }

    public int GetNextOpenSeconds()
    {
        int nValue = 0;
        if (IsOpenToday())
        {
            // State 0 or 3 means today's start is still ahead, so the answer is just the gap to
            // it; states 1 and 2 fall through to search for the next open day.
            if (GetState() == 0 || GetState() == 3) //it is not start
            {
                DateTime curDateTime = Utils.GetServerTime();
                int nSecond = curDateTime.Hour * 3600 + curDateTime.Minute * 60 + curDateTime.Second;
                nValue = nStartTime - nSecond;
                return nValue;
            } 
        }

        DateTime curDateTime2 = Utils.GetServerTime(); 
        int nSecond2 =  curDateTime2.Hour * 3600 + curDateTime2.Minute * 60 + curDateTime2.Second;

        // Seconds left until midnight; each skipped day then adds 86400, and the first open day
        // adds its start time.
        nValue += 24 * 3600 - nSecond2;

        int nWeekDay = (int)curDateTime2.DayOfWeek - 1;
        if (nWeekDay < 0)
        {
            nWeekDay = 6;
        }
        // The scan begins with tomorrow, and if only today's bit is set it wraps round to today
        // after six skipped days. Example: Monday 20:00 (72000), start 36000, Wednesday only gives
        // 14400 + 86400 + 36000 = 136800.
        for (int i = 0; i < 7; ++i)
        {
            nWeekDay += 1;
            if (nWeekDay > 6)
            {
                nWeekDay = 0;
            }
            if ((this.nWeekDay & (1 << nWeekDay)) != 0)
            {
                nValue += nStartTime;
                break;
            }
            else
            {
                nValue += 24 * 3600;
            }
        }

        return nValue;
    }
}
