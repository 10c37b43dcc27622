/*
 * Builds display strings for UI labels and sprite or effect names. Most methods look up a text in
 * CConfig.CString under a key made from a fixed prefix plus a number, then wrap it in NGUI color
 * markup that "[-]" closes. The color comes from a quality, rank, aptitude or classify number. It
 * is read either from a fixed table in GetStringByQuality or from a configured key. Role names
 * also consult CConfig.RoleType, CConfig.RoleUpdateRank and the player's owned role in CData.role.
 * GetFunOpenShortDesc checks a feature's unlock conditions against player data in a fixed order
 * and returns the tip for the first unmet one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CStringUtils
{
    /// <summary>
    /// Only qualities 1 to 5 pick their own tag; any other value, including 0 and negatives, keeps
    /// the default tag. For example, quality 3 and "Sword" pass the case-3 tag, "Sword" and "[-]"
    /// to Utils.FormatString.
    /// </summary>
    public static string GetStringByQuality(string str, int nQuality)
    {
        string strColor = "[e7e7e7]";

        switch(nQuality)
        {
            case 1:
                strColor = "[a2ff00]";
                break;
            case 2:
                strColor = "[00a2ff]";
                break;
            case 3:
                strColor = "[aa65ff]";
                break;
            case 4:
                strColor = "[ffa800]";
                break;
            case 5:
                strColor = "[ff641f]";
                break;
        }

        return Utils.FormatString(strColor, str, "[-]");
    }

    /// <summary>
    /// The tag comes from configuration, not from the fixed table above, under the key
    /// item_quality_color_&lt;n&gt;; the default quality 0 reads item_quality_color_0.
    /// </summary>
    public static string GetStringByItemQuality(string str, int nQuality = 0)
    {
        string strColor = CConfig.CString.GetStr("item_quality_color_" + nQuality);

        return Utils.FormatString(strColor, str, "[-]");
    }

    /// <summary>
    /// Same pattern as the item version, but it reads treasure_quality_color_&lt;n&gt;, so item and
    /// treasure colors can be configured apart.
    /// </summary>
    public static string GetStringByTreasureQuality(string str, int nQuality = 0)
    {
        string strColor = CConfig.CString.GetStr("treasure_quality_color_" + nQuality);

        return Utils.FormatString(strColor, str, "[-]");
    }

    /// <summary>
    /// The key is the CStringDefine base constant with the classify number appended as text.
    /// </summary>
    public static string GetStringByWorldMonsterClassify(string str, int nClassify = 0)
    {
        string strColor = CConfig.CString.GetStr(CStringDefine.STR_WORLD_MONSTER_CLASSIFY_COLOR_BASE + nClassify);

        return Utils.FormatString(strColor, str, "[-]");
    }

    /// <summary>
    /// With isFull set, the classify name and the shared suffix text go through Utils.FormatString
    /// together. Either form is then colored by the same classify number.
    /// </summary>
    public static string GetWorldMonsterClassifyName(int nClassify, bool isFull = false)
    {
        string strClassifyName  = CConfig.CString.GetStr(CStringDefine.STR_WORLD_MONSTER_CLASSIFY_NAME_BASE + nClassify);
        string strDesc          = CConfig.CString.GetStr(CStringDefine.STR_WORLD_MONSTER_CLASSIFY_NAME_EX);
        string strShow          = isFull ? Utils.FormatString(strClassifyName, strDesc) : strClassifyName;

        return GetStringByWorldMonsterClassify(strShow, nClassify);
    }

    /// <summary>
    /// Profession types 1 to 3 map to the sprite names pIcon1 to pIcon3; every other value gives an
    /// empty string, so callers get no sprite name.
    /// </summary>
    public static string GetRoleProfressTypeIcon(int nProfressType)
    {
        switch (nProfressType)
        {
            case 1:
                return "pIcon1";
            case 2:
                return "pIcon2";
            case 3:
                return "pIcon3";
            default:
                return string.Empty;
        }        
    }

    /// <summary>
    /// Reads award_type_name_&lt;id&gt;; the description method below uses the same id with
    /// award_type_desc_.
    /// </summary>
    public static string GetSpecialItemName(int nSpecialItemTypeID)
    {
        string strKey = "award_type_name_" + nSpecialItemTypeID;

        return CConfig.CString.GetStr(strKey);
    }

    public static string GetSpecialItemDesc(int nSpecialItemTypeID)
    {
        string strKey = "award_type_desc_" + nSpecialItemTypeID;

        return CConfig.CString.GetStr(strKey);
    }

    /// <summary>
    /// Positions 1, 2 and 4 have their own keys. Position 3 and any unlisted value, such as 0, all
    /// fall to corp_pos_member.
    /// </summary>
    public static string GetCorpPosition(int nPosition)
    { 
        switch(nPosition) 
        {
            case 1: // 军团长
                return CConfig.CString.GetStr("corp_pos_master");

            case 2: // 副军团长
                return CConfig.CString.GetStr("corp_pos_deputy_master");

            case 4: // 长老
                return CConfig.CString.GetStr("corp_pos_elder");

            case 3: // 队员
                return CConfig.CString.GetStr("corp_pos_member");

            default:
                return CConfig.CString.GetStr("corp_pos_member"); // 默认：队员
        }
    }

    public static string GetStarNameByQuery(int nQuery)
    {
        return "xx";
    }

    /// <summary>
    /// Reads treasure_quality_&lt;n&gt;. Unlike GetStringByTreasureQuality, it adds no color
    /// markup.
    /// </summary>
    public static string GetTreasureQualityName(int nQuality)
    {
        string strKey = "treasure_quality_" + nQuality;

        return CConfig.CString.GetStr(strKey);
    }

    public static string GetTreasureRankName(int nRank)
    {
        string strKey = "treasure_rank_level_" + nRank;

        return CConfig.CString.GetStr(strKey);
    }

    /// <summary>
    /// GetTreasureGroupName below calls this with ids 11 to 26, one for each bit of a group mask.
    /// </summary>
    public static string GetTreasureSpecificTypeName(int nSpecificType)
    {
        string strKey = "treasure_specific_type_" + nSpecificType;

        return CConfig.CString.GetStr(strKey);
    }

    //nModel  名称显示模式 1黑色，2有进阶显示颜色，没进阶灰色，3按配置的颜色
    public static string GetRoleName(int nRoleTypeID, int nModel, int nRoleRank = 0)
    {
        // Returns empty when the role type has no config, or when nModel is not 1, 2 or 3. A
        // positive nRoleRank first replaces the plain name with GetRoleFullName's result, which
        // can already carry color markup, so modes 1 to 3 then wrap it a second time.
        CRoleTypeUnitConfig Config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (Config != null)
        {
            // This is the player's owned role of this type. Only mode 2 reads it, and only when no
            // rank is passed.
            CRoleUnitData unit = CData.role.GetRoleByTypeID(nRoleTypeID);
            string strName = Config.strName;

            if (nRoleRank > 0)
            {
                strName = GetRoleFullName(nRoleTypeID, nRoleRank);
            }

            if (nModel == 1)
            {
                // Mode 1 always uses the same fixed tag, whatever the rank or quality.
                return Utils.FormatString("[e7e7e7]", strName, "[-]");
            }
            else
            {
                if (nModel == 2)
                {
                    if (nRoleRank > 0)
                    {
                        // If the rank id has no upgrade entry, the role type's base rank config is
                        // used instead. Its nRankType then selects the role_quality_color_ tag.
                        CRoleUpgradeRankUnitConfig rankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRoleRank);

                        if (rankConfig == null)
                        {
                            rankConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(nRoleTypeID);
                        }

                        return GetStringByRoleQuality(strName, rankConfig.nRankType);
                    }
                    else
                    {
                        // Without an explicit rank, mode 2 uses the owned role's current rank. A
                        // role the player does not own gets the same fixed tag as mode 1.
                        if (unit != null)
                        {
                            CRoleUpgradeRankUnitConfig rankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(unit.nRank);

                            if (rankConfig == null)
                            {
                                rankConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(unit.nTypeID);
                            }

                            return GetStringByRoleQuality(strName, rankConfig.nRankType);
                        }
                        else
                        {
                            return Utils.FormatString("[e7e7e7]", strName, "[-]");
                        }
                    }
                }
                else if (nModel == 3)
                {
                    // Mode 3 ignores rank and colors by the static quality set on the role type
                    // config.
                    return GetStringByRoleQuality(strName, Config.nQuality);
                }
            }
        }

        return string.Empty;
    }

    public static string GetHudRoleBackgroundByType(int nRoleTypeID, int nRank = 0)
    {
        // The index has the form type*10+level, for example 23. The background method below turns
        // it into a sprite name.
        int nQuality = GetRoleQualityIndexByType(nRoleTypeID, nRank);
        return GetHudRoleBackgroundByQuality(nQuality);
    }

    /// <summary>
    /// Positive single-digit values get a trailing zero so they match two-digit names: 3 gives
    /// bgFace30, 23 gives bgFace23, and 0 gives bgFace0.
    /// </summary>
    public static string GetHudRoleBackgroundByQuality(int nQuality)
    {
        if (nQuality < 10 && nQuality > 0) 
        {
            return string.Format("bgFace{0}0", nQuality);
        }
        return string.Format("bgFace{0}", nQuality);
    }

    /// <summary>
    /// Encodes a rank as nRankType*10 + nRankLevel, so type 2 level 3 gives 23. An explicit
    /// positive rank that has a config wins. If that rank has no config, the owned role's current
    /// rank is used. Unknown types, unowned roles and missing configs give 0.
    /// </summary>
    public static int GetRoleQualityIndexByType(int nRoleTypeID, int nRank = 0)
    {
        if (nRank > 0)
        {
            CRoleUpgradeRankUnitConfig RankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRank);

            if (RankConfig != null)
            {
                return RankConfig.nRankType * 10 + RankConfig.nRankLevel;
            }
        }
        
        CRoleTypeUnitConfig Config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
    
        if (Config != null)
        {
            CRoleUnitData unit = CData.role.GetRoleByTypeID(nRoleTypeID);

            if (unit != null)
            {

                CRoleUpgradeRankUnitConfig RankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(unit.nRank);

                if (RankConfig != null)
                {
                    return RankConfig.nRankType * 10 + RankConfig.nRankLevel;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Bits 0 to 15 of the mask stand for specific types 11 to 26. Each set bit appends that type's
    /// name, lowest bit first, separated by commas. For example, 5 (bits 0 and 2) gives the names
    /// for 11 and 13. A zero or negative mask gives an empty string.
    /// </summary>
    public static string GetTreasureGroupName(int nGroupType)
    {
        string strName = string.Empty;

        if (nGroupType > 0)
        {
            for (int i = 11; i <= 15 + 11; ++i)
            {
                if (((nGroupType >> (i - 11)) & 1) == 1)
                {
                    if (strName.Length > 0)
                    {
                        strName += ",";
                    }
                    strName += GetTreasureSpecificTypeName(i);
                }
            }
        }

        return strName;
    }

    public static string GetRoleTreasureFullGroupName(int nRoleTypeID)
    {
        CRoleTypeUnitConfig Config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (Config != null)
        {
            CRoleOriginalItemUnitConfig CharacterConfig = CConfig.RoleOriginal.GetConfigByPartnerType(Config.nPartnerType);

            if (CharacterConfig != null)
            {
                // The dictionary serves as a set, with unused values. When several group masks
                // share a type, that type is named only once.
                Dictionary<int, int> dicGroupType = new Dictionary<int, int>();
                List<int> allTreasureGroup = CharacterConfig.GetTreasureGroupList();

                for (int i = 0; i < allTreasureGroup.Count; ++i)
                {
                    int nGroupType = allTreasureGroup[i];

                    // Uses the same bit-to-type mapping as GetTreasureGroupName: bit j-11 stands
                    // for type j, for j from 11 to 26.
                    for (int j = 11; j <= 15 + 11; ++j)
                    {
                        if (((nGroupType >> (j - 11)) & 1) == 1)
                        {
                            if (!dicGroupType.ContainsKey(j))
                            {
                                dicGroupType.Add(j, 0);
                            }
                        }
                    }
                }

                string strName = string.Empty;

                // Names are joined with commas in the dictionary's enumeration order. An empty
                // union gives an empty string.
                foreach (KeyValuePair<int, int> pair in dicGroupType)
                {
                    if (strName.Length > 0)
                    {
                        strName += ",";
                    }

                    strName += GetTreasureSpecificTypeName(pair.Key);
                }

                return strName;
            }
        }

        // Also returns empty when the role type or its original config is not found.
        return string.Empty;
    }


    // 获取玩法入口英文名 传入的nWayType CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenID)nWayType字段
    public static string GetRoleWayTypeDesc(int nWayType)
    {
        string strKey = "role_way_type_" + nWayType;

        return CConfig.CString.GetStr(strKey);
    }

    /// <summary>
    /// "+level" is added only for positive levels. The result is then colored through the fixed 1
    /// to 5 table by rank type. For example, type 2 level 3 gives the role_big_rank_name_2 text
    /// followed by "+3".
    /// </summary>
    public static string GetRoleRankName(int nRankType, int nRankLevel)
    {
        string strKey = "role_big_rank_name_" + nRankType;
        string strText = CConfig.CString.GetStr(strKey);
        string strRank = nRankLevel > 0 ? "+" + nRankLevel : string.Empty;

        return GetStringByQuality(strText + strRank, nRankType);
    }

    public static string GetRoleAptitudeName(int nAptitude)
    {
        string strKey = "role_aptitude_" + nAptitude;
        string strAptitude = CConfig.CString.GetStr(strKey);

        // The aptitude number picks both the text key and the color tier.
        return GetStringByRoleAptitude(strAptitude, nAptitude);
    }

    /// <summary>
    /// Aptitude maps to quality as follows: 12 or below gives 2, 13 gives 3, 14 and 15 give 4, and
    /// 16 or above gives 5. Every int matches one branch, so the starting 0 is always replaced.
    /// </summary>
    public static string GetStringByRoleAptitude(string str, int nAptitude)
    {
        int nQuality = 0;
        if (nAptitude <= 12)
        {
            nQuality = 2;
        }
        if (nAptitude == 13)
        {
            nQuality = 3;
        }
        if (nAptitude == 14)
        {
            nQuality = 4;
        }
        if (nAptitude == 15)
        {
            nQuality = 4;
        }
        if (nAptitude >= 16)
        {
            nQuality = 5;
        }
        

        return GetStringByQuality(str, nQuality);
    }

    /// <summary>
    /// Joins the tag, text and "[-]" directly with +, rather than through Utils.FormatString. The
    /// tag comes from role_quality_color_&lt;n&gt;.
    /// </summary>
    public static string GetStringByRoleQuality(string str, int nQuality)
    {
        string strColor = CConfig.CString.GetStr("role_quality_color_" + nQuality);

        return strColor + str + "[-]";
    }

    /// <summary>
    /// Adds "+" and the level only when the level is positive, then colors by rank type. If the
    /// rank id has no config, the name is returned without color. An unknown role type gives an
    /// empty string.
    /// </summary>
    private static string GetRoleFullName(int nRoleTypeID, int nRoleRankID)
    {
        CRoleTypeUnitConfig Config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);

        if (Config != null)
        {
            string strName = Config.strName;

            CRoleUpgradeRankUnitConfig RankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nRoleRankID);

            if (RankConfig != null)
            {
                if (RankConfig.nRankLevel > 0)
                {
                    strName = Utils.FormatString(strName, "+", RankConfig.nRankLevel);
                }

                return GetStringByRoleQuality(strName, RankConfig.nRankType);
            }
            else
            {
                return strName;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Rank levels 1 to 5 map to the keys quality_0 to quality_4, each one lower than the input;
    /// other values give an empty string.
    /// </summary>
    public static string GetStringColorByRoleRank(int nBigLevel)
    {
        switch (nBigLevel)
        {
            case 1:
                return CConfig.CString.GetStr("quality_0");
            case 2:
                return CConfig.CString.GetStr("quality_1");
            case 3:
                return CConfig.CString.GetStr("quality_2");
            case 4:
                return CConfig.CString.GetStr("quality_3");
            case 5:
                return CConfig.CString.GetStr("quality_4");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Groups quality numbers into five tiers: 2–3, 4–6, 7–10, 11–15 and 16. Anything else,
    /// including 0, 1 and values above 16, falls back to quality_0.
    /// </summary>
    public static string GetNameByQuality(int nQuality)
    {
        switch (nQuality)
        {
            case 2: //白
            case 3:
                return CConfig.CString.GetStr("quality_0");
            case 4:
            case 5:
            case 6:
                return CConfig.CString.GetStr("quality_1");
            case 7:
            case 8:
            case 9:
            case 10:
                return CConfig.CString.GetStr("quality_2");
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                return CConfig.CString.GetStr("quality_3");
            case 16:
                return CConfig.CString.GetStr("quality_4");
            default:
                return CConfig.CString.GetStr("quality_0");
        }

    }

    /// <summary>
    /// The key is built from the big or small prefix and the effect id, then resolved to an effect
    /// name through CConfig.CString.
    /// </summary>
    public static string GetTreasureBgEffect(int nEffectTypeID, bool isSmallModel = false)
    {
        string key = Utils.FormatString("effect_treasure_big_", nEffectTypeID);
        if (isSmallModel)
        {
            key = Utils.FormatString("effect_treasure_small_", nEffectTypeID);
	    }

        return CConfig.CString.GetStr(key);
    }

    public static string GetItemBgEffect(int nEffectTypeID, bool isSmallModel = false)
    {
        string key = Utils.FormatString("effect_item_big_", nEffectTypeID);
        if (isSmallModel)
        {
            key = Utils.FormatString("effect_item_small_", nEffectTypeID);
        }

        return CConfig.CString.GetStr(key);
    }

    public static string GetGeneralsBgEffect(bool isSmallModel = false)
    {
        // There is only one generals effect id, 1, in both big and small mode.
        string key = "effect_generals_big_1";
        if (isSmallModel)
        {
            key = "effect_generals_small_1";
        }

        return CConfig.CString.GetStr(key);
    }

    /// <summary>
    /// The text comes from common_quality_&lt;n&gt;. Its color instead comes from the item quality
    /// type that CConfig.Config derives from n, passed through the fixed 1 to 5 table.
    /// </summary>
    public static string GetItemQualityChinaName(int nQuality)
    {
        string strKey = "common_quality_" + nQuality;
        int nItemType = CConfig.Config.GetItemQualityType(nQuality);

        return GetStringByQuality(CConfig.CString.GetStr(strKey), nItemType);
    }

    /// <summary>
    /// Checks unlock requirements in this order: duplicate cleared, corp level, title level, title
    /// privilege, player level, VIP. It returns the tip for the first requirement that is not met.
    /// An unknown id, or all requirements met, gives an empty string.
    /// </summary>
    public static string GetFunOpenShortDesc(int nFunOpenID)
    {
        CFunOpenUnitConfig Config = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenID);

        if (Config != null)
        {
            #region 通关特定副本
            if (Config.nUnlockDuplicateID > 0)
            {
                CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(Config.nUnlockDuplicateID);

                if (dupConfig != null)
                {
                    // Type 0 is compared with normal-duplicate progress and type 1 with
                    // essence-duplicate progress; other types give no tip here. The label is
                    // ChapterID mod 100, a dash, then the index, so chapter 1003 index 5 gives
                    // "3-5".
                    if (dupConfig.nType == 0) //!!! ChapterID同DuplicateIndex
                    {
                        if (dupConfig.nID > CData.duplicate.nNormalDuplicateStep)
                        {
                            string chapterIndex = (dupConfig.ChapterID % 100).ToString() + "-" + dupConfig.nDuplicateIndex.ToString();

                            return CConfig.CString.FormatStr("fun_open_short_tips_duplicate", chapterIndex);
                        }
                    }
                    else if (dupConfig.nType == 1)
                    {
                        if (dupConfig.nID > CData.duplicate.nEssenceDuplicateStep)
                        {
                            string chapterIndex = (dupConfig.ChapterID % 100).ToString() + "-" + dupConfig.nDuplicateIndex.ToString();

                            return CConfig.CString.FormatStr("fun_open_short_tips_duplicate", chapterIndex);
                        }
                    }

                }
            }
            #endregion

            #region 城防达到特定等级
            if (Config.nUnlockCorpLevel > 0)
            {
                // The tip shows the required corp level, not the player's current one.
                if (CData.playerInfo.nCorpLevel < Config.nUnlockCorpLevel)
                {
                    return CConfig.CString.FormatStr("fun_open_short_tips_corp_level", Config.nUnlockCorpLevel);
                }
            }
            #endregion


            #region 爵位等级
            if (Config.nUnlockTitleLevel > 0)
            {
                CPeerageTypeUnitConfig PeerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(Config.nUnlockTitleLevel);

                if (PeerageConfig != null)
                {
                    // The peerage name is wrapped in a fixed color tag before it goes into the
                    // tip. A missing peerage config skips this check entirely.
                    if (CData.playerInfo.nTitle < Config.nUnlockTitleLevel)
                    {
                        string strVauleTmp = Utils.FormatString("[a2ff00]", PeerageConfig.GetPeerageName(true), "[-]");
                        return CConfig.CString.FormatStr("fun_open_short_tips_title_level", strVauleTmp);
                    }
                }
            }
            #endregion

            #region 特定爵位特权
            if (Config.nUnlockTitleRight > 0)
            {
                CTitleRightExtentionUnitConfig TitleRightConfig = CConfig.TitleRight.GetConfigByID(Config.nUnlockTitleRight);

                // This tip is returned whenever the privilege config exists, without comparing
                // anything from player data.
                if (TitleRightConfig != null)
                {
                    string strVauleTmp = Utils.FormatString("[a2ff00]", TitleRightConfig.strName, "[-]");
                    return CConfig.CString.FormatStr("fun_open_short_tips_privilege", strVauleTmp);
                }
            }
            #endregion
            
            #region 君主等级
            if (Config.nUnlockLevel > 0)
            {
                // Player level and VIP are checked last, so an earlier unmet requirement hides
                // these tips.
                if(CData.playerInfo.nLev < Config.nUnlockLevel)
                {
                    return CConfig.CString.FormatStr("fun_open_short_tips_level", Config.nUnlockLevel);
                }
            }
            #endregion

            #region Vip等级
            if (Config.nUnlockVip > 0)
            {
                if(CData.playerInfo.nVip < Config.nUnlockVip)
                {
                    return CConfig.CString.FormatStr("fun_open_short_tips_vip_level", Config.nUnlockVip);
                }
            }
            #endregion
        }
        return string.Empty;
    }
}
