/*
 * Loads scene rows from a CSV into a map keyed by nID and returns them by ID through GetData, with
 * null for unknown IDs. The map is replaced only after CSVFileHelper parses the bytes, so a failed
 * parse keeps the previous scenes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSceneConfig : SingletonConfig<CSceneConfig>, IConfigLoader
{
    public string strFileName = "scene.csv";
    Dictionary<int, CSceneUnitConfig> mapConfig = new Dictionary<int, CSceneUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CSceneConfig>.LoadConfigData(strFileName);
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
            CSceneUnitConfig unit = new CSceneUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CSceneUnitConfig unit)
    {
        // A repeated nID in the file keeps the later row.
        if (mapConfig.ContainsKey(unit.nID))
            mapConfig[unit.nID] = unit;
        else
            mapConfig.Add(unit.nID, unit);
    }

    public CSceneUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
            return mapConfig[nID];
        return null;
    }
}
