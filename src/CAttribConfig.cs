/*
 * Loads attribute rows from CSV into a map keyed by ID and answers ID lookups. Loading runs
 * LoaderConfig first, then LoaderSuccess with the file's bytes. Each parsed row becomes a unit
 * stored by AppendItemTypeData, where a repeated ID replaces the earlier unit. The class also
 * defines integer codes for trigger and target kinds.
 */
using System.Collections.Generic;

public class CAttribConfig : SingletonConfig<CAttribConfig> 
    , IConfigLoader
{
    public string strFileName = "attribute.csv";

    private Dictionary<int, CAttribUnitConfig> mapConfig = new Dictionary<int, CAttribUnitConfig>();

    //interface impl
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
        CSVFileHelper csv	    = new CSVFileHelper();
        bool          bSuccess  = csv.open(buf);
        if (!bSuccess)
        {
            return;
        }
        // The map is cleared only after a successful parse, so a reload drops IDs that the new
        // file no longer contains.
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CAttribUnitConfig unit = new CAttribUnitConfig();
            unit.Init(item.Value);
            AppendItemTypeData(unit);

        }
    }

    void AppendItemTypeData(CAttribUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    #region Module Interface
    /// <summary>
    /// Returns null when the ID is absent, so callers must check the result before reading its
    /// fields.
    /// </summary>
    public CAttribUnitConfig GetAttrubByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    public const int TRIGGER_TYPE_EVER = 0;         // 常驻触发

    public const int TRIGGER_TYPE_HIT = 1;          // 普通攻击触发

    public const int TRIGGER_TYPE_UNDERATTACK = 2;  // 受到攻击触发

    public const int TRIGGER_TYPE_INTERVAL = 3;     // 间隔触发

    public const int TARGET_TYPE_ENEMY = 0;         // 对地方生效

    public const int TARGET_TYPE_SELF = 1;          // 对自己生效
    #endregion
}
