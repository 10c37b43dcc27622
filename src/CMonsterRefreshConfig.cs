/*
 * Loads dict_monster_refresh.csv into CMonsterRefreshUnitConfig entries keyed by nID and returns
 * them by id. LoaderSuccess clears the dictionary only after the buffer parses, then stores each
 * row through AppendData. A repeated nID replaces the earlier entry, so the last row read wins,
 * and GetUnitByID returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMonsterRefreshConfig : SingletonConfig<CMonsterRefreshConfig>, IConfigLoader
{

    public string strFileName = "dict_monster_refresh.csv";
    //配置数据
    private Dictionary<int, CMonsterRefreshUnitConfig> mapConfig = new Dictionary<int, CMonsterRefreshUnitConfig>();

    public CMonsterRefreshConfig()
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
            CMonsterRefreshUnitConfig unit = new CMonsterRefreshUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }
    #endregion

    #region 数据操作

    public void AppendData(CMonsterRefreshUnitConfig unit)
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

    public CMonsterRefreshUnitConfig GetUnitByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }
    #endregion
}
