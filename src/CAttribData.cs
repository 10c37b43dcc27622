/*
 * Builds attribute records (CAttribUnitData) for items and roles from the configuration tables.
 * Each per-aspect getter (strength, quality, breakthrough, upgrade star, wash) looks up the config
 * row for an item type and level and builds a record from that row's attribute ID. When the item
 * or the row is missing, it falls back to a freshly constructed record. GetEquipAttribData folds
 * these parts together pairwise with GroupAttribData and then calls UpdatePercentData once on the
 * sum. GetRoleAttribData derives role totals from type base values, level growth and rank.
 * CompAttribData turns two records into before/after display entries, dropping stats that neither
 * side has above zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 属性数据
/// </summary>
public class CAttribData : Singleton<CAttribData>
{
    /// <summary>
    /// 装备强化 属性数据
    /// </summary>
    public static CAttribUnitData GetEquipStrengthAttribData(CItemUnitData itemData, int nStrengthLevel)
    {
        // A null item skips every lookup and yields an empty record.
        if (null != itemData)
        {
            // The item type supplies the base attribute ID, which is used only when no strength
            // row exists for the requested level.
            CItemTypeUnitConfig typeConfig = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
            //基础属性
            CAttribUnitData basedata = new CAttribUnitData().InitBytAttribID(typeConfig.nAttribTypeID);
            //强化属性
            CItemStrengthUnitConfig strengthConfig = CConfig.ItemStrength.GetItemStrength(itemData.nItemTypeID, nStrengthLevel);
            // A matching strength row replaces the base attributes instead of being added to them.
            // For example, a level with no row returns basedata, while a level with a row returns
            // only that row's set.
            if (null != strengthConfig)
            {
                return new CAttribUnitData().InitBytAttribID(strengthConfig.nAttribTypeID);
            }
            else
            {
                return basedata;
            }
        }
        // Reached only for a null item.
        return new CAttribUnitData();
    }

    /// <summary>
    /// 装备进阶 属性数据
    /// </summary>
    public static CAttribUnitData GetEquipQualityAttribData(CItemUnitData itemData, int nQuality)
    {
        if (null != itemData)
        {
            // Quality rows are keyed by item type and quality with no fallback, so a quality
            // without a row contributes an empty record.
            CItemUpgradeQualityUnitConfig config = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(itemData.nItemTypeID, nQuality);
            if (null != config)
            {
                return new CAttribUnitData().InitBytAttribID(config.nAttribTypeID);
            }
        }
        return new CAttribUnitData();
    }

    /// <summary>
    /// 装备突破 属性数据
    /// </summary>
    public static CAttribUnitData GetEquipBreachAttribData(CItemUnitData itemData, int nBreachLev)
    {
        if (null != itemData)
        {
            // Breakthrough rows are looked up by exact level first. If none exists, for example at
            // a level the table does not list, the type's base breakthrough row is used instead.
            CItemBreakThroughUnitConfig config = CConfig.ItemBreakThrough.GetData(itemData.nItemTypeID, nBreachLev);
            if (config == null)
            {
                config = CConfig.ItemBreakThrough.GetBaseConfig(itemData.nItemTypeID);
            }
            // If both the level row and the base row are missing, the method falls through to an
            // empty record.
            if (null != config)
            {
                return new CAttribUnitData().InitBytAttribID(config.attrID);
            }
        }
        return new CAttribUnitData();
    }

    /// <summary>
    /// 装备升星 属性数据 
    /// 武器按职业配置，其他装备按类型配置
    /// </summary>
    public static CAttribUnitData GetEquipUpgradeStarAttribData(CItemUnitData itemData, int nStar)
    {
        if (null != itemData)
        {
            // Equipment reads the upgrade-star table, while anything else reads the treasure
            // upgrade table keyed by type and star.
            if (itemData.IsEquipment())
            {
                // Items at position 7 are keyed additionally by the role type of the role whose ID
                // is stored in nSaverID. Every other position passes role type 0.
                if (itemData.nPosition == 7)
                {
                    // If the saving role or its type config cannot be found, no star attributes
                    // are returned and the method ends with an empty record.
                    CRoleUnitData roleData = CData.role.GetRoleByID(itemData.nSaverID);
                    if (roleData != null)
                    {
                        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
                        if (roleTypeConfig != null)
                        {
                            CItemUpgradeStarUnitConfig config = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(itemData.nItemTypeID, roleTypeConfig.RoleType, nStar);
                            if (null != config)
                            {
                                return new CAttribUnitData().InitBytAttribID(config.nAttrID);
                            }
                        }
                    }
                }
                else
                {
                    // The same star table is used here with role type 0, so one row per item type
                    // and star serves every role.
                    CItemUpgradeStarUnitConfig config = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(itemData.nItemTypeID, 0, nStar);
                    if (null != config)
                    {
                        return new CAttribUnitData().InitBytAttribID(config.nAttrID);
                    }
                }
            }
            else
            {
                // Non-equipment items, such as treasures, take their star attributes from a
                // separate table keyed by item type and star.
                CTreasureUpgradeUnitConfig config = CConfig.TreasureUpgrade.GetConfigByInfo(itemData.nItemTypeID, nStar);
                if (null != config)
                {
                    return new CAttribUnitData().InitBytAttribID(config.nAttribID);
                }
            }
        }
        // Reached when the item is null or no matching row was found on the chosen path.
        return new CAttribUnitData();
    }

    /// <summary>
    /// 装备属性 包含 强化属性 + 升星属性 + 装备进阶属性
    /// </summary>
    public static CAttribUnitData GetEquipAttribData(CItemUnitData itemData)
    {
        // Equipment totals strength, star, quality and breakthrough but not wash values. Treasure
        // totals base, star and wash. An item that is neither returns an empty record.
        if (null != itemData)
        {
            if(itemData.IsEquipment())
            {
                //装备强化属性
                CAttribUnitData strengthData = CAttribData.GetEquipStrengthAttribData(itemData, itemData.nStrengthLev);
                //装备升星属性
                CAttribUnitData starData = CAttribData.GetEquipUpgradeStarAttribData(itemData, itemData.nStar);
                //装备进阶属性
                CAttribUnitData qualityData = GetEquipQualityAttribData(itemData, itemData.nQuality);
                //装备突破属性
                CAttribUnitData breachData = CAttribData.GetEquipBreachAttribData(itemData, itemData.nBreakThroughLev);
                //总属性
                CAttribUnitData attrData = CAttribData.GroupAttribData(strengthData, starData);
                // Each GroupAttribData call adds the next part to the running total, so the order
                // of folding does not change the sums.
                attrData = CAttribData.GroupAttribData(attrData, qualityData);
                attrData = CAttribData.GroupAttribData(attrData, breachData);
                // UpdatePercentData runs once on the finished total rather than on each part.
                attrData.UpdatePercentData();
                return attrData;
            }
            else if(itemData.IsTreasure())
            {
                //基础属性
                CAttribUnitData baseData = new CAttribUnitData().InitBytAttribID(itemData.GetBaseAttribTypeID());
                //强化属性
                CAttribUnitData starData = CAttribData.GetEquipUpgradeStarAttribData(itemData, itemData.nStar);
                //洗练属性
                CAttribUnitData washData = CAttribData.GetItemWashAttribData(itemData);
                //总属性
                CAttribUnitData attrData = CAttribData.GroupAttribData(baseData, starData);
                attrData = CAttribData.GroupAttribData(attrData, washData);
                attrData.UpdatePercentData();
                return attrData;
            }
        }
        return new CAttribUnitData();
    }

    /// <summary>
    /// 装备属性 包含 强化属性 + 升星属性 + 装备进阶属性
    /// </summary>
    public static CAttribUnitData GetEquipAttribData(CItemUnitData itemData, int nQuality, int nStar, int nStrengthLevel, int nBreachLev)
    {
        // Same combination as the single-argument overload, but the quality, star, strength and
        // breakthrough levels come from the arguments instead of the item. The item still supplies
        // its type, position, saver ID and wash values.
        if (null != itemData)
        {
            if (itemData.IsEquipment())
            {
                //装备强化属性
                CAttribUnitData strengthData = CAttribData.GetEquipStrengthAttribData(itemData, nStrengthLevel);
                //装备升星属性
                CAttribUnitData starData = CAttribData.GetEquipUpgradeStarAttribData(itemData, nStar);
                //装备进阶属性
                CAttribUnitData qualityData = GetEquipQualityAttribData(itemData, nQuality);
                //装备突破属性
                CAttribUnitData breachData = CAttribData.GetEquipBreachAttribData(itemData, nBreachLev);
                //总属性
                CAttribUnitData attrData = CAttribData.GroupAttribData(strengthData, starData);
                attrData = CAttribData.GroupAttribData(attrData, qualityData);
                attrData = CAttribData.GroupAttribData(attrData, breachData);
                attrData.UpdatePercentData();
                return attrData;
            }
            else if (itemData.IsTreasure())
            {
                //基础属性
                CAttribUnitData baseData = new CAttribUnitData().InitBytAttribID(itemData.GetBaseAttribTypeID());
                //强化属性
                CAttribUnitData starData = CAttribData.GetEquipUpgradeStarAttribData(itemData, nStar);
                //洗练属性
                CAttribUnitData washData = CAttribData.GetItemWashAttribData(itemData);
                //总属性
                CAttribUnitData attrData = CAttribData.GroupAttribData(baseData, starData);
                attrData = CAttribData.GroupAttribData(attrData, washData);
                attrData.UpdatePercentData();
                return attrData;
            }           
        }
        return new CAttribUnitData();
    }

    /// <summary>
    /// 洗练属性
    /// </summary>
    public static CAttribUnitData GetItemWashAttribData(CItemUnitData itemData)
    {
        // Wash values are added onto a fresh record, so only life, physical and magic attack, and
        // physical and magic defense can be non-zero in the result.
        CAttribUnitData attrData = new CAttribUnitData();
        if (null != itemData)
        {
            // Items that are neither equipment nor treasure return the empty record unchanged.
            if(itemData.IsEquipment() || itemData.IsTreasure())
            {
                attrData.nLife += itemData.nWashLife;
                attrData.nPhysicalAttack += itemData.nWashPhysicalAttack;
  
                attrData.nPhysicalDefense += itemData.nWashPhysicalDefense;
 
                attrData.nMagicAttack += itemData.nWashMagicAttack;

                attrData.nMagicDefense += itemData.nWashMagicDefense;
            }
        }
        return attrData;
    }

    /// <summary>
    /// 角色属性
    /// </summary>
    public static CAttribUnitData GetRoleAttribData(CRoleUnitData roleData)
    {
        if (null != roleData)
        {
            // Unpacks the role's type, level and rank into the overload that does the calculation.
            return CAttribData.GetRoleAttribData(roleData.nTypeID, roleData.nLevel, roleData.nRank);
        }
        // A null role yields an empty record.
        return new CAttribUnitData();
    }

    /// <summary>
    /// 角色属性
    /// </summary>
    public static CAttribUnitData GetRoleAttribData(int nRoleTypeID, int nRoleLevel, int nRoleRank)
    {
        //老属性公式
        float levUpRate = CConfig.LevUp.GetRoleGrowConfig(nRoleLevel);
        // The record starts from the role type's base values and initial growth values. levUpRate
        // is a per-level multiplier from the level-up table.
        CAttribUnitData attrData = new CAttribUnitData().InitByRoleTypeID(nRoleTypeID);
        // Total = base + growth × 0.001 × level × levUpRate, truncated to int. For example, life
        // 1000, growth 500, level 10 and rate 1.0 give 1000 + 0.5 × 10 = 1005.
        attrData.nRoleTotalLife = (int)((float)attrData.nLife + attrData.nInitLifeGrow * 0.001f * (float)nRoleLevel * levUpRate);
        attrData.nRoleTotalPower = (int)((float)attrData.nPower + attrData.nInitPowerGrow * 0.001f * (float)nRoleLevel * levUpRate);
        attrData.nRoleTotalIntelligence = (int)((float)attrData.nIntelligence + attrData.nInitIntelligenceGrow * 0.001f * (float)nRoleLevel * levUpRate);
        attrData.nRoleTotalDefense = (int)((float)attrData.nDefense + attrData.nInitDefenseGrow * 0.001f * (float)nRoleLevel * levUpRate);
        attrData.nRoleTotalPolicy = (int)((float)attrData.nPolicy + attrData.nInitPolicyGrow * 0.001f * (float)nRoleLevel * levUpRate);

        CRoleUpgradeRankUnitConfig config = null;
        // Rank 0 takes the role type's base rank row. Higher ranks use a row looked up by rank
        // alone, not by role type.
        if (nRoleRank == 0)
        {
            config = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(nRoleTypeID);
        }
        else
        {
            config = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRoleRank);
        }
        if (null != config)
        {
            // Rank bonuses are stored in an attribute set whose item-style fields are mapped onto
            // role stats: life to life, physical attack to power, magic attack to intelligence,
            // physical defense to defense, and magic defense to policy.
            CAttribUnitData rankData = new CAttribUnitData().InitBytAttribID(config.nAttribID);
            // Flat rank bonuses are added before the growth multiplier, so the multiplier also
            // scales them.
            attrData.nRoleTotalLife = attrData.nRoleTotalLife + rankData.nLife;
            attrData.nRoleTotalPower = attrData.nRoleTotalPower + rankData.nPhysicalAttack;
            attrData.nRoleTotalIntelligence = attrData.nRoleTotalIntelligence + rankData.nMagicAttack;
            attrData.nRoleTotalDefense = attrData.nRoleTotalDefense + rankData.nPhysicalDefense;
            attrData.nRoleTotalPolicy = attrData.nRoleTotalPolicy + rankData.nMagicDefense;

            // Growth fields are in thousandths, so the total is multiplied by 1 + grow / 1000 and
            // truncated. For example, 1005 + 95 = 1100 with grow 100 gives 1100 × 1.1 = 1210.
            attrData.nRoleTotalLife = (int)(attrData.nRoleTotalLife * (1.0f + rankData.nLifeGrow * 0.001f));
            attrData.nRoleTotalPower = (int)(attrData.nRoleTotalPower * (1.0f + rankData.nPhysicalAttackGrow * 0.001f));
            attrData.nRoleTotalIntelligence = (int)(attrData.nRoleTotalIntelligence * (1.0f + rankData.nMagicAttackGrow * 0.001f));
            attrData.nRoleTotalDefense = (int)(attrData.nRoleTotalDefense * (1.0f + rankData.nPhysicalDefenseGrow * 0.001f));
            attrData.nRoleTotalPolicy = (int)(attrData.nRoleTotalPolicy * (1.0f + rankData.nMagicDefenseGrow * 0.001f));
        }
       
        // When no rank row exists, only the level-based totals are returned.
        return attrData;
    }

    /// <summary>
    /// 组合 2 个属性
    /// </summary>
    public static CAttribUnitData GroupAttribData(CAttribUnitData d1, CAttribUnitData d2)
    {
        //参数为null 直接返回
        if (null == d1 || null == d2)
        {
            // With one null argument, the other record itself is returned rather than a new sum. A
            // caller that later changes the result, for example through UpdatePercentData, is
            // changing that same instance.
            if (null != d1)
            {
                return d1;
            }
            else if (null != d2)
            {
                return d2;
            }
            else
            {
                // Both arguments null gives a new empty record.
                return new CAttribUnitData();
            }
        }
 
        // Only the fields listed here are summed into the new record. The nRoleTotal fields and
        // any other unlisted fields keep whatever the constructor gives them.
        CAttribUnitData d = new CAttribUnitData()
        {
            nPower = d1.nPower + d2.nPower,   //力量
            nIntelligence = d1.nIntelligence + d2.nIntelligence,   //智力
            nDefense = d1.nDefense + d2.nDefense,   //防御
            nPolicy = d1.nPolicy + d2.nPolicy,   //谋略	
            nMoveSpeed = d1.nMoveSpeed + d2.nMoveSpeed,  //移动速度		
            nPhysicalAttack = d1.nPhysicalAttack + d2.nPhysicalAttack,  //物理攻击
            nMagicAttack = d1.nMagicAttack + d2.nMagicAttack,  //魔法攻击
            nPhysicalDefense = d1.nPhysicalDefense + d2.nPhysicalDefense,  //物理防御
            nMagicDefense = d1.nMagicDefense + d2.nMagicDefense,  //魔法防御
            nLife = d1.nLife + d2.nLife,  //生命
            nPhysicalThrough = d1.nPhysicalThrough + d2.nPhysicalThrough,  //物理穿透
            nMagicThrough = d1.nMagicThrough + d2.nMagicThrough,  //魔法穿透	
            nCrit = d1.nCrit + d2.nCrit,  //暴击
            nCritCounter = d1.nCritCounter + d2.nCritCounter,  //暴击抵抗
            nCritDamage = d1.nCritDamage + d2.nCritDamage,  //暴击伤害 
            nHit = d1.nHit + d2.nHit,  //击中
            nDodge = d1.nDodge + d2.nDodge,  //闪避
            nPhysicalVampire = d1.nPhysicalVampire + d2.nPhysicalVampire,  //物理吸血 
            nMagicVampire = d1.nMagicVampire + d2.nMagicVampire,  //魔法吸血	
            nAttackSpeed = d1.nAttackSpeed + d2.nAttackSpeed,  //攻速	
            nSkillCoolTime = d1.nSkillCoolTime + d2.nSkillCoolTime,  //技能cd
            nNormalAttackAddition = d1.nNormalAttackAddition + d2.nNormalAttackAddition,  //普通攻击伤害附加
            nPhysicalProtective = d1.nPhysicalProtective + d2.nPhysicalProtective,  //物理免伤
            nMagicProtective = d1.nMagicProtective + d2.nMagicProtective,  //魔法免伤       
            nPhysicalDamageRebound = d1.nPhysicalDamageRebound + d2.nPhysicalDamageRebound,  //物理反伤 
            nMagicDamageRebound = d1.nMagicDamageRebound + d2.nMagicDamageRebound,  //魔法反伤 
            nLifeRecover = d1.nLifeRecover + d2.nLifeRecover,  //生命恢复      
            nLifeGrow = d1.nLifeGrow + d2.nLifeGrow,  //生命成长%
            nPhysicalAttackGrow = d1.nPhysicalAttackGrow + d2.nPhysicalAttackGrow,  //物攻成长%
            nMagicAttackGrow = d1.nMagicAttackGrow + d2.nMagicAttackGrow,  //法攻成长%
            nPhysicalDefenseGrow = d1.nPhysicalDefenseGrow + d2.nPhysicalDefenseGrow,  //物防成长%
            nMagicDefenseGrow = d1.nMagicDefenseGrow + d2.nMagicDefenseGrow,  //法防成长%
        };

        return d;
    }

    /// <summary>
    /// 对比2 个属性
    /// </summary>
    public static List<CAttribChangeInfoData> CompAttribData(CAttribUnitData d1, CAttribUnitData d2, bool isRoleModel = false)
    {
        // Both records are dereferenced without a null check, so callers must pass two non-null
        // records.
        List<CAttribChangeInfoData> listInfo = new List<CAttribChangeInfoData>();
        // Role mode compares only the five role totals, labelled with the life, physical attack,
        // magic attack, physical defense and magic defense strings, and returns before the item
        // stats are examined.
        if (isRoleModel)
        {
            // An entry is added when either side is positive. A stat that is zero or negative on
            // both sides is left out, for example life 0 → 0 is omitted but 0 → 50 is listed.
            if (d1.nRoleTotalLife > 0 || d2.nRoleTotalLife > 0)
            {
                listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attLife"), d1.nRoleTotalLife, d2.nRoleTotalLife, false));
            }
            if (d1.nRoleTotalPower > 0 || d2.nRoleTotalPower > 0)
            {
                listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalAttack"), d1.nRoleTotalPower, d2.nRoleTotalPower, false));
            }
            if (d1.nRoleTotalIntelligence > 0 || d2.nRoleTotalIntelligence > 0)
            {
                listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicAttack"), d1.nRoleTotalIntelligence, d2.nRoleTotalIntelligence, false));
            }
            if (d1.nRoleTotalDefense > 0 || d2.nRoleTotalDefense > 0)
            {
                listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalDefense"), d1.nRoleTotalDefense, d2.nRoleTotalDefense, false));
            }
            if (d1.nRoleTotalPolicy > 0 || d2.nRoleTotalPolicy > 0)
            {
                listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicDefense"), d1.nRoleTotalPolicy, d2.nRoleTotalPolicy, false));
            }
            return listInfo;
        }

        // The order of these checks is the order of the entries in the returned list.
        if (d1.nPower > 0 || d2.nPower > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPower"), d1.nPower, d2.nPower, false));
        }
        if (d1.nIntelligence > 0 || d2.nIntelligence > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attIntelligence"), d1.nIntelligence, d2.nIntelligence, false));
        }
        if (d1.nDefense > 0 || d2.nDefense > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attDefense"), d1.nDefense, d2.nDefense, false));
        }
        if (d1.nPolicy > 0 || d2.nPolicy > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPolicy"), d1.nPolicy, d2.nPolicy, false));
        }
        if (d1.nMoveSpeed > 0 || d2.nMoveSpeed > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMoveSpeed"), d1.nMoveSpeed, d2.nMoveSpeed, false));
        }
        if (d1.nLife > 0 || d2.nLife > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attLife"), d1.nLife, d2.nLife, false));
        }
        if (d1.nPhysicalAttack > 0 || d2.nPhysicalAttack > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalAttack"), d1.nPhysicalAttack, d2.nPhysicalAttack, false));
        }
        if (d1.nMagicAttack > 0 || d2.nMagicAttack > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicAttack"), d1.nMagicAttack, d2.nMagicAttack, false));
        }
        if (d1.nPhysicalDefense > 0 || d2.nPhysicalDefense > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalDefense"), d1.nPhysicalDefense, d2.nPhysicalDefense, false));
        }
        if (d1.nMagicDefense > 0 || d2.nMagicDefense > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicDefense"), d1.nMagicDefense, d2.nMagicDefense, false));
        }
        if (d1.nPhysicalThrough > 0 || d2.nPhysicalThrough > 0)
        {
            // From penetration onward, each entry is built with the last constructor argument set
            // to true instead of false.
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalThrough"), d1.nPhysicalThrough, d2.nPhysicalThrough, true));
        }
        if (d1.nMagicThrough > 0 || d2.nMagicThrough > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicThrough"), d1.nMagicThrough, d2.nMagicThrough, true));
        }
        if (d1.nCrit > 0 || d2.nCrit > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attCrit"), d1.nCrit, d2.nCrit, true));
        }
        if (d1.nCritCounter > 0 || d2.nCritCounter > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attCritCounter"), d1.nCritCounter, d2.nCritCounter, true));
        }
        if (d1.nCritDamage > 0 || d2.nCritDamage > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attCritDamage"), d1.nCritDamage, d2.nCritDamage, true));
        }
        if (d1.nHit > 0 || d2.nHit > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attHit"), d1.nHit, d2.nHit, true));
        }
        if (d1.nDodge > 0 || d2.nDodge > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attDodge"), d1.nDodge, d2.nDodge, true));
        }
        if (d1.nPhysicalVampire > 0 || d2.nPhysicalVampire > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalVampire"), d1.nPhysicalVampire, d2.nPhysicalVampire, true));
        }
        if (d1.nMagicVampire > 0 || d2.nMagicVampire > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicVampire"), d1.nMagicVampire, d2.nMagicVampire, true));
        }
        if (d1.nAttackSpeed > 0 || d2.nAttackSpeed > 0)
        {
            // The label key here is spelled "attAttckSpeed", which must match the key in the
            // string table.
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attAttckSpeed"), d1.nAttackSpeed, d2.nAttackSpeed, true));
        }
        if (d1.nSkillCoolTime > 0 || d2.nSkillCoolTime > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attSkillCoolTime"), d1.nSkillCoolTime, d2.nSkillCoolTime, true));
        }
        if (d1.nNormalAttackAddition > 0 || d2.nNormalAttackAddition > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attNormalAttackAddition"), d1.nNormalAttackAddition, d2.nNormalAttackAddition, true));
        }

        if (d1.nPhysicalProtective > 0 || d2.nPhysicalProtective > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalProtective"), d1.nPhysicalProtective, d2.nPhysicalProtective, true));
        }

        if (d1.nMagicProtective > 0 || d2.nMagicProtective > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicProtective"), d1.nMagicProtective, d2.nMagicProtective, true));
        }

        if (d1.nPhysicalDamageRebound > 0 || d2.nPhysicalDamageRebound > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalDamageRebound"), d1.nPhysicalDamageRebound, d2.nPhysicalDamageRebound, true));
        }

        if (d1.nMagicDamageRebound > 0 || d2.nMagicDamageRebound > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicDamageRebound"), d1.nMagicDamageRebound, d2.nMagicDamageRebound, true));
        }

        if (d1.nLifeRecover > 0 || d2.nLifeRecover > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attLifeRecover"), d1.nLifeRecover, d2.nLifeRecover, true));
        }

        // Growth stats reuse the same label keys as life, attacks and defenses. Only the true last
        // argument distinguishes these entries from the flat ones above.
        if (d1.nLifeGrow > 0 || d2.nLifeGrow > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attLife"), d1.nLifeGrow, d2.nLifeGrow, true));
        }
        if (d1.nPhysicalAttackGrow > 0 || d2.nPhysicalAttackGrow > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalAttack"), d1.nPhysicalAttackGrow, d2.nPhysicalAttackGrow, true));
        }
        if (d1.nMagicAttackGrow > 0 || d2.nMagicAttackGrow > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicAttack"), d1.nMagicAttackGrow, d2.nMagicAttackGrow, true));
        }
        if (d1.nPhysicalDefenseGrow > 0 || d2.nPhysicalDefenseGrow > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalDefense"), d1.nPhysicalDefenseGrow, d2.nPhysicalDefenseGrow, true));
        }
        if (d1.nMagicDefenseGrow > 0 || d2.nMagicDefenseGrow > 0)
        {
            listInfo.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicDefense"), d1.nMagicDefenseGrow, d2.nMagicDefenseGrow, true));
        }
        // The list can be empty when no compared stat is positive on either side.
        return listInfo;
    }
}
