/*
 * Static helpers for a Unity client. They cover conditional logging, stream and string formatting,
 * conversion between second timestamps and local DateTime values taken from the server clock, NGUI
 * lookup, click and tween wiring, and game rules that read player state from CData and tables from
 * CConfig. All the time helpers start from GetServerTimeStamp, so they give sensible results only
 * once CData.playerInfo holds the server time. The rule helpers chain together: JumpPanelByFunOpen
 * and JumpPanel pass feature checks before handing a drop type to CUIManager, IsCanUpgradePeerage
 * runs CheckCondition over a rank's condition list, and the wipe helpers combine
 * GetDuplicateLeftTimes with CheckDuplicateProcess. Several checks also write shared CGlobalData
 * fields or open tip panels as a side effect, so calling them has visible effects.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

/**
* @Brief 工具类(可访问引擎接口)
*/
public class Utils
{
    #region 常量引用定义
    /// <summary>
    /// Format with no decimals for GetPercentText. The argument is already a float percentage, so
    /// 123.4 prints as "123%" and the fraction never appears.
    /// </summary>
    private const string STR_PERCENT_FORMAT = "{0:f0}%";
    /// <summary>
    /// Opening bold tag. FormatBoldString writes it in front of its text, and GetBoldFontText uses
    /// it as the marker for text that is already bold.
    /// </summary>
    private const string STR_BOLD = "[b]";
    /// <summary>
    /// Wraps one argument in an opening and closing bold tag. GetBoldFontText only uses it after
    /// checking that the text has no opening tag yet.
    /// </summary>
    private const string STR_BOLD_PAIR = "[b]{0}[/b]";
    #endregion

    #region 打印调试
    /// <summary>
    /// Because of the Conditional attributes, the compiler removes every call site unless DEBUG_LOG
    /// or REPORTER is defined where the call is compiled. The message argument is then not
    /// evaluated either, so building an expensive message costs nothing in builds without those
    /// symbols.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_LOG")]
    [System.Diagnostics.Conditional("REPORTER")]
    public static void Log(System.Object message)
    {
        // Forwards to Unity's console logger only in builds that keep the call.
        Debug.Log(message);
    }

    /// <summary>
    /// Same compile-time stripping as Log: the call exists only when DEBUG_LOG or REPORTER is
    /// defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_LOG")]
    [System.Diagnostics.Conditional("REPORTER")]
    public static void LogWarning(System.Object message)
    {
        Debug.LogWarning(message);
    }
    /// <summary>
    /// The attribute order differs from Log and LogWarning, but this makes no difference: either
    /// symbol keeps the call.
    /// </summary>
    [System.Diagnostics.Conditional("REPORTER")]
    [System.Diagnostics.Conditional("DEBUG_LOG")]
    public static void LogError(System.Object message)
    {
        Debug.LogError(message);
    }
    #endregion
    public static void SetEditorShader(GameObject go)
    {
        if (go == null)
            return;
    }

    /// <summary>
    /// 流转byte[]
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static byte[] StreamToBytes(Stream stream)
    {
        // Stream.Length is used to size the buffer in one go, so the stream must be seekable and
        // its length known in advance.
        byte[] result = new byte[stream.Length];
        // Reading starts at the stream's current position, so callers pass the stream at position
        // 0 to get all of its bytes. The count returned by Read is not checked.
        stream.Read(result, 0, result.Length);
        // Rewinds the stream after reading so another consumer can read it again from the start.
        stream.Seek(0, SeekOrigin.Begin);
        return result;
    }

    /// <summary>
    /// byte[]转stream
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static Stream BytesToStream(byte[] bytes)
    {
        // Wraps the given array in a MemoryStream of fixed capacity. The stream cannot grow past
        // bytes.Length, and it reads the caller's array directly.
        Stream stream = new MemoryStream(bytes);
        return stream;
    }

    /// <summary>
    /// 格式化字符串
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    public static string FormatString(params object[] objs)
    {
        // A params call made with a single null argument arrives here as a null array, and it
        // returns an empty string rather than throwing.
        if (objs == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();

        // Joins the string form of each element with no separator, in argument order. For example,
        // FormatString(3, "d", 5) gives "3d5".
        for (int i = 0; i < objs.Length; ++i)
        {
            // Null elements are skipped silently, so FormatString("a", null, "b") returns "ab"
            // without adding a placeholder.
            if (objs[i] == null)
            {
                continue;
            }

            sb.Append(objs[i].ToString());
        }

        return sb.ToString();
    }

    /// <summary>
    /// 格式化字符串
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    public static string FormatBoldString(params object[] objs)
    {
        // A null array returns an empty string, with no bold tags at all.
        if (objs == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        // The tags are written even when every element is null, so FormatBoldString(null, null)
        // returns an opening tag followed directly by a closing tag.
        sb.Append(STR_BOLD);
        for (int i = 0; i < objs.Length; ++i)
        {
            if (objs[i] == null)
            {
                continue;
            }

            // Elements are joined exactly as FormatString joins them: no separator, and nulls
            // skipped.
            sb.Append(objs[i].ToString());
        }
        // The closing tag is written as a literal because the class defines no constant for it
        // alone.
        sb.Append("[/b]");
        return sb.ToString();
    }

    /// <summary>
    /// 格式化百分比
    /// </summary>
    /// <param name="nThousand"></param>
    /// <returns></returns>
    public static string GetPercentText(int nThousand)
    {
        // The argument is in thousandths, and multiplying by 0.1 turns it into a percentage. For
        // example, 1234 becomes 123.4 and prints as "123%", and 50 becomes 5.0 and prints as "5%".
        return string.Format(STR_PERCENT_FORMAT, nThousand * 0.1f);
    }

    /// <summary>
    /// 获取资源名(因为压缩设置原因，部分png资源需要修改后缀)
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public static string GetResName(string strName)
    {
        string strNewName = strName;
        // Replace changes every occurrence, wherever it appears in the path, and it is
        // case-sensitive. "icon.png" becomes "icon.ltpng", but "ICON.PNG" is returned unchanged.
        strNewName = strNewName.Replace(".png", ".ltpng");
        // Applied after the png rename. The two patterns cannot overlap, so the order of the two
        // calls does not change the result.
        strNewName = strNewName.Replace(".jpg", ".ltjpg");
        return strNewName;
    }

    /// <summary>
    /// 获取游戏服务器时间戳
    /// </summary>
    /// <returns></returns>
    public static int GetServerTimeStamp()
    {
        // The server time is the sum of two player fields, both in seconds. GetTime treats the
        // result as seconds since 1970, and every server-time helper below starts from this value.
        return CData.playerInfo.nServerTime + CData.playerInfo.nServerTimeAdd;
    }
    public static int GetTimeStamp(DateTime date)
    {
        // Thin alias of ConvertDateTimeInt. It measures from the same local epoch, so it is the
        // inverse of GetTime.
        return ConvertDateTimeInt(date);
    }

    /// <summary>
    /// 获取游戏服务器时间的DateTime对象
    /// </summary>
    /// <returns></returns>
    public static DateTime GetServerTime()
    {
        // Turns the server timestamp into a local DateTime. Every wall-clock helper below (seconds
        // of the day, the week count, the boss window) reads from this value.
        return GetTime(GetServerTimeStamp());
    }

    ///<summary>
    /// 获取服务器时间是一年的第几周
    ///<summary>
    public static int GetDayOfWeek()
    {
        // Weeks are counted from Sunday, with the partial week that contains 1 January counted as
        // week 1. For example, if 1 January is a Wednesday and the date is day 12 of the year, the
        // result is 12 - (7 - 3) + 6 = 14, then 14 / 7 + 1 = 3.
        DateTime serverTime = GetServerTime();
        // Builds 1 January of the server's current year. Its DayOfWeek decides which of the two
        // week formulas below applies.
        DateTime dt = new DateTime(serverTime.Year, 1, 1);

        // DayOfWeek value 0 is Sunday. Any other start day means the year opens with a partial
        // week.
        if (dt.DayOfWeek != 0)
        {
            int dayOfYear = serverTime.DayOfYear - (7 - (int)dt.DayOfWeek) + 6;
            return (dayOfYear / 7) + 1;
        }
        else
        {
            // When 1 January is a Sunday, the weeks line up with the calendar. Days 1 to 7 give
            // week 1, day 8 gives week 2, and day 15 gives week 3.
            return ((serverTime.DayOfYear - 1) / 7) + 1;
        }
    }

    /// <summary>
    /// 根据时间戳初始化DateTime对象
    /// </summary>
    /// <param name="nTimeStamp"></param>
    /// <returns></returns>
    public static DateTime GetTime(int nTimeStamp)
    {
        // Moves the 1970-01-01 epoch into the device's current time zone, so that adding seconds
        // to it gives local wall-clock time instead of UTC.
        System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // One second is 10,000,000 ticks of 100 ns each. The long literal makes the product
        // 64-bit, so large timestamps do not overflow int. For example, a stamp of 3600 adds
        // 36,000,000,000 ticks, which is exactly one hour after the epoch.
        long lTime = time.Ticks + 10000000L * nTimeStamp;
        // The tick constructor gives a DateTime whose Kind is Unspecified. Its value is already
        // local time, and nothing marks it as such.
        DateTime dataTimeTemp = new DateTime(lTime);
        return dataTimeTemp;
    }

    public static int ConvertDateTimeInt(DateTime time)
    {
        // Uses the same local epoch as GetTime, so GetTime(ConvertDateTimeInt(t)) gives back t to
        // the whole second.
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // The cast truncates the fractional part of TotalSeconds toward zero, so 59.9 seconds
        // after the epoch gives 59.
        return (int)(time - startTime).TotalSeconds;
    }

    /// <summary>
    /// 获取与服务器时效差
    /// </summary>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public static int GetTimeDifference(int nTime)
    {
        // A positive result means nTime is still in the future on the server clock. For example, a
        // deadline 90 s ahead returns 90, and one that passed 30 s ago returns -30.
        int nDifferenceSecond = nTime - GetServerTimeStamp();
        return nDifferenceSecond;
    }

    /// <summary>
    /// 获取服务器时间的总秒数
    /// </summary>
    /// <returns></returns>
    public static int GetServerTotalSec()
    {
        var now = GetServerTime();
        // Seconds since local midnight, from 0 to 86399. For example, 05:30:10 gives 5*3600 +
        // 30*60 + 10 = 19810. Date and year are ignored.
        return now.Hour * 3600 + now.Minute * 60 + now.Second;
    }

    /// <summary>
    /// 获取以5点为零点的总秒数
    /// </summary>
    public static int GetServerTotalSecBaseFive()
    {
        var now = GetServerTime();
        // Same seconds-of-day value as GetServerTotalSec. It is shifted next so that the day
        // starts at 05:00.
        int result = now.Hour * 3600 + now.Minute * 60 + now.Second;

        // Times before 05:00 count as part of the previous game day, so a full day is added. 03:00
        // becomes 10800 + 86400 = 97200. The result therefore runs from 18000 at 05:00 up to
        // 104399 just before 05:00 the next morning, and grows without a jump at midnight.
        if (result < 5 * 3600)
        {
            result += 24 * 3600;
        }

        return result;
    }

    /// <summary>
    /// 根据秒格式化时间显示
    /// </summary>
    /// <param name="nSec"></param>
    /// <param name="isShowHours"></param>
    /// <param name="isShowDay"></param>
    /// <returns></returns>
    public static string FormatTimeBySec(int nSec, string pot = ":", bool isShowHours = true, bool isShowDay = true, bool isCNModel = false)
    {
        // Negative durations, such as a deadline that has already passed, are clamped to 0 and
        // show as zero time instead of negative parts.
        nSec = nSec < 0 ? 0 : nSec;
        // Splits the value into days, hours, minutes and seconds. For example, 90061 gives 1 day,
        // (90061 - 86400) / 3600 = 1 hour, (3661 - 3600) / 60 = 1 minute and 90061 % 60 = 1
        // second.
        int nDay = nSec / 3600 / 24;
        int nHours = (nSec - nDay * 24 * 3600) / 3600;
        int nMin = (nSec - nDay * 24 * 3600 - nHours * 3600) / 60;
        int nS = nSec % 60;

        //制作覆盖效果
        if (!isShowDay)
        {
            // When days are hidden, whole days are folded into the hour count, so 90061 shows 25
            // hours instead of 1 day and 1 hour.
            nHours += nDay * 24;
        }
        if (!isShowHours)
        {
            // When hours are hidden, hours are folded into minutes. This runs after the day fold,
            // so with both hidden 90061 becomes 25 hours and then 1501 minutes.
            nMin += nHours * 60;
        }

        // Pads single digits to two with a leading zero. Values of 100 or more keep all their
        // digits, such as a folded 1501 minutes.
        string strHours = nHours < 10 ? "0" + nHours : "" + nHours;
        string strMin = nMin < 10 ? "0" + nMin : "" + nMin;
        string strSencond = nS < 10 ? "0" + nS : "" + nS;

        string strDay = string.Empty;
        // The day part appears only when the day count is non-zero and isShowDay is set. It is the
        // number followed directly by the "day_other" text, with no separator.
        if (nDay != 0)
        {
            strDay = isShowDay ? FormatString(new object[] { nDay, CConfig.CString.FormatStr("day_other") }) : string.Empty;
        }

        // The text mode lists only the non-zero parts, each followed by its unit text, and ignores
        // pot. 3605 seconds gives the hour part and the seconds part, with no minutes part. An
        // input of 0 gives an empty string.
        if (isCNModel)
        {
            // Hours appear here only when they are shown and greater than zero. When isShowHours
            // is off, they have already been folded into the minute count above.
            strHours = (isShowHours && nHours > 0) ? FormatString(new object[] { nHours, CConfig.CString.FormatStr("hour") }) : string.Empty;
            strMin = nMin > 0 ? FormatString(new object[] { nMin, CConfig.CString.FormatStr("minitunes") }) : string.Empty;
            strSencond = nS > 0 ? FormatString(new object[] { nS, CConfig.CString.FormatStr("seconds") }) : string.Empty;
            return strDay + strHours + strMin + strSencond;
        }
        else
        {
            // The colon mode always shows minutes and seconds, and shows hours only when
            // isShowHours is set. With defaults, 90061 gives the day text followed by "01:01:01".
            // With isShowHours off it gives the day text and "61:01".
            string strTempHours = isShowHours ? strHours + pot : string.Empty;
            return strDay + strTempHours + strMin + pot + strSencond;
        }
    }

    /// <summary>
    /// 根据秒格式化时间(时分)
    /// </summary>
    /// <param name="nSec"></param>
    /// <param name="isShowSec"></param>
    /// <param name="isOverDay"></param>
    /// <returns></returns>
    public static string FormatMinuteTimeBySec(int nSec, bool isShowSec = false, bool isOverDay =true)
    {
        // Hours are not wrapped into days, so 90000 seconds shows "25:00". Unlike FormatTimeBySec,
        // negative input is not clamped here.
        int nHours = nSec / 3600;
        int nMin = (nSec - nHours * 3600) / 60;
        int nS = nSec % 60;
        // Only a value of exactly 24 hours is mapped to 0, and only when isOverDay is false. 86400
        // shows "24:00" by default and "00:00" with isOverDay false, while 86460 shows "24:01"
        // either way.
        if (!isOverDay&& nHours == 24)
            nHours = 0;
        string strHours = nHours < 10 ? "0" + nHours : "" + nHours;
        string strMin = nMin < 10 ? "0" + nMin : "" + nMin;
        string strS = nS < 10 ? "0" + nS : "" + nS;
        // Seconds are appended only on request. Otherwise they are dropped without rounding, so
        // 119 seconds shows "00:01".
        if (isShowSec)
        {
            return strHours + ":" + strMin+":"+strS;
        }
        else
        {
            return strHours + ":" + strMin;
        }

    }

    /// <summary>
    /// 获取经历的时间描述
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string FormatPassTime(int second, int nMaxDay = 7)
    {
        // Anything from 0 to 60 seconds inclusive is shown as one minute, so a very recent event
        // never reads as zero minutes.
        if (second >= 0 && second <= 60)
        {
            return CConfig.CString.FormatStr("comm_time_min", 1);
        }
        else if (second < 3600)
        {
            // Above 60 s the minute count is rounded up: 61 s gives 2 and 3599 s gives 60.
            // Negative values also reach this branch, and -30 gives 0.
            return CConfig.CString.FormatStr("comm_time_min", Mathf.CeilToInt(second * 1.0f / 60.0f));
        }
        else if (second < 3600 * 24)
        {
            // From 3600 s the count is in hours, rounded up. 3600 gives 1 and 3601 gives 2.
            return CConfig.CString.FormatStr("comm_time_hour", Mathf.CeilToInt(second * 1.0f / 3600.0f));
        }
        else if (second < 3600 * 24 * (nMaxDay + 1))
        {
            // Days are rounded up until the value reaches (nMaxDay + 1) whole days. With the
            // default 7, 7.5 days shows 8, and 8 days or more falls through to the fixed text.
            return CConfig.CString.FormatStr("comm_time_day", Mathf.CeilToInt(second * 1.0f / (3600.0f * 24.0f)));
        }
        else
        {
            // The fixed text takes no count argument, so all longer durations look the same.
            return CConfig.CString.GetStr("comm_time_week");
        }
    }
    //活动显示.
    public static string getMonthDayFormatTimeBySec(int nTimeStamp)
    {
        // The date format pattern itself comes from the string table, which lets each language
        // choose its own month and day layout.
        string format = CConfig.CString.FormatStr("active_time_month_day");
        return getFormatTimeBySec(nTimeStamp, format);
    }
    public static string getFormatTimeBySec(int nTimeStamp, string format)
    {
        // Repeats GetTime's conversion from a timestamp to a local DateTime, with the same local
        // epoch and 10,000,000 ticks per second.
        System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = time.Ticks + 10000000L * nTimeStamp;
        DateTime dataTimeTemp = new DateTime(lTime);
        // The invariant culture fixes month and day names and the date and time separators, so the
        // output depends only on the format pattern and not on the device culture.
        return dataTimeTemp.ToString(format, System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// 字符串转换日期
    /// </summary>
    /// <param name="strDate"></param>
    /// <returns></returns>
    public static DateTime FormatDateTime(string strDate, string strFormat = "yyyyMMdd")
    {
        try
        {
            // The whole string must match the pattern exactly; with the default pattern that is an
            // eight-digit year, month and day. Culture only matters for patterns that contain
            // names or separators.
            DateTime time = DateTime.ParseExact(strDate, strFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
            return time;
        }
        catch (Exception)
        {
            // Any failure to parse, including a null or badly formatted string, returns the
            // device's local current time instead of throwing. Callers cannot tell such a result
            // apart from a real date.
            return DateTime.Now;
        }
    }

    /// <summary>
    /// 数字转文本, 大于万 ,大于亿 转成万,亿单位的表达字符串
    /// </summary>
    /// <param name="nDate"></param>
    /// <returns></returns>
    public static string NumberToString(int num, bool isShort = false)
    {
        // At one hundred million or more, the value is shown as a whole count of that unit with
        // the "comm_num_yi" text. 250,000,000 shows "2" followed by that text, and the remainder
        // is dropped.
        if (num >= 100000000)
        {
            return Mathf.FloorToInt(num * 1f / 100000000).ToString() + CConfig.CString.GetStr("comm_num_yi");
        }
        else if (isShort)
        {
            // In short mode the ten-thousand unit is used from 10,000 up. 15,000 shows "1"
            // followed by the "comm_num_wan" text, while 9,999 stays plain.
            if (num >= 10000)
            {
                return Math.Floor(num * 1f / 10000).ToString() + CConfig.CString.GetStr("comm_num_wan");
            }
        }
        else
        {
            // Without short mode the ten-thousand unit applies only from 100,000. 99,999 stays
            // "99999", and 123,456 shows "12" followed by the "comm_num_wan" text.
            if (num >= 100000)
            {
                return Math.Floor(num * 1f / 10000).ToString() + CConfig.CString.GetStr("comm_num_wan");
            }
        }
        // Smaller values, negative values included, are printed as plain digits with no
        // separators.
        return num.ToString();
    }

    /// <summary>
    /// 数字格式化为三位显示,例如 100000 => 100,000
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string NumberToThree(int num)
    {
        string str = num.ToString();
        // Computes how many separators to insert: (length - 1) / 3. A seven-digit value gets 2,
        // and a three-digit value gets none.
        var count = (str.Length - 1) / 3;
        for (int i = 0; i < count; i++)
        {
            // Works from the right. Each inserted comma lengthens the string by one, so each next
            // position lies four characters further left. For "1234567": index 4 gives "1234,567",
            // then with length 8 index 1 gives "1,234,567".
            var index = str.Length - i * 4 - 3;
            str = str.Substring(0, index) + "," + str.Substring(index);
        }
        return str;
    }


    /// <summary>
    /// (已弃用)检测字符串当前字符集下的经过编码后的字长
    /// </summary>
    /// <param name="strWord"></param>
    /// <returns></returns>
    public static int GetWordLengthWithLocal(string strWord)
    {
        // Null and empty strings count as zero bytes.
        if (string.IsNullOrEmpty(strWord))
        {
            return 0;
        }

        // In GB18030, ASCII characters take 1 byte and common CJK characters take 2, so the result
        // counts the bytes the string takes in that encoding, not its characters.
        byte[] pStrByte = Encoding.GetEncoding("gb18030").GetBytes(strWord);
        if (pStrByte == null)
        {
            return 0;
        }
        return pStrByte.Length;
    }

    /// <summary>
    ///  (已弃用)检测字符串当前字符集下的经过编码后的字长是否合法
    /// </summary>
    /// <param name="strWord"></param>
    /// <returns></returns>
    public static bool CheckWordLengthValidWithLocal(string strWord, int nLengthLimit)
    {
        if (string.IsNullOrEmpty(strWord))
        {
            // Null or empty input always passes, whatever the limit.
            return true;
        }

        byte[] pStrByte = Encoding.GetEncoding("gb18030").GetBytes(strWord);
        if (pStrByte == null)
        {
            return false;
        }

        // The limit is inclusive here: a byte count equal to nLengthLimit is valid.
        return pStrByte.Length <= nLengthLimit;
    }


    /// <summary>
    /// 检测字符串当前字符集下的经过编码后的字长是否合法
    /// </summary>
    /// <param name="strWord"></param>
    /// <returns></returns>
    public static bool CheckWordLengthValid(string strWord, int nLengthLimit)
    {
        if (string.IsNullOrEmpty(strWord))
        {
            // Empty input passes before any encoding is done.
            return true;
        }
        byte[] srtByteUTF8 = Encoding.UTF8.GetBytes(strWord);
        if (srtByteUTF8 == null)
        {
            return false;
        }
        // Converts the UTF-8 bytes into the code page named by Network.NetDefine.PAGE_CODE. The
        // check therefore measures the length the text will have in that encoding.
        byte[] pStrByte = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(Network.NetDefine.PAGE_CODE), srtByteUTF8);
        if (pStrByte == null)
        {
            return false;
        }

        // The limit is exclusive here: with nLengthLimit 12, at most 11 bytes are accepted.
        // CheckWordLengthValidWithLocal instead accepts a length equal to the limit.
        return pStrByte.Length < nLengthLimit;
    }

    /// <summary>
    /// 获取物品品质类型
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public static int GetItemQualityType(int nQuality)
    {
        // Delegates to the configuration table. It is kept here so UI code can get the quality
        // type through Utils.
        return CConfig.Config.GetItemQualityType(nQuality);
    }


    /// <summary>
    /// 获得序列化的属性配置信息(主要区分是否vip加成)
    /// </summary>
    /// <param name="configID"></param>
    /// <returns></returns>
    public static CFunConfigUnitConfig GetHeroVipFunConfigUnit(int nFunID)
    {
        // First looks for a configuration specific to the player's current VIP level.
        CFunConfigUnitConfig config = CConfig.FunConfig.GetVipFunConfigUnit(nFunID, CData.playerInfo.nVip);
        if (config == null)
        {
            // Falls back to the configuration that does not depend on VIP. The result can still be
            // null when the function id is unknown.
            config = CConfig.FunConfig.GetFunConfigUnit(nFunID);
        }
        return config;
    }

    /// <summary>
    /// 检测消耗是否足够根据vip差异
    /// </summary>
    /// <param name="nFunID"></param>
    /// <param name="nUseTimes"></param>
    /// <returns></returns>
    public static bool CheckHeroVipFunConfigFeeEnough(int nFunID, int nUseTimes)
    {
        // Resolves the configuration with the VIP override applied before the shared check below
        // runs.
        CFunConfigUnitConfig config = GetHeroVipFunConfigUnit(nFunID);

        if (config == null)
        {
            // An unknown function id returns false here, without setting
            // CGlobalData.nFunConfigFeeEnoughError. Only the private overload below records an
            // error code.
            return false;
        }

        return CheckHeroFunConfigFeeEnough(config, nUseTimes);
    }

    /// <summary>
    /// 检测消耗是否足够根据非vip差异
    /// </summary>
    /// <param name="nFunID"></param>
    /// <param name="nUseTimes"></param>
    /// <returns></returns>
    public static bool CheckHeroFunConfigFeeEnough(int nFunID, int nUseTimes)
    {
        // Unlike the VIP variant, this one always uses the base configuration and ignores the
        // player's VIP level.
        CFunConfigUnitConfig config = CConfig.FunConfig.GetFunConfigUnit(nFunID);
        if (config == null)
        {
            return false;
        }
        return CheckHeroFunConfigFeeEnough(config, nUseTimes);
    }

    /// <summary>
    /// 检测消耗是否足够公用逻辑
    /// </summary>
    /// <param name="funConfig"></param>
    /// <param name="nUseTimes"></param>
    /// <returns></returns>
    static bool CheckHeroFunConfigFeeEnough(CFunConfigUnitConfig funConfig, int nUseTimes)
    {
        // Each failure path stores a reason in CGlobalData.nFunConfigFeeEnoughError, which callers
        // read after a false result. A success leaves the previous code in place rather than
        // clearing it.
        if (funConfig == null)
        {
            CGlobalData.nFunConfigFeeEnoughError = CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR.FUN_CONFIG_FEE_ENOUGH_ERROR_COMMON;
            return false;
        }

        // nUseTimes is the number of uses already made. With nFunTimes 5, a count of 5 means no
        // use is left and the check fails before the price is looked at.
        if (nUseTimes >= funConfig.nFunTimes)
        {
            CGlobalData.nFunConfigFeeEnoughError = CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR.FUN_CONFIG_FEE_ENOUGH_ERROR_TIMES_NOT_ENOUGH;
            return false;
        }

        // The price depends on how many times the function has been used, so the same check can
        // pass for one use and fail for the next.
        int nFunFee = funConfig.GetFunFeeByTimes(nUseTimes);

        switch (funConfig.nFunCostType)
        {
            // Cost type 1 is paid from nEMoney. A shortfall also opens the pay tips panel, so this
            // check has a visible effect on the UI.
            case 1:
                {
                    if (CData.playerInfo.nEMoney < nFunFee)
                    {
                        CGlobalData.nFunConfigFeeEnoughError = CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR.FUN_CONFIG_FEE_ENOUGH_ERROR_EMONEY_NOT_ENOUGH;

                        CUIPanelContral.ShowPayTipsPanel();

                        return false;
                    }
                }
                break;
            // Cost type 2 is paid from nMoney. A shortfall shows the "moneyNotEnough" tip.
            case 2:
                {
                    if (CData.playerInfo.nMoney < nFunFee)
                    {
                        CGlobalData.nFunConfigFeeEnoughError = CommonDefine.FUN_CONFIG_FEE_ENOUGH_ERROR.FUN_CONFIG_FEE_ENOUGH_ERROR_MONEY_NOT_ENOUGH;

                        CUIPanelContral.ShowTipByKey("moneyNotEnough");

                        return false;
                    }
                }
                break;
            // Any other cost type is not checked and counts as affordable.
            default:
                break;
        }

        return true;

    }

    /// <summary>
    /// 获取套装特殊品质
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nOldQuality"></param>
    /// <returns></returns>
    public static int GetItemQualityBySuit(int nItemTypeID, int nOldQuality)
    {
        // Unknown item types skip all suit logic and keep their original quality.
        CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        if (config != null)
        {
            CSuitItemTypeUnitConfig suitConfig = null;
            // Page type 13 items are looked up through their formula configuration, and the suit
            // check then uses the formula's nFormulaID instead of the item's own id.
            if (config.nPageType == 13)
            {
                //锻造图纸
                CFormulaTypeUnitConfig formulaConfig = CConfig.FormulaType.GetFormulaTypeUnitConfigEx(config.nID);
                if (formulaConfig != null)
                {
                    suitConfig = CConfig.SuitType.GetUnitConfigByItemTypeID(formulaConfig.nFormulaID);
                }
            }
            else
            {
                suitConfig = CConfig.SuitType.GetUnitConfigByItemTypeID(config.nID);
            }

            if (suitConfig != null)
            {
                // Items that belong to a suit are raised by two quality steps. For example,
                // quality 3 becomes 5.
                return nOldQuality + 2;
            }
        }

        return nOldQuality;
    }

    /// <summary>
    /// 比较两个属性表的增减
    /// </summary>
    /// <param name="attConfigBase"></param>
    /// <param name="attConfitLast"></param>
    /// <returns></returns>
    public static List<AttribCompInfo> ComparisonAttribConfig(CAttribUnitConfig attConfigBase, CAttribUnitConfig attConfitLast
        , bool isIncludeBaseAttrib = true, bool isIncludeEXAttrib = true)
    {
        // When either table is null, the result is an empty list rather than null.
        List<AttribCompInfo> list = new List<AttribCompInfo>();
        if (attConfigBase != null && attConfitLast != null)
        {
            // The five base attributes come first, in a fixed order, followed by the extended
            // ones. UI lists built from the result keep this order.
            if (isIncludeBaseAttrib)
            {
                // An attribute is listed when either side is greater than zero. Entries where both
                // sides are zero or negative are left out. Each entry takes its label from the
                // string table key "att" plus the attribute name.
                if (attConfigBase.nLife > 0 || attConfitLast.nLife > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attLife"), attConfigBase.nLife, attConfitLast.nLife));

                if (attConfigBase.nPhysicalAttack > 0 || attConfitLast.nPhysicalAttack > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalAttack"), attConfigBase.nPhysicalAttack, attConfitLast.nPhysicalAttack));

                if (attConfigBase.nMagicAttack > 0 || attConfitLast.nMagicAttack > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicAttack"), attConfigBase.nMagicAttack, attConfitLast.nMagicAttack));

                if (attConfigBase.nPhysicalDefense > 0 || attConfitLast.nPhysicalDefense > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalDefense"), attConfigBase.nPhysicalDefense, attConfitLast.nPhysicalDefense));

                if (attConfigBase.nMagicDefense > 0 || attConfitLast.nMagicDefense > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicDefense"), attConfigBase.nMagicDefense, attConfitLast.nMagicDefense));
            }

            // The extended attributes follow the same rule: an entry appears only when at least
            // one side is positive.
            if (isIncludeEXAttrib)
            {
                if (attConfigBase.nPower > 0 || attConfitLast.nPower > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPower"), attConfigBase.nPower, attConfitLast.nPower));

                if (attConfigBase.nIntelligence > 0 || attConfitLast.nIntelligence > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attIntelligence"), attConfigBase.nIntelligence, attConfitLast.nIntelligence));

                if (attConfigBase.nDefense > 0 || attConfitLast.nDefense > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attDefense"), attConfigBase.nDefense, attConfitLast.nDefense));

                if (attConfigBase.nMoveSpeed > 0 || attConfitLast.nMoveSpeed > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMoveSpeed"), attConfigBase.nMoveSpeed, attConfitLast.nMoveSpeed));

                if (attConfigBase.nPhysicalThrough > 0 || attConfitLast.nPhysicalThrough > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalThrough"), attConfigBase.nPhysicalThrough, attConfitLast.nPhysicalThrough));

                if (attConfigBase.nMagicThrough > 0 || attConfitLast.nMagicThrough > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicThrough"), attConfigBase.nMagicThrough, attConfitLast.nMagicThrough));

                if (attConfigBase.nCrit > 0 || attConfitLast.nCrit > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attCrit"), attConfigBase.nCrit, attConfitLast.nCrit));

                if (attConfigBase.nCritCounter > 0 || attConfitLast.nCritCounter > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attCritCounter"), attConfigBase.nCritCounter, attConfitLast.nCritCounter));

                if (attConfigBase.nCritDamage > 0 || attConfitLast.nCritDamage > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attCritDamage"), attConfigBase.nCritDamage, attConfitLast.nCritDamage));

                if (attConfigBase.nHit > 0 || attConfitLast.nHit > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attHit"), attConfigBase.nHit, attConfitLast.nHit));

                if (attConfigBase.nDodge > 0 || attConfitLast.nDodge > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attDodge"), attConfigBase.nDodge, attConfitLast.nDodge));

                if (attConfigBase.nPhysicalVampire > 0 || attConfitLast.nPhysicalVampire > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalVampire"), attConfigBase.nPhysicalVampire, attConfitLast.nPhysicalVampire));

                if (attConfigBase.nMagicVampire > 0 || attConfitLast.nMagicVampire > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicVampire"), attConfigBase.nMagicVampire, attConfitLast.nMagicVampire));

                if (attConfigBase.nAttckSpeed > 0 || attConfitLast.nAttckSpeed > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attAttckSpeed"), attConfigBase.nAttckSpeed, attConfitLast.nAttckSpeed));

                if (attConfigBase.nSkillCoolTime > 0 || attConfitLast.nSkillCoolTime > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attSkillCoolTime"), attConfigBase.nSkillCoolTime, attConfitLast.nSkillCoolTime));

                if (attConfigBase.nNormalAttackAddition > 0 || attConfitLast.nNormalAttackAddition > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attNormalAttackAddition"), attConfigBase.nNormalAttackAddition, attConfitLast.nNormalAttackAddition));

                if (attConfigBase.nPhysicalProtective > 0 || attConfitLast.nPhysicalProtective > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalProtective"), attConfigBase.nPhysicalProtective, attConfitLast.nPhysicalProtective));

                if (attConfigBase.nMagicProtective > 0 || attConfitLast.nMagicProtective > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicProtective"), attConfigBase.nMagicProtective, attConfitLast.nMagicProtective));

                if (attConfigBase.nPhysicalDamageRebound > 0 || attConfitLast.nPhysicalDamageRebound > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attPhysicalDamageRebound"), attConfigBase.nPhysicalDamageRebound, attConfitLast.nPhysicalDamageRebound));

                if (attConfigBase.nMagicDamageRebound > 0 || attConfitLast.nMagicDamageRebound > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attMagicDamageRebound"), attConfigBase.nMagicDamageRebound, attConfitLast.nMagicDamageRebound));

                if (attConfigBase.nLifeRecover > 0 || attConfitLast.nLifeRecover > 0)
                    list.Add(new AttribCompInfo(CConfig.CString.GetStr("attLifeRecover"), attConfigBase.nLifeRecover, attConfitLast.nLifeRecover));
            }
        }
        // The list holds only the attributes that passed the tests above. It can be empty even
        // when both tables were given.
        return list;
    }


    /// <summary>
    /// 编码转换
    /// </summary>
    /// <param name="ch"></param>
    /// <returns></returns>
    public static int CharToDecimal(char ch)
    {
        // Only the ASCII digits '0' to '9' are recognised.
        switch (ch)
        {
            case '0': return 0;
            case '1': return 1;
            case '2': return 2;
            case '3': return 3;
            case '4': return 4;
            case '5': return 5;
            case '6': return 6;
            case '7': return 7;
            case '8': return 8;
            case '9': return 9;
        }
        // Any other character, including full-width digits and letters, returns -1. Callers test
        // for this to reject non-digits.
        return -1;
    }

    //表情转换
    public static string TransferredFaceStr(string strValue)
    {
        //识别#表情词组
        int pos = strValue.IndexOf('#');
        //替换表情词组
        HashSet<int> set = new HashSet<int>();
        // After each match, pos is moved past the '#' before the next IndexOf, so every '#' in the
        // string is examined exactly once.
        for (; pos != -1; pos++, pos = strValue.IndexOf('#', pos))
        {
            // A tag needs two characters after '#'. A '#' too close to the end stops the scan, and
            // any later '#' would be closer still.
            if (pos + 2 >= strValue.Length)
                break;

            // Both following characters must be digits. "#5a" is ignored, while "#05" gives id 5.
            int tempf = Utils.CharToDecimal(strValue[pos + 1]);
            int temps = Utils.CharToDecimal(strValue[pos + 2]);
            if (tempf >= 0 && temps >= 0)
            {
                int val = tempf * 10 + temps;
                // The set holds each id once, so repeated tags cost one Replace each.
                if (!set.Contains(val))
                {
                    set.Add(val);
                }
            }
        }
        foreach (int id in set)
        {
            // "d2" pads the id back to two digits, so id 5 rebuilds the tag "#05" exactly as it
            // appeared in the input.
            string preStr = "#" + id.ToString("d2");
            // Replaces every occurrence of that tag. For example, "hi#05" becomes "hi*#img=05#*".
            // The inserted text is not a '#' followed by two digits, so it is not matched again by
            // later ids.
            strValue = strValue.Replace(preStr, "*#img="+id.ToString("d2") + "#*");
        }
        return strValue;
    }

    // 随机指定个数, 不重复
    public static List<int> GetRandom(int nMax, int nCount)
    {
        // Fills a pool with 0 to nMax-1. The picks below are drawn from this pool without repeats.
        List<int> list = new List<int>();
        for (int i = 0; i < nMax; i++)
            list.Add(i);

        var result = new List<int>();
        // lastIndex marks the end of the part of the pool not yet picked. Everything after it has
        // already been returned.
        var lastIndex = nMax - 1;
        for (int i = 0; i < nCount; i++)
        {
            // Unity's integer Range excludes its upper bound, so adding 1 makes lastIndex itself a
            // possible pick.
            int nIndex = UnityEngine.Random.Range(0, lastIndex + 1);
            // Swaps the picked value to the end of the unpicked part, so the unpicked values stay
            // together at the front. Each value can be picked at most once.
            int temp = list[lastIndex];
            list[lastIndex] = list[nIndex];
            list[nIndex] = temp;

            // The value just moved to lastIndex is the new pick. Results keep the order in which
            // they were drawn.
            result.Add(list[lastIndex]);
            // nCount must not exceed nMax. Otherwise lastIndex falls to -1 and the next list
            // access throws.
            lastIndex--;
            if (result.Count >= nCount)
                break;
        }
        return result;
    }

    /// <summary>
    /// Moves widget_2 horizontally so that it sits beside widget_1, to its left or right, with a
    /// gap of space. Only localPosition values are compared, so both widgets need to share a
    /// parent, and widget_2 keeps its y and z.
    /// </summary>
    public static void AdjustTwoWidgets(UIWidget widget_1, UIWidget widget_2, CommonDefine.ADJUST_TWO_WIDGETS_TYPE adjustType, float space = 0)
    {
        if (widget_1 == null || widget_2 == null)
            return;

        //居中的时候注意widget_1必须是静态的
        float left = widget_1.transform.localPosition.x;
        // Width in widget units. Together with the pivot, it locates widget_1's edges.
        float width = widget_1.width;

        // With a left-side pivot, the local x is the left edge. RIGHT moves the anchor to the
        // right edge at x + width, and LEFT keeps the left edge.
        if (widget_1.pivot == UIWidget.Pivot.Left
            || widget_1.pivot == UIWidget.Pivot.BottomLeft
            || widget_1.pivot == UIWidget.Pivot.TopLeft)
        {
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                // For example, with x at 100 and width 50, the right edge and the anchor are at
                // 150.
                left += width;
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                //don't modify
            }
        }
        else if (widget_1.pivot == UIWidget.Pivot.Right
            || widget_1.pivot == UIWidget.Pivot.BottomRight
            || widget_1.pivot == UIWidget.Pivot.TopRight)
        {
            // With a right-side pivot, the local x is already the right edge, so RIGHT keeps it
            // and LEFT moves to the left edge at x - width.
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                //down't modify
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                left -= width;
            }
        }
        else if (widget_1.pivot == UIWidget.Pivot.Center
            || widget_1.pivot == UIWidget.Pivot.Bottom
            || widget_1.pivot == UIWidget.Pivot.Top)
        {
            // With a centred pivot, the edges lie half a width to each side. x 100 and width 50
            // give 125 for RIGHT and 75 for LEFT.
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                left += width * 0.5f;
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                left -= width * 0.5f;
            }
        }

        // Only x is computed. y and z are copied from widget_2's current position, so the move is
        // horizontal only.
        float widget_2_x = 0;
        float widget_2_y = widget_2.transform.localPosition.y;
        float widget_2_z = widget_2.transform.localPosition.z;
        float widget_2_width = widget_2.width;

        if (widget_2.pivot == UIWidget.Pivot.Left
            || widget_2.pivot == UIWidget.Pivot.BottomLeft
            || widget_2.pivot == UIWidget.Pivot.TopLeft)
        {
            // A left-pivot widget placed to the right goes exactly space past the anchor. Placed
            // to the left, its own width is subtracted so that its right edge ends space before
            // the anchor.
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                widget_2_x = left + space;
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                widget_2_x = left - widget_2_width - space;
            }
        }
        else if (widget_2.pivot == UIWidget.Pivot.Right
            || widget_2.pivot == UIWidget.Pivot.BottomRight
            || widget_2.pivot == UIWidget.Pivot.TopRight)
        {
            // A right-pivot widget's x is its right edge, so placing it to the right adds its
            // whole width, and placing it to the left only subtracts the gap.
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                widget_2_x = left + widget_2_width + space;
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                widget_2_x = left - space;
            }
        }
        else if (widget_2.pivot == UIWidget.Pivot.Center
            || widget_2.pivot == UIWidget.Pivot.Bottom
            || widget_2.pivot == UIWidget.Pivot.Top)
        {
            // A centred widget_2 is offset by half its own width. Anchor 150, width 40 and space
            // 10 give 150 + 20 + 10 = 180 for RIGHT.
            if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT)
            {
                widget_2_x = left + widget_2_width * 0.5f + space;
            }
            else if (adjustType == CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT)
            {
                widget_2_x = left - widget_2_width * 0.5f - space;
            }
        }

        // Writes the new local position in one assignment, keeping widget_2's y and z.
        widget_2.transform.localPosition = new Vector3(widget_2_x, widget_2_y, widget_2_z);
    }

    /// <summary>
    /// 生成颜色值
    /// </summary>
    /// <param name="r"></param>
    /// <param name="g"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Color GenerateColor(int r, int g, int b)
    {
        // Maps byte-range channels onto Unity's 0 to 1 range, with alpha left at 1. (255, 128, 0)
        // becomes (1, about 0.502, 0).
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    /// <summary>
    /// 获取本地化带渐变文本信息
    /// </summary>
    /// <param name="label"></param>
    /// <param name="info"></param>
    /// <param name="failSet"></param>
    /// <returns></returns>
    public static bool SetUILabelGradientText(UILabel label, string info, bool failSet = true)
    {
        // The gradient is cleared first, so a label reused with plain text does not keep a
        // gradient from an earlier call.
        label.applyGradient = false;
        // The expected layout is two six-digit hex tags back to back, at characters 0 to 7 and 8
        // to 15, followed by the text and a three-character tail, with a total length over 19. Any
        // other input takes the plain-text branch below.
        if (info.Length > 19 && info.Substring(0, 1) == "[" && info.Substring(7, 1) == "]" && info.Substring(8, 1) == "[" && info.Substring(15, 1) == "]")
        {
            label.applyGradient = true;
            // Takes the six hex digits from inside each bracket. The first tag sets the top colour
            // and the second sets the bottom colour.
            string strFrist = info.Substring(1, 6);
            string strSecond = info.Substring(9, 6);



            // Each pair of hex digits becomes a channel from 0 to 255. A character that is not hex
            // makes Convert throw FormatException, because the layout check above looks only at
            // the brackets.
            int nFirstR = Convert.ToInt32(strFrist.Substring(0, 2), 16);
            int nFirstG = Convert.ToInt32(strFrist.Substring(2, 2), 16);
            int nFirstB = Convert.ToInt32(strFrist.Substring(4, 2), 16);

            int nSecondR = Convert.ToInt32(strSecond.Substring(0, 2), 16);
            int nSecondG = Convert.ToInt32(strSecond.Substring(2, 2), 16);
            int nSecondB = Convert.ToInt32(strSecond.Substring(4, 2), 16);

            // Starting from black leaves alpha at 1. Only r, g and b come from the tag.
            Color fristColor = Color.black;
            fristColor.r = nFirstR / 255f;
            fristColor.g = nFirstG / 255f;
            fristColor.b = nFirstB / 255f;



            Color secondColor = Color.black;
            secondColor.r = nSecondR / 255f;
            secondColor.g = nSecondG / 255f;
            secondColor.b = nSecondB / 255f;

            label.gradientTop = fristColor;
            label.gradientBottom = secondColor;
            // Takes the text after the two tags and drops the final three characters. For example,
            // "[ff0000][0000ff]Hi![-]" is 22 long, and Substring(16, 22 - 19) gives "Hi!".
            label.text = info.Substring(16, info.Length - 16 - 3);

            return true;
        }
        else
        {
            // With failSet false, the text is left untouched. The gradient has still been turned
            // off, and the false result tells the caller that no tags were found.
            if (failSet)
            {
                label.text = info;
            }

            return false;
        }
    }

    /// <summary>
    /// 找到组件
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="childName"></param>
    /// <returns></returns>
    public static Transform FindChildByName(Transform trans, string childName)
    {
        // The search includes inactive objects and trans itself, so a root whose name matches is
        // returned before its children.
        Transform[] allTransform = trans.GetComponentsInChildren<Transform>(true);

        foreach (Transform go in allTransform)
        {
            if (go == null)
            {
                continue;
            }

            // Names are matched in full with a culture-sensitive comparison. The first match in
            // hierarchy order wins, so duplicate names return the one found first.
            if (go.name.CompareTo(childName) == 0)
            {
                return go;
            }
        }

        return null;
    }

    /// <summary>
    /// 查找GameObject,借用了Transform的FindChild
    /// </summary>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <returns></returns>
    public static GameObject FindChildByPath(Transform root, string childPath = null, bool bLog = true)
    {
        GameObject go = null;

        string logContent = null;

        if (root == null)
        {
            logContent = "root gameObject is null !";
        }
        else
        {
            Transform childTran = null;

            // A null or empty path means the root itself is the target, which lets callers use one
            // call for either case.
            if (string.IsNullOrEmpty(childPath))
            {
                childTran = root;
            }
            else
            {
                // The path is relative to root and may contain several '/'-separated levels, for
                // example "Panel/Button".
                childTran = root.FindChild(childPath);
            }

            // Lookup failures are not thrown. They become a warning message and a null result.
            if (childTran == null)
            {
                if (string.IsNullOrEmpty(childPath))
                {
                    logContent = string.Format("can not find gameObject : {0} !", root.name);
                }
                else
                {
                    logContent = string.Format("can not find child gameObject : {0}/{1} !", root.name, childPath);
                }
            }
            else
            {
                go = childTran.gameObject;
            }
        }

        // Warnings can be turned off with bLog for lookups that are allowed to miss.
        if (!string.IsNullOrEmpty(logContent) && bLog)
        {
            Logger.Out(logContent, LogLevel.WARNING);
        }

        return go;
    }

    /// <summary>
    /// 查找GameObject
    /// </summary>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <returns></returns>
    public static GameObject FindChildByPath(GameObject root, string childPath = null, bool bLog = true)
    {
        // Unlike the Transform overload, a null GameObject returns null here without logging
        // anything.
        if (root != null)
        {
            return FindChildByPath(root.transform, childPath, bLog);
        }

        return null;
    }

    /// <summary>
    /// 查找组件Comtent 且绑定到组件中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static T FindChildComponentByPath<T>(Transform root, string childPath = null, bool bLog = true) where T : Component
    {
        // Uses the same path rules as FindChildByPath: an empty path targets root, and a failure
        // becomes a warning and a null result.
        T t = null;

        string logContent = null;

        if (root == null)
        {
            logContent = "root gameObject is null !";
        }
        else
        {
            Transform childTran = null;

            if (string.IsNullOrEmpty(childPath))
            {
                childTran = root;
            }
            else
            {
                childTran = root.FindChild(childPath);
            }

            if (childTran == null)
            {
                if (string.IsNullOrEmpty(childPath))
                {
                    logContent = string.Format("can not find gameObject : {0} !", root.name);
                }
                else
                {
                    logContent = string.Format("can not find child gameObject : {0}/{1} !", root.name, childPath);
                }
            }
            else
            {
                // GetComponent looks only at the found object itself, not at its children or
                // parents.
                t = childTran.GetComponent<T>();

                // A missing component is logged as a separate case, so the warning tells apart a
                // missing object and an object without the component.
                if (t == null)
                {
                    logContent = string.Format("can not get commonent in {0} !", childTran.name);
                }
            }
        }

        if (!string.IsNullOrEmpty(logContent) && bLog)
        {
            Logger.Out(logContent, LogLevel.WARNING);
        }

        return t;
    }

    /// <summary>
    /// 查找组件Component 且绑定到组件中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static T FindChildComponentByPath<T>(GameObject root, string childPath = null, bool bLog = true) where T : Component
    {
        // A null GameObject returns null silently, without the "root is null" warning that the
        // Transform overload logs.
        if (root != null)
        {
            return FindChildComponentByPath<T>(root.transform, childPath, bLog);
        }

        return null;
    }

    /// <summary>
    /// 激活或眼色当前节点
    /// </summary>
    /// <param name="go"></param>
    /// <param name="bActive"></param>
    /// <returns></returns>
    public static bool SetActiveSafety(GameObject go, bool bActive)
    {
        // The result says whether the object existed, not whether its state changed.
        bool bResult = false;

        if (go != null)
        {
            // Compares with activeSelf, the object's own flag, so an object under an inactive
            // parent still counts as active here. SetActive is called only when the flag would
            // actually change.
            if (go.activeSelf == (!bActive))
            {
                go.SetActive(bActive);
            }

            // Any non-null object gives true, including one that was already in the requested
            // state.
            bResult = true;
        }

        return bResult;
    }

    /// <summary>
    /// 查找GameObject 且绑定到组件中
    /// </summary>
    /// <param name="go"></param>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <returns></returns>
    public static bool AttachGameObjectByPath(ref GameObject go, Transform root, string childPath = null, bool bReAttach = false, bool bLog = true)
    {
        // A null root leaves the reference as it was and returns false without logging.
        if (root == null)
        {
            return false;
        }

        // An already bound reference is kept unless bReAttach is set. In that case false means
        // "skipped", not "not found".
        if (go != null && !bReAttach)
        {
            return false;
        }

        // On a rebind, a failed lookup overwrites the previous reference with null.
        go = FindChildByPath(root, childPath, bLog);

        return go != null;
    }

    /// <summary>
    /// 查找GameObject 且绑定到组件中
    /// </summary>
    /// <param name="go"></param>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <returns></returns>
    public static bool AttachGameObjectByPath(ref GameObject go, GameObject root, string childPath = null, bool bReAttach = false, bool bLog = true)
    {
        if (root == null)
        {
            return false;
        }

        // Uses the same rules as the Transform overload, on root's transform.
        return AttachGameObjectByPath(ref go, root.transform, childPath, bReAttach, bLog);
    }


    /// <summary>
    /// 查找组件Component 且绑定到组件中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static bool AttachComponentByPath<T>(ref T t, Transform root, string childPath = null, bool bReAttach = false, bool bLog = true) where T : Component
    {
        // An already bound component is kept unless bReAttach is set. As with
        // AttachGameObjectByPath, false can mean "skipped".
        if (t != null && !bReAttach)
        {
            return false;
        }

        // This overload has no null check for root. FindChildComponentByPath logs a null root and
        // returns null, so the reference is set to null.
        t = FindChildComponentByPath<T>(root, childPath, bLog);

        return t != null;
    }

    /// <summary>
    /// 查找组件Component 且绑定到组件中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="childPath"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static bool AttachComponentByPath<T>(ref T t, GameObject root, string childPath = null, bool bReAttach = false, bool bLog = true) where T : Component
    {
        // A null GameObject root returns false before the reference is touched.
        if (root == null)
        {
            return false;
        }

        return AttachComponentByPath<T>(ref t, root.transform, childPath, bReAttach, bLog);
    }

    /// <summary>
    /// 激活或屏蔽当前物体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    public static bool SetActiveSafety<T>(T t, bool bActive) where T : Component
    {
        bool bResult = false;

        if (t != null)
        {
            // Delegates to the GameObject version. It is true whenever the component is non-null,
            // whether or not the state changed.
            bResult = SetActiveSafety(t.gameObject, bActive);
        }

        return bResult;
    }

    /// <summary>
    /// 设置自动播动画
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    /// <param name="onFinishEvent"></param>
    /// <param name="bClearEvents"></param>
    /// <param name="bResetBegining"></param>
    /// <param name="bReverse"></param>
    public static void SetUITween<T>(T t, bool bPlay, EventDelegate onFinishEvent, bool bClearEvents, bool bResetBegining, bool bReverse) where T : UITweener
    {
        if (t == null)
        {
            return;
        }

        // Clearing first stops finish callbacks from earlier calls from piling up on the tween.
        if (bClearEvents)
        {
            t.onFinished.Clear();
        }

        // The callback is added even when the tween is being stopped, so StopUITween with a
        // callback registers it for a later finish.
        if (onFinishEvent != null)
        {
            t.onFinished.Add(onFinishEvent);
        }

        // Resets before the tween is enabled or played, so a replay starts from the beginning and
        // not from where it last stopped.
        if (bResetBegining)
        {
            t.ResetToBeginning();
        }

        // Stopping only disables the tween component. It stays at its current value, or at its
        // start when it was reset above.
        t.enabled = bPlay;

        if (bPlay)
        {
            // The direction is chosen only when playing. bReverse has no effect when stopping.
            if (bReverse)
            {
                t.PlayReverse();
            }
            else
            {
                t.PlayForward();
            }
        }
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    /// <param name="onFinishEvent"></param>
    /// <param name="bClearEvents"></param>
    /// <param name="bResetBegining"></param>
    public static void StartUITween<T>(T t, EventDelegate onFinishEvent = null, bool bClearEvents = true, bool bResetBeginning = true, bool bReverse = false) where T : UITweener
    {
        // The defaults clear old callbacks and reset the tween, so a plain StartUITween(t) always
        // replays from the start.
        SetUITween<T>(t, true, onFinishEvent, bClearEvents, bResetBeginning, bReverse);
    }


    /// <summary>
    /// 关闭动画
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    public static void StopUITween<T>(T t, EventDelegate onFinishEvent = null, bool bClearEvents = true, bool bResetBeginning = true, bool bReverse = false) where T : UITweener
    {
        // Same arguments as StartUITween, but the tween is disabled instead of played. The default
        // reset puts it back at its start value.
        SetUITween<T>(t, false, onFinishEvent, bClearEvents, bResetBeginning, bReverse);
    }

    /// <summary>
    /// NGUI绑定点击按钮事件, 回调委托.
    /// </summary>
    /// <param name="go"></param>
    /// <param name="onClickCallback"></param>
    /// <param name="bClear"></param>
    public static void UIOnClick(GameObject go, UIEventListener.VoidDelegate onClickCallback, bool bClear = true)
    {
        if (go == null)
            return;

        // Buttons with an ExButton component use its onClick event list instead of NGUI's
        // UIEventListener.
        ExButton btn = go.GetComponent<ExButton>();
        if (btn != null)
        {
            // bClear removes every handler already on the button, so the new callback becomes the
            // only one.
            if (bClear)
                btn.onClick.Clear();

            // The lambda captures go and passes it back, so the callback receives the clicked
            // object just as a UIEventListener delegate would.
            btn.onClick.Add(new EventDelegate(
                () =>
                {
                    onClickCallback(go);
                }
                ));
        }
        else
        {
            // Without ExButton, bClear replaces the listener's delegate and otherwise chains onto
            // it. The chained form adds one more handler on each call.
            if (bClear)
                UIEventListener.Get(go).onClick = onClickCallback;
            else
                UIEventListener.Get(go).onClick += onClickCallback;
        }
    }

    /// <summary>
    /// UIOnClick
    /// </summary>
    /// <param name="uiRoot"></param>
    /// <param name="path"></param>
    /// <param name="onClickCallback"></param>
    /// <param name="bClear"></param>
    public static void UIOnClick(GameObject uiRoot, string path, UIEventListener.VoidDelegate onClickCallback, bool bClear = true)
    {
        // A missing path logs a warning and binds nothing.
        GameObject go = Utils.FindChildByPath(uiRoot, path, true);
        if (go != null)
        {
            UIOnClick(go, onClickCallback, bClear);
        }
    }

    /// <summary>
    /// 阿拉比数字转中文
    /// </summary>
    /// <param name="nNumber"></param>
    /// <returns></returns>
    public static string NumberToCNString(int nNumber, bool bFormat = false)
    {
        // bFormat chooses between a full number reading with units and a digit-by-digit reading
        // without units.
        StringBuilder sb = new StringBuilder();
        if (bFormat)
        {
            // Values up to 10 map straight to one character. Negative values return the empty
            // string, because GetCharacterByNumber only knows 0 to 10.
            if (nNumber <= 10)
            {
                return GetCharacterByNumber(nNumber);
            }
            else if (nNumber < 20)
            {
                // Values from 11 to 19 are read without a leading "one": the ten character, then
                // the units digit. 15 becomes ten and five.
                return CConfig.CString.GetStr("characterNumber10") + GetCharacterByNumber(nNumber % 10);
            }

            char[] chArray = nNumber.ToString().ToCharArray();

            // nIndex is the current digit's position from the right, starting at the highest and
            // counting down to 0 at the units digit.
            int nIndex = chArray.Length - 1;
            bool bZero = false;
            for (int i = 0; i < chArray.Length; ++i)
            {
                // Each non-zero digit is followed by a unit chosen by its position from the right,
                // and a run of zeros before a non-zero digit is read as a single zero. Position
                // mod 4 gives 1 for ten, 2 for hundred and 3 for thousand, while positions 4 and
                // 12 add wan and position 8 adds yi. So 25 becomes two, ten, five.
                int nTemp = chArray[i] - '0';
                // Zeros are not written as they are read. They only set a flag, so a run of zeros
                // collapses into one zero written before the next non-zero digit, and trailing
                // zeros write nothing. 1005 becomes one, thousand, zero, five.
                if (nTemp == 0)
                {
                    bZero = true;
                }
                else
                {
                    if (bZero)
                        sb.Append(GetCharacterByNumber(0));
                    bZero = false;
                    sb.Append(GetCharacterByNumber(nTemp));
                }
                //四位为基本单位
                if (nIndex % 4 == 0)
                {
                    //千万
                    if ((nIndex == 4 || nIndex == 12) && nNumber / 10000 % 10000 != 0)
                    {
                        // The wan unit is added at position 4 only when the four-digit group above
                        // ten thousand is not zero. 100005 becomes one, ten, wan, zero, five.
                        sb.Append(CConfig.CString.GetStr("comm_num_wan"));
                    }
                    else if (nIndex == 8)
                    {
                        // The yi unit is always added at position 8, whatever the digits are.
                        sb.Append(CConfig.CString.GetStr("comm_num_yi"));
                    }
                }
                else if (nTemp != 0 && nIndex % 4 == 1)
                {
                    sb.Append(CConfig.CString.GetStr("characterNumber10"));
                }
                else if (nTemp != 0 && nIndex % 4 == 2)
                {
                    sb.Append(CConfig.CString.GetStr("comm_num_bai"));
                }
                else if (nTemp != 0 && nIndex % 4 == 3)
                {
                    sb.Append(CConfig.CString.GetStr("comm_num_qian"));
                }
                // Moves to the next lower position for the next digit.
                nIndex--;

            }
        }
        else
        {
            //单纯用数字代替转换
            char[] chArray = nNumber.ToString().ToCharArray();
            for (int i = 0; i < chArray.Length; ++i)
            {
                // Each character maps straight to its digit text, so 305 becomes three, zero,
                // five, with no units.
                sb.Append(GetCharacterByNumber(chArray[i] - '0'));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 根据数字获得对应的配置文本
    /// </summary>
    /// <param name="nNumber"></param>
    /// <returns></returns>
    public static string GetCharacterByNumber(int nNumber)
    {
        // 0 to 10 map to the string keys characterNumber0 to characterNumber10.
        switch (nNumber)
        {
            case 0:
                return CConfig.CString.GetStr("characterNumber0");
            case 1:
                return CConfig.CString.GetStr("characterNumber1");
            case 2:
                return CConfig.CString.GetStr("characterNumber2");
            case 3:
                return CConfig.CString.GetStr("characterNumber3");
            case 4:
                return CConfig.CString.GetStr("characterNumber4");
            case 5:
                return CConfig.CString.GetStr("characterNumber5");
            case 6:
                return CConfig.CString.GetStr("characterNumber6");
            case 7:
                return CConfig.CString.GetStr("characterNumber7");
            case 8:
                return CConfig.CString.GetStr("characterNumber8");
            case 9:
                return CConfig.CString.GetStr("characterNumber9");
            case 10:
                return CConfig.CString.GetStr("characterNumber10");
        }
        // Any other value returns an empty string, so callers that join the parts just leave a
        // gap.
        return string.Empty;
    }

    public static int GetNextPresentStrength()
    {
        List<int> l = new List<int>(4);
        // Three configuration entries are read by fixed id. Their nData1 values are compared below
        // with the server's seconds since midnight.
        CConfigUnitConfig c1 = CConfig.Config.GetConfigUnit(219);
        CConfigUnitConfig c2 = CConfig.Config.GetConfigUnit(220);
        CConfigUnitConfig c3 = CConfig.Config.GetConfigUnit(221);
        int sec = Utils.GetServerTotalSec();
        // When any of the three entries is missing, the result is int.MaxValue.
        if (c1 != null && c2 != null && c3 != null)
        {
            l.Add(c1.nData1 - sec);
            l.Add(c2.nData1 - sec);
            l.Add(c3.nData1 - sec);
            // Looks for the first entry, in list order, whose time is still ahead today. With sec
            // 50000 and times 43200, 64800 and 75600, the differences are -6800, 14800 and 25600,
            // so 14800 is returned.
            int idx = l.FindIndex(n => n > 0);
            if (idx != -1)
                return l[idx];
            else
                return (3600 * 24 - sec + c1.nData1);
        }
        return int.MaxValue;
    }

    public static bool IsCanJump(CItemDropSubUnitConfig dropConfig)
    {
        // A null configuration, or a drop type not listed below, gives false.
        if (dropConfig != null)
        {
            // Works like JumpPanel's checks, but mostly without side effects. Only drop type 7
            // with params 6 to 11 opens a tip panel from here.
            switch (dropConfig.nDropType)
            {
                case 1: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE);
                case 2: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP);
                // Drop type 3 is split by nDropParam into separate feature checks. Param 0 is
                // always allowed, and unknown params are refused.
                case 3:
                    //乐园探险
                    switch (dropConfig.nDropParam)
                    {
                        case 0: return true;
                        case 1: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA);
                        case 4: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS);
                        case 3: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_BGMZ);
                        case 5: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
                        case 2: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE);
                        case 8: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MAN_ZU);
                        case 7: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE);
                        case 6: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION);
                        case 9: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_BGMZ);
                        default: return false;
                    }
                // Drop type 4 is allowed once the normal dungeon progress has reached the dungeon
                // in nDropParam. Param 0 is always allowed, as CheckDuplicateProcess defines.
                case 4: return CheckDuplicateProcess(dropConfig.nDropParam, CData.duplicate.GetNormalMaxDuplicateID());
                case 9: return true;
                case 11: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE);
                case 206: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUIDE);
                case 6: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD);
                case 14: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_OPERATE_ACTIVE);
                case 12: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN);
                case 7:
                    // Drop type 7 is also split by param. Params 6 to 11 share one check, which
                    // fails when the feature is not open or is locked.
                    switch (dropConfig.nDropParam)
                    {
                        case 0: return true;
                        case 1: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA);
                        case 2: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
                        case 3: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUIDE);
                        case 4: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP);
                        case 5: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION);
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PRESTIGE) || CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_PRESTIGE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PRESTIGE);
                                    return false;
                                }
                                return true;
                            }
                        case 13: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
                        case 14:
                        case 15: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE);
                        case 16: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_STATE);
                        case 17: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
                        default: return false;
                    }
                case 5:
                    {
                        // Type 5 first checks essence progress against the target dungeon, then
                        // that dungeon's second prerequisite against the normal step.
                        if (CheckDuplicateProcess(dropConfig.nDropParam, CData.duplicate.GetEssenceMaxDuplicateID()))
                        {
                            CDuplicateTypeUnitConfig durationConfig = CConfig.DuplicateType.GetDuplicateTypeByID(dropConfig.nDropParam);
                            if (durationConfig != null)
                            {
                                if (CheckDuplicateProcess(durationConfig.nAskPreDuplicateID2, CData.duplicate.nNormalDuplicateStep))
                                {
                                    return true;
                                }
                            }
                            else if (dropConfig.nDropParam == 0 && CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_DUPLICATE_ESSENCE))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case 17: return true;
                case 18: return CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_DUPLICATE_ESSENCE);
                case 201: return true;
                case 203:
                case 205: return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 跳转到指定固定面板
    /// </summary>
    /// <param name="dropConfig"></param>
    /// <returns></returns>
    public static bool JumpPanel(CItemDropSubUnitConfig dropConfig)
    {
        // A null configuration returns true without jumping.
        if (dropConfig != null)
            return JumpPanel(dropConfig.nDropType, dropConfig.nDropParam);

        return true;
    }

    public static bool JumpPanel(int nDropType, int nDropParam)
    {
        // Every case passes a feature check before falling through to the shared CUIManager jump
        // at the end. A failed check shows the feature-open tip and returns false. Drop types 4,
        // 5, 17 and 18 do their own jumps and return early.
        switch (nDropType)
        {
            case 1:
                {
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE);
                        return false;
                    }
                }
                break;
            case 2:
                {
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP);
                        return false;
                    }
                }
                break;
            case 3:
                {
                    // Sub-destinations of type 3 each need their own feature. Any param not listed
                    // below jumps with no check.
                    switch (nDropParam)
                    {
                        case 1:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARENA);
                                    return false;
                                }
                            }
                            break;
                        case 2:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE);
                                    return false;
                                }
                            }
                            break;
                        case 3:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_FIGHT_BACKROOM))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_FIGHT_BACKROOM);
                                    return false;
                                }
                            }
                            break;
                        case 4:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ROLE_BOSS);
                                    return false;
                                }
                            }
                            break;
                        case 5:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
                                    return false;
                                }
                            }
                            break;
                        case 6:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EXPEDITION);
                                    return false;
                                }
                            }
                            break;
                        case 7:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE);
                                    return false;
                                }
                            }
                            break;
                        case 10:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI);
                                    return false;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }
                break;
            case 4:
            case 17:
                {
                    // Param 0 jumps with no progress check.
                    if (nDropParam == 0)
                    {
                        CUIManager.singleton.JumpPanel(nDropType, 0);
                    }
                    else
                    {
                        // An unknown dungeon id refuses the jump without showing a tip.
                        CDuplicateTypeUnitConfig durationConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDropParam);
                        if (durationConfig == null)
                        {
                            return false;
                        }

                        if (!CheckDuplicateProcess(nDropParam, CData.duplicate.GetNormalMaxDuplicateID()))
                        {
                            // The tip names the required stage as chapter-within-group and index.
                            // ChapterID 1003 with index 5 gives "3-5".
                            string duplicateIndex = (durationConfig.ChapterID % 100).ToString() + "-" + durationConfig.nDuplicateIndex.ToString();
                            CUIPanelContral.ShowTipByKey("tips_duplicate_need", duplicateIndex);
                            return false;
                        }
                        // The jump uses the configuration's own nID rather than the raw param.
                        CUIManager.singleton.JumpPanel(nDropType, durationConfig.nID);
                    }
                    return true;
                }
            case 5:
            case 18:
                {
                    // The essence feature is checked before anything else, including param 0.
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_DUPLICATE_ESSENCE))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_DUPLICATE_ESSENCE);
                        return false;
                    }

                    if (nDropParam == 0)
                    {
                        CUIManager.singleton.JumpPanel(nDropType, 0);
                    }
                    else
                    {
                        CDuplicateTypeUnitConfig durationConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDropParam);
                        if (durationConfig == null)
                        {
                            return false;
                        }
                        // The same progress check as types 4 and 17, but measured against essence
                        // progress.
                        if (!CheckDuplicateProcess(nDropParam, CData.duplicate.GetEssenceMaxDuplicateID()))
                        {
                            string duplicateIndex = (durationConfig.ChapterID % 100).ToString() + "-" + durationConfig.nDuplicateIndex.ToString();
                            CUIPanelContral.ShowTipByKey("tips_duplicate_need", duplicateIndex);
                            return false;
                        }

                        CUIManager.singleton.JumpPanel(nDropType, durationConfig.nID);
                    }
                    return true;
                }

            case 6:
                // The auto-open panel is cleared first, so a value left by an earlier jump does
                // not reopen its panel. Only the sub-cases below that set it will open a city
                // panel.
                CGlobalData.nowAutoOpenCityActionPanel = 0;
                // Type 6 sub-cases may also set CGlobalData.nowAutoOpenCityID. Both values must be
                // in place before the shared jump at the end.
                switch (nDropParam)
                {
                    case 0:
                    case 6:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_WORLD);
                                return false;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_SALARY))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_SALARY);
                                return false;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_PUB))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_PUB);
                                return false;
                            }

                            // This destination also requires that the player has pub uses left. If
                            // not, a tip is shown instead of jumping.
                            if (!CData.taskData.HasCityPubTimes())
                            {
                                CUIPanelContral.ShowTipByKey("city_pub_no_times");
                                return false;
                            }

                            // If the pub information is not loaded yet, a query is sent and false
                            // is returned. The jump succeeds on a later call, once nowPubInfo has
                            // been set.
                            if (CData.cityInfo.nowPubInfo == null)
                            {
                                CData.cityInfo.QueryDrunkeryInfo();
                                return false;
                            }

                            CGlobalData.nowAutoOpenCityActionPanel = CUIIDDefine.UI_CITY_PUB_PANEL;
                            CGlobalData.nowAutoOpenCityID = CData.cityInfo.nowPubInfo.nCityID;
                        }
                        break;
                    case 3:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ACTION_TASK))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ACTION_TASK);
                                return false;
                            }
                        }
                        break;
                    case 4:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TASK))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_TASK);
                                return false;
                            }
                        }
                        break;
                    case 5:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TRADE))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_TRADE);
                                return false;
                            }

                            // Trade needs remaining uses and loaded trade information. As with the
                            // pub, missing information starts a query and refuses this attempt.
                            if (!CData.taskData.HasCityTradeTimes())
                            {
                                CUIPanelContral.ShowTipByKey("city_trade_no_times");
                                return false;
                            }

                            if (CData.cityInfo.nowTradeInfo == null)
                            {
                                CData.cityInfo.QueryCityTradeInfo();
                                return false;
                            }

                            // If goods are already held, the target is the sale city. Otherwise it
                            // is the buy city. The panel is the trade panel either way.
                            if (CData.cityInfo.nowTradeInfo.nGoodsID > 0)
                            {
                                CGlobalData.nowAutoOpenCityActionPanel = CUIIDDefine.UI_CITY_TRADE_PANEL;

                                CGlobalData.nowAutoOpenCityID = CData.cityInfo.nowTradeInfo.nSaleCityID;
                            }
                            else
                            {
                                CGlobalData.nowAutoOpenCityActionPanel = CUIIDDefine.UI_CITY_TRADE_PANEL;
                                CGlobalData.nowAutoOpenCityID = CData.cityInfo.nowTradeInfo.nBuyCityID;
                            }
                        }
                        break;
                    case 7:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TRADE))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_TRADE);
                                return false;
                            }
                        }
                        break;
                    case 8:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_WORLD_BOSS);
                                return false;
                            }
                        }
                        break;

                    case 9:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
                                return false;
                            }

                            // The mysterious store opens in the city stored in
                            // CData.shop.nMySteryShopCityID.
                            CGlobalData.nowAutoOpenCityActionPanel = CUIIDDefine.UI_MYSTERIOUS_STORE_PANEL;
                            CGlobalData.nowAutoOpenCityID = CData.shop.nMySteryShopCityID;
                        }
                        break;
                    case 10:
                        {
                            // Sets a fixed panel id with no feature check and no city.
                            CGlobalData.nowAutoOpenCityActionPanel = 2000;
                        }
                        break;
                    case 12:
                        {
                            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS))
                            {
                                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS);
                                return false;
                            }
                        }
                        break;

                    default:
                        break;
                }
                break;
            case 7:
                {
                    // Works like type 3, but most sub-cases also need the feature to be unlocked
                    // in CConfig.FunOpen, under a fixed id per sub-case.
                    switch (nDropParam)
                    {
                        case 1:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA) || CConfig.FunOpen.IsLocked(4019))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARENA);
                                    return false;
                                }
                            }
                            break;
                        case 2:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE) || CConfig.FunOpen.IsLocked(4016))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
                                    return false;
                                }
                            }
                            break;
                        case 3:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUIDE) || CConfig.FunOpen.IsLocked(4018))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_GUIDE);
                                    return false;
                                }
                            }
                            break;
                        case 4:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP) || CConfig.FunOpen.IsLocked(4021))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP);
                                    return false;
                                }
                            }
                            break;
                        case 5:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION) || CConfig.FunOpen.IsLocked(4017))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EXPEDITION);
                                    return false;
                                }
                            }
                            break;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PRESTIGE) || CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_PRESTIGE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PRESTIGE);
                                    return false;
                                }
                            }
                            break;
                        case 13:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
                                    return false;
                                }
                            }
                            break;
                        case 14:
                        case 15:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE);
                                    return false;
                                }
                            }
                            break;
                        case 16:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_STATE))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PLAYER_STATE);
                                    return false;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;

            case 8:
                {
                    // Only params 2 and 4 are gated. Every other param jumps directly.
                    switch (nDropParam)
                    {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN);
                                    return false;
                                }
                            }
                            break;
                        case 3:
                            break;
                        case 4:
                            {
                                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_SIGN_DAY))
                                {
                                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_SIGN_DAY);
                                    return false;
                                }
                            }
                            break;
                        case 5:
                            break;
                        default:
                            break;
                    }

                }
                break;
            case 14:
                {
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_OPERATE_ACTIVE))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_OPERATE_ACTIVE);
                        return false;
                    }
                }
                break;
            case 206:
                {
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUIDE))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_GUIDE);
                        return false;
                    }
                }
                break;
            case 208:
                {
                    // This drop type is gated on a fixed feature id rather than a named
                    // CFunOpenConfig constant.
                    if (!CData.playerInfo.IsFunOpen(4022))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(4022);
                        return false;
                    }
                }
                break;
            case 210:
                {
                    if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_MONSTER))
                    {
                        CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_WORLD_MONSTER);
                        return false;
                    }
                }
                break;
            // Drop types not listed here go straight to CUIManager with no check.
            default:
                break;
        }

        // The shared jump for every case that broke out of the switch. It receives the raw type
        // and param.
        CUIManager.singleton.JumpPanel(nDropType, nDropParam);
        return true;
    }

    /// <summary>
    /// 根据功能开启项ID跳转相关面板
    /// </summary>
    /// <param name="nFunOpenID"></param>
    /// <returns></returns>
    public static bool JumpPanelByFunOpen(int nFunOpenID)
    {
        // These four features all need a corps, so a player without one gets a tip and no jump.
        if (nFunOpenID == CFunOpenConfig.FUN_TYPE_FAMILY_FIRE || nFunOpenID == CFunOpenConfig.FUN_TYPE_CORP_BOSS || nFunOpenID == CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS || nFunOpenID == CFunOpenConfig.FUN_TYPE_GUILD_WAR)
        {
            if (CData.playerInfo.nCorpsID == 0L)
            {
                CUIPanelContral.ShowTipByKey("chatNotJoinArmy");
                return false;
            }
        }


        // A locked feature returns false with no tip. An unlocked feature that the player has not
        // opened yet shows the feature-open tip.
        if (!CConfig.FunOpen.IsLocked(nFunOpenID))
        {
            if (!CData.playerInfo.IsFunOpen(nFunOpenID))
            {
                CUIPanelContral.ShowFunOpenTipPanel(nFunOpenID);
                return false;
            }
        }
        else
        {
            return false;
        }

        // Each feature maps to a fixed JumpPanel type and param pair, or to a map entry. The
        // result of JumpPanel is ignored.
        switch (nFunOpenID)
        {
            case CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI:
                JumpPanel(3, 10);
                break;
            case CFunOpenConfig.FUN_TYPE_WORLD_BOSS:
                // The world boss jump happens only while its status is 1. In any other status
                // nothing opens, but true is still returned.
                if (CData.duplicate.GetWorldBossStatus() == 1)
                {
                    JumpPanel(6, 8);
                }
                break;
            case CFunOpenConfig.FUN_TYPE_FAMILY_FIRE:
                // Enters the corps map only when the player has both a corps and a recorded map
                // id. Otherwise nothing happens.
                if (CData.playerInfo.nCorpsID != 0L && CData.playerInfo.nCorpFireMapID != 0)
                {
                    CData.social.EnterMap(CData.playerInfo.nCorpFireMapID, (int)CConfig.SOCIAL_ENTER_MAP_FROM.SOCIAL_MAP_MERGE);
                }
                break;
            case CFunOpenConfig.FUN_TYPE_WORLD_MINE:
                CData.social.EnterMap(CSocialData.DEFAULT_MINE_MAP_ID, (int)CConfig.SOCIAL_ENTER_MAP_FROM.SOCIAL_MAP_MERGE);
                break;
            case CFunOpenConfig.FUN_TYPE_CORP_BOSS:
                if (CData.duplicate.GetCorpBossStatus() == 1)
                {
                    if (CData.playerInfo.nCorpsID != 0L && CData.playerInfo.nCorpFireMapID != 0)
                    {
                        // The auto-move flag is set before EnterMap is called, so it is already
                        // set when the map entry is handled.
                        CGlobalData.bAutoMoveToCorpBoss = true;
                        CData.social.EnterMap(CData.playerInfo.nCorpFireMapID, (int)CConfig.SOCIAL_ENTER_MAP_FROM.SOCIAL_MAP_MERGE);
                    }
                }
                else
                {
                    // Outside status 1, the tip depends on whether the activity is open right now.
                    if (CData.corps.IsCorpBossActivifyOpenNow())
                        CUIPanelContral.ShowTipByKey("tips_corp_boss_kill_success");
                    else
                        CUIPanelContral.ShowTipByKey("boss_award_no_activity");
                }
                break;
            case CFunOpenConfig.FUN_TYPE_WORLD_MONSTER:
                JumpPanel(210, 0);
                break;
            case CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS:
                if (CData.corps.GetCorpResBossStatus() == 1)
                {
                    JumpPanel(6, 12);
                }
                else
                {
                    if (CData.corps.IsCorpResBossActivifyOpenNow())
                        CUIPanelContral.ShowTipByKey("tips_corp_boss_kill_success");
                    else
                        CUIPanelContral.ShowTipByKey("boss_award_no_activity");
                }
                break;
            case CFunOpenConfig.FUN_TYPE_GUILD_WAR:
                JumpPanel(206, 5);
                break;
            default:
                break;
        }

        // True means the feature checks passed, not that a panel or map actually opened.
        return true;
    }

    public static string GetItemQualityBackground(int nQuality = 0)
    {
        // Builds a sprite name from the quality, for example 3 gives "quality_3".
        return "quality_" + nQuality;
    }

    public static string GetTreasureQualityBackground(int nQuality = 0)
    {
        // Same pattern with a different prefix: 3 gives "zyQuality_3".
        return "zyQuality_" + nQuality;
    }

    /// <summary>
    /// 获取当前副本的扫荡次数
    /// </summary>
    /// <returns></returns>
    public static int GetDuplicateWipeTimes()
    {
        // Works on the dungeon stored in CGlobalData.nDuplicateInfoCfgID, so the caller must set
        // that first. An unknown id gives 0 wipes.
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);

        if (config == null)
        {
            return 0;
        }

        //精力次数
        bool bStrengthLimit = false;
        // Strength is a limit only when the dungeon costs some. The number of affordable runs is
        // floored: 50 strength with a cost of 6 gives 8.
        int nStrengthLimitTimes = 0;
        if (config.nStrengthReq > 0)
        {
            bStrengthLimit = true;
            nStrengthLimitTimes = CData.playerInfo.nStrength / config.nStrengthReq;
        }

        //最大连续扫荡次数
        int nTimesMax = 0;
        // A limit of 999 means unlimited and is used as is. Every other limit becomes the
        // remaining count for the day, never below 0.
        if (config.nLimitTimes == 999)
        {
            nTimesMax = 999;
        }
        else
        {
            nTimesMax = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);

            if (0 > nTimesMax)
            {
                nTimesMax = 0;
            }
        }

        //最大可扫荡次数
        int nMaxCanWipe = 0;
        // The usable count is the smaller of the strength limit and the remaining runs. With 8
        // affordable and 3 left, the count is 3.
        if (!bStrengthLimit)
        {
            nMaxCanWipe = nTimesMax;
        }
        else
        {
            nMaxCanWipe = nStrengthLimitTimes;
            if (nMaxCanWipe > nTimesMax)
            {
                nMaxCanWipe = nTimesMax;
            }
        }

        // Without the continuous-wipe option, one wipe is offered at a time.
        int nContinueWipeMax = 1;
        //连续扫荡勾选
        if (CGlobalData.bSelectDuplicateWipeContinueTick)
        {
            // With the option on, the cap is 5 in mode 1 and 10 in mode 0. Any other mode keeps
            // the cap at 1.
            if (CGlobalData.nDuplicateModel == 1)
            {
                nContinueWipeMax = 5;
            }
            else if (CGlobalData.nDuplicateModel == 0)
            {
                nContinueWipeMax = 10;
            }
        }

        // Applies the cap. 3 usable runs with a cap of 10 stays 3, and with the option off it
        // becomes 1.
        if (nMaxCanWipe >= nContinueWipeMax)
        {
            nMaxCanWipe = nContinueWipeMax;
        }

        return nMaxCanWipe;
    }


    /// <summary>
    /// 获取物品的总数
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns></returns>
    public static int GetItemTotalAmount(int nItemTypeID)
    {
        // Ids that exist in the item table are counted from the inventory. Only ids missing from
        // that table fall through to the currency switch.
        CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        if (config != null)
        {
            return CData.item.GetAmountByTypeID(nItemTypeID);
        }

        // Ids without an item configuration map to player resource fields. Any id not listed
        // returns 0.
        switch (nItemTypeID)
        {
            case 1:
                return CData.playerInfo.nMoney;
            case 2:
                return CData.playerInfo.nEMoney;
            case 4:
                return CData.playerInfo.nArenaScore;
            case 15:
                return CData.playerInfo.nTitleStateExp;
            case 16:
                return CData.playerInfo.nOfficalMoney;
            case 17:
                return CData.playerInfo.nStrength;
            case 18:
                return CData.playerInfo.nProactivePoint;
            case 20:
                return CData.playerInfo.nCorpsDonate;
            case 21:
                return CData.playerInfo.nExpeditionScore;
        }

        return 0;
    }


    ///<summary>
    /// 将列表中指定位置的元素移动到目标位置
    ///<summary>
    public static bool MoveItemOfList<T>(List<T> list, int sourceIdx, int targetIdx) where T : class
    {
        bool result = false;
        // Only the upper bound of sourceIdx is checked here. Other bad indices throw inside the
        // try block and are caught.
        if (sourceIdx < list.Count)
        {
            try
            {
                T t = list[sourceIdx];
                list.RemoveAt(sourceIdx);
                // targetIdx counts positions after the removal. Moving index 0 to 2 in [A,B,C,D]
                // gives [B,C,A,D].
                list.Insert(targetIdx, t);
                result = true;
            }
            catch
            {
                // Any exception from the removal or the insertion is turned into a false result.
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// 获取角色身上的最大星星品阶（无视当前角色的品阶, 但可以等效转化）
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public static int GetRoleMaxStar(int nRoleTypeID)
    {
        // An unknown role type, or one without an original-chain configuration, gives 0 stars.
        var config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (config == null)
            return 0;

        var originalConfig = CConfig.RoleOriginal.GetRoleOriginalConfigByRoleTypeID(nRoleTypeID);
        if (originalConfig == null)
            return 0;
        // Compares the highest-star configuration of this role with the chain's maximum role type,
        // by quality.
        var newRoleTypeConfig = CConfig.RoleType.GetMaxStarConfig(nRoleTypeID);
        if (newRoleTypeConfig != null)
        {
            var originalTypeConfig = CConfig.RoleType.GetRoleTypeByID(originalConfig.nRoleTypeMaxID);
            if (originalTypeConfig != null)
            {
                // A lower quality than the chain maximum returns the highest-star configuration's
                // own stars. The same quality returns the chain maximum's stars.
                if (newRoleTypeConfig.nQuality < originalTypeConfig.nQuality)
                {
                    return newRoleTypeConfig.RoleStar;
                }
                else if (newRoleTypeConfig.nQuality == originalTypeConfig.nQuality)
                {
                    return originalTypeConfig.RoleStar;
                }
            }
        }

        // Any other case, including missing lookups, falls back to the stars of the role type as
        // given.
        return config.RoleStar;
    }

    /// <summary>
    /// 检测当前的英雄品质是否可以升级
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public static bool CheckRoleCanUpgradeQuality(int nRoleTypeID)
    {
        var config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (config == null)
            return false;

        var originalConfig = CConfig.RoleOriginal.GetRoleOriginalConfigByRoleTypeID(nRoleTypeID);
        if (originalConfig == null)
            return false;

        var originalTypeConfig = CConfig.RoleType.GetRoleTypeByID(originalConfig.nRoleTypeMaxID);
        if (originalTypeConfig != null)
        {
            // An upgrade is possible only while the chain's maximum role type has a strictly
            // higher quality than the current one.
            if (originalTypeConfig.nQuality > config.nQuality)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 通过任务 ItemTypeID判定当前物品是物品奖励而非属性奖励
    /// </summary>
    /// <param name="awardTypeID"></param>
    /// <returns></returns>
    public static bool CheckAwardIsItem(int awardTypeID)
    {
        // Ids of 100000 and above are items. 100001 / 100000 = 1 gives true, while 99999 and any
        // negative id give false.
        return (awardTypeID / 100000) > 0;
    }

    /// <summary>
    /// 获得当前角色拥有的基本技能
    /// </summary>
    public static List<RoleSkillInfo> GetRoleBaseSkills(int nRoleTypeID)
    {
        List<RoleSkillInfo> list = new List<RoleSkillInfo>();

        CRoleTypeUnitConfig rConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (rConfig != null)
        {
            // Skills are taken from the original configuration of the role's partner type, so
            // every role on one chain gets the same skill list.
            CRoleOriginalItemUnitConfig pConfig = CConfig.RoleOriginal.GetConfigByPartnerType(rConfig.nPartnerType);
            if (pConfig != null)
            {
                // The role type named in that configuration supplies the star count given to every
                // skill.
                CRoleTypeUnitConfig rConfigLevelMax = CConfig.RoleType.GetRoleTypeByID(pConfig.nRoleTypeID);//找到这条链上最初的强化等级

                if (rConfigLevelMax != null)
                {
                    // Each of the three skill slots is added only when its id is positive, so the
                    // list has 0 to 3 entries in slot order.
                    if (pConfig.nWuSkill_1 > 0)//被动 普通攻击技能
                    {
                        list.Add(new RoleSkillInfo(pConfig.nWuSkill_1, rConfigLevelMax.RoleStar, true, RoleSkillInfo.SKILL_TYPE.TYPE_ROLE_SKILL));
                    }

                    if (pConfig.nWuSkill_2 > 0)//被动攻击技能1
                    {
                        list.Add(new RoleSkillInfo(pConfig.nWuSkill_2, rConfigLevelMax.RoleStar, true, RoleSkillInfo.SKILL_TYPE.TYPE_ROLE_SKILL));
                    }

                    if (pConfig.nWuSkill_3 > 0)//被动攻击技能2
                    {
                        list.Add(new RoleSkillInfo(pConfig.nWuSkill_3, rConfigLevelMax.RoleStar, true, RoleSkillInfo.SKILL_TYPE.TYPE_ROLE_SKILL));
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获取首冲状态
    /// </summary>
    /// <param name="bFirstCharge"></param>
    /// <param name="bGetFirstChargeAward"></param>
    public static void GetFirstChargeStatus(ref bool bFirstCharge, ref bool bGetFirstChargeAward)
    {
        // Defaults mean "not charged, and no award to claim". These are kept when the activity
        // data is missing or below the threshold.
        bFirstCharge = false;
        bGetFirstChargeAward = true;

        CActiveUnitData AciveData = CData.active.GetActiveData(18);

        // Reads activity record 18. The charge counts once its nData reaches the configured
        // first-charge amount.
        if (AciveData != null && AciveData.nData >= CConfig.Award.GetFirstChargeNum())
        {
            bFirstCharge = true;

            // An nAward of 0 marks the award as not yet collected, which clears the collected
            // flag.
            if (AciveData.nAward == 0)
            {
                bGetFirstChargeAward = false;
            }
        }
    }

    /// <summary>
    /// 获取重冲状态
    /// </summary>
    /// <param name="bRepeatCharge"></param>
    /// <param name="bGetRepeatChargeAward"></param>
    public static void GetRepeatChargeStatus(ref bool bRepeatCharge, ref bool bGetRepeatChargeAward)
    {
        bRepeatCharge = false;
        bGetRepeatChargeAward = true;

        // Same logic as GetFirstChargeStatus, but for the repeat-charge activity type and the
        // repeat-charge threshold.
        CActiveUnitData AciveData = CData.active.GetActiveData((int)CConfig.TYPE_RECHARGE.TYPE_REPEAT_RECHARGE);

        if (AciveData != null && AciveData.nData >= CConfig.Award.GetFirstChargeRepeatNum())
        {
            bRepeatCharge = true;

            if (AciveData.nAward == 0)
            {
                bGetRepeatChargeAward = false;
            }
        }
    }

    /// <summary>
    /// 获取用于合成召唤符的材料
    /// </summary>
    ///  <param name="nItemAmount">没有值的话表示用完</param>
    /// <returns></returns>
    public static Dictionary<long, int> GetItemIDList(List<CItemUnitData> listItem, int nItemTypeID, int nAskItemAmount)
    {
        Dictionary<long, int> dictSell = new Dictionary<long, int>();
        // Walks the list backwards and takes stacks of the requested type from the end, until the
        // request is covered.
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            if (listItem[i].nItemTypeID == nItemTypeID)
            {
                // A stack that covers what is still needed gives only that amount, and the search
                // stops.
                if (listItem[i].nAmount >= nAskItemAmount)//够了
                {
                    UpdateSellDic(ref dictSell, listItem[i].nItemID, nAskItemAmount);
                    break;
                }
                else//不够
                {
                    // A smaller stack is taken whole and the amount still needed goes down. With
                    // stacks A:5 and B:3 and a request of 6, B gives 3 and then A gives 3.
                    UpdateSellDic(ref dictSell, listItem[i].nItemID, listItem[i].nAmount);
                    nAskItemAmount -= listItem[i].nAmount;
                }
            }
        }
        // If there are not enough items, the dictionary holds every matching stack in full, and
        // its total is below the request.
        return dictSell;
    }

    private static void UpdateSellDic(ref Dictionary<long, int> dictSell, long lSellID, int nAmount)
    {
        // Amounts for the same item id add up instead of overwriting each other.
        if (dictSell.ContainsKey(lSellID))
            dictSell[lSellID] += nAmount;
        else
            dictSell.Add(lSellID, nAmount);
    }

    public static void UpdatePeerageFlag()
    {
        // Does nothing outside the social scene.
        if (CSceneManager.singleton.IsInSocialScene() == false)
            return;

        CPeerageTypeUnitConfig pConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        // Continues only when the player's current title has a configuration and can be upgraded
        // now.
        if (pConfig != null && Utils.IsCanUpgradePeerage(pConfig))
        {
            // Upgrade type 1 starts the automatic upgrade: it resets the saved previous and next
            // ids, sets the flags and asks CUIManager to check feature tips. It is skipped while
            // the upgrade panel is visible.
            if (pConfig.nUpType == 1)
            {
                if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_PEERAGE_UPGRADE_PANEL) == false)
                {
                    CGlobalData.isPeerageAutoUpgradeModel = true;
                    CGlobalData.savePrevPeerageID = 0;
                    CGlobalData.saveNextPeerageID = 0;
                    CGlobalData.bUpgradePeerage = true;
                    CUIManager.singleton.CheckFunTip();
                }
            }
            else if (pConfig.nUpType == 2)
            {
                // For upgrade type 2, an open title panel means the player is already looking, so
                // nothing is done.
                if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_TITLE_MAIN_PANEL) == true)
                {
                    return;
                }

                // The same title as last time opens the panel only while isAutoShowPanel is false,
                // and then sets it.
                if (CGlobalData.nowCheckPeerageTypeID == CData.playerInfo.nTitle)
                {
                    if (CGlobalData.isAutoShowPanel == false)
                    {
                        CGlobalData.isAutoShowPanel = true;
                        CUIPanelContral.ShowPeeragePanel();
                    }
                }
                else
                {
                    // A new title is recorded and the panel opens at once. The flag starts true
                    // only when no title was checked before. After a change from an earlier title
                    // it starts false, so the next call for this title opens the panel once more.
                    CGlobalData.isAutoShowPanel = CGlobalData.nowCheckPeerageTypeID == 0 ? true : false;
                    CGlobalData.nowCheckPeerageTypeID = CData.playerInfo.nTitle;
                    CUIPanelContral.ShowPeeragePanel();
                }
            }
        }
    }

    /// <summary>
    /// 判定是否满足升级条件
    /// </summary>
    /// <returns></returns>
    public static bool IsCanUpgradePeerage()
    {
        // The whole peerage system needs the player-state feature. Without it, no upgrade is
        // reported.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_STATE))
        {
            return false;
        }

        // Checks the player's current title. Unknown titles give false.
        CPeerageTypeUnitConfig pConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        if (pConfig != null)
        {
            return Utils.IsCanUpgradePeerage(pConfig);
        }
        return false;
    }
    /// <summary>
    /// 判定是否满足升级条件
    /// </summary>
    /// <param name="pConfig"></param>
    /// <returns></returns>
    public static bool IsCanUpgradePeerage(CPeerageTypeUnitConfig pConfig)
    {
        if (pConfig == null)
        {
            return false;
        }
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_STATE))
        {
            return false;
        }
        // The next rank must exist and differ from this one. A rank whose next id points to itself
        // is the last one.
        CPeerageTypeUnitConfig pNextConfig = CConfig.PeerageType.GetPeerageUnitConfig(pConfig.nNextID);

        if (pNextConfig == null)
        {
            return false;
        }

        if (pNextConfig.nID == pConfig.nID)
        {
            return false;
        }


        // Every listed condition must pass. A condition id without a configuration is skipped and
        // counts as met.
        List<int> listCondition = pConfig.GetUpgradeConditionList();
        for (int i = 0; i < listCondition.Count; ++i)
        {
            CPeerageUpgradeConditionUnitConfig cConfig = CConfig.PeerageUpgradeCondition.GetConfigByID(listCondition[i]);
            if (cConfig != null && !CheckCondition(cConfig.nType, cConfig.nAmount, cConfig.nCondition))
            {

                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检测当前条件是否达成
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="nAmount"></param>
    /// <returns></returns>
    public static bool CheckCondition(int nType, int nAmount, int nCondition)
    {
        // Each type compares one player value with nAmount. nCondition is a filter, such as a
        // quality, a star count or an item id, for the types that count matching things. Types not
        // listed here pass.
        switch (nType)
        {
            //历史最高主线副本(当前主线副本的Step)
            case 1:
                {
                    // Types 1 and 2 compare the dungeon step numbers directly with nAmount.
                    if (CData.duplicate.nNormalDuplicateStep < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //历史最高精英副本(当前精英副本的Step)
            case 2:
                {
                    if (CData.duplicate.nEssenceDuplicateStep < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //已拥有爵位声望
            case 3:
                {
                    if (CData.playerInfo.nTitleStateExp < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //已拥有军团贡献排名
            case 4:
                {
                    // A rank is better when it is lower, so this fails when the rank number is
                    // above nAmount. Rank 3 passes a limit of 10, and rank 12 fails it.
                    if (CData.playerInfo.nPeerageGongxunRank > nAmount)
                    {
                        return false;
                    }
                }
                break;
            //达成连续3天在线
            case 5:
                {
                    // Achievement counters are read by index from GetUserAchievementTimes. Each
                    // type uses its own fixed index.
                    int nNow = CData.playerInfo.GetUserAchievementTimes(0);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //攻下X个城池
            case 6:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(1);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //在乐园击败X次英雄修罗
            case 7:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(2);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个城池占领
            case 8:
                {
                    // Counts the cities the player currently occupies. The false argument is
                    // passed on to GetMyOccupationCityList.
                    System.Collections.Generic.List<OccupyCityInfo> cityList = CData.cityInfo.GetMyOccupationCityList(false);
                    if (cityList.Count < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个XX品质装备
            case 11:
                {
                    // nCondition selects the quality to count, and nAmount is how many such items
                    // are needed.
                    int nNow = CData.item.GetEquipAmountByQuality(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X级强化装备
            case 12:
                {
                    int nNow = CData.item.GetEquipAmountByStrengthLevel(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X星装备
            case 13:
                {
                    int nNow = CData.item.GetEquipAmountByStar(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;

            //拥有X个X星级缘分
            case 15:
                {
                    int nNow = CData.role.GetActiveRoleFateByStar(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有战斗力X的阵容
            case 16:
                {
                    // Types 16 and 42 both compare the saved total force, so they are met at the
                    // same point.
                    int nNow = CData.role.saveTotalForce;
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X星级英雄
            case 17:
                {
                    int nNow = CData.role.GetTotalRolesByStar(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //阵容英雄的总等级
            case 18:
                {
                    int nNow = CData.role.GetBattleRoleTotalLevel();
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //阵容英雄的总星数
            case 19:
                {
                    int nNow = CData.role.GetBattleRoleTotalStar();
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X品质的珍品
            case 20:
                {
                    int nNow = CData.item.GetTreasureAmountByQuailty(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //占领城市X
            case 21:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimesByCity(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //传承次数
            case 24:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(9);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //探险首领次数
            case 25:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(14);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //激活兵法次数
            case 26:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(10);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            case 28:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(11);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            case 29:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(12);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //心之所向
            case 30:
                {
                    // Compares the gold heart id itself with nAmount, not a count.
                    if (CData.playerInfo.GetGoldHeartID() < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //兵法入门
            case 34:
                {
                    int nNow = CData.playerInfo.GetUserAchievementTimes(13);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 35:
                {
                    // Uses the larger of the highest recorded level and the current step, so
                    // progress counts even if the server's step is behind the recorded maximum.
                    int nNow = CData.duplicate.nMilitrayDuplicateHighestLevelID > CData.duplicate.nMilitrayDuplicateStep ? CData.duplicate.nMilitrayDuplicateHighestLevelID : CData.duplicate.nMilitrayDuplicateStep;
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //珍品限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 36:
                {
                    int nNow = CData.duplicate.treasureActiveOldMaxDuplicateID > CData.duplicate.treasureActiveNowMaxDuplicateID ? CData.duplicate.treasureActiveOldMaxDuplicateID : CData.duplicate.treasureActiveNowMaxDuplicateID;
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //远征限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 37:
                {
                    int nNow = CData.duplicate.nExpeditionHighestID > CData.duplicate.nExpeditionDuplicateStep ? CData.duplicate.nExpeditionHighestID : CData.duplicate.nExpeditionDuplicateStep;
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X级英雄
            case 38:
                {
                    int nNow = CData.role.GetRoleAmountByLevel(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X阶级及以上英雄
            case 39:
                {
                    int nNow = CData.role.GetRoleAmountByRank(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            case 40:
                {
                    int nNow = CData.item.GetArtifactAmountByStrengthLevel(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //单将最高战力
            case 41:
                {
                    int nNow = CData.role.GetMaxRoleSingleForce();
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //阵容战斗力
            case 42:
                {
                    int nNow = CData.role.saveTotalForce;
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //单个兵阵战斗力总和
            case 43:
                {
                    int nNow = CData.role.GetTotalPhalanxRoleForce();
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //全部非副本阵容外英雄战斗力
            case 44:
                {
                    // The two flags passed to GetTotalForce select which group of heroes is summed
                    // for types 44, 45 and 46.
                    int nNow = CData.role.GetTotalForce(true, true);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //非副本阵容内英雄战斗力
            case 45:
                {
                    int nNow = CData.role.GetTotalForce(false, true);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //副本阵容外英雄战斗力
            case 46:
                {
                    int nNow = CData.role.GetTotalForce(true, false);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X资质或以上英雄
            case 47:
                {
                    int nNow = CData.role.GetRoleAmountByAptitude(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //拥有X个X阶珍品
            case 48:
                {
                    int nNow = CData.item.GetTreasureAmountByStar(nCondition);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //先锋征召次数
            case 49:
                {
                    // Counts of function uses are read by function id from GetFunUserTime. Each
                    // type uses its own fixed id.
                    int nNow = CData.playerInfo.GetFunUserTime(66);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //雪山红点次数
            case 50:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(3);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //骑兵征召次数
            case 51:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(49);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //特工征召次数
            case 52:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(67);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //盾兵征召次数
            case 53:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(68);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //召唤师征召次数
            case 54:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(69);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //射手征召次数
            case 55:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(70);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //法师征召次数
            case 56:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(71);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //刺客征召次数
            case 57:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(72);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //宝箱熔炼次数
            case 58:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(4);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //铠甲熔炼次数
            case 59:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(73);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //龙息熔炼次数
            case 60:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(74);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //兵符熔炼次数
            case 61:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(75);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;

            //兵符更新
            case 62:
                {
                    int nNow = CData.playerInfo.GetFunUserTime(76);
                    if (nNow < nAmount)
                    {
                        return false;
                    }
                }
                break;
            //玩家等级达到X级
            case 63:
                {
                    if (CData.playerInfo.nLev < nAmount)
                    {
                        return false;
                    }
                }
                break;
            case 65:
                {
                    // Counts the item or resource whose id is in nCondition, using the same rules
                    // as GetItemTotalAmount.
                    if (GetItemTotalAmount(nCondition) < nAmount)
                    {
                        return false;
                    }
                }
                break;

        }
        // Reached when no case failed, including types with no case at all.
        return true;
    }

    /// <summary>
    /// 获取当前条件的详细数据
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="nAmount"></param>
    /// <returns></returns>
    public static void GetPeerageConditionState(ref int nNowValue, ref int nTotalValue, int nType, int nAmount, int nCondition)
    {
        // The pass or fail result is computed up front, but it is used only for the types reported
        // as yes or no, which are 1, 2, 4 and 30.
        bool bCondition = CheckCondition(nType, nAmount, nCondition);
        switch (nType)
        {
            case 1:
            case 2:
                {
                    // Step and rank conditions are shown as yes or no: 1 of 1 when met, 0 of 1
                    // otherwise.
                    nNowValue = bCondition ? 1 : 0;
                    nTotalValue = 1;
                }
                break;
            //已拥有爵位声望
            case 3:
                {
                    // Most types report the raw current value against nAmount, so the UI can show
                    // progress like 40 of 100.
                    nNowValue = CData.playerInfo.nTitleStateExp;
                    nTotalValue = nAmount;
                }
                break;
            //已拥有军团贡献排名
            case 4:
                {
                    nNowValue = bCondition ? 1 : 0;
                    nTotalValue = 1;
                }
                break;
            //达成连续3天在线
            case 5:
                {

                    nNowValue = CData.playerInfo.GetUserAchievementTimes(0);
                    nTotalValue = nAmount;
                }
                break;
            //攻下X个城池
            case 6:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(1);
                    nTotalValue = nAmount;
                }
                break;
            //在乐园击败X次英雄修罗
            case 7:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(2);
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个城池占领
            case 8:
                {
                    System.Collections.Generic.List<OccupyCityInfo> cityList = CData.cityInfo.GetMyOccupationCityList(false);
                    nNowValue = cityList.Count;
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个XX品质装备
            case 11:
                {
                    nNowValue = CData.item.GetEquipAmountByQuality(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X级强化装备
            case 12:
                {
                    nNowValue = CData.item.GetEquipAmountByStrengthLevel(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X星装备
            case 13:
                {
                    nNowValue = CData.item.GetEquipAmountByStar(nCondition);
                    nTotalValue = nAmount;
                }
                break;

            //拥有X个X星级缘分
            case 15:
                {
                    nNowValue = CData.role.GetActiveRoleFateByStar(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //拥有战斗力X的阵容
            case 16:
                {
                    nNowValue = CData.role.saveTotalForce;
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X星级英雄
            case 17:
                {
                    nNowValue = CData.role.GetTotalRolesByStar(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //阵容英雄的总等级
            case 18:
                {
                    nNowValue = CData.role.GetBattleRoleTotalLevel();
                    nTotalValue = nAmount;
                }
                break;
            //阵容英雄的总星数
            case 19:
                {
                    nNowValue = CData.role.GetBattleRoleTotalStar();
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X品质的珍品
            case 20:
                {
                    nNowValue = CData.item.GetTreasureAmountByQuailty(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //占领城市X
            case 21:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimesByCity(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //传承次数
            case 24:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(9);
                    nTotalValue = nAmount;
                }
                break;
            //探险首领次数
            case 25:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(14);
                    nTotalValue = nAmount;
                }
                break;
            //激活兵法次数
            case 26:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(10);
                    nTotalValue = nAmount;
                }
                break;
            case 28:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(11);
                    nTotalValue = nAmount;
                }
                break;
            case 29:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(12);
                    nTotalValue = nAmount;
                }
                break;
            case 30:
                {
                    nNowValue = bCondition ? 1 : 0;
                    nTotalValue = 1;
                }
                break;
            //兵法入门
            case 34:
                {
                    nNowValue = CData.playerInfo.GetUserAchievementTimes(13);
                    nTotalValue = nAmount;
                }
                break;
            //限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 35:
                {
                    // Types 35 to 37 turn both the current and the required dungeon ids into their
                    // DuplicateLevel values, so progress is shown in levels rather than ids.
                    int nNow = CData.duplicate.nMilitrayDuplicateHighestLevelID > CData.duplicate.nMilitrayDuplicateStep ? CData.duplicate.nMilitrayDuplicateHighestLevelID : CData.duplicate.nMilitrayDuplicateStep;
                    CDuplicateTypeUnitConfig tConfigNow = CConfig.DuplicateType.GetDuplicateTypeByID(nNow);
                    if (tConfigNow != null)
                    {
                        nNowValue = tConfigNow.DuplicateLevel;
                    }
                    else
                    {
                        // An unknown current id shows 0. An unknown target below shows a total of
                        // 1.
                        nNowValue = 0;
                    }

                    CDuplicateTypeUnitConfig tConfigTotal = CConfig.DuplicateType.GetDuplicateTypeByID(nAmount);
                    if (tConfigTotal != null)
                    {
                        nTotalValue = tConfigTotal.DuplicateLevel;
                    }
                    else
                    {
                        nTotalValue = 1;
                    }
                }
                break;
            //珍品限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 36:
                {
                    int nNow = CData.duplicate.treasureActiveOldMaxDuplicateID > CData.duplicate.treasureActiveNowMaxDuplicateID ? CData.duplicate.treasureActiveOldMaxDuplicateID : CData.duplicate.treasureActiveNowMaxDuplicateID;
                    CDuplicateTypeUnitConfig tConfigNow = CConfig.DuplicateType.GetDuplicateTypeByID(nNow);
                    if (tConfigNow != null)
                    {
                        nNowValue = tConfigNow.DuplicateLevel;
                    }
                    else
                    {
                        nNowValue = 0;
                    }

                    CDuplicateTypeUnitConfig tConfigTotal = CConfig.DuplicateType.GetDuplicateTypeByID(nAmount);
                    if (tConfigTotal != null)
                    {
                        nTotalValue = tConfigTotal.DuplicateLevel;
                    }
                    else
                    {
                        nTotalValue = 1;
                    }
                }
                break;
            //远征限时副本stepX，若stepX不通过，则达成即可 当前层上限 若上限大于服务器下发 则显示上限
            case 37:
                {
                    int nNow = CData.duplicate.nExpeditionHighestID > CData.duplicate.nExpeditionDuplicateStep ? CData.duplicate.nExpeditionHighestID : CData.duplicate.nExpeditionDuplicateStep;
                    CDuplicateTypeUnitConfig tConfigNow = CConfig.DuplicateType.GetDuplicateTypeByID(nNow);
                    if (tConfigNow != null)
                    {
                        nNowValue = tConfigNow.DuplicateLevel;
                    }
                    else
                    {
                        nNowValue = 0;
                    }

                    CDuplicateTypeUnitConfig tConfigTotal = CConfig.DuplicateType.GetDuplicateTypeByID(nAmount);
                    if (tConfigTotal != null)
                    {
                        nTotalValue = tConfigTotal.DuplicateLevel;
                    }
                    else
                    {
                        nTotalValue = 1;
                    }
                }
                break;
            //拥有X个X级英雄
            case 38:
                {
                    nNowValue = CData.role.GetRoleAmountByLevel(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X阶级及以上英雄
            case 39:
                {
                    nNowValue = CData.role.GetRoleAmountByRank(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            case 40:
                {
                    nNowValue = CData.item.GetArtifactAmountByStrengthLevel(nCondition);

                    nTotalValue = nAmount;

                }
                break;
            //单将最高战力
            case 41:
                {
                    nNowValue = CData.role.GetMaxRoleSingleForce();
                    nTotalValue = nAmount;
                }
                break;
            //阵容战斗力
            case 42:
                {
                    nNowValue = CData.role.saveTotalForce;
                    nTotalValue = nAmount;
                }
                break;
            //单个兵阵战斗力总和
            case 43:
                {
                    nNowValue = CData.role.GetTotalPhalanxRoleForce();
                    nTotalValue = nAmount;
                }
                break;
            //全部非副本阵容外英雄战斗力
            case 44:
                {
                    nNowValue = CData.role.GetTotalForce(true, true);
                    nTotalValue = nAmount;
                }
                break;
            //非副本阵容内英雄战斗力
            case 45:
                {
                    nNowValue = CData.role.GetTotalForce(false, true);
                    nTotalValue = nAmount;
                }
                break;
            //副本阵容外英雄战斗力
            case 46:
                {
                    nNowValue = CData.role.GetTotalForce(true, false);
                    nTotalValue = nAmount;
                }
                break;
            //拥有X个X资质或以上英雄
            case 47:
                {
                    nNowValue = CData.role.GetRoleAmountByAptitude(nCondition);
                    nTotalValue = nAmount;

                }
                break;
            //拥有X个X阶珍品
            case 48:
                {

                    nNowValue = CData.item.GetTreasureAmountByStar(nCondition);
                    nTotalValue = nAmount;
                }
                break;
            //先锋征召次数
            case 49:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(66);
                    nTotalValue = nAmount;
                }
                break;
            //雪山红点次数
            case 50:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(3);
                    nTotalValue = nAmount;
                }
                break;
            //骑兵征召次数
            case 51:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(49);
                    nTotalValue = nAmount;
                }
                break;
            //特工征召次数
            case 52:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(67);
                    nTotalValue = nAmount;
                }
                break;
            //盾兵征召次数
            case 53:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(68);
                    nTotalValue = nAmount;
                }
                break;
            //召唤师征召次数
            case 54:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(69);
                    nTotalValue = nAmount;
                }
                break;
            //射手征召次数
            case 55:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(70);
                    nTotalValue = nAmount;
                }
                break;
            //法师征召次数
            case 56:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(71);
                    nTotalValue = nAmount;
                }
                break;
            //刺客征召次数
            case 57:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(72);
                    nTotalValue = nAmount;
                }
                break;
            //宝箱熔炼次数
            case 58:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(4);
                    nTotalValue = nAmount;
                }
                break;
            //铠甲熔炼次数
            case 59:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(73);
                    nTotalValue = nAmount;
                }
                break;
            //龙息熔炼次数
            case 60:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(74);
                    nTotalValue = nAmount;
                }
                break;
            //兵符熔炼次数
            case 61:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(75);
                    nTotalValue = nAmount;
                }
                break;

            //兵符更新
            case 62:
                {
                    nNowValue = CData.playerInfo.GetFunUserTime(76);
                    nTotalValue = nAmount;
                }
                break;
            //玩家等级达到X级
            case 63:
                {
                    nNowValue = CData.playerInfo.nLev;
                    nTotalValue = nAmount;
                }
                break;
            case 65:
                {
                    nNowValue = GetItemTotalAmount(nCondition);
                    nTotalValue = nAmount;
                }
                break;
        }
        // Types with no case leave both ref values as the caller set them.
        return;

    }


    public static bool CheckDuplicateProcess(int nConditionDuplicateID, int nMaxDuplicateID)
    {
        //不关联副本
        if (nConditionDuplicateID == 0)
        {
            // A condition id of 0 means no dungeon is required, so it always passes.
            return true;
        }

        //检测的副本
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetDuplicateTypeByID(nConditionDuplicateID);

        //最大副本
        CDuplicateTypeUnitConfig maxConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nMaxDuplicateID);

        // If either id has no configuration, the check fails.
        if (config != null && maxConfig != null)
        {
            //如果当前进度超过或者等于指定副本进度
            if (maxConfig.ChapterID > config.ChapterID)
            {
                // Progress is compared by chapter first, then by index within the chapter. A later
                // chapter always passes.
                return true;
            }
            else if (maxConfig.ChapterID == config.ChapterID && maxConfig.nDuplicateIndex >= config.nDuplicateIndex)
            {
                // In the same chapter, the index must be at least as far. Chapter 2 index 7 passes
                // a requirement of chapter 2 index 5, and index 4 does not.
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取指定物品价格
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nAmount"></param>
    /// <returns></returns>
    public static int GetEMoneyCost(int nItemTypeID, int nAmount)
    {
        CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(nItemTypeID);

        if (config != null)
        {
            // Unit price times quantity. Unknown items cost 0.
            return config.nEMoney * nAmount;
        }

        return 0;
    }

    /// <summary>
    /// 获取套装描述
    /// </summary>
    /// <param name="nItemID"></param>
    /// <returns></returns>
    public static List<string> GetSuitAttribDesc(long nItemID)
    {
        CItemUnitData data = CData.item.GetItemByID(nItemID);

        if (data != null)
        {
            // If the item is worn by a role, the suit count comes from that role's equipment.
            CRoleUnitData r = CData.role.GetRoleByID(data.nSaverID);

            if (r != null)
            {
                return GetSuitAttribDesc(data.nItemTypeID, CData.item.GetRoleEquipTypeList(r.nID));
            }
            else
            {
                // An item nobody wears counts as one piece of its suit.
                return GetSuitAttribDesc(data.nItemTypeID, 1);
            }
        }

        // An unknown item id gives null rather than an empty list.
        return null;
    }

    /// <summary>
    /// 获取套装描述
    /// </summary>
    /// <param name="itemTypeList"></param>
    /// <returns></returns>
    public static List<string> GetSuitAttribDesc(int nItemTypeID, List<int> itemTypeList)
    {
        CSuitItemTypeUnitConfig config = CConfig.SuitType.GetUnitConfigByItemTypeID(nItemTypeID);

        if (config != null)
        {
            // Counts how many items from itemTypeList belong to the same suit as nItemTypeID.
            int nAmount = CConfig.SuitType.GetAmountBySuit(nItemTypeID, itemTypeList);
            return GetSuitAttribDesc(nItemTypeID, nAmount);
        }

        // Items that do not belong to a suit give null.
        return null;
    }

    /// <summary>
    /// 获取套装描述
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nAmount"></param>
    /// <returns></returns>
    public static List<string> GetSuitAttribDesc(int nItemTypeID, int nAmount)
    {
        List<string> list = new List<string>();

        CSuitItemTypeUnitConfig config = CConfig.SuitType.GetUnitConfigByItemTypeID(nItemTypeID);

        if (config != null)
        {
            // The title shows the suit name, the pieces owned and the total pieces.
            int nTotalAmount = config.GetSuitItemsAmount();

            string title = CConfig.CString.FormatStr("suit_item_title", config.strName, nAmount, nTotalAmount);

            string attrib_1 = string.Empty;
            string attrib_2 = string.Empty;
            string attrib_3 = string.Empty;

            if (config.m_nAttribType_1 > 0)
            {
                // The first bonus needs 2 pieces. The line gets the first colour tag when met and
                // the second otherwise.
                if (nAmount >= 2)
                {
                    attrib_1 = FormatString("[a2ff00]", CConfig.CString.FormatStr("suit_item_desc", 2, config.GetFirstAttribDesc()));
                }
                else
                {
                    attrib_1 = FormatString("[747474]", CConfig.CString.FormatStr("suit_item_desc", 2, config.GetFirstAttribDesc()));
                }
            }

            if (config.m_nAttribType_2 > 0)
            {
                // The second bonus needs 4 pieces, or the whole set when it has fewer than 4. With
                // 3 pieces in total it needs 3.
                int nAskAmount = nTotalAmount > 4 ? 4 : nTotalAmount;
                if (nAmount >= nAskAmount)
                {
                    attrib_2 = FormatString("[a2ff00]", CConfig.CString.FormatStr("suit_item_desc", nAskAmount, config.GetSecendAttribDesc()));
                }
                else
                {
                    attrib_2 = FormatString("[747474]", CConfig.CString.FormatStr("suit_item_desc", nAskAmount, config.GetSecendAttribDesc()));
                }
            }

            if (config.m_nAttribType_2 > 0)
            {
                // The third bonus needs the whole set. With 6 in total and 4 owned, the first two
                // lines show as met and this one does not.
                if (nAmount >= nTotalAmount)
                {
                    attrib_3 = FormatString("[a2ff00]", CConfig.CString.FormatStr("suit_item_desc", nTotalAmount, config.GetThirdAttribDesc()));
                }
                else
                {
                    attrib_3 = FormatString("[747474]", CConfig.CString.FormatStr("suit_item_desc", nTotalAmount, config.GetThirdAttribDesc()));
                }
            }

            // Only non-empty lines are added, so the list holds the title and up to three bonus
            // lines, in that order.
            if (title.Length > 0)
            {
                list.Add(title);
            }

            if (attrib_1.Length > 0)
            {
                list.Add(attrib_1);
            }

            if (attrib_2.Length > 0)
            {
                list.Add(attrib_2);
            }

            if (attrib_3.Length > 0)
            {
                list.Add(attrib_3);
            }

            return list;
        }

        return null;
    }

    /// <summary>
    /// 根据资质获取资质图片名
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public static string GetRoleAptitudeImageName(int nRoleTypeID)
    {
        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (config != null)
        {
            // Aptitude 12 or lower shares one image.
            if (config.nAptitude <= 12)
            {
                return "apt11";
            }
            else if (config.nAptitude == 13)
            {
                // Aptitudes 13 to 17 each get their own image, whose number is one less than the
                // aptitude.
                return "apt12";
            }
            else if (config.nAptitude == 14)
            {
                return "apt13";
            }
            else if (config.nAptitude == 15)
            {
                return "apt14";
            }
            else if (config.nAptitude == 16)
            {
                return "apt15";
            }
            else if (config.nAptitude == 17)
            {
                return "apt16";
            }
            else if (config.nAptitude >= 18)
            {
                // Aptitude 18 or higher shares the last image. An unknown role type gives an empty
                // name.
                return "apt17";
            }
        }

        return string.Empty;
    }

    // 特殊list数据转换
    public static string StringListToString(List<string> strList, string strDot = "\n")
    {
        // A null list gives an empty string.
        string strlist = string.Empty;
        if (strList != null)
        {
            for (int i = 0; i < strList.Count; ++i)
            {
                // Each item is followed by the separator, including the last one. ["a","b"] gives
                // "a\nb\n". Null items are skipped by FormatString, but their separator is still
                // added.
                strlist = Utils.FormatString(strlist, strList[i], strDot);
            }
        }
        return strlist;
    }

    public static int GetDuplicateLeftTimes(int nDuplicateID)
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);

        // An unknown dungeon gives 0 runs left.
        if (duplicateConfig == null)
        {
            return 0;
        }

        if (duplicateConfig.nLimitTimes == 999)
        {
            // 999 means unlimited and is returned as is, with no bonuses added.
            return 999;
        }

        //副本次数
        int nTimes = duplicateConfig.nLimitTimes - CData.duplicate.GetDuplicateFightTimes(nDuplicateID);
        // Types 0 and 1 get extra runs, from GetCopyDoubleTimes for fixed activity ids 61 and 62.
        if (duplicateConfig.nType == 0)
        {
            nTimes += CConfig.ActivityType.GetCopyDoubleTimes(61);
        }
        else if (duplicateConfig.nType == 1)
        {
            nTimes += CConfig.ActivityType.GetCopyDoubleTimes(62);
        }

        // Clamped at 0. A limit of 3 with 5 runs used and 1 bonus gives -1, which becomes 0.
        if (nTimes < 0)
        {
            nTimes = 0;
        }
        return nTimes;
    }

    /// <summary>
    /// 是否可扫荡
    /// </summary>
    /// <returns></returns>
    public static bool IsCanWipe(int nDuplicateID)
    {
        // Checks run in order: configuration, progress, prerequisites, stars or VIP, strength,
        // level. The first failure returns false.
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (duplicateConfig == null)
        {
            return false;
        }

        int nDuplicateNeedStar = 0;
        int nDuplicateNeedVip = 0;

        if (duplicateConfig.nType == 0)
        {
            // The player must have started this line of dungeons, and the step must have reached
            // this dungeon by chapter and index.
            if (CData.duplicate.nNormalDuplicateStep == 0 || !Utils.CheckDuplicateProcess(nDuplicateID, CData.duplicate.nNormalDuplicateStep))
            {
                return false;
            }

            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                return false;
            }
            nDuplicateNeedStar = CConfig.Config.GetNormalDuplicateWipeOneReqStar();
            nDuplicateNeedVip = CConfig.Config.GetNormalDuplicateWipeOneReqVip();
        }
        else if (duplicateConfig.nType == 1)
        {
            // The elite type does the same progress check against the essence step.
            if (CData.duplicate.nEssenceDuplicateStep == 0 || !Utils.CheckDuplicateProcess(nDuplicateID, CData.duplicate.nEssenceDuplicateStep))
            {
                return false;
            }

            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                return false;
            }

            if (duplicateConfig.nAskPreDuplicateID2 != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID2))
            {
                return false;
            }

            nDuplicateNeedStar = CConfig.Config.GetEssenceDuplicateWipeOneReqStar();
            nDuplicateNeedVip = CConfig.Config.GetEssenceDuplicateWipeOneReqVip();
        }

        // Stars are read for the dungeon in CGlobalData.nDuplicateInfoCfgID. Enough stars or
        // enough VIP is sufficient; it fails only when both are below the requirement.
        int nDuplicateStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
        if (nDuplicateStar < nDuplicateNeedStar && CData.playerInfo.nVip < nDuplicateNeedVip)
        {
            return false;
        }

        // One run's strength cost must be affordable.
        if (CData.playerInfo.nStrength < duplicateConfig.nStrengthReq)
        {
            return false;
        }

        // Finally, the player level must meet the dungeon's level requirement.
        if (CData.playerInfo.nLev < duplicateConfig.nLevReq)
        {
            return false;
        }


        return true;
    }

    /// <summary>
    /// 获取爵位特权开启情况
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static bool GetPeeragePrivilegeConditionPrecent(CPeeragePrivilegeUnitConfig cfg)
    {
        // A null privilege, or a condition id without a configuration, gives false. This differs
        // from IsCanUpgradePeerage, where a missing condition is skipped.
        bool bPrecent = false;
        if (cfg != null)
        {
            CPeerageUpgradeConditionUnitConfig pcfg = CConfig.PeerageUpgradeCondition.GetConfigByID(cfg.nActiveReqTypeID);
            if (pcfg != null)
            {
                // Uses the same check as the peerage upgrade conditions.
                bPrecent = Utils.CheckCondition(pcfg.nType, pcfg.nAmount, pcfg.nCondition);
            }
        }
        return bPrecent;
    }

    //判断Boss活动时间段.
    public static bool CheckBossActivity()
    {
        DateTime sdt = Utils.GetServerTime();
        // The begin and end times are seconds since midnight, split into hour and minute. The
        // seconds are ignored.
        int nBeginTime = CConfig.Config.GetBossBeginTime();
        int nbeginHour = nBeginTime / 3600;
        // For example, a begin value of 45000 gives hour 12 and (45000 - 43200) / 60 = 30 minutes.
        int nbeginMin = (nBeginTime - 3600 * nbeginHour) / 60;

        int nEndTime = CConfig.Config.GetBossEndTime();
        int nEndHour = nEndTime / 3600;
        int nEndMin = (nEndTime - 3600 * nEndHour) / 60;

        // The window includes the begin minute and excludes the end minute. With 12:30 to 13:30,
        // 12:30 and 13:29 are inside and 13:30 is not.
        if (sdt.Hour > nbeginHour)
        {
            // The check needs the end to come later on the same day. A window that crosses
            // midnight never matches.
            if (sdt.Hour < nEndHour)
            {
                return true;
            }
            else if (sdt.Hour == nEndHour && sdt.Minute < nEndMin)
            {
                return true;
            }
        }
        else if (sdt.Hour == nbeginHour && sdt.Minute >= nbeginMin)
        {
            if (sdt.Hour < nEndHour)
            {
                return true;
            }
            else if (sdt.Hour == nEndHour && sdt.Minute < nEndMin)
            {
                return true;
            }
        }

        return false;
    }

    //深度赋值是用来做历史数据保存的，这样后续要用到历史数据的地方就不需要访问服务器了.
    public static T DeepCopy<T>(T source) where T : new ()
    {
        // Strings and value types are returned as they are. Arrays are cloned and their elements
        // copied. Other types are copied instance field by field,
        // recursively, through reflection, including non-public fields. Null fields keep the new
        // instance's default.
        if (source is System.String || source.GetType().IsValueType)
        {
            // Value types come back unchanged, because returning them already gives a copy.
            // Strings come back as the same instance.
            return source;
        }
        if (source is System.Array)
        {
            // Clone makes a shallow copy of the array first, so slots that are not replaced below
            // still hold the original references.
            var array = (System.Array)((System.Array)(object)source).Clone();
            // Only one-dimensional arrays get their elements copied. Arrays with more dimensions
            // keep shared element references.
            if (array.Rank == 1)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    object item = array.GetValue(i);
                    if (item != null)
                        array.SetValue(Utils.DeepCopy(item), i);
                }
            }
            return (T)(object)array;
        }
        // The runtime type needs a public parameterless constructor. The new() constraint applies
        // only to T, not to the types of nested fields.
        var obj = System.Activator.CreateInstance(source.GetType());
        var type = source.GetType();
        // GetFields on the runtime type does not return private fields declared in base classes,
        // so those keep their default values in the copy.
        FieldInfo[] fieldinfo = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (FieldInfo field in fieldinfo)
        {
            // Every field is copied by recursion, so the object graph must have no cycles. A
            // reference back to a parent would recurse without end.
            object fieldValue = field.GetValue(source);

            if (fieldValue == null)
            {
                continue;
            }
            else
            {
                //个体赋值
                field.SetValue(obj, Utils.DeepCopy(fieldValue));//递归赋值
            }
        }
        return (T)obj;
    }

    /// <summary>
    /// 判断下一章是否可滚动
    /// </summary>
    /// <param name="nextChapterID"></param>
    /// <returns></returns>
    public static bool CheckCanScroll(int nextChapterID)
    {
        // The nLev resets below have no effect on the result.
        int nLev = 0;
        CDuplicateInfoUnitConfig config = CConfig.DuplicateInfo.GetFirstDuplicateByChapter(nextChapterID);
        if (config != null)
        {
            //主线通关才解锁下一章
            if (CGlobalData.nDuplicateModel == 0)
            {
                // Normal mode needs the chapter to be reached and the level requirement from
                // GetOpenNextChapterLev to be met. That requirement is computed from the chapter
                // in CGlobalData, not from nextChapterID.
                if (CData.duplicate.GetCurrentNormalMaxChapterID() >= nextChapterID)
                {
                    nLev = GetOpenNextChapterLev();
                    if (CData.playerInfo.nLev >= nLev)
                    {
                        nLev = 0;
                        return true;
                    }
                }
            }
            else if (CGlobalData.nDuplicateModel == 1)
            {
                // Essence mode uses the same rule with essence chapter progress.
                if (CData.duplicate.GetCurrentEssenceMaxChapterID() >= nextChapterID)
                {
                    nLev = GetOpenNextChapterLev();
                    if (CData.playerInfo.nLev >= nLev)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取解锁下一章需求的等级
    /// </summary>
    public static int GetOpenNextChapterLev()
    {
        int nCurrChapterID = 0;
        //主线通过的章节
        if (CGlobalData.nDuplicateModel == 0)
        {
            // The current chapter comes from CGlobalData for the active mode. Any other mode
            // leaves it at 0.
            nCurrChapterID = CGlobalData.nCurrentNormalDuplicateChapterID;
        }

        //精英通过的章节
        if (CGlobalData.nDuplicateModel == 1)
        {
            nCurrChapterID = CGlobalData.nCurrentEssenceDuplicateChapterID;
        }

        // Builds a dungeon id from the chapter after the current one: chapter 3 gives (3 + 1) *
        // 1000 + 10 = 4010. That dungeon's level requirement is returned, or 0 when it has no
        // configuration.
        int nDuplicateID = (nCurrChapterID + 1) * 1000 + 10;
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (config != null)
        {
            return config.nLevReq;
        }

        return 0;
    }

    public static string GetBoldFontText(string strText)
    {
        string strResult = string.Empty;

        // Null or empty input gives an empty string.
        if (!string.IsNullOrEmpty(strText))
        {
            // Text that already contains an opening bold tag gives an empty string, not the text.
            // Other text is wrapped, so "abc" becomes "abc" between bold tags.
            if (!strText.Contains(STR_BOLD))
            {
                strResult = string.Format(STR_BOLD_PAIR, strText);
            }
        }

        return strResult;
    }

    // First parameter index of an event's params (EventDispatcher.GetParamValue).
    public const int NUMBER_ZERO = 0;
    // No id / no value (a rank that leaves the icon's rank unchanged, an owner id no item has).
    public const int INVALID_ID = -1;

    // Operate activity jumps (Utils.JumpPanel drop types, DROP_UI_TYPE).
    public enum EOperateMenuType
    {
        /// <summary>
        /// The constant from DROP_UI_TYPE is cast to int so it can be passed as the int drop type
        /// that JumpPanel takes.
        /// </summary>
        Operate_Legion = (int)DROP_UI_TYPE.DROP_UI_TYPE_CORP,    // 206
    }
}
