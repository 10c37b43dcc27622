/*
 * Loads map_link.csv into CMapLinkUnitConfig entries keyed by nID and returns them by id.
 * LoaderSuccess clears the dictionary only after the buffer parses, then adds each row through
 * AppendData. GetData returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMapLinkConfig : SingletonConfig<CMapLinkConfig>, IConfigLoader
{
    public string strFileName = "map_link.csv";
    //配置数据
    private Dictionary<int, CMapLinkUnitConfig> mapConfig = new Dictionary<int, CMapLinkUnitConfig>();

    public CMapLinkConfig()
    {
    }

    #region 接口实现

    public bool IsNeedConvertEncoding()
    {
        return (true);
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool ret = helper.open(buf);

        if (false == ret)
        {
            return;
        }

        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CMapLinkUnitConfig unit = new CMapLinkUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }
    #endregion

    #region 数据操作

    /// <summary>
    /// Overwrites on a repeated nID, so the last row read for an id wins.
    /// </summary>
    public void AppendData(CMapLinkUnitConfig unit)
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

    public CMapLinkUnitConfig GetData(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }
    #endregion
}
