/*
 * Loads the title privilege-extension table from CSV into two views of the same rows. mapConfig is
 * keyed by nID. disType groups rows by the pair (nType, nAdditionType), with each group sorted by
 * nLev ascending. LoaderSuccess fills mapConfig through AppendData and only then calls
 * SortDisType. GetNextConfigByID, IsMaxLevel and GetMaxLevelByID look a row up by ID, find its
 * group and read levels from that sorted list. GetPrivilageList walks every group to mark which of
 * a given set of IDs are present.
 */
using System.Collections.Generic;

//! 称号附加属性表
public class CTitleRightExtentionConfig : SingletonConfig<CTitleRightExtentionConfig>, IConfigLoader
{
    public string strFileName = "title_right_extention.csv";

    Dictionary<int, CTitleRightExtentionUnitConfig> mapConfig = new Dictionary<int, CTitleRightExtentionUnitConfig>();
    /// <summary>
    /// Groups keyed by (nType, nAdditionType); each list is ordered by nLev only after SortDisType
    /// has run, and the level queries depend on that order.
    /// </summary>
    Dictionary<KeyValuePair<int, int>, List<CTitleRightExtentionUnitConfig>> disType = new Dictionary<KeyValuePair<int, int>, List<CTitleRightExtentionUnitConfig>>();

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
        CSVFileHelper readerHelper = new CSVFileHelper();
        // If the buffer cannot be parsed, the method returns before clearing, so the previously
        // loaded rows and groups stay in place.
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        // Both tables are cleared here, so a reload rebuilds disType from the new rows only.
        mapConfig.Clear();
        disType.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CTitleRightExtentionUnitConfig stItem = new CTitleRightExtentionUnitConfig();
            stItem.Init(oData);
            AppendData(stItem);
        }

        // Grouping must run after every row has been appended, because it builds disType from the
        // final contents of mapConfig.
        SortDisType();

        return;
    }

    /// <summary>
    /// Keys rows by nID. A duplicate ID overwrites the earlier row, so only the last one read
    /// survives and only that one appears in disType.
    /// </summary>
    void AppendData(CTitleRightExtentionUnitConfig unit)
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

    void SortDisType()
    {
        //先排序分组
        List<CTitleRightExtentionUnitConfig> temp = new List<CTitleRightExtentionUnitConfig>();

        //获取所有表数据
        foreach (KeyValuePair<int,CTitleRightExtentionUnitConfig> pair in mapConfig)
        {
            temp.Add(pair.Value);
        }

        //排序
        temp.Sort(SortByTitle);

        //生成相同类型分组
        for (int i = 0; i < temp.Count; i++)
        {
            KeyValuePair<int, int> pair = new KeyValuePair<int, int>(temp[i].nType, temp[i].nAdditionType);

            if (disType.ContainsKey(pair) == true)
            {
                disType[pair].Add(temp[i]);
            }
            else
            {
                List<CTitleRightExtentionUnitConfig> vTemp = new List<CTitleRightExtentionUnitConfig>();
                vTemp.Add(temp[i]);
                disType.Add(pair, vTemp);
            }
        }

        //同组根据等级排序
        foreach (KeyValuePair<KeyValuePair<int, int>, List<CTitleRightExtentionUnitConfig>> pair in disType)
        {
            // List.Sort is not stable, so rows sharing an nLev in one group are not guaranteed to
            // keep their nUpgradeTitleID order.
            pair.Value.Sort(SortByLevel);
        }
    }

    /// <summary>
    /// Ascending comparison returning -1, 0 or 1. SortByLevel below does the same on nLev.
    /// </summary>
    int SortByTitle(CTitleRightExtentionUnitConfig cfg1, CTitleRightExtentionUnitConfig cfg2)
    {
        if (cfg1.nUpgradeTitleID < cfg2.nUpgradeTitleID)
        {
            return -1;
        }else if (cfg1.nUpgradeTitleID > cfg2.nUpgradeTitleID)
        {
            return 1;
        }

        return 0;
    }

    int SortByLevel(CTitleRightExtentionUnitConfig cfg1, CTitleRightExtentionUnitConfig cfg2)
    {
        if (cfg1.nLev < cfg2.nLev)
        {
            return -1;
        }
        else if (cfg1.nLev > cfg2.nLev)
        {
            return 1;
        }

        return 0;
    }

    public CTitleRightExtentionUnitConfig GetConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID) == true)
        {
            return mapConfig[nID];
        }

        return null;
    }

    /// <summary>
    /// Returns the row one level above nID's row in the same (nType, nAdditionType) group, or null
    /// when nID is unknown or no row has nLev + 1. Example: in a group with levels 1, 2, 3, the
    /// level-2 ID gives the level-3 row and the level-3 ID gives null.
    /// </summary>
    public CTitleRightExtentionUnitConfig GetNextConfigByID(int nID)
    {
        CTitleRightExtentionUnitConfig cfg = GetConfigByID(nID);

        if (cfg != null)
        {
            KeyValuePair<int,int> pair = new KeyValuePair<int,int>(cfg.nType, cfg.nAdditionType);

            if (disType.ContainsKey(pair) == true)
            {
                for (int i = 0; i < disType[pair].Count; ++i)
                {
                    if (disType[pair][i].nLev == cfg.nLev + 1)
                    {
                        return disType[pair][i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// True only when nID's row has the same nLev as the last, highest-level entry of its group; an
    /// unknown ID gives false.
    /// </summary>
    public bool IsMaxLevel(int nID)
    {
        CTitleRightExtentionUnitConfig cfg = GetConfigByID(nID);

        if (cfg != null)
        {
            KeyValuePair<int, int> pair = new KeyValuePair<int, int>(cfg.nType, cfg.nAdditionType);

            if (disType.ContainsKey(pair) == true)
            {
                int nMaxCount = disType[pair].Count - 1;
                return disType[pair][nMaxCount].nLev == cfg.nLev ? true : false;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the nLev of the group's last entry, which is the highest after sorting; an unknown ID
    /// gives 0.
    /// </summary>
    public int GetMaxLevelByID(int nID)
    {
        CTitleRightExtentionUnitConfig cfg = GetConfigByID(nID);

        if (cfg != null)
        {
            KeyValuePair<int, int> pair = new KeyValuePair<int, int>(cfg.nType, cfg.nAdditionType);

            if (disType.ContainsKey(pair) == true)
            {
                int nMaxCount = disType[pair].Count - 1;
                return disType[pair][nMaxCount].nLev;
            }
        }

        return 0;
    }

    //获取权限名字
    public string GetPrivilageName(int nID)
    {
        CTitleRightExtentionUnitConfig cfg = GetConfigByID(nID);

        if(cfg != null)
        {
            return cfg.strName;
        }

        // An unknown ID yields an empty string rather than null.
        return string.Empty;
    }

    //获取权限集合
    public List<KeyValuePair<int, bool>> GetPrivilageList(List<int> inputIDList)
    {
        // Each group contributes one entry per matched row, added with true. A group with no match
        // contributes its first, lowest-level row with false. Example: groups A (ids 11, 12) and B
        // (ids 21, 22) with input {12} give (12, true) and (21, false). Groups come out in
        // disType's enumeration order.
        List<KeyValuePair<int, bool>> outputPairList = new List<KeyValuePair<int, bool>>();
        // Works on a copy, so matched IDs can be removed without changing the caller's list; this
        // also means each input ID is matched at most once.
        List<int> tempList = new List<int>(inputIDList.ToArray());

        foreach (KeyValuePair<KeyValuePair<int,int>,List<CTitleRightExtentionUnitConfig>> pair in disType)
        {
            bool find = false;
            for (int i = 0;i < pair.Value.Count;i++)
            {
                for (int j = 0;j < tempList.Count;j++)
                {
                    if (pair.Value[i].nID == tempList[j])
                    {
                        find = true;
                        outputPairList.Add(new KeyValuePair<int, bool>(pair.Value[i].nID, true));
                        tempList.RemoveAt(j);
                        break;
                    }
                }
            }

            if (find == false && pair.Value.Count > 0)
            {
                outputPairList.Add(new KeyValuePair<int, bool>(pair.Value[0].nID, false));
            }
        }

        return outputPairList;
    }
}
