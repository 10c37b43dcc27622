using System.Collections.Generic;

/// <summary>
/// Resource recovery rows from back_award.csv, keyed by nID (a duplicate ID keeps the last row
/// read). A function has rows per mode (nType 1 is the perfect mode) and per level band.
/// </summary>
public class CBackAwardConfig : SingletonConfig<CBackAwardConfig>, IConfigLoader
{
    public string strFileName = "back_award.csv";

    private Dictionary<int, CBackAwardUnitConfig> mapConfig = new Dictionary<int, CBackAwardUnitConfig>();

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
            CBackAwardUnitConfig unit = new CBackAwardUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CBackAwardUnitConfig unit)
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
    /// The function's row for the mode whose level band the player is in: the highest nLevel not
    /// above nLev. Null when none.
    /// </summary>
    public CBackAwardUnitConfig GetUnitByFunOpenID(int nFunOpenID, int nLev, bool isPerfectModel)
    {
        CBackAwardUnitConfig result = null;
        foreach (KeyValuePair<int, CBackAwardUnitConfig> item in mapConfig)
        {
            CBackAwardUnitConfig unit = item.Value;
            if (unit.nFunOpenID != nFunOpenID || (unit.nType == 1) != isPerfectModel || unit.nLevel > nLev)
            {
                continue;
            }
            if (result == null || unit.nLevel > result.nLevel)
            {
                result = unit;
            }
        }
        return result;
    }
}
