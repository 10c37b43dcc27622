/*
 * Wraps one item instance held as plain fields and answers display and upgrade questions about it.
 * It does so by joining those fields with config tables (CConfig.*) and the current player's state
 * (CData.playerInfo, CData.role, CData.item). Most queries start by looking up the type config by
 * nItemTypeID, and fall back to 0, false or an empty string when that lookup fails. Upgrade checks
 * are layered: IsEquipment or IsTreasure gates them first, then a function-open check, then level
 * caps from GetMaxStrengthLevel, then material checks on the next tier's config. Position 7 takes
 * a separate quality-based route for strengthen caps, breakthrough and naming.
 */
using System.Collections.Generic;


/// <summary>
/// The class caches no config, so every property and query looks the tables up again on each call.
/// </summary>
public class CItemUnitData
{
	// Equipment slots in the order of the role panel's icons; the values are nPosition's
	// (CItemData.POS_*): 7 is the god weapon (POS_ARTIFACT), 8-11 the four treasure slots.
	public enum POSITION_TYPE
	{
		WEAPON = 1,
		DRESS,
		SHOES,
		HAT,
		NECKLACE,
		BELT,
		GOD_WEAPON,
		FAIRY,
		MAGIC,
		TREASURE,
		INHONOUR,
	}

	public long								nItemID;
	public int								nItemTypeID;
	public long								nOwnerID;
	/// <summary>
	/// Id looked up in CData.role to pick role-specific star configs; when no role has this id,
	/// role type 0 is used instead.
	/// </summary>
	public long								nSaverID;
	public int								nAmount;
	/// <summary>
	/// The next step's config is always fetched as nStrengthLev + 1, so a missing row there means
	/// the strengthen ceiling is reached (IsMaxStrengthen).
	/// </summary>
	public int								nStrengthLev;
	public int								nStar;
	/// <summary>
	/// The value 7 switches strengthen caps, breakthrough, EXP totals and naming to the
	/// quality-based branches below.
	/// </summary>
	public int								nPosition;
	public int								nQuality;
	/// <summary>
	/// IsCanStrength counts this as enough only when it is strictly greater than the next level's
	/// requirement.
	/// </summary>
	public int								nStrengthExp;
	public int								nBreakThroughLev;
	public int								nWashLife;
	public int								nWashPhysicalAttack;
	public int								nWashPhysicalDefense;
	public int								nWashMagicAttack;
	public int								nWashMagicDefense;
	public int								nWashLiftRandom;
	public int								nWashPhysicalAttackRandom;
	public int								nWashPhysicalDefenseRandom;
	public int								nWashMagicAttackRandom;
	public int								nWashMagicDefenseRandom;
	/// <summary>
	/// Forms part of the key that selects the ItemReal wash config, together with quality, specific
	/// type and the gold heart id.
	/// </summary>
	public int								nRefineCnt;
	/// <summary>
	/// Five type/value pairs read by index 0-4 through GetRefineAttribType and
	/// GetRefineAttribValue; a type of 0 or less marks an empty slot for GetWashAttribs.
	/// </summary>
	public int								nRefineAttribType_1;
	public int								nRefineAttribValue_1;
	public int								nRefineAttribType_2;
	public int								nRefineAttribValue_2;
	public int								nRefineAttribType_3;
	public int								nRefineAttribValue_3;
	public int								nRefineAttribType_4;
	public int								nRefineAttribValue_4;
	public int								nRefineAttribType_5;
	public int								nRefineAttribValue_5;
	public int                              nVisualScore;

    public CItemUnitData()
    {
    }

    /// <summary>
    /// The icon id is chosen in order. First comes the star icon (nNewIcon) for this type, the
    /// saver's role type and nStar, when that row exists. Next comes the type's own nLookFace. If
    /// the type itself is unknown, the raw nItemTypeID is returned.
    /// </summary>
    public int nLookFace
    {
        get
        {
            CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
            if (cfg != null)
            {
                CItemUpgradeStarUnitConfig subCfg = null;
                CRoleUnitData subData = CData.role.GetRoleByID(this.nSaverID);
                if (subData != null)
                {
                    subCfg = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(this.nItemTypeID, subData.RoleType, this.nStar);
                }
                else
                {
                    subCfg = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(this.nItemTypeID, 0, this.nStar);
                }
                if (subCfg != null)
                {
                    return subCfg.nNewIcon;
                }
                return cfg.nLookFace;
            }
            return this.nItemTypeID;
        }
    }

    /// <summary>
    /// Returns 0 for unknown types; IsEquipment and IsTreasure test the same config value.
    /// </summary>
    public int PageType
    {
        get
        {
            CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
            if (cfg != null)
            {
                return cfg.nPageType;
            }
            return 0;
        }
    }

    /// <summary>
    /// Role type of the role whose id equals nSaverID, or 0 when CData.role has no such role.
    /// </summary>
    public int SaverRoleType
    {
        get
        {
            CRoleUnitData subData = CData.role.GetRoleByID(this.nSaverID);
            if (subData != null)
            {
                return subData.RoleType;
            }
            return 0;
        }
    }

    /// <summary>
    /// Returns 0 for unknown types. It is combined with quality as a key into the ItemReal wash
    /// tables, and the value 7 allows strengthening with EXP items.
    /// </summary>
    public int SpecificType
    {
        get
        {
            CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
            if (cfg != null)
            {
                return cfg.nSpecificType;
            }
            return 0;
        }
    }

    public string GetItemTypeName()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.GetItemTypeName();
        }
        return string.Empty;
    }

    public string GetPositionName()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.GetPositionName();
        }
        return string.Empty;
    }

    public int GetBaseAttribTypeID()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.nAttribTypeID;
        }
        return 0;
    }

    /// <summary>
    /// Builds one text entry per filled refine slot, joined by newlines and coloured by tier. A
    /// negative nGoldHeart means the current player's gold heart id is used, so passing another id
    /// shows tiers for that library instead. If no wash config matches quality, specific type,
    /// refine count and that id, the result is empty even when the slots hold values.
    /// </summary>
    public string GetWashAttribs(int nGoldHeart = -1)
    {
        string result = string.Empty;
        int nLibIndex = (nGoldHeart >= 0) ? nGoldHeart : CData.playerInfo.GetGoldHeartID();
        CItemRealUnitConfig cfg = CConfig.ItemReal.GetConfigByInfo(this.nQuality, this.SpecificType, this.nRefineCnt, nLibIndex);
        if (cfg != null)
        {
            // Slots are scanned from 0 to 4. A newline is added before each slot with a positive
            // type, except the first one found.
            for (int i = 0; i < 5; i++)
            {
                int nAttribType = this.GetRefineAttribType(i);
                if (nAttribType > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "\n";
                    }
                    result += this.GetWashAttrib(cfg, this.GetRefineAttribType(i), this.GetRefineAttribValue(i));
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Formats one refine attribute via AttribEnum and colours it by tier. A type or value of 0 or
    /// less yields an empty string. The tier comes from the ItemRealLib row for the config's
    /// library index and this attribute type. The first of the ranges, checked in order, that
    /// contains the value decides the tier. Overlapping ranges therefore resolve to the earlier
    /// tier, and a value inside no range gets tier 1.
    /// </summary>
    private string GetWashAttrib(CItemRealUnitConfig cfg, int nAttribType, int nAttribValue)
    {
        string result;
        int nLevel;
        if (nAttribType > 0 && nAttribValue > 0)
        {
            string attrib = CConfig.AttribEnum.GetAttribString(nAttribType, nAttribValue, string.Empty, ": +");
            nLevel = 1;
            // With no wash config or no library row for this attribute type, the text is returned
            // without quality colouring.
            if (cfg != null)
            {
                CItemRealLibUnitConfig subCfg = CConfig.ItemRealLib.GetConfigByInfo(cfg.nLibIndex, nAttribType);
                if (subCfg != null)
                {
                    // Example: with range 1 = 1..10 and range 2 = 11..20, a value of 15 fails the
                    // first test and matches the second, giving level 2.
                    if (nAttribValue >= subCfg.nValMin_1 && nAttribValue <= subCfg.nValMax_1)
                    {
                        nLevel = 1;
                    }
                    else if (nAttribValue >= subCfg.nValMin_2 && nAttribValue <= subCfg.nValMax_2)
                    {
                        nLevel = 2;
                    }
                    else if (nAttribValue >= subCfg.nValMin_3 && nAttribValue <= subCfg.nValMax_3)
                    {
                        nLevel = 3;
                    }
                    else if (nAttribValue >= subCfg.nValMin_4 && nAttribValue <= subCfg.nValMax_4)
                    {
                        nLevel = 4;
                    }
                    else if (nAttribValue >= subCfg.nValMin_5 && nAttribValue <= subCfg.nValMax_5)
                    {
                        nLevel = 5;
                    }
                    else if (nAttribValue >= subCfg.nValMin_6 && nAttribValue <= subCfg.nValMax_6)
                    {
                        nLevel = 5;
                    }
                    else
                    {
                        nLevel = 1;
                    }
                    attrib = CStringUtils.GetStringByQuality(attrib, nLevel);
                }
            }
            result = attrib;
        }
        else
        {
            result = string.Empty;
        }
        return result;
    }

    public string GetDesc()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.strDesc;
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps slot index 0-4 onto the numbered fields _1 to _5; any other index returns 0, which
    /// GetWashAttribs reads as an empty slot.
    /// </summary>
    public int GetRefineAttribType(int nIndex)
    {
        int result;
        if (0 == nIndex)
        {
            result = this.nRefineAttribType_1;
        }
        else if (1 == nIndex)
        {
            result = this.nRefineAttribType_2;
        }
        else if (2 == nIndex)
        {
            result = this.nRefineAttribType_3;
        }
        else if (3 == nIndex)
        {
            result = this.nRefineAttribType_4;
        }
        else if (4 == nIndex)
        {
            result = this.nRefineAttribType_5;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Uses the same index mapping as GetRefineAttribType, so a type and its value are fetched with
    /// one index; out-of-range indexes return 0.
    /// </summary>
    public int GetRefineAttribValue(int nIndex)
    {
        int result;
        if (0 == nIndex)
        {
            result = this.nRefineAttribValue_1;
        }
        else if (1 == nIndex)
        {
            result = this.nRefineAttribValue_2;
        }
        else if (2 == nIndex)
        {
            result = this.nRefineAttribValue_3;
        }
        else if (3 == nIndex)
        {
            result = this.nRefineAttribValue_4;
        }
        else if (4 == nIndex)
        {
            result = this.nRefineAttribValue_5;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// nVisualQuality and nVisualStar override nQuality and nStar when above -1, so another tier
    /// can be named without changing the item. Equipment of specific type 7 takes the star table's
    /// name for its partner role type. The quality table's suffix is added after "+" when it is
    /// non-empty, and isUseQueryColor wraps the result in the quality colour. Other items, and
    /// type-7 items with no star row, fall through to the type's base name.
    /// </summary>
    public string GetItemName(bool isUseQueryColor = true, int nVisualQuality = -1, int nVisualStar = -1)
    {
        int queryQuality = (nVisualQuality > -1) ? nVisualQuality : this.nQuality;
        int queryStar = (nVisualStar > -1) ? nVisualStar : this.nStar;
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        int partnerType;
        if (cfg != null)
        {
            if (cfg.nPageType == 1 && cfg.nSpecificType == 7)
            {
                // The partner role type comes from the item type, not from nSaverID, so this name
                // does not depend on which role holds the item.
                partnerType = CConfig.RoleOriginal.GetRolePartnerTypeByArtifactTypeID(this.nItemTypeID);
                CItemUpgradeStarUnitConfig subCfg = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(cfg.nID, partnerType, queryStar);
                if (subCfg != null)
                {
                    CItemUpgradeQualityUnitConfig qualitySubCfg = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(cfg.nID, queryQuality);
                    if (qualitySubCfg != null)
                    {
                        if (isUseQueryColor)
                        {
                            if (qualitySubCfg.strNameEX.Length > 0)
                            {
                                return CStringUtils.GetStringByItemQuality(Utils.FormatString(new object[]
                                {
                                    subCfg.strNewName,
                                    "+",
                                    qualitySubCfg.strNameEX
                                }), queryQuality);
                            }
                            return CStringUtils.GetStringByItemQuality(subCfg.strNewName, queryQuality);
                        }
                        // Without colour, the star name is returned with the quality suffix
                        // appended when it is non-empty.
                        if (qualitySubCfg.strNameEX.Length > 0)
                        {
                            return Utils.FormatString(new object[]
                            {
                                subCfg.strNewName,
                                "+",
                                qualitySubCfg.strNameEX
                            });
                        }
                        return subCfg.strNewName;
                    }
                    else
                    {
                        if (isUseQueryColor)
                        {
                            return CStringUtils.GetStringByItemQuality(subCfg.strNewName, queryQuality);
                        }
                        return subCfg.strNewName;
                    }

                }
            }
            // Slot 7 is coloured by the query quality even when isUseQueryColor is false.
            if (7 == nPosition)
            {
                return CStringUtils.GetStringByItemQuality(cfg.strName, queryQuality);
            }
            // The colour here comes from the type config's parameterless GetColorName, so
            // nVisualQuality has no effect on this branch.
            if (isUseQueryColor)
            {
                return cfg.GetColorName();
            }
            return cfg.strName;
        }
        return string.Empty;
    }

    public int GetEXPAdd()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.nEXP;
        }
        return 0;
    }

    /// <summary>
    /// Page type 1 marks equipment; an unknown type is neither equipment nor treasure.
    /// </summary>
    public bool IsEquipment()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.nPageType == 1;
        }
        return false;
    }

    /// <summary>
    /// Page types 17 and 18 both count as treasure.
    /// </summary>
    public bool IsTreasure()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        if (cfg != null)
        {
            return cfg.nPageType == 17 || cfg.nPageType == 18;
        }
        return false;
    }

    /// <summary>
    /// Returns true when one more strengthen step is possible now. The gates are checked in order:
    /// equipment, strengthen function open, the god-weapon function as well for slot 7, a level
    /// below both GetMaxStrengthLevel and the player level, and a config for nStrengthLev + 1.
    /// Example: strengthen level 9, cap 10 and player level 20 lead to a check of the level-10
    /// config.
    /// </summary>
    public bool IsCanStrength()
    {
        bool result;
        if (this.IsEquipment())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
            {
                result = false;
            }
            else if (7 == this.nPosition && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_GOD_WEAPON))
            {
                result = false;
            }
            else if (this.nStrengthLev >= this.GetMaxStrengthLevel())
            {
                result = false;
            }
            else if (this.nStrengthLev >= CData.playerInfo.nLev)
            {
                result = false;
            }
            else
            {
                CItemStrengthUnitConfig subConfig = CConfig.ItemStrength.GetItemStrength(this.nItemTypeID, this.nStrengthLev + 1);
                if (subConfig == null)
                {
                    result = false;
                }
                else if (1 == subConfig.nStrengthType)
                {
                    result = CData.playerInfo.nMoney >= subConfig.nMoneyCost;
                }
                else if (this.nStrengthExp > subConfig.nStrengthExp)
                {
                    result = true;
                }
                else
                {
                    List<CItemUnitData> list = new List<CItemUnitData>();
                    if (this.SpecificType == 7)
                    {
                        list = CData.item.GetArtifactStrengthEXPItems();
                    }
                    result = list.Count > 0;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns true only when no strengthen config exists for nStrengthLev + 1. Non-equipment, or a
    /// closed strengthen function, gives false rather than true.
    /// </summary>
    public bool IsMaxStrengthen()
    {
        bool result;
        if (this.IsEquipment())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
            {
                result = false;
            }
            else
            {
                CItemStrengthUnitConfig subConfig = CConfig.ItemStrength.GetItemStrength(this.nItemTypeID, this.nStrengthLev + 1);
                if (subConfig == null)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns true when the item sits at its current strengthen cap and the next step is
    /// affordable now. At the absolute ceiling, only slot 7 continues, via quality upgrade.
    /// Otherwise the level must be at least the cap (a cap of 0 or less blocks) and no higher than
    /// the player level. Equality with the player level passes here, while IsCanStrength requires
    /// the level to be strictly below it.
    /// </summary>
    public bool IsCanBreach()
    {
        bool result;
        if (this.IsEquipment())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
            {
                result = false;
            }
            else if (this.IsMaxStrengthen())
            {
                if (this.nPosition == 7)
                {
                    result = this.IsCanUpgradeQuality();
                    return result;
                }
                result = false;
            }
            else
            {
                // Example: cap 20, strengthen level 20 and player level 25 pass all three tests
                // and go on to materials; strengthen level 19 stops at the second test.
                int cost_lev_next = this.GetMaxStrengthLevel();
                if (cost_lev_next <= 0)
                {
                    result = false;
                }
                else if (this.nStrengthLev < cost_lev_next)
                {
                    result = false;
                }
                else if (this.nStrengthLev > CData.playerInfo.nLev)
                {
                    result = false;
                }
                else if (this.nPosition == 7)
                {
                    result = this.IsCanUpgradeQuality();
                }
                else
                {
                    // Uses the row for the current breakthrough level, falling back to the type's
                    // base row; GetMaxStrengthLevel reads its cap from the same pair. Every
                    // consume in the row must be met.
                    CItemBreakThroughUnitConfig config = CConfig.ItemBreakThrough.GetData(this.nItemTypeID, this.nBreakThroughLev);
                    if (config == null)
                    {
                        config = CConfig.ItemBreakThrough.GetBaseConfig(this.nItemTypeID);
                    }
                    if (config != null)
                    {
                        List<AwardInfo> consumeList = config.GetConsumes();
                        for (int i = 0; i < consumeList.Count; i++)
                        {
                            if (!consumeList[i].IsMaterialMeet())
                            {
                                result = false;
                                return result;
                            }
                        }
                    }
                    result = true;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Applies the same gates as IsCanBreach without the material checks, so it tells whether the
    /// item is waiting on a breakthrough rather than whether one is affordable. At the ceiling,
    /// slot 7 needs only a config for quality nQuality + 1.
    /// </summary>
    public bool IsNeedBreach()
    {
        bool result;
        if (this.IsEquipment())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
            {
                result = false;
            }
            else if (this.IsMaxStrengthen())
            {
                if (this.nPosition == 7)
                {
                    CItemUpgradeQualityUnitConfig subCfg = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(this.nItemTypeID, this.nQuality + 1);
                    if (subCfg != null)
                    {
                        result = true;
                        return result;
                    }
                }
                result = false;
            }
            else
            {
                int cost_lev_next = this.GetMaxStrengthLevel();
                if (cost_lev_next <= 0)
                {
                    result = false;
                }
                else if (this.nStrengthLev < cost_lev_next)
                {
                    result = false;
                }
                else if (this.nStrengthLev > CData.playerInfo.nLev)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns true when a breakthrough is needed and at least one required material has a channel
    /// flag in the CChannelData singleton; one flagged material is enough. Slot 7 checks the next
    /// quality's materials and also requires the player level set for the current quality. Other
    /// slots check the breakthrough consumes.
    /// </summary>
    public bool IsHasSweepBreachMaterals()
    {
        bool result;
        if (this.IsNeedBreach())
        {
            if (7 == this.nPosition)
            {
                CItemUpgradeQualityUnitConfig subCfg = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(this.nItemTypeID, this.nQuality + 1);
                if (subCfg != null)
                {
                    int needPlayerLv = CConfig.Config.GetEquipUpgradeQualityNeedLevel(this.nQuality);
                    if (needPlayerLv <= CData.playerInfo.nLev)
                    {
                        List<AwardInfo> materialList = subCfg.GetMaterials();
                        for (int i = 0; i < materialList.Count; i++)
                        {
                            if (Singleton<CChannelData>.singleton.GetItemChannelFlag(materialList[i].awardTypeID))
                            {
                                result = true;
                                return result;
                            }
                        }
                    }
                }
            }
            else
            {
                CItemBreakThroughUnitConfig config = CConfig.ItemBreakThrough.GetData(this.nItemTypeID, this.nBreakThroughLev);
                if (config == null)
                {
                    config = CConfig.ItemBreakThrough.GetBaseConfig(this.nItemTypeID);
                }
                if (config != null)
                {
                    List<AwardInfo> consumeList = config.GetConsumes();
                    for (int j = 0; j < consumeList.Count; j++)
                    {
                        if (Singleton<CChannelData>.singleton.GetItemChannelFlag(consumeList[j].awardTypeID))
                        {
                            result = true;
                            return result;
                        }
                    }
                }
            }
        }
        result = false;
        return result;
    }

    /// <summary>
    /// Treasure only. A wash config must exist for the current quality, specific type, refine count
    /// and the player's gold heart id, and the owned total of its material must reach
    /// nMaterialAmount. Example: 5 required with 5 owned gives true; 4 owned gives false.
    /// </summary>
    public bool IsCanWash()
    {
        bool result;
        if (this.IsTreasure())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_WASH))
            {
                result = false;
            }
            else
            {
                CItemRealUnitConfig cfg = CConfig.ItemReal.GetConfigByInfo(this.nQuality, this.SpecificType, this.nRefineCnt, CData.playerInfo.GetGoldHeartID());
                if (cfg != null)
                {
                    int haveMaterialAmount = Utils.GetItemTotalAmount(cfg.nMaterialTypeID);
                    if (haveMaterialAmount >= cfg.nMaterialAmount)
                    {
                        result = true;
                        return result;
                    }
                }
                result = false;
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Slot 7 takes the limit set for its quality, or the global maximum when that limit is 0 for a
    /// quality above 0. Quality 0 with no limit stays 0, which makes IsCanStrength false and blocks
    /// the cap-based branches of IsCanBreach and IsNeedBreach.
    /// </summary>
    public int GetMaxStrengthLevel()
    {
        int max_level = 0;
        if (7 == this.nPosition)
        {
            max_level = CConfig.Config.GetEquipStrengthLevelLimit(this.nQuality);
            if (0 == max_level && this.nQuality > 0)
            {
                max_level = CConfig.Config.GetMaxEquipStrengthLevel();
            }
        }
        else
        {
            // Other slots read the cap from the breakthrough row for nBreakThroughLev, falling
            // back to the base row; with neither row, the cap is 0.
            CItemBreakThroughUnitConfig subCfg = CConfig.ItemBreakThrough.GetData(this.nItemTypeID, this.nBreakThroughLev);
            if (subCfg != null)
            {
                max_level = subCfg.lev;
            }
            else
            {
                CItemBreakThroughUnitConfig subCfg2 = CConfig.ItemBreakThrough.GetBaseConfig(this.nItemTypeID);
                if (subCfg2 != null)
                {
                    max_level = subCfg2.lev;
                }
            }
        }
        return max_level;
    }

    /// <summary>
    /// Equipment looks up the star config for nStar + 1 under the saver's role type and needs every
    /// material met. Any non-equipment item, not only a treasure, takes the treasure branch. There,
    /// the row for the current star gives nNextID, and the row it points to supplies the materials.
    /// A missing current or next row gives false.
    /// </summary>
    public bool IsCanUpgradeStar()
    {
        bool result;
        if (this.IsEquipment())
        {
            if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR))
            {
                result = false;
            }
            else
            {
                CItemUpgradeStarUnitConfig cfg = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(this.nItemTypeID, this.SaverRoleType, this.nStar + 1);
                if (cfg != null)
                {
                    List<AwardInfo> materialList = cfg.GetMaterials();
                    for (int i = 0; i < materialList.Count; i++)
                    {
                        if (!materialList[i].IsMaterialMeet())
                        {
                            result = false;
                            return result;
                        }
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
        }
        else if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR))
        {
            result = false;
        }
        else
        {
            CTreasureUpgradeUnitConfig subCfg = CConfig.TreasureUpgrade.GetConfigByInfo(this.nItemTypeID, this.nStar);
            if (subCfg != null)
            {
                CTreasureUpgradeUnitConfig upSubCfg = CConfig.TreasureUpgrade.GetUnitByID(subCfg.nNextID);
                if (upSubCfg != null)
                {
                    List<AwardInfo> materialList2 = upSubCfg.GetMaterials();
                    for (int j = 0; j < materialList2.Count; j++)
                    {
                        if (!materialList2[j].IsMaterialMeet())
                        {
                            result = false;
                            return result;
                        }
                    }
                    result = true;
                    return result;
                }
            }
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Needs three things: a config for quality nQuality + 1, a player level at least the one
    /// required for the current quality, and every material met. IsCanBreach relies on it for slot
    /// 7.
    /// </summary>
    private bool IsCanUpgradeQuality()
    {
        bool result;
        if (this.IsEquipment())
        {
            CItemUpgradeQualityUnitConfig subCfg = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(this.nItemTypeID, this.nQuality + 1);
            if (subCfg != null)
            {
                int needPlayerLv = CConfig.Config.GetEquipUpgradeQualityNeedLevel(this.nQuality);
                if (needPlayerLv <= CData.playerInfo.nLev)
                {
                    List<AwardInfo> materialList = subCfg.GetMaterials();
                    for (int i = 0; i < materialList.Count; i++)
                    {
                        if (!materialList[i].IsMaterialMeet())
                        {
                            result = false;
                            return result;
                        }
                    }
                    result = true;
                    return result;
                }
            }
            result = false;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Delegates to CData.item: equipment is checked by slot and id, anything else as treasure by
    /// id alone.
    /// </summary>
    public bool IsCanChange()
    {
        bool result;
        if (this.IsEquipment())
        {
            result = CData.item.IsCanChangeEquitment(this.nPosition, this.nItemID);
        }
        else
        {
            result = CData.item.IsCanChangeTreasure(this.nItemID);
        }
        return result;
    }

    /// <summary>
    /// Only slot 7 sums anything; other slots return 0. The cap is the lower of GetMaxStrengthLevel
    /// and the player level. Example: strengthen level 3, cap 10 and player level 5 sum the level 4
    /// and level 5 requirements. Missing rows add 0, and stored nStrengthExp is not subtracted.
    /// </summary>
    public int GetMaxStrengthenEXP()
    {
        int exp = 0;
        if (7 == this.nPosition)
        {
            int maxLevel = this.GetMaxStrengthLevel();
            maxLevel = ((maxLevel <= CData.playerInfo.nLev) ? maxLevel : CData.playerInfo.nLev);
            for (int i = this.nStrengthLev; i < maxLevel; i++)
            {
                CItemStrengthUnitConfig itemStrengthConfig = CConfig.ItemStrength.GetItemStrength(this.nItemTypeID, i + 1);
                if (itemStrengthConfig != null)
                {
                    exp += itemStrengthConfig.nStrengthExp;
                }
            }
        }
        return exp;
    }

    /// <summary>
    /// Unlike GetWashAttribs, this always uses the current player's gold heart id; it returns 0 for
    /// non-treasures or when no config matches.
    /// </summary>
    public int GetWashLevel()
    {
        int result = 0;
        if (this.IsTreasure())
        {
            CItemRealUnitConfig config = CConfig.ItemReal.GetConfigByInfo(this.nQuality, this.SpecificType, this.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            if (config != null)
            {
                result = config.nWashLevel;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the highest nWashLevel over the rows returned for this quality and specific type; 0
    /// for non-treasures or an empty list.
    /// </summary>
    public int GetTreasureMaxWashLevel()
    {
        int result = 0;
        if (this.IsTreasure())
        {
            List<CItemRealUnitConfig> configList = CConfig.ItemReal.GetConfigListByInfo(this.nQuality, this.SpecificType);
            for (int i = 0; i < configList.Count; i++)
            {
                if (configList[i].nWashLevel > result)
                {
                    result = configList[i].nWashLevel;
                }
            }
        }
        return result;
    }

    // Item type id of the talent points shown as a cost: CommonDefine.AWARD_TYPE_TALENT_POINT.
    public enum ITEM_TYPE
    {
        TALENT = CommonDefine.AWARD_TYPE_TALENT_POINT,    // 23
    }
}
