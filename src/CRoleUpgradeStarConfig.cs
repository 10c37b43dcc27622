/*
 * Loads the star table from a CSV and keeps one row per role type, keyed by nRoleTypeID rather
 * than by a row ID. LoaderSuccess rebuilds the map only when the CSV parses, and
 * GetRoleUpgradeStarConfig returns null for a role type with no row.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleUpgradeStarConfig : SingletonConfig<CRoleUpgradeStarConfig>, IConfigLoader
{
    public string strFileName = "dict_generals_star.csv";
    Dictionary<int, CRoleUpgradeStarUnitConfig> mapConfig = new Dictionary<int, CRoleUpgradeStarUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleUpgradeStarConfig>.LoadConfigData(strFileName);
    }
    
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvFile = new CSVFileHelper();
        bool bRet = csvFile.open(buf);
        if (bRet == false)
            return;
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in csvFile.mapData)
        {
            CRoleUpgradeStarUnitConfig unit = new CRoleUpgradeStarUnitConfig();
            unit.Init(pair.Value);
            AppendItemTypeData(unit);
        }
    }

    private void AppendItemTypeData(CRoleUpgradeStarUnitConfig unit)
    {
        // Because the key is the role type, a second row for the same type replaces the first, so
        // only the last row per type survives.
        if (mapConfig.ContainsKey(unit.nRoleTypeID))
            mapConfig[unit.nRoleTypeID] = unit;
        else
            mapConfig.Add(unit.nRoleTypeID, unit);
    }

    /// <summary>
    /// 根据ID拿CRoleUpgradeStarUnitConfig
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public CRoleUpgradeStarUnitConfig GetRoleUpgradeStarConfig(int nRoleTypeID)
    {
        if (mapConfig.ContainsKey(nRoleTypeID))
            return mapConfig[nRoleTypeID];
        return null;
    }
}
