/*
 * Loads dict_monster_npc.csv and indexes each row by the pair (nBattleID, nNpcID), so one NPC id
 * can map to different rows in different battles. Lookups build the same pair. KeyValuePair is a
 * struct compared by its two values, so an equal pair finds the stored entry. A repeated pair
 * replaces the earlier row, and a parse failure keeps the prior data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMonsterNPCConfig : SingletonConfig<CMonsterNPCConfig>, IConfigLoader 
{
    #region MonsterNPCConfig的内容
    public string strFileName = "dict_monster_npc.csv";
    //配置数据
    private Dictionary<KeyValuePair<int, int>, CMonsterNPCUnitConfig> mapConfig = new Dictionary<KeyValuePair<int, int>, CMonsterNPCUnitConfig>();

    public CMonsterNPCConfig()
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
            CMonsterNPCUnitConfig unit = new CMonsterNPCUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);
        }
    }
    #endregion

    #region 数据操作

    public void AppendData(CMonsterNPCUnitConfig unit)
    {
        KeyValuePair<int, int> find = new KeyValuePair<int,int>(unit.nBattleID, unit.nNpcID);
        if (mapConfig.ContainsKey(find))
        {
            mapConfig[find] = unit;
        }
        else
        {
            mapConfig.Add(find, unit);
        }
    }

    public CMonsterNPCUnitConfig GetUnitConfig(int nID, int nClassify)
    {
        // nID is matched against nBattleID and nClassify against nNpcID, in that order; swapping
        // the arguments finds a different entry or none.
        KeyValuePair<int, int> find = new KeyValuePair<int, int>(nID, nClassify);
        if (mapConfig.ContainsKey(find))
        {
            return mapConfig[find];
        }

        // Returns null when the pair has no row.
        return null;
    }
    #endregion
    #endregion
}
