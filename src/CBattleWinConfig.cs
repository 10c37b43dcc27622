/*
 * Loads battle-win rows into a dictionary and serves lookups by ID. LoaderConfig asks for the
 * file, and LoaderSuccess parses the returned bytes as CSV. It makes one unit per row with Init
 * and stores it through AppendData. GetData searches only what the last successful load stored, so
 * it finds nothing before the first load.
 */
using System.Collections.Generic;

/// <summary>
/// Battle-win conditions from battle_win.csv, keyed by nID (a duplicate ID keeps the last row read).
/// </summary>
public class CBattleWinConfig : SingletonConfig<CBattleWinConfig>, IConfigLoader
{
    public string strFileName = "battle_win.csv";

    private Dictionary<int, CBattleWinUnitConfig> mapConfig = new Dictionary<int, CBattleWinUnitConfig>();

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
        // A parse failure leaves the method before the clear, so rows from a previous load are
        // kept.
        if (results == false)
        {
            return;
        }

        // Clearing only after the parse succeeds means a reload swaps in the new rows as a whole.
        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CBattleWinUnitConfig unit = new CBattleWinUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }

    private void AppendData(CBattleWinUnitConfig unit)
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
    public CBattleWinUnitConfig GetData(int nID)
    {
        CBattleWinUnitConfig unit = null;
        mapConfig.TryGetValue(nID, out unit);
        return unit;
    }
}
