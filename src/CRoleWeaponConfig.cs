/*
 * Loads a weapon table from a CSV, keyed by nID, and walks its upgrade chain by rebuilding IDs as
 * GeneralType * 10000 + RankLevel * 100 + Star. GetNextWeaponConfigByID performs one step of that
 * walk. The experience methods repeat it, adding or subtracting each next row's nEXPCost, and stop
 * after at most as many steps as the map has rows. GetAllTelentsByID builds up to three talent
 * slots from one weapon and fills gaps from other rows of the same general type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CRoleWeaponConfig : SingletonConfig<CRoleWeaponConfig>, IConfigLoader
{
    public string strFileName = "generals_weapon.csv";
    Dictionary<int, CRoleWeaponUnitConfig> mapConfig = new Dictionary<int, CRoleWeaponUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleWeaponConfig>.LoadConfigData(strFileName);
    }
    
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvFile = new CSVFileHelper();
        bool bRet = csvFile.open(buf);
        if (bRet == false)
            return;
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in csvFile.mapData)
        {
            CRoleWeaponUnitConfig unit = new CRoleWeaponUnitConfig();
            unit.Init(pair.Value);
            // Duplicate nIDs keep the last row read.
            if (mapConfig.ContainsKey(unit.nID))
                mapConfig[unit.nID] = unit;
            else
                mapConfig.Add(unit.nID, unit);
        }
    }

    public CRoleWeaponUnitConfig GetRoleWeaponConfigByID(int nID)
    {
        if(mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    public CRoleWeaponUnitConfig GetFirstWeaponConfigByGeneralType(int nGeneralType)
    {
        // The first weapon of a general type is rank level 1, star 0, so general type 12 gives ID
        // 120100.
        int nID = nGeneralType * 10000 + 100;
        return GetRoleWeaponConfigByID(nID);
    }

    /// <summary>
    /// 获取当前神机下一级的配置数据
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public CRoleWeaponUnitConfig GetNextWeaponConfigByID(int nID)
    {
        CRoleWeaponUnitConfig curUnit = GetRoleWeaponConfigByID(nID);
        CRoleWeaponUnitConfig nextUnit = null;
        if(curUnit != null)
        {
            // 获取较大的Star
            int nNextID = curUnit.GeneralType * 10000 + curUnit.RankLevel * 100 + curUnit.Star + 1;
            nextUnit = GetRoleWeaponConfigByID(nNextID);
            if (nextUnit == null)
            {
                // When no higher star exists, this moves to star 0 of the next rank, here 120200,
                // and returns null if that row is missing too.
                nNextID = curUnit.GeneralType * 10000 + (curUnit.RankLevel+1) * 100;
                nextUnit = GetRoleWeaponConfigByID(nNextID);
            } 
        }
        return nextUnit;
    }

    /// <summary>
    /// 根据神机ID获取所有技能
    /// </summary>
    /// <param name="nID"></param>
    /// <param name="nGeneralType"></param>
    /// <returns></returns>
    public List<RoleSkillInfo> GetAllTelentsByID(int nID, int nGeneralType)
    {
        Dictionary<int, RoleSkillInfo> mapSkill = new Dictionary<int, RoleSkillInfo>();
        CRoleWeaponUnitConfig cRoleWeapon = GetRoleWeaponConfigByID(nID);
        if (cRoleWeapon != null)
        {
            // Slots 1 to 3 map to nTelent1 to nTelent3, and a value of 0 or less leaves the slot
            // empty. Talents of the weapon itself get 0 and true as the second and third
            // constructor arguments.
            if(cRoleWeapon.nTelent1 > 0 )
            {
                mapSkill.Add(1, 
                    new RoleSkillInfo(cRoleWeapon.nTelent1, 0, true, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
            }
            if (cRoleWeapon.nTelent2 > 0)
            {
                mapSkill.Add(2,
                    new RoleSkillInfo(cRoleWeapon.nTelent2, 0, true, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
            }
            
            if (cRoleWeapon.nTelent3 > 0)
            {
                mapSkill.Add(3,
                    new RoleSkillInfo(cRoleWeapon.nTelent3, 0, true, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
            }
        }

        // Empty slots are filled from rows of the same general type, in dictionary enumeration
        // order. Each filled slot carries that row's RankLevel and false, and the scan stops once
        // all three slots are filled.
        if(mapSkill.Count < 3)
        {
            foreach(var item in mapConfig)
            {
                if(item.Value.GeneralType == nGeneralType)
                {
                    if(!mapSkill.ContainsKey(1) && item.Value.nTelent1 > 0)
                    {
                        mapSkill.Add(1,
                            new RoleSkillInfo(item.Value.nTelent1, item.Value.RankLevel, false, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
                    }
                    if (!mapSkill.ContainsKey(2) && item.Value.nTelent2 > 0)
                    {
                        mapSkill.Add(2,
                            new RoleSkillInfo(item.Value.nTelent2, item.Value.RankLevel, false, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
                    }
                    if (!mapSkill.ContainsKey(3) && item.Value.nTelent3 > 0)
                    {
                        mapSkill.Add(3,
                            new RoleSkillInfo(item.Value.nTelent3, item.Value.RankLevel, false, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT));
                    }

                    if(mapSkill.Count >=3)
                    {

                        break;
                    }
                }
            }
        }

        // At most three talents come back, and an unknown nID with a general type that has no
        // talents yields an empty list.
        List<RoleSkillInfo> lstSkill = new List<RoleSkillInfo>();
        foreach(var item in mapSkill)
        {
            lstSkill.Add(item.Value);
        }
        return lstSkill;
    }

    /// <summary>
    /// 获取升级下一阶需要经验
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public int GetNextRankEXPNeed(int nID)
    {
        int nCD = 0;
        CRoleWeaponUnitConfig cur = GetRoleWeaponConfigByID(nID);
        if(cur != null)
        {
            // Example: starting from 120102, with next rows 120103 costing 50 and 120200 costing
            // 200, the walk adds 50 within the same rank. It then adds 200 on reaching rank 2 and
            // stops, returning 250. A missing current row returns 0.
            int tmpID = cur.nID;
            for (int i = 0; i < mapConfig.Count; i++)
            {
                var next = GetNextWeaponConfigByID(tmpID);
                if (next != null)
                {
                    if (next.RankLevel > cur.RankLevel)
                    {
                        nCD += next.nEXPCost;
                        break;
                    }
                    else if(next.RankLevel == cur.RankLevel)
                    {
                        nCD += next.nEXPCost;
                        tmpID = next.nID;
                    }
                }
            }
        }
        return nCD;
    }

    /// <summary>
    /// 根据当前配置和经验，计算经验不足以升级的那一级配置
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="nEXP"></param>
    /// <returns></returns>
    public CRoleWeaponUnitConfig GetNextConfigByEXP(int nType, int nEXP)
    {
        CRoleWeaponUnitConfig unit = GetRoleWeaponConfigByID(nType);
        CRoleWeaponUnitConfig nextUnit = null;
        if (unit != null)
        {
            // Example: with nEXP 120 and next costs of 50 then 100, the first step is affordable
            // and leaves 70. The second step's 100 exceeds 70, so that second row is returned.
            int nCheckExp = nEXP;
            int nGetConfigId = unit.nID;
            for(int j=0;j < mapConfig.Count;j++)
            {
                var temp = GetNextWeaponConfigByID(nGetConfigId);
                if(temp!=null)
                {
                    if(nCheckExp < temp.nEXPCost)
                    {
                        return temp;                        
                    }
                    else
                    {
                        nextUnit = temp;
                        nGetConfigId = temp.nID;
                        nCheckExp -= temp.nEXPCost;
                    }
                    
                    
                }
            }
        }

        // Reached when the chain runs out while the experience still covers every step. It returns
        // the last affordable row, or null if the starting ID is unknown or has no next row.
        return nextUnit;

    }

    /// <summary>
    /// 计算剩余经验
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="nEXP"></param>
    /// <returns></returns>
    public int GetEXPLast(int nType, int nEXP)
    {
        CRoleWeaponUnitConfig unit = GetRoleWeaponConfigByID(nType);
        if (unit != null)
        {
            int nCheckExp = nEXP;
            int nGetConfigId = unit.nID;
            for (int j = 0; j < mapConfig.Count; j++)
            {
                CRoleWeaponUnitConfig temp = GetNextWeaponConfigByID(nGetConfigId);
                if (temp != null)
                {
                    // Uses the same walk as GetNextConfigByEXP, so for nEXP 120 and costs of 50
                    // then 100 this returns 70.
                    if(nCheckExp < temp.nEXPCost)
                    {
                        return nCheckExp;
                    }
                    else
                    {
                        nGetConfigId = temp.nID;
                        nCheckExp -= temp.nEXPCost;
                    }
                }
            }
        }
        // If the chain ends before the experience runs short, or the starting ID is unknown, the
        // original nEXP is returned unreduced.
        return nEXP;
    }
}
