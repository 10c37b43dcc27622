/*
 * Keeps talent cost rows in a list in file order and finds the row that matches a cost type and
 * level. A reload clears the list only after the CSV buffer opens.
 */
using System.Collections.Generic;

public class CRoleTalentCostConfig : SingletonConfig<CRoleTalentCostConfig>, IConfigLoader
{
    public string strFileName = "dict_talent_cost.csv";
    /// <summary>
    /// A plain list in load order with duplicates kept; lookups scan it from the start.
    /// </summary>
    private List<CRoleTalentCostUnitConfig> mapConfig = new List<CRoleTalentCostUnitConfig>();


    public CRoleTalentCostConfig()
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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // Cleared only after a successful open, so a failed parse keeps the earlier costs.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleTalentCostUnitConfig unit = new CRoleTalentCostUnitConfig();
            unit.Init(data.Value);
            AppendRoleSkinData(unit);
        }
    }

    void AppendRoleSkinData(CRoleTalentCostUnitConfig unit)
    {
        mapConfig.Add(unit);
    }

    /// <summary>
    /// Returns the first row where both nCostType and nLevel match, or null. For example, (2, 5)
    /// needs a row with nCostType 2 and nLevel 5, and any later duplicate is never returned.
    /// </summary>
    public CRoleTalentCostUnitConfig GetConfigByInfo(int nType, int nLevel)
    {
        for (int i = 0; i < mapConfig.Count; i++)
        {
            if (mapConfig[i].nCostType == nType && mapConfig[i].nLevel == nLevel)
            {
                return mapConfig[i];
            }
        }
        return null;
    }
}
