/*
 * Defines the numeric codes for title privileges and upgrade requirements, and loads several CSV
 * tables into in-memory lookups that the rest of the client reads. Each config class is a
 * singleton whose LoaderConfig passes its file name to LoadConfigData, and whose LoaderSuccess
 * gets the raw bytes back, parses them with CSVFileHelper, clears its old data and builds one unit
 * object per row through that unit's Init. Most tables are keyed by the row's nID, and a later row
 * with the same nID replaces an earlier one. Lookups return null for unknown IDs rather than
 * throwing. A few classes add derived views on top: condition display text, phalanx slot IDs,
 * award pages, random question picks, recharge filtering by platform and date, and red packet rate
 * lists.
 */
using System;
using System.Collections.Generic;

public class CTitleDefine
{
   public enum PRIVILEGE
    {
        TITLE_PRIVILEGE_FUN_OPEN = 1,
        TITLE_PRIVILEGE_ADDITION = 2,
        TITLE_PRIVILEGE_PRIZE = 3,
    }
    //加成类型
    public enum PRIVILEGE_ADDITION
    {
        TITLE_PRIVILEGE_ADDITION_TYPE_USER_TRADE = 1,//经商经验	
        TITLE_PRIVILEGE_ADDITION_TYPE_GENERALS_ATTR = 2,//武将属性加成
        TITLE_PRIVILEGE_ADDITION_TYPE_NORMAL_WORLD_PRIZE = 3,//欧冶子同花奖励
        TITLE_PRIVILEGE_ADDITION_TYPE_CITY_GARRISON_MONEY = 4,//领地驻军
        TITLE_PRIVILEGE_ADDITION_TYPE_ARENA_SCORE = 5,//竞技场积分
        TITLE_PRIVILEGE_ADDITION_TYPE_EXPEDITION_SCORE = 6,//远征积分
        TITLE_PRIVILEGE_ADDITION_TYPE_DRUNKERY_TIMES = 7,//大会奖励
        TITLE_PRIVILEGE_ADDITION_TYPE_ITEM_EXP = 8,//装备精炼
    }
    //升级条件
    public enum UPGRADE_REQUIRE
    {
        /// <summary>
        /// GetConditionString compares these values as ints against a row's nType. The numbering
        /// has gaps (9, 10 and 14 are absent, for example), so a code not listed here falls into
        /// that method's generic branch.
        /// </summary>
        TITLE_UPGRADE_REQUIRE_TYPE_NORMAL_DUPLICATE_PASS = 1,		//主线关卡
        TITLE_UPGRADE_REQUIRE_TYPE_ESSENSE_DUPLICATE_PASS = 2,	//精英关卡
        TITLE_UPGRADE_REQUIRE_TYPE_TITLE_EXP = 3,//军衔经验
        TITLE_UPGRADE_REQUIRE_TYPE_TITLE_EXP_RANK = 4,//军衔经验冲榜排名
        TITLE_UPGRADE_REQUIRE_TYPE_ITEM_UPGRADE_STAR_TIMES = 5,//武将升星次数
        TITLE_UPGRADE_REQUIRE_TYPE_FIGHT_ARENA_TIMES = 6,//竞技场挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_COMPLETE_PROACTIVE_TASK_TIMES = 7,//影子副本（主动任务）挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_OCCUPY_CITY_AMOUNT = 8,//领地数量
        /// <summary>
        /// For this type GetConditionString shows the condition as an item quality name instead of
        /// a number.
        /// </summary>
        TITLE_UPGRADE_REQUIRE_TYPE_ITEM_AMOUNT = 11,//物品数量
        TITLE_UPGRADE_REQUIRE_TYPE_ITEM_STRENGTH_LEV = 12,//装备精炼次数
        TITLE_UPGRADE_REQUIRE_TYPE_ITEM_STAR_LEV = 13,//武将元晶次数
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_FATE_AMOUNT = 15,//武将羁绊数量
        TITLE_UPGRADE_REQUIRE_TYPE_BATTLE_FORCE = 16,//战法总战斗力
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT = 17,//特定品质武将数量
        TITLE_UPGRADE_REQUIRE_TYPE_EQUIP_GENERALS_LEV = 18,//精锻到n级-弃用改为35
        TITLE_UPGRADE_REQUIRE_TYPE_EQUIP_GENERALS_STAR = 19,//精锻到n星-弃用改为36
        /// <summary>
        /// For this type GetConditionString shows the condition as 10 minus the stored value.
        /// </summary>
        TITLE_UPGRADE_REQUIRE_TYPE_MEANING_STAR = 20,//探索等级
        TITLE_UPGRADE_REQUIRE_TYPE_LEV_CITY_OFFICER_TIME = 21,//m个领地大于等于n级
        TITLE_UPGRADE_REQUIRE_TYPE_RANK_DUPLICATE_TIMES = 24,//天府挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_BZMS_DUPLICATE_TIMES = 25,//boss挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_SINGLE_BOSS_TIMES = 26,//雁门关挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_TEAM_DUPLICATE_TIMES = 28,//副本总次数
        TITLE_UPGRADE_REQUIRE_TYPE_TREASURE_DUPLICATE_TIMES = 29,//藏宝塔挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_GOLD_HEART = 30,//金心祭坛
        TITLE_UPGRADE_REQUIRE_TYPE_EXPEDITION_TIMES = 34,//西征挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_RANK_DUPLICATE_ID = 35,//天府中的副本通过数量
        TITLE_UPGRADE_REQUIRE_TYPE_TREASURE_DUPLICATE_ID = 36,//藏宝塔中的副本通过数量
        TITLE_UPGRADE_REQUIRE_TYPE_EXPEDITION_DUPLICATE_ID = 37,//军衔渡口中的副本通过次数
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_LEV = 38,//武将等级
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_RANK = 39,//武将已突破到几阶
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_WEAPON = 40,//武将已有几个神兵齐备
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_FORCE_TOP = 41,//全员战力前n名
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_ESTABLISH_FORCE = 42,//本站阵容战斗力
        TITLE_UPGRADE_REQUIRE_TYPE_PHALANX_FORCE_TOTAL = 43,//主力本站战力
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_TOTAL = 44,//本站阵容武将数
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_MAGIC_TOTAL = 45,//本站阵容武将类型法师数
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_PHYSICAL_TOTAL = 46,//本站阵容物理输出武将数
        TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_APTITUDE = 47,//通过已有武将资质数，但不判断定位，比如A色军师
        TITLE_UPGRADE_REQUIRE_TYPE_TREASURE_AMOUNT_STAR = 48,//拥有宝物计算持有的宝物总星级
        //日常登录目标
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_CONSUME_EMONEY = 49,//消耗元宝
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_BUY_STRENGTH = 50,//购买体力
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_BUY_MONEY = 51,//购买英勇之魂
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_NORMAL_DUPLICATE = 52,//主线挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_ESSENSE_DUPLICATE = 53,//精英挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_PROACTIVE_AMOUNT_STAR = 54,//今日影子挑战才能+影子星级
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_CITY_TASK_AMOUNT_STAR = 55,//今日领地挑战次数+领地助战武将星级
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_DRUNKERY_AMOUNT_GENERALS = 56,//今日大会挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_TRADE_AMOUNT_TIMES = 57,//今日门客挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_ARENA = 58,//今日竞技场挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_WORLD_BOSS = 59,//今日世界boss挑战次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_MYSTERY_SHOP_COST_EMONEY = 60,//奇物阁消耗元宝
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_LUCKY_DRAW_GENERALS = 61,//门客抽将次数
        TITLE_UPGRADE_REQUIRE_TYPE_DAY_LUCKY_DRAW_ITEM = 62,//鼎池抽物品
        TITLE_UPGRADE_REQUIRE_TYPE_USER_LEV = 63,//帐号等级
        TITLE_UPGRADE_REQUIRE_TYPE_ITEM_AMOUNT_BY_TYPE = 65,//物品数量(子类型)
    }
}
/// <summary>
/// Loads title_upgrade_req.csv into rows keyed by nID and turns a row's type, amount and condition
/// into display text by way of the string table.
/// </summary>
public class CPeerageUpgradeConditionConfig : SingletonConfig<CPeerageUpgradeConditionConfig>, IConfigLoader
{
    public string strFileName = "title_upgrade_req.csv";
    /// <summary>
    /// Holds one row per nID. It is filled only through AppendData, so a repeated ID keeps the last
    /// row read.
    /// </summary>
    Dictionary<int, CPeerageUpgradeConditionUnitConfig> mapConfig = new Dictionary<int, CPeerageUpgradeConditionUnitConfig>();
    /// <summary>
    /// Returns true here, as do all the loaders in this file.
    /// </summary>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }
    /// <summary>
    /// If the buffer cannot be parsed, the method returns before Clear, so any rows from an earlier
    /// load stay in place.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        // Clearing first makes a reload replace the table instead of merging with it.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CSVFileHelper.stTrunkData td = kvp.Value;
            CPeerageUpgradeConditionUnitConfig unit = new CPeerageUpgradeConditionUnitConfig();
            unit.Init(td);
            AppendData(unit);
        }
    }
    /// <summary>
    /// Public, so callers can also add or overwrite single rows after a load. An existing nID is
    /// replaced rather than added again, which avoids the exception Dictionary.Add throws on a
    /// duplicate key.
    /// </summary>
    public void AppendData(CPeerageUpgradeConditionUnitConfig unit)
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
    /// Returns null for an unknown ID, so callers must check the result before reading fields.
    /// </summary>
    public CPeerageUpgradeConditionUnitConfig GetConfigByID(int nReqID)
    {
        if (mapConfig.ContainsKey(nReqID))
        {
            return mapConfig[nReqID];
        }
        return null;
    }
    /// <summary>
    /// A null row gives an empty string. By contrast, the three-argument overload returns the
    /// "comm_key_no" text when the type is not positive.
    /// </summary>
    public string GetConditionString(CPeerageUpgradeConditionUnitConfig cfg)
    {
        if (cfg != null)
        {
            return GetConditionString(cfg.nType, cfg.nAmount, cfg.nCondition);
        }
        return string.Empty;
    }
    /// <summary>
    /// The key is the prefix plus the type number, so type 3 reads
    /// "peerage_upgrade_condition_title_type_3" from the string table.
    /// </summary>
    public string GetConditionTitleString(int nType)
    {
        string sKey = "peerage_upgrade_condition_title_type_" + nType;
        return CConfig.CString.GetStr(sKey);
    }
    /// <summary>
    /// Builds the key "peerage_upgrade_condition_type_" plus nType and fills its placeholders. What
    /// nAmount and nCondition mean depends on the type. For duplicate types nAmount is a duplicate
    /// ID. For the gold heart type it is a gold heart unit ID. Otherwise both values are shown,
    /// sometimes after conversion.
    /// </summary>
    public string GetConditionString(int nType,int nAmount,int nCondition)
    {
        if (nType > 0)
        {
            string sKey = "peerage_upgrade_condition_type_" + nType;
            // For main line and elite pass types, nAmount is a duplicate type ID. The chapter is
            // reduced with % 100, so ChapterID 1005 shows as 5, followed by "-", the duplicate
            // index and its name, all inside the [ffd97d]…[-] markers used throughout this method.
            if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_NORMAL_DUPLICATE_PASS
                || nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_ESSENSE_DUPLICATE_PASS)
            {
                CDuplicateTypeUnitConfig duplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(nAmount);
                if (duplicateType != null)
                {
                    string valueString = Utils.FormatString("[ffd97d]"
                                                , duplicateType.ChapterID % 100, "-"
                                                , duplicateType.nDuplicateIndex
                                                , duplicateType.strName
                                                , "[-]");
                    return CConfig.CString.FormatStr(sKey, valueString);
                }
                // If no duplicate config exists for nAmount, the raw ID is put into the text
                // instead of a chapter and name.
                return CConfig.CString.FormatStr(sKey, nAmount);  
            }
            //进某个副本
            else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_RANK_DUPLICATE_ID
                || nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_TREASURE_DUPLICATE_ID
                || nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_EXPEDITION_DUPLICATE_ID)
                {
                // For the three "passed a given duplicate" types only the duplicate's name is
                // shown. The raw nAmount is the fallback when the ID is not found.
                CDuplicateTypeUnitConfig duplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(nAmount);
                if (duplicateType != null)
                {
                    string valueString = Utils.FormatString("[ffd97d]"
                                                , duplicateType.strName
                                                , "[-]");
                    return CConfig.CString.FormatStr(sKey, valueString);
                }
                return CConfig.CString.FormatStr(sKey, nAmount);
            }                 
            else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_GOLD_HEART)
            {
                // nAmount is a gold heart unit ID, and the text takes that unit's rank and level.
                // If the ID is unknown, no value is returned in this branch, so control falls out
                // of the if chain and the method returns the "comm_key_no" text.
                CGoldHeartUnitConfig config = CConfig.GoldHeart.GetUnitByID(nAmount);
                if (config != null)
                {
                    return CConfig.CString.FormatStr(sKey,config.nRank,config.nLevel);
                }
            }
            else
            {
                // By default both values are wrapped in the markers. The branches below replace
                // the condition text, and for type 21 the amount text as well, before the single
                // FormatStr call at the end.
                string Str_nAmount = Utils.FormatString("[ffd97d]", nAmount, "[-]");
                string Str_nCondition = Utils.FormatString("[ffd97d]", nCondition, "[-]");
                if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT)
                {
                    Str_nCondition = Utils.FormatString("[ffd97d]", nCondition, "[-]");
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_MEANING_STAR)
                {
                    // The stored condition is inverted against 10, so a stored 3 is shown as 7.
                    Str_nCondition = Utils.FormatString("[ffd97d]", 10 - nCondition, "[-]");
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_ITEM_AMOUNT)
                {
                    // The quality name is used without the [ffd97d] markers that wrap the other
                    // values.
                    Str_nCondition = CStringUtils.GetItemQualityChinaName(nCondition);
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_LEV_CITY_OFFICER_TIME)
                {
                    // For type 21 the slots are swapped. The first placeholder gets the city level
                    // text derived from nCondition, and the second gets the count nAmount. With
                    // nAmount 2 and nCondition 4, the text shows the level text for 4 first and
                    // then 2.
                    Str_nCondition = Utils.FormatString("[ffd97d]", nAmount, "[-]");
                    Str_nAmount = Utils.FormatString("[ffd97d]", CConfig.CityType.GetCityLevelText(nCondition), "[-]");
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_RANK)
                {
                    // nCondition packs two digits: the tens are passed as the first argument and
                    // the units as the second. So 23 becomes GetRoleRankName(2, 3).
                    Str_nCondition = CStringUtils.GetRoleRankName(nCondition/10,nCondition%10);
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_GENERALS_AMOUNT_APTITUDE
                    || nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_DAY_DRUNKERY_AMOUNT_GENERALS)
                {
                    // Types 47 and 56 both show the condition as an aptitude name.
                    Str_nCondition = CStringUtils.GetRoleAptitudeName(nCondition);
                }
                else if (nType == (int)CTitleDefine.UPGRADE_REQUIRE.TITLE_UPGRADE_REQUIRE_TYPE_DAY_TRADE_AMOUNT_TIMES)
                {
                    // Integer division by 1000 truncates, so 5000 and 5999 both show as 5.
                    Str_nCondition = Utils.FormatString("[ffd97d]", nCondition/1000, "[-]");
                }
                // The string table entry receives the amount text first and the condition text
                // second.
                return CConfig.CString.FormatStr(sKey, Str_nAmount, Str_nCondition);
            }
        }
        // Reached when nType is not positive, and also when a gold heart ID is not found.
        return CConfig.CString.GetStr("comm_key_no");
    }
}
/// <summary>
/// Loads phalanx.csv keyed by nID and converts between a slot ID and its row and position.
/// </summary>
public class CPhalanxConfig : SingletonConfig<CPhalanxConfig>, IConfigLoader
{
    public enum FORCE_TYPE
    {
        FRONT_FORCE = 1,		//前锋部队
        MIDDLE_FORCE = 2,		//中坚部队
        RESERVE_FORCE = 3,		//预备部队
    }
    /// <summary>
    /// kMaxRows and kMaxPos are public limits for callers. Nothing in this class checks row or pos
    /// against them.
    /// </summary>
    public const int kMaxRows = 3;
    public const int kMaxPos = 3;
    /// <summary>
    /// The row is stored in the tens digit and the position in the units digit, so positions must
    /// stay below 10 for the encoding to round-trip.
    /// </summary>
    const int kRowsFactor = 10;
    public string strFileName = "phalanx.csv";
    Dictionary<int, CPhalanxUnitConfig> mapConfig = new Dictionary<int, CPhalanxUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// Same load pattern as the other tables, with the duplicate-nID overwrite written inline
    /// instead of in an AppendData method.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CPhalanxUnitConfig config = new CPhalanxUnitConfig();
            config.Init(kvp.Value);
            if (mapConfig.ContainsKey(config.nID))
            {
                mapConfig[config.nID] = config;
            }
            else
            {
                mapConfig.Add(config.nID, config);
            }
        }
    }

    /// <summary>
    /// Returns null when no row has this ID.
    /// </summary>
    public CPhalanxUnitConfig GetPhalanxByID(int phalanxID)
    {
        if (mapConfig.ContainsKey(phalanxID))
        {
            return mapConfig[phalanxID];
        }
        return null;
    }

    /// <summary>
    /// Encodes a slot as row * 10 + pos. For example, row 2 and pos 3 give 23.
    /// </summary>
    public int GetPhalanxIDByRowAndPos(int row, int pos)
    {
        return (row * kRowsFactor + pos);
    }

    /// <summary>
    /// Reverses GetPhalanxIDByRowAndPos through the ref parameters. ID 23 gives row 2 and pos 3.
    /// Any earlier values in row and pos are overwritten.
    /// </summary>
    public void GetPhalanxRowAndPosByID(int phalanxID, ref int row, ref int pos)
    {
        row = (phalanxID / kRowsFactor);
        pos = (phalanxID % kRowsFactor);
    }
}
/// <summary>
/// Loads phalanx_lev.csv into rows keyed by nID. Its AppendData is private, so rows can only come
/// from a file load.
/// </summary>
public class CPhalanxLevConfig : SingletonConfig<CPhalanxLevConfig>, IConfigLoader
{
    public string strFileName = "phalanx_lev.csv";
    Dictionary<int, CPhalanxLevUnitConfig> mapConfig = new Dictionary<int, CPhalanxLevUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// A failed parse returns before Clear and keeps the previous rows.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CPhalanxLevUnitConfig unit = new CPhalanxLevUnitConfig();
            unit.Init(kvp.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// A repeated nID replaces the earlier row.
    /// </summary>
    void AppendData(CPhalanxLevUnitConfig unit)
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
    /// Returns null for an unknown ID.
    /// </summary>
    public CPhalanxLevUnitConfig GetPhalanxLevUnitConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
}
/// <summary>
/// Loads phalanx_promotion.csv keyed by nID and can also return every row as a list.
/// </summary>
public class CPhalanxPromotionConfig : SingletonConfig<CPhalanxPromotionConfig>, IConfigLoader
{
    public string strFileName = "phalanx_promotion.csv";
    Dictionary<int, CPhalanxPromotionUnitConfig> mapConfig = new Dictionary<int, CPhalanxPromotionUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// A failed parse leaves the existing rows untouched because Clear runs only after open
    /// succeeds.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CPhalanxPromotionUnitConfig unit = new CPhalanxPromotionUnitConfig();
            unit.Init(kvp.Value);
            AppendData(unit);
        }
    }

    void AppendData(CPhalanxPromotionUnitConfig unit)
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

    public CPhalanxPromotionUnitConfig GetPhalanxPromotionUnitConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on every call, so callers may change it without touching the stored rows.
    /// The order is the dictionary's enumeration order, which is not sorted by ID.
    /// </summary>
    public List<CPhalanxPromotionUnitConfig> GetPhalanxPromotionAllDataList()
    {
        List<CPhalanxPromotionUnitConfig> PhalanxPromotionDataList = new List<CPhalanxPromotionUnitConfig>();

        foreach (var item in mapConfig)
        {
            PhalanxPromotionDataList.Add(item.Value);
        }

        return PhalanxPromotionDataList;
    }
}
/// <summary>
/// Loads preview_award.csv keyed by nID and also sorts rows into separate lists by their page
/// number.
/// </summary>
public class CPreviewAwardConfig : SingletonConfig<CPreviewAwardConfig>, IConfigLoader
{
    public string strFileName = "preview_award.csv";
    Dictionary<int, CPreviewUnitConfig> mapConfig = new Dictionary<int, CPreviewUnitConfig>();
    /// <summary>
    /// m_lstGeneralsAward holds page 1 rows, m_lstItemsAward holds page 2 rows and m_lstItemsAward3
    /// holds page 3 rows.
    /// </summary>
    List<CPreviewUnitConfig> m_lstGeneralsAward = new List<CPreviewUnitConfig>();
    List<CPreviewUnitConfig> m_lstItemsAward = new List<CPreviewUnitConfig>();
    List<CPreviewUnitConfig> m_lstItemsAward3 = new List<CPreviewUnitConfig>();
    public enum AwardType
    {
        Nono = 0,
        Generals = 1,
        Normal = 2,
        Extreme = 3,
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
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        mapConfig.Clear();
        // The page lists are cleared along with the map, because they are only ever appended to
        // and a reload would otherwise add the rows a second time.
        m_lstGeneralsAward.Clear();
        m_lstItemsAward.Clear();
        m_lstItemsAward3.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CPreviewUnitConfig unit = new CPreviewUnitConfig();
            unit.Init(kvp.Value);
            AppendRoleTypeData(unit);
        }
    }

    /// <summary>
    /// Stores the row by nID, then adds it to the list for its page. Rows with a page other than 1,
    /// 2 or 3 are reachable only through the map.
    /// </summary>
    void AppendRoleTypeData(CPreviewUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
        if (unit.nPage == 1)
        {
            m_lstGeneralsAward.Add(unit);
        }
        else if (unit.nPage == 2)
        {
            m_lstItemsAward.Add(unit);
        }
        else if (unit.nPage == 3)
        {
            m_lstItemsAward3.Add(unit);
        }
    }
    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by the caller affect the config.
    /// </summary>
    public List<CPreviewUnitConfig> GetCallGeneralsAward()
    {
        return m_lstGeneralsAward;
    }
    /// <summary>
    /// Only type 2 selects the page 2 list. Every other value, including 1 and 0, returns the page
    /// 3 list.
    /// </summary>
    public List<CPreviewUnitConfig> GetDrawItemsAward(int type)
    {
        if (type == 2)
        {
            return m_lstItemsAward;
        }
        return m_lstItemsAward3;
    }
    /// <summary>
    /// Returns the same page 3 list that GetDrawItemsAward gives for any type other than 2.
    /// </summary>
    public List<CPreviewUnitConfig> GetDrawItemsAwardExtreme()
    {
        return m_lstItemsAward3;
    }
}

/// <summary>
/// Holds one preview_award.csv row as read-only properties set by Init.
/// </summary>
public class CPreviewUnitConfig
{
    int m_nID; 
    int m_nPage; 
    int m_nType; 
    int m_nRank; 
    int m_nItemTypeID; 
    int m_nGeneralsTypeID;

    public int nID { get { return m_nID; } }
    public int nPage { get { return m_nPage; } }
    public int nType { get { return m_nType; } }
    public int nRank { get { return m_nRank; } }
    public int nItemTypeID { get { return m_nItemTypeID; } }
    public int nGeneralsTypeID { get { return m_nGeneralsTypeID; } }

    /// <summary>
    /// Reads the first six columns in order through col++. The assignment order must therefore
    /// match the CSV column order, or every later field will shift.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int col = 0;
        m_nID = td.GetValueI(col++);
        m_nPage = td.GetValueI(col++);
        m_nType = td.GetValueI(col++);
        m_nRank = td.GetValueI(col++);
        m_nItemTypeID = td.GetValueI(col++);
        m_nGeneralsTypeID = td.GetValueI(col++);
    }
}
#region CPushInformationConfig
/// <summary>
/// CPushInformationConfig
/// 说明：推送信息表配置文件
/// </summary>
public class CPushInformationConfig : SingletonConfig<CPushInformationConfig>, IConfigLoader
{
    /// <summary>
    /// The rows are kept in a list rather than keyed by ID, so every row is kept, including any
    /// with repeated IDs.
    /// </summary>
    public string strFileName = "push_information.csv";
    List<CPushInformationUnitConfig> listConfig = new List<CPushInformationUnitConfig>();

    /// <summary>
    /// 是否需要转换编码
    /// </summary>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// loader config
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// loader file success
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        // A failed parse returns before the list is cleared, so the rows from an earlier load
        // remain.
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }

        listConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CPushInformationUnitConfig unit = new CPushInformationUnitConfig();
            unit.Init(kvp.Value);
            // Rows are appended in the order mapData enumerates them.
            listConfig.Add(unit);
        }
    }

    /// <summary>
    /// Returns the stored list, not a copy.
    /// </summary>
    public List<CPushInformationUnitConfig> GetPushInformation()
    {
        return listConfig;
    }
}
#endregion
#region CQuestionConfig
/// <summary>
/// CQuestionConfig
/// 答题系统
/// </summary>
public class CQuestionConfig : SingletonConfig<CQuestionConfig>, IConfigLoader
{
    /// <summary>
    /// Loads task_question.csv keyed by nID and can pick a random subset of questions.
    /// </summary>
    public string strFileName = "task_question.csv";
    Dictionary<int, CQuestionUnitConfig> mapConfig = new Dictionary<int, CQuestionUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// A failed parse keeps any earlier rows because the clear happens only after open succeeds.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CQuestionUnitConfig unit = new CQuestionUnitConfig();
            unit.Init(kvp.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// Public, and it overwrites a row that has the same nID.
    /// </summary>
    public void AppendData(CQuestionUnitConfig unit)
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
    /// Returns null for an unknown ID.
    /// </summary>
    public CQuestionUnitConfig GetDataByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// Copies all rows into a list, asks Utils.GetRandom for nCount indices into that list, and
    /// returns the rows at those indices. Each index must be below the row count, or the indexer
    /// throws.
    /// </summary>
    public List<CQuestionUnitConfig> GetQuestions(int nCount)
    {
        List<CQuestionUnitConfig> questionList = new List<CQuestionUnitConfig>();
        foreach (var item in mapConfig)
        {
            questionList.Add(item.Value);
        }
        List<CQuestionUnitConfig> getQuestionList = new List<CQuestionUnitConfig>();
        List<int> IndextList = new List<int>();
        IndextList = Utils.GetRandom(questionList.Count, nCount);
        for (int i = 0; i < IndextList.Count; i++)
        {
            getQuestionList.Add(questionList[IndextList[i]]);
        }
        return getQuestionList;
    }
}
#endregion
#region CRechargeConfig
/// <summary>
/// CRechargeConfig
/// 说明：充值表表配置文件
/// </summary>
public class CRechargeConfig : SingletonConfig<CRechargeConfig>, IConfigLoader
{
    /// <summary>
    /// TYPE_ constants, RECHARGE_TYPE_ constants and CARD_TYPE_ constants are separate code sets.
    /// Values repeat across the sets, so a bare 1 only has meaning against the field it is compared
    /// with.
    /// </summary>
    public const int TYPE_NONE = 0;
    public const int TYPE_HOT = 1;
    public const int TYPE_ACTIVE = 2;
    public const int TYPE_NEW = 3;
    public const int RECHARGE_TYPE_NORMAL = 0;
    public const int RECHARGE_TYPE_CARD = 1;
    public const int CARD_TYPE_EVERYDAY = 0;
    public const int CARD_TYPE_MONTH = 1;
    public const int CARD_TYPE_NORMAL = 2;

    public string strFileName = "recharge.csv";
    /// <summary>
    /// Holds recharge rows keyed by nID, and a later duplicate replaces an earlier one.
    /// </summary>
    Dictionary<int, CRechargeUnitConfig> disConfig = new Dictionary<int, CRechargeUnitConfig>();

    /// <summary>
    /// 是否需要转换编码
    /// </summary>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// loader config
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// loader file success
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        // A failed parse returns before Clear, keeping the previous rows.
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }

        disConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CRechargeUnitConfig unit = new CRechargeUnitConfig();
            unit.Init(kvp.Value);

            if (disConfig.ContainsKey(unit.nID))
            {
                disConfig[unit.nID] = unit;
            }
            else
            {
                disConfig.Add(unit.nID, unit);
            }
        }
    }
    /// <summary>
    /// Despite the parameter name, the value is used directly as the row nID. The method returns
    /// null if it is absent.
    /// </summary>
    public CRechargeUnitConfig GetRechargeConfigByID(int nShopItemTypeID)
    {
        if (disConfig.ContainsKey(nShopItemTypeID))
        {
            return disConfig[nShopItemTypeID];
        }
        return null;
    }

    /// <summary>
    /// nPlatformCode 渠道，type 类型，
    /// </summary>
    /// <param name="nPlatformCode"></param>
    /// <param name="nType"></param>
    /// <param name="nLastTime"></param>
    /// <returns></returns>
    public int GetRechargeConfigID(int nPlatformCode, int nType,int nLastTime)
    {
        // Finds the row that matches platform, type and duration. If several match, the last one
        // enumerated wins. A result of 0 means no match, so a row whose nID is 0 cannot be told
        // apart from no match.
        int nId = 0;
        foreach (var item in disConfig)
        {
            if (item.Value != null && item.Value.nPlatformCode == nPlatformCode && item.Value.nType == nType && item.Value.nLastTime == nLastTime)
            {
                nId = item.Value.nID;
            }
        }
        //如果应用宝渠道没有配置先拿默认的类型充值；
        if (nId == 0)
        {
            // Falls back to rows with platform code 0 when the requested platform has no match.
            foreach (var item in disConfig)
            {
                if (item.Value != null && item.Value.nPlatformCode == 0 && item.Value.nType == nType && item.Value.nLastTime == nLastTime)
                {
                    nId = item.Value.nID;
                }
            }
        }
        return nId;
    }

    /// <summary>
    /// 获取充值数据
    /// </summary>
    /// <returns></returns>
    public List<CRechargeUnitConfig> GetAlLRechargeData()
    {
        // Picks the client's platform and the current server time once, then uses them to filter
        // every row.
        int nPlatform = CSDKInterface.singleton.GetPlatform();
        DateTime time = Utils.GetServerTime();

        List<CRechargeUnitConfig> listByPlatform = new List<CRechargeUnitConfig>();
        List<CRechargeUnitConfig> listByOther = new List<CRechargeUnitConfig>();
        foreach (var item in disConfig)//筛选出可用充值项
        {
            // A time window applies only when both begin and end are positive. Otherwise the row
            // is always available. Each bound is read as year * 10000 + month * 100 + day and
            // split back into those three parts by division and remainder.
            if (item.Value.nBeginTime > 0 && item.Value.nEndTime > 0)
            {
                int nYear1 = item.Value.nBeginTime / 10000;
                int nMonth1 = (item.Value.nBeginTime - nYear1 * 10000) / 100;
                int nDay1 = item.Value.nBeginTime % 100;

                int nYear2 = item.Value.nEndTime / 10000;
                int nMonth2 = (item.Value.nEndTime - nYear2 * 10000) / 100;
                int nDay2 = item.Value.nEndTime % 100;

                // DateTime.Parse gives midnight at the start of each day, so a row is kept from
                // the start of its begin day up to the start of its end day. Numbers that do not
                // form a real date make Parse throw.
                DateTime btime = DateTime.Parse(nYear1 + "-" + nMonth1 + "-" + nDay1);
                DateTime etime = DateTime.Parse(nYear2 + "-" + nMonth2 + "-" + nDay2);
                if (DateTime.Compare(btime, time) <= 0 && DateTime.Compare(etime, time) >= 0)
                {
                    // Rows for the client's platform go into one list, and rows with platform code
                    // 0 go into another. Rows for any other platform are dropped.
                    if(item.Value.nPlatformCode == nPlatform)
                        listByPlatform.Add(item.Value);
                    else if(item.Value.nPlatformCode == 0)
                        listByOther.Add(item.Value);
                }
            }
            else
            {
                if (item.Value.nPlatformCode == nPlatform)
                    listByPlatform.Add(item.Value);
                else if (item.Value.nPlatformCode == 0)
                    listByOther.Add(item.Value);
            }
        }
        // Platform-specific rows fully replace the generic ones. The generic list is used only
        // when no row matched the platform.
        return listByPlatform.Count > 0 ? listByPlatform : listByOther;
    }
}
#endregion
/// <summary>
/// Loads dict_red_bag.csv keyed by nID and lists the non-zero rates of a row.
/// </summary>
public class CRedPacketConfig : SingletonConfig<CRedPacketConfig>, IConfigLoader
{
    public string strFileName = "dict_red_bag.csv";
    Dictionary<int, CRedPacketUnitConfig> mapConfig = new Dictionary<int, CRedPacketUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// A failed parse returns before Clear, so earlier rows survive.
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper CSVHelper = new CSVFileHelper();
        bool bRet = CSVHelper.open(buf);
        if (false == bRet)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in CSVHelper.mapData)
        {
            CRedPacketUnitConfig unit = new CRedPacketUnitConfig();
            unit.Init(kvp.Value);
            AppendData(unit);
        }
    }

    /// <summary>
    /// A repeated nID replaces the earlier row.
    /// </summary>
    void AppendData(CRedPacketUnitConfig unit)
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
    /// Returns null for an unknown ID.
    /// </summary>
    public CRedPacketUnitConfig GetRedPacketConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }
    /// <summary>
    /// Collects nRate1 to nRate6 in order and skips zeros. Rates of 30, 0, 70, 0, 0, 0 give [30,
    /// 70]. An unknown ID gives an empty list, never null.
    /// </summary>
    public List<int> GetAllRate(int nID)
    {
        List<int> list = new List<int>();
        CRedPacketUnitConfig future=GetRedPacketConfigByID(nID);
        if (future!=null)
        {
            if (future.nRate1!=0)
            {
                list.Add(future.nRate1);
            }
            if (future.nRate2!=0)
            {
                list.Add(future.nRate2);
            }
            if (future.nRate3!=0)
            {
                list.Add(future.nRate3);
            }
            if (future.nRate4!=0)
            {
                list.Add(future.nRate4);
            }
            if (future.nRate5!=0)
            {
                list.Add(future.nRate5);
            }
            if (future.nRate6!=0)
            {
                list.Add(future.nRate6);
            }
        }
        return list;
    }
}
