/*
 * Loads role visual rows from a CSV into a map keyed by nID and serves them through GetData, which
 * returns null for an unknown ID. LoaderSuccess clears and refills the map only after
 * CSVFileHelper parses the bytes, so a failed parse keeps the old rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleVisualConfig : SingletonConfig<CRoleVisualConfig>, IConfigLoader
{
    public string strFileName = "role_visual.csv";
    Dictionary<int, CRoleVisualUnitConfig> mapConfig = new Dictionary<int, CRoleVisualUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleVisualConfig>.LoadConfigData(strFileName);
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
            CRoleVisualUnitConfig unit = new CRoleVisualUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleVisualUnitConfig unit)
    {
        // AppendData is public, so rows added by callers share the map with file rows and are lost
        // at the next successful load. A duplicate nID overwrites the existing entry.
        if (mapConfig.ContainsKey(unit.nID))
            mapConfig[unit.nID] = unit;
        else
            mapConfig.Add(unit.nID, unit);
    }

    public CRoleVisualUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];
        return null;
    }
}
