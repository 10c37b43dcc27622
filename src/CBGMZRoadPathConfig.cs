/*
 * Loads road path rows into a dictionary. LoaderConfig starts the load by file name, and
 * LoaderSuccess then receives the file's bytes. It parses them as CSV and turns each row into a
 * unit config through Init, which AppendData stores by ID.
 */
using System.Collections.Generic;

/// <summary>
/// Road paths from bgmz_road_path.csv, keyed by nID (a duplicate ID keeps the last row read).
/// </summary>
public class CBGMZRoadPathConfig : SingletonConfig<CBGMZRoadPathConfig>, IConfigLoader
{
    public string strFileName = "bgmz_road_path.csv";

    private Dictionary<int, CBGMZRoadPathUnitConfig> mapConfig = new Dictionary<int, CBGMZRoadPathUnitConfig>();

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
        // A failed parse returns before the clear, so any table loaded earlier stays as it was.
        if (results == false)
        {
            return;
        }

        // Clearing comes only after a good parse, so a reload replaces the whole table rather than
        // merging with old rows.
        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CBGMZRoadPathUnitConfig unit = new CBGMZRoadPathUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CBGMZRoadPathUnitConfig unit)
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
}
