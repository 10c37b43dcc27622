/*
 * Loads monster_data.csv into CMonsterDataUnitConfig entries keyed by nID and returns them by id.
 * The FEATURE_TYPE constants name movement and attack behaviours for monsters. LoaderSuccess
 * clears the dictionary only after the buffer parses, so a failed load keeps the old entries. Each
 * row is then stored through AppendMonsterTypeData, where a repeated nID replaces the earlier
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 怪物类型配置数据
/// </summary>
public class CMonsterDataConfig : SingletonConfig<CMonsterDataConfig>, IConfigLoader 
{
    public const int FEATURE_TYPE_NORMAL = 0;               // 正常位移移动
    public const int FEATURE_TYPE_ATTACK_NO_MOVE = 1;       // 边攻击边原地不动
    public const int FEATURE_TYPE_NO_ATTACK_NO_MOVE = 2;    // 既不攻击也不移动
    public const int FEATURE_TYPE_MOVE_NO_ATTACK = 3;       // 只移动，不攻击

    public string strFileName = "monster_data.csv";
    //配置数据
    private Dictionary<int, CMonsterDataUnitConfig> mapConfig = new Dictionary<int, CMonsterDataUnitConfig>();

    public CMonsterDataConfig()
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
            CMonsterDataUnitConfig unit = new CMonsterDataUnitConfig();
            unit.Init(item.Value);
            AppendMonsterTypeData(unit);
        }
    }
    #endregion

    #region 数据操作

    /// <summary>
    /// Private, so only LoaderSuccess can fill the map.
    /// </summary>
    private void AppendMonsterTypeData(CMonsterDataUnitConfig unit)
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

    /// <summary>
    /// Returns null for an id with no row.
    /// </summary>
    public CMonsterDataUnitConfig GetMonsterTypeByID(int nID)
    { 
        if(mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }
    #endregion
}
