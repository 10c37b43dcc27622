/*
 * Loads battle-lose rows into a dictionary and answers lookups by ID. LoaderConfig starts the load
 * by file name, and LoaderSuccess receives the bytes and parses them as CSV. It builds one unit
 * per row through Init and stores it with AppendData. GetData reads that table afterwards, so it
 * finds nothing until a load has succeeded.
 */
using System.Collections.Generic;

/// <summary>
/// Battle-lose conditions from battle_lose.csv, keyed by nID (a duplicate ID keeps the last row read).
/// </summary>
public class CBattleLoseConfig : SingletonConfig<CBattleLoseConfig>, IConfigLoader
{
    public string strFileName = "battle_lose.csv";

    private Dictionary<int, CBattleLoseUnitConfig> mapConfig = new Dictionary<int, CBattleLoseUnitConfig>();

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
        // If the bytes cannot be parsed, this returns before the clear, so the rows from an
        // earlier load remain.
        if (results == false)
        {
            return;
        }

        // The table is cleared only after a good parse, so a reload replaces every row instead of
        // adding to the old ones.
        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CBattleLoseUnitConfig unit = new CBattleLoseUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CBattleLoseUnitConfig unit)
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
    public CBattleLoseUnitConfig GetData(int nID)
    {
        CBattleLoseUnitConfig unit = null;
        mapConfig.TryGetValue(nID, out unit);
        return unit;
    }
}
