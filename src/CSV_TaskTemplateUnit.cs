/*
 * Holds one task template record and two integer query constants. Init must run before the getters
 * mean anything: it reads values from a CSVFileHelper.stTrunkData by an index that goes up by one
 * per read. The order of those reads, not the field declarations, decides where each input value
 * lands. After loading, IsMapEvent classifies the record by nRequireType, and GetColorName returns
 * the plain name. CheckInEventTime parses strBeginTime into begin and end second values and tests
 * a given second count against the resulting ranges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only the const values 0 and 1. Because they are const, their values are compiled into
/// every caller that uses them.
/// </summary>
public class ActionTaskQuery
{
    public const int QUERY_NORMAL = 0;
    public const int QUERY_EPIC = 1;
}

/// <summary>
/// 任务模板
/// </summary>
public class CTaskTemplateUnitConfig
{
    /// <summary>
    /// Every field starts at zero or an empty string and is set only by Init, so an instance that
    /// was never initialised returns those defaults from all its getters.
    /// </summary>
    private int m_nID = 0;
    private int m_nTaskType = 0;
    private int m_nRequireType = 0;
    private int m_nTaskIndex = 0;
    private int m_nTriggerTask1 = 0;
    private int m_nTriggerTask2 = 0;
    private int m_nTriggerTask3 = 0;
    private int m_nPosX = 0;
    private int m_nPosY = 0;
    private int m_nPosZ = 0;
    private int m_nData1 = 0;
    private int m_nData2 = 0;
    private int m_nData3 = 0;
    private int m_nData4 = 0;
    private int m_nData5 = 0;
    private int m_nData6 = 0;
    private int m_nFunOpen = 0;
    private int m_nRefreshMinLev = 0;
    private int m_nRefreshMaxLev = 0;
    private int m_nQuery = 0;
    private int m_nRateMoney = 0;
    private int m_nRateEMoney = 0;
    private int m_nTaskIcon = 0;
    private int m_nTaskIcon2 = 0;
    private int m_nData7 = 0;
    private int m_nData8 = 0;
    private int m_nData9 = 0;
    private int m_nData11 = 0;
    private int m_nSortIndex = 0;
    private string m_strData10 = string.Empty;
    private string m_strBeginTime = string.Empty;
    private string m_strDesc = string.Empty;
    private string m_strName = string.Empty;
    private string m_strObjName = string.Empty;

    public CTaskTemplateUnitConfig() { }
    public int nID { get { return m_nID; } }
    public int nTaskType { get { return m_nTaskType; } }
    public int nRequireType { get { return m_nRequireType; } }
    public int nTaskIndex { get { return m_nTaskIndex; } }
    public int nTriggerTask1 { get { return m_nTriggerTask1; } }
    public int nTriggerTask2 { get { return m_nTriggerTask2; } }
    public int nTriggerTask3 { get { return m_nTriggerTask3; } }
    public int nPosX { get { return m_nPosX; } }
    public int nPosY { get { return m_nPosY; } }
    public int nPosZ { get { return m_nPosZ; } }
    public int nData1 { get { return m_nData1; } }
    public int nData2 { get { return m_nData2; } }
    public int nData3 { get { return m_nData3; } }
    public int nData4 { get { return m_nData4; } }
    public int nData5 { get { return m_nData5; } }
    public int nData6 { get { return m_nData6; } }
    public int nFunOpen { get { return m_nFunOpen; } }
    public int nRefreshMinLev { get { return m_nRefreshMinLev; } }
    public int nRefreshMaxLev { get { return m_nRefreshMaxLev; } }
    public int nQuery { get { return m_nQuery; } }
    public int nRateMoney { get { return m_nRateMoney; } }
    public int nRateEMoney { get { return m_nRateEMoney; } }
    public int nTaskIcon { get { return m_nTaskIcon; } }
    public int nTaskIcon2 { get { return m_nTaskIcon2; } }
    public int nData7 { get { return m_nData7; } }
    public int nData8 { get { return m_nData8; } }
    public int nData9 { get { return m_nData9; } }
    public int nData11 { get { return m_nData11; } }
    public int nSortIndex { get { return m_nSortIndex; } }
    public string strName { get { return m_strName; } }
    public string strDesc { get { return m_strDesc; } }
    public string strObjName { get { return m_strObjName; } }
    public string strData10 { get { return m_strData10; } }
    public string strBeginTime { get { return m_strBeginTime; } }
    /// <summary>
    /// Reads indexes 0 to 33 in this exact order, which is not the declaration order. The name is
    /// at index 6, right after the three position values, and the description is at 17. The object
    /// name is at 24, strData10 at 30 and the begin-time text at 32. Inserting or moving a read
    /// shifts every value after it.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nTaskType = td.GetValueI(index++);
        m_nRequireType = td.GetValueI(index++);
        m_nPosX = td.GetValueI(index++);
        m_nPosY = td.GetValueI(index++);
        m_nPosZ = td.GetValueI(index++);
        m_strName = td.GetValue(index++);
        m_nTaskIndex = td.GetValueI(index++);
        m_nTriggerTask1 = td.GetValueI(index++);
        m_nTriggerTask2 = td.GetValueI(index++);
        m_nTriggerTask3 = td.GetValueI(index++);
        m_nData1 = td.GetValueI(index++);
        m_nData2 = td.GetValueI(index++);
        m_nData3 = td.GetValueI(index++);
        m_nData4 = td.GetValueI(index++);
        m_nData5 = td.GetValueI(index++);
        m_nData6 = td.GetValueI(index++);
        m_strDesc = td.GetValue(index++);
        m_nFunOpen = td.GetValueI(index++);
        m_nRefreshMinLev = td.GetValueI(index++);
        m_nRefreshMaxLev = td.GetValueI(index++);
        m_nQuery = td.GetValueI(index++);
        m_nRateMoney = td.GetValueI(index++);
        m_nRateEMoney = td.GetValueI(index++);
        m_strObjName = td.GetValue(index++);
        m_nTaskIcon = td.GetValueI(index++);
        m_nTaskIcon2 = td.GetValueI(index++);
        m_nData7 = td.GetValueI(index++);
        m_nData8 = td.GetValueI(index++);
        m_nData9 = td.GetValueI(index++);
        m_strData10 = td.GetValue(index++);
        m_nData11 = td.GetValueI(index++);
        m_strBeginTime = td.GetValue(index++);
        m_nSortIndex = td.GetValueI(index++);
        // Turns each literal two-character sequence backslash plus n into a real line break, so
        // the stored text can stay on one line. Only the description gets this treatment; the
        // name, object name and other strings keep their raw text.
        m_strDesc = m_strDesc.Replace("\\n", "\n");
    }
    public bool IsMapEvent
    {
        get
        {
            // The bound is exclusive: 9999 gives true, 10000 gives false, and zero or negative
            // values also give true.
            return (nRequireType < 10000);
        }
    }
    public string GetColorName()
    {
        return strName;
    }

    /// <summary>
    /// strBeginTime holds windows separated by '&amp;', and each window holds values separated by
    /// '#'. For example, "100#200&amp;500#600" gives begins [100, 500] and ends [200, 600]. With
    /// nTotalSec 550, the check at i = 1 finds 500 &lt;= 550 &lt;= 600 and returns true. With 300,
    /// no pair contains the value, so the result is false.
    /// </summary>
    public bool CheckInEventTime(int nTotalSec)
    {
        string[] strs = strBeginTime.Split('&');
        List<int> list_begin = new List<int>();
        List<int> list_end = new List<int>();
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i].Length > 0)
            {
                string[] strs02 = strs[i].Split('#');
                for (int j = 0; j < strs02.Length; j++)
                {
                    if (strs02[j].Length > 0)
                    {
                        // Convert.ToInt32 throws FormatException for non-numeric text and
                        // OverflowException for values outside the int range, so one bad entry
                        // aborts the whole check.
                        int nSec = Convert.ToInt32(strs02[j]);
                        // Negative values are dropped before the even/odd split, so a
                        // negative value in one window can pair its neighbours wrongly.
                        if (nSec >= 0)
                        {
                            // Parity is counted per window, from j. The window "100#200#300" adds
                            // 100 and 300 as begins but only 200 as an end. That leaves one extra
                            // begin, which shifts the pairing of every later window.
                            if (j % 2 == 0)
                            {
                                list_begin.Add(nSec);
                            }
                            else
                            {
                                list_end.Add(nSec);
                            }
                        }
                    }
                }
            }
        }

        // Begins and ends are paired by list position across all windows. Any begin without a
        // matching end is skipped, and both bounds are inclusive.
        for (int i = 0; i < list_begin.Count; i++)
        {
            if (i < list_end.Count)
            {
                if (nTotalSec >= list_begin[i] && nTotalSec <= list_end[i])
                {
                    return true;
                }
            }
        }
        // Also reached for an empty strBeginTime: splitting it yields one empty piece, which is
        // skipped, so no ranges exist.
        return false;
    }
}
