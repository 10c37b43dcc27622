/*
 * Holds the fixed-activity rows from a CSV buffer in a map keyed by nID and answers queries over
 * them. LoaderConfig passes the file name to the inherited LoadConfigData, and LoaderSuccess
 * parses a buffer with CSVFileHelper and refills the map. One query returns every row ordered by
 * start time, and others filter by nFunOpen. The two GetMostClose methods walk the shown rows open
 * today, using each row's GetState, to pick a running row or the nearest not-started one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CFixActivityConfig : SingletonConfig<CFixActivityConfig>, IConfigLoader
{
    public string strFileName = "dict_fix_activity.csv";
    public enum TYPE
    {
        TYPE_COMMING,
        TYPE_ONGOING,
        TYPE_EXPIRED,
        TYPE_SOON
    }

    /// <summary>
    /// Every query below reads this map, and it stays empty until LoaderSuccess has parsed a buffer
    /// once.
    /// </summary>
    private Dictionary<int, CFixAcitivityUnitConfig> mapConfig = new Dictionary<int, CFixAcitivityUnitConfig>();

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <returns></returns>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvLoader = new CSVFileHelper();
        bool res = csvLoader.open(buf);
        // If the buffer fails to parse, the method returns before Clear, so the rows from the last
        // good load remain.
        if (!res)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
        {
            CFixAcitivityUnitConfig unit = new CFixAcitivityUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CFixAcitivityUnitConfig unit)
    {
        // Rows sharing an nID overwrite each other, so the row enumerated last from mapData is the
        // one kept.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    public List<CFixAcitivityUnitConfig> GetAllAcitivity()
    {
        List<CFixAcitivityUnitConfig> exAcitivityList = new List<CFixAcitivityUnitConfig>(); 
        foreach (var item in mapConfig)
        {
            exAcitivityList.Add(item.Value); 
        }

        // Orders by nStartTime and breaks ties by nID. For example, start times 100, 100 and 50
        // with ids 3, 1 and 2 come out as ids 2, 1, 3.
        exAcitivityList.Sort(SortStartTime);

        return exAcitivityList; 
    }

    private int SortStartTime(CFixAcitivityUnitConfig a, CFixAcitivityUnitConfig b)
    {
        int cmp_value = a.nStartTime.CompareTo(b.nStartTime);
        if (cmp_value == 0)
        {
            cmp_value = a.nID.CompareTo(b.nID);
        }
        return cmp_value;
    }

    /// <summary>
    /// Returns the rows whose nFunOpen matches, including rows with nShowFlag 0, in map enumeration
    /// order. An unmatched id gives an empty list, never null.
    /// </summary>
    public List<CFixAcitivityUnitConfig> GetActivityByFunOpenID(int funOpenID)
    {
        List<CFixAcitivityUnitConfig> exAcitivityList = new List<CFixAcitivityUnitConfig>();
        foreach (var item in mapConfig)
        {
            if (item.Value.nFunOpen == funOpenID)
            {
                exAcitivityList.Add(item.Value);
            }
        }
        return exAcitivityList;
    }

    public CFixAcitivityUnitConfig GetFirstActivityByFunOpenID(int funOpenID)
    {
        List<CFixAcitivityUnitConfig> exAcitivityList = this.GetActivityByFunOpenID(funOpenID);
        if (exAcitivityList.Count > 0)
        {
            // The list is not sorted, so "first" means first in map enumeration order.
            return exAcitivityList[0];
        }
        return null;
    }

    public CFixAcitivityUnitConfig GetMostCloseAcitivityHud() {
        // Starts as a blank config, so the method returns a non-null object even when no row is
        // shown.
        CFixAcitivityUnitConfig curActivity = new CFixAcitivityUnitConfig();

        List<CFixAcitivityUnitConfig> exAcitivityList = new List<CFixAcitivityUnitConfig>();
        foreach (var item in mapConfig)
        {
            if (item.Value.nShowFlag != 0) {
                exAcitivityList.Add(item.Value);
            }
        }
        if (exAcitivityList.Count > 0)
        {
            // Seeds the candidate with the first shown row, whether or not it is open today; the
            // loop below replaces it as better rows turn up.
            curActivity = exAcitivityList[0];
        }

        DateTime now = Utils.GetServerTime();
        int timeNow = now.Hour * 3600 + now.Minute * 60 + now.Second;

        for (int i = 0; i < exAcitivityList.Count; i++)
        {
            if (exAcitivityList[i].IsOpenToday() == false || exAcitivityList[i].nShowFlag == 0)
            {
                continue;
            }

            // GetState is read as 0 for not started, 3 for starting soon, 1 for running and 2 for
            // over; the first running entry returned wins.
            int state = exAcitivityList[i].GetState();
            if (state == 1) {

                
                // A running world-boss or corps resource boss row whose status check returns 2 is
                // skipped, and the search goes on to the other rows.
                if (exAcitivityList[i].nFunOpen == CFunOpenConfig.FUN_TYPE_WORLD_BOSS) {
                    if (exAcitivityList[i].GetState() == 1 && CData.duplicate.GetWorldBossStatus() == 2) {
                        continue;
                    }
                } else if (exAcitivityList[i].nFunOpen == CFunOpenConfig.FUN_TYPE_CORP_RES_BOSS) {

                    if (exAcitivityList[i].GetState() == 1 && CData.corps.GetCorpResBossStatus() == 2)
                    {
                        continue;
                    }
                }
                    // Any other running row is returned at once, so a later row cannot win even
                    // with an earlier start time.
                    return exAcitivityList[i];
            } else if (state == 0 || state == 3) {
                // If the candidate is a running world-boss row with boss status 2, it is swapped
                // for this not-started row before the start-time comparison.
                if (curActivity.nFunOpen == CFunOpenConfig.FUN_TYPE_WORLD_BOSS && curActivity.GetState() == 1 && CData.duplicate.GetWorldBossStatus() == 2) {
                        curActivity = exAcitivityList[i];
                }

                // Among not-started entries (0 or 3), keep the one with the earliest nStartTime.
                if (curActivity.nStartTime >  exAcitivityList[i].nStartTime) {
                    curActivity = exAcitivityList[i];
                } 
            }

            // Reached only by shown, open-today rows that were not returned. A candidate in state
            // 2 is replaced by such a row in any other state, so an over row does not stay the
            // answer.
            if (curActivity.GetState() == 2 && exAcitivityList[i].GetState() != 2) {
                curActivity = exAcitivityList[i];
            }
        }
        return curActivity;
    }

    public CFixAcitivityUnitConfig GetMostCloseAcitivity(int funOpenID = 0)
    {
        CFixAcitivityUnitConfig curActivity = new CFixAcitivityUnitConfig();

        List<CFixAcitivityUnitConfig> exAcitivityList = new List<CFixAcitivityUnitConfig>();
        // With funOpenID 0, all shown rows are searched. Otherwise the rows of that nFunOpen are
        // taken. Rows among them with nShowFlag 0 are skipped in the loop, though such a row can
        // still be the seed at index 0.
        if (funOpenID == 0)
        {
            foreach (var item in mapConfig)
            {
                if (item.Value.nShowFlag != 0) {
                    exAcitivityList.Add(item.Value);
                }
                
            }
        }
        else
        {
            exAcitivityList = this.GetActivityByFunOpenID(funOpenID);
        }

        if (exAcitivityList.Count > 0)
        {
            curActivity = exAcitivityList[0];
        }

        DateTime now = Utils.GetServerTime();
        int timeNow = now.Hour*3600+now.Minute*60+now.Second;
        for (int i = 0; i < exAcitivityList.Count; i++)
        {
            if (exAcitivityList[i].IsOpenToday() == false || exAcitivityList[i].nShowFlag == 0)
            {
                continue;
            }

            int state = exAcitivityList[i].GetState();
            if (state == 1) {
                // Unlike the HUD variant, no boss status is checked, so the first running row
                // enumerated is returned.
                return exAcitivityList[i];
            } else if (state == 0 || state == 3) {
                if (curActivity.nStartTime >  exAcitivityList[i].nStartTime) {
                    curActivity = exAcitivityList[i];
                }
            }

            if (curActivity.GetState() == 2 && exAcitivityList[i].GetState() != 2) {
                curActivity = exAcitivityList[i];
            }
        }
        return curActivity;
    }

    public bool isHaveOpenActivity() {
        foreach (var item in mapConfig) {
            // True as soon as one row is open today, running (state 1) and shown; an empty map
            // gives false.
            if (item.Value.IsOpenToday() && item.Value.GetState() == 1 && item.Value.nShowFlag != 0)
            {
                return  true;
            }
        }
        return false;
    }

    public int GetPrevActiveDayByFunOpen(int nFunOpenID)
    {
        List<CFixAcitivityUnitConfig> exAcitivityList = this.GetActivityByFunOpenID(nFunOpenID);
        for (int i = 0; i < exAcitivityList.Count; i++)
        {
            int state = exAcitivityList[i].GetState();
        }
        return 0;
    }
}
