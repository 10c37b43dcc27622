/*
 * Loads role visual effect rows from a CSV into a map keyed by nID, and GetData returns the row
 * for an ID or null. Parsing goes through CSVFileHelper, and the map is cleared and refilled only
 * when that parse succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleVisualEffectConfig : SingletonConfig<CRoleVisualEffectConfig>, IConfigLoader
{
    public string strFileName = "role_visual_effect.csv";
    Dictionary<int, CRoleVisualEffectUnitConfig> mapConfig = new Dictionary<int, CRoleVisualEffectUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleVisualEffectConfig>.LoadConfigData(strFileName);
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
            CRoleVisualEffectUnitConfig unit = new CRoleVisualEffectUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleVisualEffectUnitConfig unit)
    {
        // Rows sharing an nID collapse to the last one read, since assignment overwrites instead
        // of adding.
        if (mapConfig.ContainsKey(unit.nID))
            mapConfig[unit.nID] = unit;
        else
            mapConfig.Add(unit.nID, unit);
    }

    public CRoleVisualEffectUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];
        return null;
    }
}
