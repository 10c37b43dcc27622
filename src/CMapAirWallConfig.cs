/*
 * Loads map_air_wall.csv into a flat list of rows and returns every row that shares a given nID.
 * Unlike the keyed configs here, duplicate nIDs are kept, and GetData returns them together in
 * list order. LoaderSuccess clears the list only after the buffer parses, then appends each parsed
 * row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMapAirWallConfig : SingletonConfig<CMapAirWallConfig>, IConfigLoader
{

    public string strFileName = "map_air_wall.csv";
    //配置数据
    private List<CMapAirWallUnitConfig> configList = new List<CMapAirWallUnitConfig>();

    public CMapAirWallConfig()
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

        configList.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CMapAirWallUnitConfig unit = new CMapAirWallUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }
    #endregion

    #region 数据操作

    public void AppendData(CMapAirWallUnitConfig unit)
    {
        configList.Add(unit);
    }

    /// <summary>
    /// A linear scan over all rows; an unknown nID gives an empty list, not null.
    /// </summary>
    public List<CMapAirWallUnitConfig> GetData(int nID)
    {
        List<CMapAirWallUnitConfig> ret = new List<CMapAirWallUnitConfig>();
        for(int i = 0; i < configList.Count; ++i)
        {
            if (configList[i].nID == nID)
            {
                ret.Add(configList[i]);
            }
        }

        return ret;
    }

    #endregion
}
