/*
 * Loads shapeshift rows keyed by nID and returns a row by ID, or null when the ID is absent. A
 * reload replaces the contents only after the CSV buffer opens, and when IDs repeat, the last row
 * wins.
 */
using System.Collections.Generic;

public class CRoleShapeshiftConfig : SingletonConfig<CRoleShapeshiftConfig>, IConfigLoader
{
    public const int ROLE_TYPE_GENERALS = 1;
    public const int ROLE_TYPE_ARMY = 2;
    public string strFileName = "role_shapeshift.csv";
    private Dictionary<int, CRoleShapeshiftUnitConfig> mapConfig = new Dictionary<int, CRoleShapeshiftUnitConfig>();


    public CRoleShapeshiftConfig()
    {
    }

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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // Cleared only after a successful open, so a bad buffer keeps the earlier table.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleShapeshiftUnitConfig unit = new CRoleShapeshiftUnitConfig();
            unit.Init(data.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleShapeshiftUnitConfig unit)
    {
        // A repeated nID overwrites the earlier row, so the last row in file order is kept.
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
    /// Returns null for an unknown ID, so callers must check the result.
    /// </summary>
    public CRoleShapeshiftUnitConfig GetData(int id)
    {
        if (mapConfig.ContainsKey(id))
        {
            return mapConfig[id];
        }
        return null;
    }
}
