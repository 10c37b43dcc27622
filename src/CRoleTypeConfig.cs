/*
 * Indexes role type rows by nID and groups them by nPartnerType, then answers star progression
 * queries over those groups. Rows that share a partner type differ in nQuality, RoleStar and
 * SmallStar. Most queries look up the given ID, fetch its partner group, and scan it for rows with
 * the same quality and a set star relation. SortByStar orders rows by RoleStar and then SmallStar,
 * and it is used wherever results must come out in star order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CRoleTypeConfig : SingletonConfig<CRoleTypeConfig>, IConfigLoader 
{
    /// <summary>
    /// Keyed by nID; when IDs repeat, the last row wins.
    /// </summary>
    private Dictionary<int, CRoleTypeUnitConfig> mapConfig = new Dictionary<int, CRoleTypeUnitConfig>();
    /// <summary>
    /// Lists keyed by nPartnerType, in file order. Rows are appended and never replaced, so a
    /// repeated nID shows up twice here but only once in mapConfig.
    /// </summary>
    private Dictionary<int, List<CRoleTypeUnitConfig>> mapStarConfig = new Dictionary<int, List<CRoleTypeUnitConfig>>();
    public string strFileName = "dict_generals_type.csv";
    public const int TYPE_HERO_GENERALS = 0;
    public const int TYPE_NORMAL_MONSTER = 1;
    public const int TYPE_BOSS_MONSTER = 2;

    //对战角色类型(1：武将，2：兵)
    public const int GENERALS_ARMY_TYPE_GENERALE = 1;
    public const int GENERALS_ARMY_TYPE_ARMY = 2;

    //职业类型
    public const int CLASS_TYPE_TANK = 1;
    public const int CLASS_TYPE_DPS = 2;
    public const int CLASS_TYPE_MAGIC_DPS = 3;
    public const int CLASS_TYPE_HEALER = 4;

    //伤害类型
    public const int DAMAGE_TYPE_NORMAL = 1;
    public const int DAMAGE_TYPE_MAGIC = 2;

    public CRoleTypeConfig()
    {

    }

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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // Both maps are cleared together and only after the buffer opens, so they stay consistent
        // and a failed parse keeps the old data.
        mapConfig.Clear();
        mapStarConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleTypeUnitConfig unit = new CRoleTypeUnitConfig();
            unit.Init(data.Value);
            AppendRoleTypeData(unit);
        }
    }

    void AppendRoleTypeData(CRoleTypeUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }

        if (mapStarConfig.ContainsKey(unit.nPartnerType))
        {
            mapStarConfig[unit.nPartnerType].Add(unit);
        }
        else
        {
            List<CRoleTypeUnitConfig> roleList = new List<CRoleTypeUnitConfig>();
            roleList.Add(unit);
            mapStarConfig.Add(unit.nPartnerType, roleList);
        }
    }

    public CRoleTypeUnitConfig GetRoleTypeByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Returns 0 when the ID is not loaded.
    /// </summary>
    public int GetLookFaceByTypeID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID].nLookFace;
        }
        return 0;
    }

    //通过武将Part，查找所有配置
    public List<CRoleTypeUnitConfig> GetConfigListByPartnerType(int nPartType)
    {
        // Returns the stored list itself, not a copy, so a caller that changes it changes the
        // index. A missing partner type gives a new empty list, so callers can loop over the
        // result without a null check.
        if (mapStarConfig.ContainsKey(nPartType))
        {
            return mapStarConfig[nPartType];
        }
        return new List<CRoleTypeUnitConfig>();
    }

    //通过武将星级，找到该武将最低星的基础配置
    public CRoleTypeUnitConfig GetRoleBaseTypeByID(int nID)
    {
        CRoleTypeUnitConfig unit = GetRoleTypeByID(nID);
        if (unit != null)
        {
            List<CRoleTypeUnitConfig> retList = GetConfigListByPartnerType(unit.nPartnerType);

            // Starts from the given row and moves to any row in the group with a lower RoleStar;
            // quality is not compared. For example, if the given row has star 3 and the group
            // holds stars 2 and 1, the result is the star 1 row.
            CRoleTypeUnitConfig retUnit = unit;
            for (int i = 0; i < retList.Count; i++)
            {
                if (retList[i].RoleStar < retUnit.RoleStar)
                {
                    retUnit = retList[i];
                }
            }

            return retUnit;
        }
        return null;
    }

    //获取下一大星配置
    public CRoleTypeUnitConfig GetNextBigStarConfigByID(int nRoleTypeID)
    {
        CRoleTypeUnitConfig unit = GetRoleTypeByID(nRoleTypeID);
        if (unit != null)
        {
            List<CRoleTypeUnitConfig> retList = GetConfigListByPartnerType(unit.nPartnerType);
            for (int i = 0; i < retList.Count; i++)
            {
                // Needs the same nQuality and a RoleStar exactly one higher. SmallStar is not
                // checked, so the first such row in file order is returned.
                if (retList[i].nQuality == unit.nQuality && retList[i].RoleStar == unit.RoleStar + 1)
                {
                    return retList[i];
                }
            }
        }
        return null;
    }

    //获取下一小星配置
    public CRoleTypeUnitConfig GetNextSmallStarConfigByID(int nRoleTypeID)
    {
        CRoleTypeUnitConfig unit = GetRoleTypeByID(nRoleTypeID);
        if (unit != null)
        {
            List<CRoleTypeUnitConfig> retList = GetConfigListByPartnerType(unit.nPartnerType);
            for (int i = 0; i < retList.Count; i++)
            {
                // Looks for the next SmallStar within the same quality and big star. If there is
                // none, it falls back to the next big star, so the last small step of a star leads
                // to the next star.
                if (retList[i].nQuality == unit.nQuality && retList[i].RoleStar == unit.RoleStar && retList[i].SmallStar == unit.SmallStar + 1)
                {
                    return retList[i];
                }
            }
            return GetNextBigStarConfigByID(nRoleTypeID);
        }
        return null;
    }

    //获取所有属性相关配置
    public List<CRoleTypeUnitConfig> GetAllStarConfigListByID(int nRoleTypeID)
    {
        List<CRoleTypeUnitConfig> retList = new List<CRoleTypeUnitConfig>();
        CRoleTypeUnitConfig unit = GetRoleTypeByID(nRoleTypeID);
        if (unit != null)
        {
            List<CRoleTypeUnitConfig> allStarList =  GetConfigListByPartnerType(unit.nPartnerType);
            // If a next big star exists, the result is that row plus the current big star's rows
            // with SmallStar above 0. At the top star, it is the current row plus the previous big
            // star's rows with SmallStar above 0.
            CRoleTypeUnitConfig nextUnit = GetNextBigStarConfigByID(nRoleTypeID);
            if (nextUnit != null)
            {
                retList.Add(nextUnit);

                for (int i = 0; i < allStarList.Count; i++)
                {
                    if (allStarList[i].nQuality == unit.nQuality && allStarList[i].RoleStar == unit.RoleStar && allStarList[i].SmallStar > 0)
                    {
                        retList.Add(allStarList[i]);
                    }
                }
            }
            else
            {
                retList.Add(unit);

                for (int i = 0; i < allStarList.Count; i++)
                {
                    if (allStarList[i].nQuality == unit.nQuality && allStarList[i].RoleStar == unit.RoleStar - 1 && allStarList[i].SmallStar > 0)
                    {
                        retList.Add(allStarList[i]);
                    }
                }
            }

            // Puts the result in ascending star order. For example, a unit at star 2 with a star 3
            // available gives the star 2 small-star rows first and the star 3 row last.
            retList.Sort(SortByStar);
        }
        return retList;
    }

    //获取最大星级
    public CRoleTypeUnitConfig GetMaxStarConfig(int nRoleTypeID)
    {
        CRoleTypeUnitConfig unit = GetRoleTypeByID(nRoleTypeID);
        if (unit != null)
        {
            List<CRoleTypeUnitConfig> retList = GetConfigListByPartnerType(unit.nPartnerType);
            // Each same-quality row with a RoleStar above the given one replaces the candidate as
            // the scan goes. The result is the last such row in file order, or the given row if
            // there is none.
            CRoleTypeUnitConfig maxTypeUnit = unit;
            for (int i = 0; i < retList.Count; i++)
            {
                if (retList[i].nQuality == unit.nQuality && retList[i].RoleStar > unit.RoleStar)
                {
                    maxTypeUnit = retList[i];
                }
            }
            return maxTypeUnit;
        }
        return null;
    }

    //通过武将ID，获取装备上天赋技能的信息，Key是天赋ID，value是星级
    public Dictionary<int, int> GetBaseTelentListByRoleType(int nRoleTypeID)
    {
        // Maps each talent to the RoleStar of the first row in star order that grants it.
        // If two rows of the same quality grant the same talent, the first in star order is kept.
        Dictionary<int, int> retList = new Dictionary<int, int>();

        CRoleTypeUnitConfig unit = GetRoleTypeByID(nRoleTypeID);
        if (unit != null)
        {
            //获取武将所有配置信息
            List<CRoleTypeUnitConfig> retTypeList = GetConfigListByPartnerType(unit.nPartnerType);

            //筛选品质相同的武将
            List<CRoleTypeUnitConfig> qualityList = new List<CRoleTypeUnitConfig>();
            for (int i = 0; i < retTypeList.Count; i++)
            {
                if (retTypeList[i].nQuality == unit.nQuality)
                {
                    qualityList.Add(retTypeList[i]);
                }
            }

            qualityList.Sort(SortByStar);
            for (int i = 0; i < qualityList.Count; i++)
            {
                // Talent IDs of 0 or below are skipped. For example, rows at star 1 (talent 0),
                // star 2 (talent 5) and star 3 (talent 5) give {5: 2}.
                if (qualityList[i].nActiveTalentTypeID > 0 && !retList.ContainsKey(qualityList[i].nActiveTalentTypeID))
                {
                    retList.Add(qualityList[i].nActiveTalentTypeID, qualityList[i].RoleStar);
                }
            }
        }
        return retList;
    }

    //通过武将星级排序
    int SortByStar(CRoleTypeUnitConfig cfg1, CRoleTypeUnitConfig cfg2)
    {
        // Orders by RoleStar and then SmallStar, and returns 0 only when both are equal. List.Sort
        // is not stable, so rows with equal stars can change their relative order.
        if (cfg1.RoleStar < cfg2.RoleStar)
        {
            return -1;
        }
        else if (cfg1.RoleStar > cfg2.RoleStar)
        {
            return 1;
        }
        else
        {
            if (cfg1.SmallStar < cfg2.SmallStar)
            {
                return -1;
            }
            else if (cfg1.SmallStar > cfg2.SmallStar)
            {
                return 1;
            }
        }
        return 0;
    }

    //通过武将PartnerType 获取其首个配置
    public CRoleTypeUnitConfig GetRoleTypeUnitConfigByPartnerType(int nPartnerType)
    {
        // Returns the first row of the partner type in file order, which is not necessarily the
        // lowest star.
        List<CRoleTypeUnitConfig> retTypeList = GetConfigListByPartnerType(nPartnerType);
        if (retTypeList.Count >0)
        {
            return retTypeList[0];
        }
        return null;
    }

    //通过武将PartnerType 和 星级，获取其对应配置
    public CRoleTypeUnitConfig GetRoleTypeConfigByPartnerAndStar(int nPartnerType,int nStar)
    {
        // Matches on nRoleBigStar, not on the RoleStar field the other methods compare, and
        // returns the first match in file order or null.
        List<CRoleTypeUnitConfig> retTypeList = GetConfigListByPartnerType(nPartnerType);
        for(int i=0;i<retTypeList.Count;i++)
        {
            if(retTypeList[i].nRoleBigStar ==  nStar)
            {
                return retTypeList[i];
            }
        }
        return null;
    }
}
