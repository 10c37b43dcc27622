/*
 * Holds level-indexed rows from level_up.csv and answers lookups on them: experience per level,
 * defence values, the highest general level and growth multipliers. LoaderConfig hands strFileName
 * to the inherited LoadConfigData, and LoaderSuccess parses the raw bytes it receives with
 * CSVFileHelper. Each parsed row goes into two shared collections. lstConfig is scanned linearly
 * by most getters. disConfig holds the same rows grouped by nType and is used by
 * GetRoleGrowConfig. Getters return fixed fallbacks (0, 1 or 1.0f) when no row matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class CLevUpConfig : SingletonConfig<CLevUpConfig>, IConfigLoader
{
    /// <summary>
    /// These constants are the values a row's nType is compared with; 6 has no constant here.
    /// </summary>
    public const int LEVUPEXP_TYPE_NONE = 0;       //无效
    public const int LEVUPEXP_TYPE_PLAYER = 1;     //主角
    public const int LEVUPEXP_TYPE_GENERALS = 2;   //武将
    public const int LEVUPEXP_TYPE_FRIEND = 3;     //好友
    public const int LEVUPEXP_TYPE_ACHIEVEMENT = 4;//成就
    public const int LEVUPEXP_TYPE_CORPS = 5;      //军团
    public const int LEVUPEXP_TYPE_PLAYER_EXP = 7; //玩家经验
    public const int LEVUPEXP_TYPE_ROLE_EXP = 8;   //战将经验
    public const int LEVUPEXP_TYPE_MONEY = 9;      //铜钱
    public const int LEVUPEXP_TYPE_ZHENFA = 10;      //战法
    public const int LEVUPEXP_TYPE_ROLE_GROW = 11;      //武将资质
    public const int LEVUPEXP_TYPE_DEFEND = 12;      //防守战获取种类

    public string strFileName = "level_up.csv";

    //配置数据
    private List<CLevelUpUnitConfig> lstConfig = new List<CLevelUpUnitConfig>();
 
    //分类存储数据
    private Dictionary<int, List<CLevelUpUnitConfig>> disConfig = new Dictionary<int, List<CLevelUpUnitConfig>>();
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

        // Both collections are cleared only after the buffer parses, so a failed reload keeps the
        // previous rows, and a successful one does not pile new rows onto old ones.
        lstConfig.Clear();
        disConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CLevelUpUnitConfig unit = new CLevelUpUnitConfig();
            unit.Init(item.Value);
            // A parsed row lands both in lstConfig and in its nType bucket of disConfig; calling
            // AppendLevelUpData on its own adds to lstConfig only.
            AppendLevelUpData(unit);

            //分类整合数据
            if (disConfig.ContainsKey(unit.nType))
            {
                disConfig[unit.nType].Add(unit);
            }
            else
            {
                List<CLevelUpUnitConfig> lstUnitConfig = new List<CLevelUpUnitConfig>();
                lstUnitConfig.Add(unit);
                disConfig.Add(unit.nType, lstUnitConfig);
            }
        }
    }
    #endregion

    #region 数据操作

    public void AppendLevelUpData(CLevelUpUnitConfig unit)
    {
        lstConfig.Add(unit);
    }

    /// <summary>
    /// Returns nExp of the first row in lstConfig order that matches both type and level, or 0 when
    /// none matches, so a missing level reads as zero experience.
    /// </summary>
    public int GetEXPByType(int nType, int nLev)
    {
        foreach (CLevelUpUnitConfig config in lstConfig)
        {
            if (config.nType == nType 
                && config.nLev == nLev)
            {
                return config.nExp;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same first-match scan as GetEXPByType but returns the whole row, skipping null
    /// entries; returns null when nothing matches.
    /// </summary>
    public CLevelUpUnitConfig FindLevelUpConfig(int type, int level)
    {
        for (int i = 0; i < lstConfig.Count; ++i)
        {
            if (lstConfig[i] == null)
                continue;

            if (lstConfig[i].nType == type && lstConfig[i].nLev == level)
            {
                return lstConfig[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根据等级获取主角经验
    /// </summary>
    /// <param name="nLev"></param>
    /// <returns></returns>
    public int GetPlayerExp(int nLev)
    {
        return GetEXPByType(LEVUPEXP_TYPE_PLAYER, nLev);
    }

    public int GetRoleExp(int nLev)
    {
        return GetEXPByType(LEVUPEXP_TYPE_GENERALS, nLev);
    }

    public int GetZhenFaSouls(int nLev)
    {
        return GetEXPByType(LEVUPEXP_TYPE_ZHENFA, nLev);
    }

    /// <summary>
    /// Returns nData of the first row with type 12 at that level, or 1 when no such row exists.
    /// </summary>
    public int GetDefendData(int nLev)
    {
        for (int i = 0; i < lstConfig.Count; ++i)
        {
            if (lstConfig[i] == null)
                continue;

            if (lstConfig[i].nType == LEVUPEXP_TYPE_DEFEND && lstConfig[i].nLev == nLev)
            {
                return lstConfig[i].nData;
            }
        }

        return 1;
    }

    /// <summary>
    /// 取得最大的武将等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxRoleLevel()
    {
        // The result starts at 0, so it stays 0 when there are no type-2 rows; rows at levels 1 to
        // 80 give 80 whatever their order.
        int nMaxLevel = 0;
        for (int i = 0; i < lstConfig.Count; ++i)
        {
            if (lstConfig[i].nType == LEVUPEXP_TYPE_GENERALS
                && lstConfig[i].nLev > nMaxLevel)
            {
                nMaxLevel = lstConfig[i].nLev;
            }
        }
        return nMaxLevel;
    }

    public float GetRoleGrowConfig(int nLevel)
    {
        int key = LEVUPEXP_TYPE_ROLE_GROW; //key = 11

        // Reads only the type-11 bucket of disConfig instead of scanning every row.
        if (disConfig.ContainsKey(key))
        {
            for (int i = 0; i < disConfig[key].Count; ++i)
            {
                if (disConfig[key][i].nLev == nLevel)
                {
                    // nData is kept in thousandths: 1500 gives 1.5f and 1000 gives 1.0f.
                    return disConfig[key][i].nData * 0.001f;
                }
            }
        }
        // A missing bucket or level gives a neutral multiplier of 1.0f.
        return 1.0f;
    }

    #endregion
}
