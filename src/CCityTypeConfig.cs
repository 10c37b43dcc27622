using System.Collections.Generic;

/// <summary>
/// Cities from city_type.csv, keyed by nID (a duplicate ID keeps the last row read), with the
/// names kept for random picks.
/// </summary>
public class CCityTypeConfig : SingletonConfig<CCityTypeConfig>, IConfigLoader
{
    public string strFileName = "city_type.csv";

    private Dictionary<int, CCityTypeUnitConfig> mapConfig = new Dictionary<int, CCityTypeUnitConfig>();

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
        CSVFileHelper data = new CSVFileHelper();
        bool results = data.open(buf);
        if (results == false)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CCityTypeUnitConfig unit = new CCityTypeUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CCityTypeUnitConfig unit)
    {
        int key = unit.nID;
        if (mapConfig.ContainsKey(key))
        {
            mapConfig[key] = unit;
        }
        else
        {
            mapConfig.Add(key, unit);
        }
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public CCityTypeUnitConfig GetCityByID(int nID)
    {
        CCityTypeUnitConfig unit = null;
        mapConfig.TryGetValue(nID, out unit);
        return unit;
    }

    /// <summary>
    /// Empty for an unknown ID.
    /// </summary>
    public string GetCityName(int nID)
    {
        CCityTypeUnitConfig unit = GetCityByID(nID);
        return (unit != null) ? unit.strName : string.Empty;
    }

    /// <summary>
    /// Cities of one level, or of every level for 0; bSortByID orders them by ID, otherwise they
    /// come in file order.
    /// </summary>
    public List<CCityTypeUnitConfig> GetCityListByLevel(int nLevel, bool bSortByID)
    {
        List<CCityTypeUnitConfig> list = new List<CCityTypeUnitConfig>();
        foreach (KeyValuePair<int, CCityTypeUnitConfig> item in mapConfig)
        {
            if (nLevel == 0 || item.Value.nLevel == nLevel)
            {
                list.Add(item.Value);
            }
        }
        if (bSortByID)
        {
            list.Sort((a, b) => a.nID.CompareTo(b.nID));
        }
        return list;
    }

    /// <summary>
    /// The level's text, "city_level_" + level.
    /// </summary>
    public string GetCityLevelText(int nLevel)
    {
        return CConfig.CString.GetStr("city_level_" + nLevel);
    }

    /// <summary>
    /// A random city's name; empty when there are none.
    /// </summary>
    public string GetRandomName()
    {
        if (mapConfig.Count > 0)
        {
            List<CCityTypeUnitConfig> list = new List<CCityTypeUnitConfig>(mapConfig.Values);
            // The int overload of Random.Range excludes the upper bound.
            return list[UnityEngine.Random.Range(0, list.Count)].strName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Whether cities of this level (1 to 5) are occupied without a soldier cap (the config's
    /// per-level flags).
    /// </summary>
    public bool IsUnlimitOccupy(int nLevel)
    {
        bool[] flags = CConfig.Config.arrayIsUnlimitCityOccupy;
        if (nLevel < 1 || nLevel > flags.Length)
        {
            return false;
        }
        return flags[nLevel - 1];
    }

    /// <summary>
    /// The highest city level whose peerage requirement the given peerage meets; 0 when none.
    /// </summary>
    public int GetHighestLevelByPeerage(int nPeerage)
    {
        int nLevel = 0;
        foreach (KeyValuePair<int, CCityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nPeerageRequest <= nPeerage && item.Value.nLevel > nLevel)
            {
                nLevel = item.Value.nLevel;
            }
        }
        return nLevel;
    }

    /// <summary>
    /// The city whose circle on the ground (centre and radius in thousandths, as all config
    /// positions) holds the point; null when none.
    /// </summary>
    public CCityTypeUnitConfig GetCityInRange(UnityEngine.Vector3 pos)
    {
        foreach (KeyValuePair<int, CCityTypeUnitConfig> item in mapConfig)
        {
            CCityTypeUnitConfig city = item.Value;
            float dx = pos.x - city.nPosX * 0.001f;
            float dz = pos.z - city.nPosZ * 0.001f;
            float radius = city.nRadius * 0.001f;
            if (dx * dx + dz * dz <= radius * radius)
            {
                return city;
            }
        }
        return null;
    }

    /// <summary>
    /// ID of the city holding the point, -1 when none.
    /// </summary>
    public int InCityRange(UnityEngine.Vector3 pos)
    {
        CCityTypeUnitConfig city = GetCityInRange(pos);
        return (city != null) ? city.nID : -1;
    }
}
