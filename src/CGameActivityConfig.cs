#region Logs
// CreateDate:      9/21/2015 2:53:07 PM
// Description:     游戏活动列表配置文件
#endregion
using System.Collections.Generic;

/// <summary>
/// Loads game_activity.csv into a list sorted by ascending nID. Query results follow that order.
/// </summary>
public class CGameActivityConfig : SingletonConfig<CGameActivityConfig>, IConfigLoader
{
    public string strFileName = "game_activity.csv";
    private List<CGameActivityUnitConfig> listConfig = new List<CGameActivityUnitConfig>();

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
        // On a failed parse the previous list is kept, because Clear has not run yet.
        if (!ret)
            return;
        listConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CGameActivityUnitConfig unit = new CGameActivityUnitConfig();
            unit.Init(item.Value);
            AppendGameActivityData(unit);
        }

        //按ID排序
        SortGameActivityList();
    }

    /// <summary>
    /// Unlike the map-based configs, a repeated nID is ignored, so the first row added is kept.
    /// Each append scans the whole list.
    /// </summary>
    void AppendGameActivityData(CGameActivityUnitConfig unit)
    {
        for (int i = 0; i < listConfig.Count; i++)
        {
            if (listConfig[i].nID == unit.nID)
            {
                return;
            }
        }
        listConfig.Add(unit);
    }

    /// <summary>
    /// Bubble sort by nID; it swaps only on strictly greater IDs, so the order is stable. Example
    /// [3,1,2]: the first pass gives [1,3,2], the second gives [1,2,3].
    /// </summary>
    void SortGameActivityList()
    {
        //按ID排序
        for (int i = 1; i < listConfig.Count; ++i)
        {
            for (int j = listConfig.Count - 1; j >= i; --j)
            {
                bool bChange = false;
                if (listConfig[j - 1].nID > listConfig[j].nID)
                {
                    bChange = true;
                }

                if (bChange)
                {
                    CGameActivityUnitConfig unitConfig = new CGameActivityUnitConfig();
                    unitConfig = listConfig[j - 1];
                    listConfig[j - 1] = listConfig[j];
                    listConfig[j] = unitConfig;
                }
            }
        }
    }

    /// <summary>
    /// Returns the sprite of the lowest-ID activity linked to that feature, or an empty string.
    /// </summary>
    public string GetGameActivitySpriteName(int nFunOpenID)
    {
        for (int i = 0; i < listConfig.Count; i++)
        {
            if (listConfig[i].nFunOpenID == nFunOpenID)
            {
                return listConfig[i].strSpriteName;
            }
        }
        return string.Empty;
    }

    public List<CGameActivityUnitConfig> GetGameActivityList()
    {
        // Returns the stored list itself, so edits by the caller change the config, and the next
        // load clears it.
        return listConfig;
    }


}
