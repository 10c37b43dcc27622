/*
 * Loads the strengthen table into a map keyed by nID and serves the rows of one nType sorted by
 * level. LoaderSuccess parses the bytes with CSVFileHelper, clears the map only after a successful
 * parse, and stores each row, a later row replacing an earlier one with the same nID.
 */
using System.Collections.Generic;

public class CStrengthenConfig : SingletonConfig<CStrengthenConfig>, IConfigLoader
{
    /// <summary>
    /// GetUnitListByType takes a plain int, so these members need a cast to be passed to it.
    /// </summary>
    public enum TYPE
    {
        EQUIPMENT_STRENGTH = 1,			//装备强化
        EQUIPMENT_UPGRADE_STAR = 2,		//装备升星

        TREASURE_STRENGTH = 3,			//宝物强化
        TREASURE_UPGRADE_STAR = 4,		//宝物升星
    }

    public string strFileName = "strengthen.csv";
    Dictionary<int, CStrengthenUnitConfig> mapConfig = new Dictionary<int, CStrengthenUnitConfig>();
    #region mothed
    public CStrengthenConfig()
    {
    }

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
        CSVFileHelper helper = new CSVFileHelper();
        bool bCheck = helper.open(buf);
        if (!bCheck)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CStrengthenUnitConfig unitData = new CStrengthenUnitConfig();
            unitData.Init(item.Value);
            AppendRoleTypeData(unitData);
        }
    }
    void AppendRoleTypeData(CStrengthenUnitConfig unit)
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
    /// <summary>
    /// Scans the whole map on each call and returns a new list, empty when no row has this type,
    /// sorted by ascending nLevel.
    /// </summary>
    public List<CStrengthenUnitConfig> GetUnitListByType(int nType)
    {
        List<CStrengthenUnitConfig> childList = new List<CStrengthenUnitConfig>();

        foreach (KeyValuePair<int, CStrengthenUnitConfig> item in mapConfig)
        {
            if (item.Value.nType == nType)
            {
                childList.Add(item.Value);
            }
        }
        childList.Sort(SortLevel);
        return childList;
    }
    /// <summary>
    /// Orders by nLevel ascending; List.Sort is not stable, so rows with equal levels come back in
    /// no fixed order.
    /// </summary>
    private int SortLevel(CStrengthenUnitConfig c1, CStrengthenUnitConfig c2)
    {
        if (c1.nLevel < c2.nLevel)
            return -1;
        if (c1.nLevel > c2.nLevel)
            return 1;
        return 0;
    }
    #endregion
}
