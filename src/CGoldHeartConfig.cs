/*
 * Loads dict_gold_heart.csv into a map keyed by nID. Entries link to each other through nNextID,
 * forming an upgrade chain. Queries locate the entry for a rank and level by linear scan, then
 * follow nNextID one step. The multi-step helpers repeat that walk level by level to find the next
 * unlock or to total the cost of ten upgrades.
 */
using System.Collections.Generic;

public class CGoldHeartConfig : SingletonConfig<CGoldHeartConfig>, IConfigLoader
{
    public string strFileName = "dict_gold_heart.csv";

    Dictionary<int, CGoldHeartUnitConfig> mapConfig = new Dictionary<int, CGoldHeartUnitConfig>();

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
        // A failed parse leaves the previous map intact.
        if (!ret)
            return;

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CGoldHeartUnitConfig unit = new CGoldHeartUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CGoldHeartUnitConfig unit)
    {

        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    public CGoldHeartUnitConfig GetUnitByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Linear scan; the first entry matching both rank and level wins, or null.
    /// </summary>
    public CGoldHeartUnitConfig GetUnitConfig(int nRank, int nLevel)
    {
        foreach (var item in mapConfig)
        {
            if (item.Value.nRank == nRank && item.Value.nLevel == nLevel)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Two steps: find the entry at this rank and level, then follow its nNextID. It returns null
    /// if either step finds nothing.
    /// </summary>
    public CGoldHeartUnitConfig GetNextConfig(int nRank, int nLevel)
    {
        CGoldHeartUnitConfig goldHeartConfig = GetUnitConfig(nRank, nLevel);
        if (goldHeartConfig != null)
        {
            return GetUnitByID(goldHeartConfig.nNextID);
        }
        return null;
    }

    /// <summary>
    /// 下一解锁等级
    /// </summary>
    public CGoldHeartUnitConfig GetNextUnlockedConfig(int nRank, int nLevel)
    {
        CGoldHeartUnitConfig nextConfig = null;
        // Rank stays fixed while the level advances, checking up to 100 levels. Each step scans
        // the whole map twice. Missing levels are skipped, not treated as the end.
        for (int i = 0; i < 100; i++)
        {
            nextConfig = GetNextConfig(nRank, nLevel + i);
            if (nextConfig != null && nextConfig.GetUnlockTreasureList().Count > 0)
            {
                return nextConfig;
            }
        }
        return null;
    }

    /// <summary>
    /// 上10级
    /// </summary>
    public int GetUpgradeTenTimesCost(int nRank, int nLevel)
    {
        CGoldHeartUnitConfig nextConfig = null;
        int nCost = 0;
        // Sums the cost of the next entry for levels nLevel to nLevel+9, stopping at the first
        // gap. Example: entries at levels 5, 6 and 7 whose next entries cost 10, 20 and 30, with
        // level 8 missing, give 60.
        for (int i = 0; i < 10; i++)
        {
            nextConfig = GetNextConfig(nRank, nLevel + i);
            if (nextConfig != null)
            {
                nCost += nextConfig.nConsumeItemAmount;
            }
            else
            {
                break;
            }
        }
        return nCost;
    }

    /// <summary>
    /// 获取法诀激活配置
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns></returns>
    public CGoldHeartUnitConfig GetActiveConfigByTreasureType(int nItemTypeID)
    {
        foreach (var item in mapConfig)
        {
            // Returns the first entry listing the item in any of its three unlock slots, or null.
            if (item.Value.nUnlockItemType1 == nItemTypeID || item.Value.nUnlockItemType2 == nItemTypeID || item.Value.nUnlockItemType3 == nItemTypeID)
            {
                return item.Value;
            }
        }
        return null;
    }

    public string GetGoldHeartName(int nGoldHeartTypeID)
    {
        CGoldHeartUnitConfig config = GetUnitByID(nGoldHeartTypeID);
        if (config != null)
        {
            // An unknown ID yields an empty string instead of null.
            return config.GetFullName();
        }
        return string.Empty;
    }
}
