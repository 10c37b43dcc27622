/*
 * Loads bgmz_info.csv and indexes its rows by nDuplicateID, one CBGMZInfoUnitConfig per duplicate.
 * LoaderConfig starts the load, LoaderSuccess parses the bytes and rebuilds the dictionary, and
 * GetBGMZInfoByID reads it, returning null for unknown IDs or before any load.
 */
using System.Collections.Generic;

/// <summary>
/// 部将副本信息配置表（bgmz_info）
/// </summary>
public class CBGMZInfoConfig : SingletonConfig<CBGMZInfoConfig>, IConfigLoader
{
    public enum BGMZ_TYPE
    {
        BGMZ_TYPE_1 = 1,
        BGMZ_TYPE_2 = 2,
        BGMZ_TYPE_3 = 3,
        BGMZ_TYPE_4 = 4,

        BGMZ_TYPE_5 = 5,
        BGMZ_TYPE_6 = 6,
        BGMZ_TYPE_7 = 7,
        BGMZ_TYPE_8 = 8,
       }

    public string strFileName = "bgmz_info.csv";
    private Dictionary<int, CBGMZInfoUnitConfig> mapConfig = new Dictionary<int, CBGMZInfoUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// 加载配置表
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// 配置表加载成功后回调
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool rslt = helper.open(buf);
        if (!rslt)
        {
            // When parsing fails, the method returns before Clear, so the earlier entries remain.
            return;
        }
        mapConfig.Clear();
        foreach (var item in helper.mapData)
        {
            CBGMZInfoUnitConfig config = new CBGMZInfoUnitConfig();
            config.Init(item.Value);
            AppendData(config);
        }
    }

    /// <summary>
    /// Rows sharing a duplicate ID overwrite one another, so the row enumerated last is the one
    /// kept.
    /// </summary>
    private void AppendData(CBGMZInfoUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nDuplicateID))
        {
            mapConfig[unit.nDuplicateID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nDuplicateID, unit);
        }
    }

    public CBGMZInfoUnitConfig GetBGMZInfoByID(int nDuplicateID)
    {
        if (mapConfig.ContainsKey(nDuplicateID))
        {
            return mapConfig[nDuplicateID];
        }

        return null;
    }


}
