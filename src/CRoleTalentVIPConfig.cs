/*
 * Loads talent VIP rows keyed by nVIPLevel, so there is one row per VIP level and later rows
 * replace earlier ones for the same level. A reload replaces the table only after the CSV buffer
 * opens.
 */
using System.Collections.Generic;

public class CRoleTalentVIPConfig : SingletonConfig<CRoleTalentVIPConfig>, IConfigLoader 
{
    public string strFileName = "dict_talent_vip.csv";
    private Dictionary<int, CRoleTalentVIPUnitConfig> mapConfig = new Dictionary<int, CRoleTalentVIPUnitConfig>();


    public CRoleTalentVIPConfig()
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
        bool flag = csvFileHelper.open(buf);
        if (!flag)
        {
            return;
        }
        // Cleared only after a successful open, so a bad buffer keeps the previous VIP rows.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleTalentVIPUnitConfig unit = new CRoleTalentVIPUnitConfig();
            unit.Init(data.Value);
            AppendRoleSkinData(unit);
        }
    }

    void AppendRoleSkinData(CRoleTalentVIPUnitConfig unit)
    {
        // Rows are keyed by their own VIP level, and a repeated level keeps the last row in file
        // order.
        if (mapConfig.ContainsKey(unit.nVIPLevel))
        {
            mapConfig[unit.nVIPLevel] = unit;
        }
        else
        {
            mapConfig.Add(unit.nVIPLevel, unit);
        }
    }

    /// <summary>
    /// Scans every entry and compares nVIPLevel. Because the map is keyed by that same value, at
    /// most one entry can match; the method returns null if none does.
    /// </summary>
    public CRoleTalentVIPUnitConfig GetConfigByVIPLevel(int nVipLevel)
    {
        foreach (KeyValuePair<int, CRoleTalentVIPUnitConfig> item in mapConfig)
        {
            if (item.Value.nVIPLevel == nVipLevel)
            {
                return item.Value;
            }
        }
        return null;
    }
}
