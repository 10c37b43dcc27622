/*
 * Loads fight effect rows for role visuals from a CSV into a map of
 * CRoleVisualEffectFightUnitConfig keyed by nID. GetData looks them up and gives null for unknown
 * IDs. A failed CSV parse returns before the map is cleared, keeping any earlier data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleVisualFightEffectConfig : SingletonConfig<CRoleVisualFightEffectConfig>, IConfigLoader
{
    public string strFileName = "role_visual_fight_effect.csv";
    Dictionary<int, CRoleVisualEffectFightUnitConfig> mapConfig = new Dictionary<int, CRoleVisualEffectFightUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleVisualFightEffectConfig>.LoadConfigData(strFileName);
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
            CRoleVisualEffectFightUnitConfig unit = new CRoleVisualEffectFightUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleVisualEffectFightUnitConfig unit)
    {
        // Duplicate nIDs keep the last row read, and direct callers of AppendData can also add or
        // replace entries between loads.
        if (mapConfig.ContainsKey(unit.nID))
            mapConfig[unit.nID] = unit;
        else
            mapConfig.Add(unit.nID, unit);
    }

    public CRoleVisualEffectFightUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];
        return null;
    }
}
