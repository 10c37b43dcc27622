/*
 * Loads officer rows into an ID-keyed map plus a flat list of names, and serves lookups by ID, by
 * city level and guard position, or as a random name. Each loaded row adds its name to the list
 * even when its ID repeats an earlier one, so the list can hold more names than the map has
 * entries. A failed parse returns early and keeps both the map and the list as they were.
 */
using System.Collections.Generic;
using UnityEngine;

public class COfficerConfig : SingletonConfig<COfficerConfig>, IConfigLoader
{
    private const int kCityLevelFactor = 100;
    public string strFileName = "officer.csv";
    private Dictionary<int, COfficerUnitConfig> mapConfig = new Dictionary<int, COfficerUnitConfig>();
    private List<string> m_nameList = new List<string>();

    public COfficerConfig()
    { }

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
        CSVFileHelper csvHelper = new CSVFileHelper();
        bool bSuccess = csvHelper.open(buf);

        if (!bSuccess)
        {
            return;
        }

        mapConfig.Clear();
        m_nameList.Clear();
        foreach (var item in csvHelper.mapData)
        {
            COfficerUnitConfig unit = new COfficerUnitConfig();
            unit.Init(item.Value);
            AppendOfficalData(unit);
        }
    }

    private void AppendOfficalData(COfficerUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
        m_nameList.Add(unit.strName);
    }

    public string GetRandomName()
    {
        if (m_nameList.Count > 0)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the index
            // always falls inside the list.
            int randomIndex = UnityEngine.Random.Range(0, m_nameList.Count);
            return m_nameList[randomIndex];
        }
        return string.Empty;
    }

    public COfficerUnitConfig GetOfficalUnitConfigByID(int nID)
    {
        COfficerUnitConfig temp = null;
        if (mapConfig.ContainsKey(nID))
        {
            temp = mapConfig[nID];
        }
        return temp;
    }

    public bool IsOfficerBounsItem(int nCfgId) 
    {
        bool bOfficer = false;
        return bOfficer;
    }

    public int GetOfficerId(int cityLevel, int guardPos)
    {
        // Example: city level 3 and guard position 5 give ID 305; a position of 100 or more lands
        // in the next level's ID range.
        return cityLevel * kCityLevelFactor + guardPos;
    }

    public string GetOfficerName(int cityLevel, int guardPos)
    {
        int nID = GetOfficerId(cityLevel, guardPos);
        COfficerUnitConfig cfg = GetOfficalUnitConfigByID(nID);
        if (cfg != null)
        {
            return cfg.strName;
        }
        // When no row matches the computed ID, a fixed entry from the string config is returned
        // instead of an empty name.
        return CConfig.CString.GetStr("city_offical_index_5");
    }
}
