/*
 * Loads dict_monster_event.csv into CMonsterEventUnitConfig entries keyed by nID and returns them
 * by id. LoaderSuccess clears the dictionary only after the buffer parses, then stores each row
 * through AppendData. A repeated nID replaces the earlier entry, and GetUnitByID returns null for
 * unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMonsterEventConfig : SingletonConfig<CMonsterEventConfig>, IConfigLoader
{
    public string strFileName = "dict_monster_event.csv";
    //配置数据
    private Dictionary<int, CMonsterEventUnitConfig> mapConfig = new Dictionary<int, CMonsterEventUnitConfig>();

    public CMonsterEventConfig()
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
            CMonsterEventUnitConfig unit = new CMonsterEventUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }
    #endregion

    #region 数据操作

    public void AppendData(CMonsterEventUnitConfig unit)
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

    public CMonsterEventUnitConfig GetUnitByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }
    #endregion
}
