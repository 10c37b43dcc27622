/*
 * Client-side model of one general: raw server fields plus values derived from CConfig tables
 * keyed by nTypeID or nRank. Combat force is not stored here; the force members delegate to
 * CData.role keyed by nID and an establish type. The IsCan checks combine this role's state with
 * player money, function-unlock flags and bag counts from CData.item, and IsCanActionEquipments
 * chains the equipment checks in a fixed order. Attribute getters turn config integers into stats
 * by dividing by SP and scaling by level, truncating to int.
 */
using System.Collections.Generic;
using Network;

public class CRoleUnitData
{
    // 每次请求战斗力间隔
    private const float DELAY_TIME = 50f;
    /// <summary>
    /// Instance key: CData.role uses it for stored force and CData.item for the equipment and
    /// treasures worn by this role.
    /// </summary>
    public long nID;		// 将领ID
    /// <summary>
    /// Config key into CConfig.RoleType for base stats, partner type, profession, aptitude and
    /// fragment type; IsMaxStar treats each star step as a separate, larger type ID.
    /// </summary>
    public int nTypeID;		// 将领类型ID
    public int nLookface;	// 外观ID
    public int nLevel;		// 等级
    public int nPos;		// 站位
    public int nExp;		// 经验值
    /// <summary>
    /// A skill slot value of 0 or less means empty; the value divided by 1000 is the skill kind
    /// matched in GetSkillByTalentID.
    /// </summary>
    public int nWuSkill1; // 武学槽1
    public int nWuSkill2; // 武学槽2
    public int nWuSkill3; // 武学槽3
    /// <summary>
    /// 0 means not yet ranked: the rank checks then start from the base rank config for nTypeID,
    /// and RoleQuery returns 0.
    /// </summary>
    public int nRank;		// 进阶ID
    public int nRankEXP;	// 进阶经验
    public string strRoleName;	// 角色名字
    public int nSkinID;				// 皮肤ID
    public int nWeaponEXP;		// 神兵进度
    public int nWeaponLevel;	// 神兵等级
    public int nExpeditionLeftLife; //远征战剩余生命值
    public int nLife;	// 骂阵将领生命值(骂阵的将领生命值是通过战报获得的)
    /// <summary>
    /// Talent values pack a talent config ID and a position as ID * 1000 + position; 0 or less
    /// means an empty talent slot.
    /// </summary>
    public int nTalentType1;	// 天赋类型1
    public int nTalentType2;	// 天赋类型2
    public int nTalentType3;	// 天赋类型3
    public int nTalentType4;	// 天赋类型4
    public int nTalentType5;	// 天赋类型5
    public int nTalentType6;	// 天赋类型6
    public int nTalentType7;	// 天赋类型7
    public int nTotalPhysicalAttack;	// 总物理攻击(爵位小总览界面所需字段)，值被客户端缓存起来了，以下情况下会被更新：
    //                                      战斗胜利后、爵位小总览界面查询某将领时、自己武将信息界面查询某将领时。
    public int nTotalMagicAttack;		// 总魔法攻击(爵位小总览界面所需字段)	

    /// <summary>
    /// Config stats and factors are stored at 1000 times scale, so every formula divides by SP;
    /// e.g. a growth value of 1500 adds 1.5 per level.
    /// </summary>
    private float SP = 1000f;	// 数值上调至3位小数
    public CRoleUnitData()
    {
    }
    /**
     * 获取武将的战力
     */
    public int GetRoleForce(CommonDefine.ESTABLISH_TYPE establishType = CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE)
    {
        // Force is not cached in this object; it is looked up in CData.role by nID and the
        // establish type, duplicate mode by default.
        return CData.role.GetRoleForce(nID, establishType);
    }
    public void SetRoleFace(int force, CommonDefine.ESTABLISH_TYPE establishType = CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE)
    {
        // Writes into the same CData.role store, keyed by nID and establish type, that
        // GetRoleForce queries.
        CData.role.SetRoleForce(nID, force, establishType);
    }
    public int GetRoleForceAndPhalanxForce(CommonDefine.ESTABLISH_TYPE establishType = CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, int nPhalanxPos = 0, int nAttackType = 0)
    {
        // Adds the role's force without the phalanx bonus to the bonus for a single phalanx
        // position and attack type; with the defaults this is base force plus the bonus for
        // position 0 and attack type 0.
        return CData.role.GetRoleForce(nID, establishType) + CData.role.GetSinglePhalanxForceBouns(nPhalanxPos, nAttackType);
    }

    /**
     * 存储战斗力
     */
    public int roleForce
    {
        get
        {
            // Shorthand for the duplicate establish type, the same value GetRoleForce returns by
            // default.
            return GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_DUPLICATE);
        }
    }
    //基本阵型战力
    public int roleBaseForce
    {
        get
        {
            // Force under the establish type without the phalanx bonus, the same base
            // GetRoleForceAndPhalanxForce uses by default.
            return GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
        }
    }
    /**
     * 将领类型(1为地方将领，2为魏蜀吴三国将领，3为司马氏将领，4为三国起始将领)
     */
    public int PartnetType
    {
        get
        {
            CRoleTypeUnitConfig data = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (data != null)
            {
                return data.nPartnerType;
            }
            return 0;
        }
    }
    public bool IsCanSearchForce()
    {
        // True when more than DELAY_TIME has passed since m_lastSearchForceTime, or when that time
        // is still 0; e.g. a last query at 100 allows another once RealTime.time exceeds 150.
        float time = RealTime.time;
        float dis_time = time - m_lastSearchForceTime;
        return dis_time > DELAY_TIME || m_lastSearchForceTime == 0;
    }
    public string GetRoleFullName()
    {
        return CStringUtils.GetRoleName(nTypeID, 2, nRank);
    }
    public int nRankType
    {
        get
        {
            CRoleUpgradeRankUnitConfig config = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);
            if (config != null)
            {
                return config.nRankType;
            }
            return 0;
        }
    }
    public int nRankIndex
    {
        get
        {
            CRoleUpgradeRankUnitConfig config = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);
            if (config != null)
            {
                // Combines tier and level into one number as tier * 10 + level, e.g. tier 3 level
                // 2 gives 32; 0 when the rank has no config.
                return config.nRankType*10+config.nRankLevel;
            }
            return 0;
        }
    }
    public List<int> GetSkills()
    {
        // Collects the three skill slots in slot order, skipping empty ones; a role with no skills
        // gives an empty list, never null.
        List<int> sk = new List<int>();
        if (nWuSkill1 > 0)
        {
            sk.Add(nWuSkill1);
        }
        if (nWuSkill2 > 0)
        {
            sk.Add(nWuSkill2);
        }
        if (nWuSkill3 > 0)
        {
            sk.Add(nWuSkill3);
        }
        return sk;
    }
    public List<int> GetTalents(){
        // Same as GetSkills for the seven talent slots; positive values keep slot order, which
        // IsCanUpgradeTalent walks.
        List<int> tal = new List<int>();
        if (nTalentType1 > 0)
        {
            tal.Add(nTalentType1);
        }
        if (nTalentType2 > 0)
        {
            tal.Add(nTalentType2);
        }
        if (nTalentType3 > 0)
        {
            tal.Add(nTalentType3);
        }
        if (nTalentType4 > 0)
        {
            tal.Add(nTalentType4);
        }
        if (nTalentType5 > 0)
        {
            tal.Add(nTalentType5);
        }
        if (nTalentType6 > 0)
        {
            tal.Add(nTalentType6);
        }
        if (nTalentType7 > 0)
        {
            tal.Add(nTalentType7);
        }
        return tal;
    }
    public CWuSkillUnitConfig GetSkillByTalentID(int nTalentID)
    {
        // The talent's config ID is its value divided by 1000, e.g. 12003 reads config 12; without
        // that config no skill is returned.
        CRoleTalentUnitConfig config = CConfig.RoleTalent.GetConfigByID(nTalentID / 1000);
        if (config != null)
        {
            // Skill kinds are the slot values divided by 1000, e.g. skill 5002 has kind 5,
            // compared with the two skill kinds the talent config names.
            int nKindWuSkill1 = nWuSkill1 / 1000;
            int nKindWuSkill2 = nWuSkill2 / 1000;
            int nKindWuSkill3 = nWuSkill3 / 1000;

            // Slots are tested in order 1, 2, 3, so when several slots match the talent the first
            // one wins; no match returns null.
            if (config.nWuSkill_1 == nKindWuSkill1 || config.nWuSkill_2 == nKindWuSkill1)
            {
                return CConfig.Skill.GetWuSkillData(nWuSkill1);
            }
            else if (config.nWuSkill_1 == nKindWuSkill2 || config.nWuSkill_2 == nKindWuSkill2)
            {
                return CConfig.Skill.GetWuSkillData(nWuSkill2);
            }
            else if (config.nWuSkill_1 == nKindWuSkill3 || config.nWuSkill_2 == nKindWuSkill3)
            {
                return CConfig.Skill.GetWuSkillData(nWuSkill3);
            }
        }

        return null;
    }
    public int nProfressType	// 职业 0：枪 1:刀 2:弓 3:槊 4:戟
    {
        get
        {
            CRoleTypeUnitConfig data = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (data != null)
            {
                return data.nProfressType;
            }
            return 0;
        }
    }
    public int nAptitude	// 资质 0：涐 1：赣 2：强 3：贲 4：霸 5：绝
    {
        get
        {
            CRoleTypeUnitConfig data = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (data != null)
            {
                return data.nAptitude;
            }
            return 0;
        }
    }
    public int fightConfig
    {
        get
        {
            CRoleTypeUnitConfig ruc = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (ruc != null)
            {
                // Sum of the five attribute factors from the type config (life, power,
                // intelligence, defense, policy); 0 without config.
                return ruc.nLifeFactor + ruc.nPowerFactor + ruc.nIntelligenceFactor + ruc.nDefenseFactor + ruc.nPolicyFactor;
            }
            return 0;
        }
    }
    public int RoleType
    {
        get
        {
            CRoleTypeUnitConfig ruc = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (ruc != null)
            {
                return ruc.RoleType;
            }
            // Unlike the other config lookups here, a missing config falls back to nTypeID itself
            // instead of 0.
            return nTypeID;
        }
    }
    public int RoleStar
    {
        get
        {
            CRoleTypeUnitConfig ruc = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (ruc != null)
            {
                return ruc.RoleStar;
            }
            return 0;
        }
    }
    public int RoleQuery
    {
        get
        {
            // Roles with nRank 0 or below return 0 without a config lookup; otherwise this gives
            // the rank tier, as nRankType does.
            if (nRank > 0)
            {
                CRoleUpgradeRankUnitConfig data = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);
                if (data != null)
                {
                    return data.nRankType;
                }
            }
            return 0;
        }
    }
    public int FragMentTypeID
    {
        get
        {
            CRoleTypeUnitConfig ruc = CConfig.RoleType.GetRoleTypeByID(nTypeID);
            if (ruc != null)
            {
                return ruc.nFragMentTypeID;
            }
            return 0;
        }
    }
    public bool IsCanUpgradeRank()
    {
        // A locked rank function, missing rank configs or no next rank (the top rank) all give
        // false before any material is counted.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_RANK))
        {
            return false;
        }
		// 获取需求进阶配置
		CRoleUpgradeRankUnitConfig neededRankConfig = null;
		// Rank 0 has no upgrade config of its own, so the next-rank lookup starts from the type's
		// base rank config.
		if (nRank == 0)	// 如果为0	，取基础进阶配置
		{
			neededRankConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(nTypeID);
		}
		else
		{
			neededRankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);
		}

		if (neededRankConfig != null)
		{
			CRoleUpgradeRankUnitConfig rei = CConfig.RoleUpdateRank.GetNextRoleUpgradeRankConfig(neededRankConfig.nID);
			if (rei != null)
			{
				// A level limit of 0 or less means no level requirement; otherwise the role's
				// nLevel must reach it, e.g. limit 30 blocks a level 29 role.
				if (rei.nLevLimit > 0)
				{
					if (nLevel < rei.nLevLimit)
					{
						return false;
					}
				}
				// Every material must be covered: money is compared with the player's money,
				// anything else with the bag count for that type ID. The first shortfall returns
				// false; an empty list passes.
				List<AwardInfo> releases = rei.GetMaterials();
				for (int i = 0; i < releases.Count; i++)
				{
					if (releases[i].awardTypeID == (int)CommonDefine.ItemSerialize.ITEM_SERIALIZE_MONEY)//type为1，就是金币
					{
						if (CData.playerInfo.nMoney < releases[i].awardValue)
						{
							return false;
						}
					}
					else//否则就是物品
					{
						int releaseOwnNum = CData.item.GetAmountByTypeID( releases [i].awardTypeID );
						if (releaseOwnNum < releases [i].awardValue) {
							return false;
						}
					}
				}
				// Reached only when the level and all materials are satisfied.
				return true;
			}
		}
		return false;
    }
    //进阶是否有材料可扫荡
    public bool IsHasUpgradeRankMateralCanSweep()
    {
        // Uses the same rank-config path as IsCanUpgradeRank, but answers whether some item
        // material is short and can be farmed.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_RANK))
        {
            return false;
        }
        // 获取需求进阶配置
        CRoleUpgradeRankUnitConfig neededRankConfig = null;
        if (nRank == 0)	// 如果为0	，取基础进阶配置
        {
            neededRankConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(nTypeID);
        }
        else
        {
            neededRankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);
        }

        if (neededRankConfig != null)
        {
            CRoleUpgradeRankUnitConfig rei = CConfig.RoleUpdateRank.GetNextRoleUpgradeRankConfig(neededRankConfig.nID);
            if (rei != null)
            {
                if (rei.nLevLimit > 0)
                {
                    if (nLevel < rei.nLevLimit)
                    {
                        return false;
                    }
                }
                List<AwardInfo> releases = rei.GetMaterials();
                for (int i = 0; i < releases.Count; i++)
                {
                    // Money is skipped here; only item materials are checked.
                    if (releases[i].awardTypeID != (int)CommonDefine.ItemSerialize.ITEM_SERIALIZE_MONEY)//type为1，就是金币
                    {
                        int releaseOwnNum = CData.item.GetAmountByTypeID(releases[i].awardTypeID);
                        // True at the first item whose owned count is below the requirement and
                        // whose CChannelData channel flag for that type is set; enough materials,
                        // or shortfalls without the flag, give false.
                        if (releaseOwnNum < releases[i].awardValue && Singleton<CChannelData>.singleton.GetItemChannelFlag(releases[i].awardTypeID))		// 拥有数量 小于 需求数量
                        {
                            return true;
                        }
                    }
                }
                
            }
        }
        return false;
    }
    public bool IsCanUpdateLevel()
    {
		// Only roles below the player's level can level up; at or above it the answer is false
		// without counting items.
		if (nLevel < CData.playerInfo.nLev) {
			// 升至下一级需要的总经验值
			int needEXP = CConfig.LevUp.GetRoleExp (nLevel + 1);

			// 背包拥有的武将经验材料所加的总经验值
			int ownEXP = 0;
			// Adds amount times EXP per item over the role EXP items in config order and stops as
			// soon as the total reaches the requirement; e.g. need 500, 3 items of 100 give 300,
			// then 2 of 150 reach 600 and return true. No EXP items gives false.
			List<int> itemsExpDef = CConfig.ItemType.GetRoleEXPItems ();
			for (int i = 0; i < itemsExpDef.Count; ++i) {
                int itemAmount = CData.item.GetAmountByTypeID(itemsExpDef[i]);
				int itemAddEXP = CConfig.ItemType.GetItemAddEXP (itemsExpDef [i]);
				ownEXP += itemAmount * itemAddEXP;
				if (ownEXP >= needEXP) {
					return true;
				}
			}
		}
		return false;
    }
    public bool IsCanUpgradeStar()
    {
        // Requires the star-upgrade function to be open, a type config, a next big-star config and
        // that the role is not at max star; any failing condition gives false.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_UPDATE_STAT))
        {
            return false;
        }
        CRoleTypeUnitConfig currStarRoleConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        if (currStarRoleConfig != null)
        {
            CRoleTypeUnitConfig nextStarRoleConfig = CConfig.RoleType.GetNextBigStarConfigByID(nTypeID);
            if (nextStarRoleConfig != null && !IsMaxStar())
            {
                // The cost config is keyed by the next star's type ID, not the current one.
                CRoleUpgradeStarUnitConfig releaseConfig = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig(nextStarRoleConfig.nID);
                if (releaseConfig != null)
                {
                    // Checks in order money, then fragments of this role's FragMentTypeID, then
                    // each extra material; too few fragments give false without checking
                    // materials.
                    if (CData.playerInfo.nMoney < releaseConfig.GetMoneyCost())
                    {
                        return false;
                    }
                    int own = CData.item.GetAmountByTypeID(FragMentTypeID);
                    if (own >= releaseConfig.nFragmentAmount)
                    {
                        bool b_enough = true;
                        List<AwardInfo> storeConfiglist = releaseConfig.GetMaterials();
                        for (int i = 0; i < storeConfiglist.Count; i++)
                        {
                            // Extra materials are counted with Utils.GetItemTotalAmount rather
                            // than the bag count used for fragments; the first shortfall ends the
                            // loop with false.
                            int ownNum = Utils.GetItemTotalAmount(storeConfiglist[i].awardTypeID);
                            if (ownNum < storeConfiglist[i].awardValue)
                            {
                                b_enough = false;
                                break;
                            }
                        }
                        return b_enough;
                    }
                }
            }
        }
        
        return false;
    }
    /// <summary>
    /// Time of the last force query on RealTime.time; IsCanSearchForce treats 0 as never queried.
    /// </summary>
    private float m_lastSearchForceTime = 0.0f;
    public bool IsCanActionEquipments()
    {
        // Checks run in this order and the first true result returns: free equipment for an empty
        // slot, strengthening, star upgrade, breach, then treasure washing.
        if(IsCanUseEquipment())
        {
            return true;
        }
        if(IsCanEquipmentStrength())
        {
            return true;
        }
        if(IsCanEquipmentUpgradeStar())
        {
            return true;
        }
        if(IsCanEquipmentBreach())
        {
            return true;
        }
        if (IsHasTreasureCanWash())
        {
            return true;
        }
        
        return false;
    }
    public bool IsCanUseEquipment()
    {
        // True as soon as any changeable position reported by CData.item can take an item; no
        // positions gives false.
        List<int> positions = CData.item.GetAllChangePostion();
        for(int i = 0;i < positions.Count;i++)
        {
            if(IsCanUseEquipment(positions[i]))
            {
                return true;
            }
        }
        return false;
    }
    //判断 第posIndex 装备位 是否可替换装备
    public bool IsCanUseEquipment(int nPosIndex)
    {
        // Only an empty slot can be suggested; a slot that already holds an item returns false.
        CItemUnitData haveEquip = CData.item.GetRoleEqumentByPos(nID, nPosIndex);
        if(haveEquip == null)
        {
            List<CItemUnitData> itemDating = new List<CItemUnitData>();
            // Treasure slots 1 to 4 look for treasures in the group CConfig.RoleOriginal assigns
            // to that position for this type, so the candidates depend on both nTypeID and the
            // slot.
            if(nPosIndex == (int)CommonDefine.EIttemEqumentType.ITEM_POS_TYPE_TREASURE_1 ||
                nPosIndex == (int)CommonDefine.EIttemEqumentType.ITEM_POS_TYPE_TREASURE_2 ||
                nPosIndex == (int)CommonDefine.EIttemEqumentType.ITEM_POS_TYPE_TREASURE_3 ||
                nPosIndex == (int)CommonDefine.EIttemEqumentType.ITEM_POS_TYPE_TREASURE_4)
            {
                int trsKindType = (int)CommonDefine.EItemType.ITEM_TYPE_TREASURE;
                int groupType = CConfig.RoleOriginal.GetTreasureGroupTypeByPos(nTypeID, nPosIndex);
                itemDating = CData.item.GetTreasuresByGroup(trsKindType, groupType, null, true);
            }
			else if (nPosIndex == (int)CommonDefine.EIttemEqumentType.ITEM_POS_TYPE_ARMOR)    //战甲不计算
			{
				//不处理
			}
            else
            {
                // Other slots ask CData.item for equipment matching the position; the armor slot
                // is left out and keeps an empty list, so it never reports true.
                itemDating = CData.item.GetEqumentByPos(nPosIndex, false);
            }
            if(itemDating.Count > 0)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsCanEquipmentStrength()
    {
        // Strengthening considers only worn equipment, not treasures; true at the first item that
        // can strengthen.
        List<CItemUnitData> lst = CData.item.GetRoleEquipments(nID);
        for(int i = 0;i < lst.Count;i++)
        {
            if(lst[i].IsCanStrength())
            {
                return true;
            }
        }
        return false;
    }
    public bool IsCanEquipmentUpgradeStar()
    {
        // Gated by the equipment star function; equipment is checked first, then the role's
        // treasures, stopping at the first that can upgrade.
        if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR))
        {
            return false;
        }
        List<CItemUnitData> lst = CData.item.GetRoleEquipments(nID);
        for(int i = 0;i < lst.Count;i++)
        {
            if(lst[i].IsCanUpgradeStar())
            {
                return true;
            }
        }
        lst = CData.item.GetRoleTreasureList(nID);
        for(int i = 0;i < lst.Count;i++)
        {
            if(lst[i].IsCanUpgradeStar())
            {
                return true;
            }
        }
        return false;
    }
    public bool IsCanEquipmentBreach()
    {
        // Breach, like strengthening, looks only at worn equipment.
        List<CItemUnitData> lst = CData.item.GetRoleEquipments(nID);
        for(int i = 0;i < lst.Count;i++)
        {
            if(lst[i].IsCanBreach())
            {
                return true;
            }
        }
        return false;
    }
    public bool IsHasTreasureCanWash()
    {
        return false;
    }
    public bool IsCanUpgradeTalent()
    {
        // Needs the talent function open and a positive talent point balance before any talent is
        // inspected.
        if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_TALENT))
        {
            return false;
        }
        if(CData.playerInfo.nTalent <= 0)
        {
            return false;
        }
        List<int> talents = GetTalents();
        for(int i = 0;i < talents.Count;i++)
        {
            // Each talent is split into a config ID and a position, e.g. 12003 gives config 12 and
            // position 3; the cost row is looked up with position + 1, here 4.
            int costType = talents[i] / 1000;
            int positon = talents[i] % 1000;
            CRoleTalentUnitConfig tconfig = CConfig.RoleTalent.GetConfigByID(costType);
            if(tconfig != null)
            {
                CRoleUnitData rd = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
                if (rd != null)
                {
                    CRoleTalentCostUnitConfig rtc = CConfig.RoleTalentCost.GetConfigByInfo(tconfig.nCostType, positon + 1);
                    // A talent can upgrade when its cost row exists and level, talent points and
                    // money all meet the row's requirements; the first such talent returns true.
                    if (rtc != null && rd.nLevel >= rtc.nReqLevel && CData.playerInfo.nTalent >= rtc.nReqTelentPoint && CData.playerInfo.nMoney >= rtc.nReqMoney)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsHaveNewFate()
    {
        return false;
    }
    public bool IsMaxStar()
    {
        // Star steps are separate type IDs, so the role is at max star when nTypeID reaches the
        // original config's max type ID; without that config it is not treated as max.
        CRoleOriginalItemUnitConfig roic = CConfig.RoleOriginal.GetRoleOriginalConfigByRoleTypeID(nTypeID);
        if(roic != null)
        {
            return nTypeID>=roic.nRoleTypeMaxID;
        }
        return false;
    }

    #region 属性计算
    private float GetAdditionNum(int nValue, bool isPercent)
    {
        float dim = 10.0f;
        // Percent values are stored in tenths: 125 gives 12.5; non-percent values pass through
        // unchanged.
        return isPercent ? nValue*1.0f/dim : nValue;
    }



    public int GetLife(int nRoleLevel = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if(reConfig != null)
        {
            if (nRoleLevel == 0)
            {
                // Life = initial life + growth / 1000 * level, truncated; nRoleLevel 0 uses the
                // role's own nLevel. E.g. init 2000, growth 1500, level 10 gives 2015.
                ret += reConfig.nInitLife + reConfig.nLifeGrow * 1.0f / SP * nLevel;
            }
            else
            {
                ret += reConfig.nInitLife + reConfig.nLifeGrow * 1.0f / SP * nRoleLevel;
            }
        }
        return (int)ret;
    }
    /*
     * 总的普通攻击力 = 英姿物理攻击力 + 英姿智慧魔法攻击力
     */
    public int GetNormalAttack()
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Sum of physical and magic attack at the role's own level; 0 when nTypeID has no
            // config.
            ret = GetPhysicalAttack() + GetMagicAttack();
        }
        return (int)ret;
    }

    public int GetFirstNormalAttack(int nAttribData = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Scales a base attack by the first-step factor / 1000; a positive nAttribData
            // replaces GetNormalAttack as the base. E.g. base 300 with factor 800 gives 240.
            if (nAttribData > 0)
                ret = nAttribData * reConfig.nAttackOneStepFactor * 1.0f / SP;
            else
                ret = GetNormalAttack() * reConfig.nAttackOneStepFactor * 1.0f / SP;
        }
        return (int)ret;
    }
    public int GetSecendNormalAttack(int nAttribData = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Same rule as the first step, using nAttackTwoStepFactor.
            if (nAttribData > 0)
                ret = nAttribData * reConfig.nAttackTwoStepFactor * 1.0f / SP;
            else
                ret = GetNormalAttack() * reConfig.nAttackTwoStepFactor * 1.0f / SP;
        }
        return (int)ret;
    }
    public int GetThirdNormalAttack(int nAttribData = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            if (nAttribData > 0)
                ret = nAttribData * reConfig.nAttackThreeStepFactor * 1.0f / SP;
            else
                ret = GetNormalAttack() * reConfig.nAttackThreeStepFactor * 1.0f / SP;
        }
        return (int)ret;
    }
    public int GetPhysicalAttack(int nRoleLevel = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Physical attack = (initial power + growth / 1000 * level) * transfer factor / 1000.
            // E.g. power 100, growth 2000, level 20 gives 140, and factor 1500 makes 210.
            if (nRoleLevel == 0)
                ret += (reConfig.nInitPower + reConfig.nPowerGrow * 1.0f / SP * nLevel) * reConfig.nPowerTranferFactor*1.0f / SP;
            else
                ret += (reConfig.nInitPower + reConfig.nPowerGrow * 1.0f / SP * nRoleLevel) * reConfig.nPowerTranferFactor * 1.0f / SP;
        }
        return (int)ret;
    }
    public int GetMagicAttack(int nRoleLevel = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Same shape as physical attack using the intelligence values; nRoleLevel 0 again
            // means the role's own level.
            if (nRoleLevel == 0)
                ret += (reConfig.nInitIntelligence + reConfig.nIntelligenceGrow * 1.0f / SP * nLevel) * reConfig.nIntelligenceTranferFactor * 1.0f / SP;
            else
                ret += (reConfig.nInitIntelligence + reConfig.nIntelligenceGrow * 1.0f / SP * nRoleLevel) * reConfig.nIntelligenceTranferFactor * 1.0f / SP;
        }
        return (int)ret;
    }

    public int GetPhysicalDefense(int nRoleLevel = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Defense grows like life: initial value plus growth / 1000 per level, truncated to
            // int.
            if (nRoleLevel == 0)
                ret += reConfig.nInitDefense + reConfig.nDefenseGrow * 1.0f / SP * nLevel;
            else
                ret += reConfig.nInitDefense + reConfig.nDefenseGrow * 1.0f / SP * nRoleLevel;
        }
        return (int)ret;
    }
    public int GetMagicDefense(int nRoleLevel = 0)
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Magic defense uses the policy values with the same formula as physical defense.
            if (nRoleLevel == 0)
                ret += reConfig.nInitPolicy + reConfig.nPolicyGrow * 1.0f / SP * nLevel;
            else
                ret += reConfig.nInitPolicy + reConfig.nPolicyGrow * 1.0f / SP * nRoleLevel;
        }
        return (int)ret;
    }
    public float GetMoveSpeed()
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            ret += reConfig.nInitMoveSpeed;
        }
        // Speed is stored in tenths: a config value of 55 gives 5.5; no config gives 0.
        return ret/10.0f;
    }
    public float GetPhysicalThrough()
    {
        return 0;
    }
    public float GetMagicThrough()
    {
        return 0;
    }
    public float GetPhysicalVampire()
    {
        return 0;
    }
    public float GetMagicVampire()
    {
        return 0;
    }
    public float GetCrit()
    {
        return 0;
    }
    public float GetCritDamage()
    {
        return 0;
    }
    public float GetAttackSpeed()
    {
        return 0;
    }
    public float GetSkillCoolTime()
    {
        return 0;
    }
    public float GetNormalAttackAdd()
    {
        return 0;
    }
    public float GetPhysicalProtective()
    {
        return 0;
    }
    public float GetMagicProtective()
    {
        return 0;
    }
    public float GetPhysicalRebound()
    {
        return 0;
    }
    public float GetMagicRebound()
    {
        return 0;
    }
    public float GetCounterDamageCrit()
    {
        return 0;
    }
    public float GetCounterCrit()
    {
        return 0;
    }
    public float GetLifeRecover()
    {
        return 0;
    }
    public float GetHit()
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Hit is stored per 1000 and returned as a percentage: 50 becomes 0.05, then 5.
            ret += (reConfig.nInitHit * 1.0f / SP) * 100f;
        }
        return ret;
    }
    public float GetDodge()
    {
        CRoleTypeUnitConfig reConfig = CConfig.RoleType.GetRoleTypeByID(nTypeID);
        float ret = 0;
        if (reConfig != null)
        {
            // Dodge uses the same per-1000 to percentage conversion as GetHit.
            ret += (reConfig.nInitDodge * 1.0f / SP) * 100f; 
        }
        return ret;
    }
    #endregion
}
