/*
 * Keeps the rows of single_status.csv as CSingleStatusUnitConfig objects in a dictionary keyed by
 * nID. GetData hands them out by ID and returns null for an unknown ID. LoaderSuccess parses the
 * buffer with CSVFileHelper, empties the map, and routes each row through AppendData.
 */
using System.Collections.Generic;

/// <summary>
/// 独立状态配置数据类
/// </summary>
public class CSingleStatusConfig : SingletonConfig<CSingleStatusConfig>, IConfigLoader
{
    public string strFileName = "single_status.csv";

    // 独立状态类型
    public enum STATUS_TYPE
    { 
	    NONE    = 0,
	    BUFF	= 1, 
        DEBUFF  = 2,
        SPECIAL = 3,
    };

    private Dictionary<int, CSingleStatusUnitConfig> mapConfig = new Dictionary<int, CSingleStatusUnitConfig>();

    public CSingleStatusConfig() { }

    #region IConfigLoader 实现
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public new void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper file = new CSVFileHelper();
        bool ret = file.open(buf);
        // On a failed parse the method returns before Clear, so the previously loaded rows remain.
        if (!ret)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in file.mapData)
        {
            CSingleStatusUnitConfig unit = new CSingleStatusUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CSingleStatusUnitConfig unit)
    {
        // Public, so units can also be added outside a load; a repeated nID overwrites, leaving
        // the last unit added under that ID.
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }
    #endregion

    #region 业务
    public CSingleStatusUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    #endregion
}
