/*
 * Loads generals_weekly.csv into a map keyed by nID and serves lookups by that ID. LoaderConfig
 * passes the file name to the inherited loader; LoaderSuccess rebuilds the map from a parsed byte
 * buffer.
 */
using System.Collections.Generic;
public class CGeneralsWeeklyConfig:SingletonConfig<CGeneralsWeeklyConfig>,IConfigLoader
{
    public string strFileName = "generals_weekly.csv";

    Dictionary<int, CGeneralsWeeklyUnitcConfig> mapConfig = new Dictionary<int,CGeneralsWeeklyUnitcConfig>();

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
        CSVFileHelper csv = new CSVFileHelper();
        bool ret = csv.open(buf);
        // On a failed parse the existing map is kept.
        if (!ret)
            return;

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CGeneralsWeeklyUnitcConfig unit = new CGeneralsWeeklyUnitcConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CGeneralsWeeklyUnitcConfig unit)
    {
        // A repeated nID replaces the earlier unit.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }


    /// <summary>
    /// 获取名将周统配置
    /// </summary>

    /// <param name="nID"></param>
    /// <returns></returns>
    public CGeneralsWeeklyUnitcConfig GetData(int nID)
    {
        // Returns null for an ID with no row.
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
}
