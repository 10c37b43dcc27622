#region Logs
// CreateDate:      11/25/2014 10:47:48 AM
// Description:    王将宴配置
#endregion
using System.Collections.Generic;

/// <summary>
/// Loads gold_chart.csv into a map keyed by nID, which GetGoldChart treats as a reward level.
/// </summary>
public class CGoldChartConfig : SingletonConfig<CGoldChartConfig>, IConfigLoader
{
    public string strFileName = "gold_chart.csv";

    Dictionary<int, CGoldChartUnitConfig> mapConfig = new Dictionary<int, CGoldChartUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csv = new CSVFileHelper();
        bool ret = csv.open(buf);
        // A parse failure keeps the old map.
        if (!ret)
            return;

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CGoldChartUnitConfig unit = new CGoldChartUnitConfig();
            unit.Init(item.Value);

            if (mapConfig.ContainsKey(unit.nID))
            {
                mapConfig[unit.nID] = unit;
            }
            else
            {
                mapConfig.Add(unit.nID, unit);
            }
        }
    }

    /// <summary>
    /// 根据活动次数和总星级 获得王将宴奖励
    /// </summary>
    /// <param name="iActivityNum"></param>
    /// <param name="iTotalStarNum"></param>
    /// <returns></returns>
    public int GetTreasureBaokamLev( int iActivityNum, int iTotalStarNum )
    {
        //遍历找到所有的可以领取的
        int resultLev = 0;
        // Every entry is checked, and resultLev ends as the key of the last qualifying entry
        // visited; it is the highest only if entries are visited in ascending key order. Both
        // thresholds must be met. Example: entries 1 (1 run, 3 stars) and 2 (2 runs, 6 stars) with
        // 2 runs and 5 stars give 1. If none qualify, the result is 0.
        foreach (var itemGoldChart in mapConfig)
        {
            if (iActivityNum >= itemGoldChart.Value.nTreasureNum && iTotalStarNum >= itemGoldChart.Value.nTreasureStar)
            {
                resultLev = itemGoldChart.Key;
            }
        }
        return resultLev;
    }

    /// <summary>
    /// 根据等级获得王将宴配表
    /// </summary>
    /// <param name="iLev"></param>
    /// <returns></returns>
    public CGoldChartUnitConfig GetGoldChart( int iLev )
    {
        // Returns null for a level with no row.
        if (mapConfig.ContainsKey(iLev))
        {
            return mapConfig[iLev];
        }
        return null;
    }
}
