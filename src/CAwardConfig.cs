/*
 * Loads award_config.csv and keeps its rows grouped by award type, then answers lookups for the
 * game features listed in the constants below. LoaderConfig starts the load, and LoaderSuccess
 * parses the returned bytes, turns each row into a CAwardUnitConfig and files it under its type in
 * mapConfig. Every query reads only that dictionary, so its results are empty or null until a load
 * has succeeded. Most queries narrow a type's rows by data0, data1 or a [data0, data1] range, then
 * return the first match, a filtered copy or single award values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 奖励配置表
/// </summary>
public class CAwardConfig : SingletonConfig<CAwardConfig>, IConfigLoader
{
    private const int iMaxBossAwardCount = 5;           // 最大BOSS奖励档次数

    //奖励类型
    public const int AWARD_TYPE_DUPLICATE_STAR = 1;             //副本通关星级奖励.
    public const int AWARD_TYPE_SIGN_MONTH = 2;                 // 月签到
    public const int AWARD_TYPE_SIGN_DAYS = 3;                  // 连签奖励
    public const int AWARD_TYPE_VIP = 4;                        //VIP
    public const int AWARD_TYPE_TASK = 5;                       //射箭任务
    public const int AWARD_TYPE_INTEGRAL_DRAW = 6;              // 积分抽奖
    public const int AWARD_TYPE_ARENA_ACHIEVENTMENT = 7;        // 竞技场成就奖励
    public const int AWARD_TYPE_ARENA_DAILY = 8;                // 竞技场日常排名奖励
    public const int AWARD_TYPE_ARENA_CIRCLE = 9;               // 竞技场段位奖励
    public const int AWARD_TYPE_ARENA_DAILY_SCORE_WIN = 10;     // 竞技场积分奖励
    public const int AWARD_TYPE_ARENA_DAILY_SCORE_LOSE = 11;
    public const int AWARD_TYPE_ARENA_DAILY_SCORE_ADDITION_WIN = 12;
    public const int AWARD_TYPE_ARENA_DAILY_SCORE_ADDITION_LOSE = 13;
    public const int AWARD_TYPE_PROACTIVE = 15;                 // 主动任务

    /// <summary>
    /// The four rank tiers take the consecutive values 18 to 21, because GetBossAward computes the
    /// type as AWARD_TYPE_BOSS_RANK_PRIZE_1 + nGroup - 1. They must stay contiguous.
    /// </summary>
    public const int AWARD_TYPE_BOSS_PRIZE = 16;                // 击杀BOSS额外奖励
    public const int AWARD_TYPE_BOSS_RANK_PRIZE_1 = 18;         // BOSS排名额外奖励档1
    public const int AWARD_TYPE_BOSS_RANK_PRIZE_2 = 19;         // BOSS排名额外奖励档2
    public const int AWARD_TYPE_BOSS_RANK_PRIZE_3 = 20;         // BOSS排名额外奖励档3
    public const int AWARD_TYPE_BOSS_RANK_PRIZE_4 = 21;         // BOSS排名额外奖励档4

    public const int AWARD_TYPE_ACTIVITY_START_SERVER_PAY_TOTAL = 22;           // 开服活动，消费排行(消费总排行)
    public const int AWARD_TYPE_ACTIVITY_START_SERVER_FIRST_PAY = 23;           // 开服活动，首充礼包
    public const int AWARD_TYPE_ACTIVITY_START_SERVER_VIP = 24;                 // 开服活动，VIP
    public const int AWARD_TYPE_ACTIVITY_START_SERVER_LEV_MULTI = 25;           // 开服活动，冲级狂欢
    public const int AWARD_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL_EVERY_DAY = 26;      // 节日活动，每天充值
    public const int AWARD_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL = 27;                // 节日活动，充值排行
    public const int AWARD_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL_MULTI = 28;          // 节日活动，累计充值

    public const int AWARD_TYPE_RANK_DUPLICATE_PRIZE = 29;                      // 副本排行前三名的奖励
    public const int AWARD_TYPE_TEAM_DUPLICATE_PRIZE = 30;                      // 组队副本的击杀奖励
    public const int AWARD_TYPE_TEAM_DUPLICATE_EXTRA_PRIZE = 31;                // 组队副本的额外奖励

    public const int AWARD_TYPE_CORPS_TASK_COMPLETE_ALL = 32;           //奖励全部完成任务经验奖励
    public const int AWARD_TYPE_OCCUPY_CITY_ACHIEVEMENT_PRIZE = 33;     //占领城池的累积奖励
    public const int AWARD_TYPE_OCCUPY_CITY_EVERY_DAY_PRIZE = 34;       //占领城池的每天奖励
    public const int AWARD_TYPE_DUPLICATE_FIRST_PRIZE = 35;             // 军团副本首通奖励

    public const int AWARD_TYPE_BGMZ_ONE_DUPLICATE_PRIZE = 36;          //部将某些层数或者某副本奖励
    public const int AWARD_TYPE_BGMZ_ALL_DUPLICATE_PRIZE = 37;          //部将全副本(进度)奖励

    public const int AWARD_TYPE_ACTIVITY_FUND_BUY = 38;                 //成长基金购买

    public const int AWARD_TYPE_WORLD_BOSS_DAMAGE_RANK = 39;            //世界boss伤害排行
    public const int AWARD_TYPE_WORLD_BOSS_LAST_KILL = 40;              //世界boss最后一击
    public const int AWARD_TYPE_WORLD_BOSS_JOIN = 41;                   //世界boss参与奖励

    /// <summary>
    /// Types 42 to 46 are consecutive, and GetBossAwardList walks them in that order. A tier added
    /// outside this range is not picked up.
    /// </summary>
    public const int AWARD_TYPE_BOSS_DAMAGE_PRIZE_1 = 42;               // BOSS伤害额外奖励档1
    public const int AWARD_TYPE_BOSS_DAMAGE_PRIZE_2 = 43;               // BOSS伤害额外奖励档2
    public const int AWARD_TYPE_BOSS_DAMAGE_PRIZE_3 = 44;               // BOSS伤害额外奖励档3
    public const int AWARD_TYPE_BOSS_DAMAGE_PRIZE_4 = 45;               // BOSS伤害额外奖励档4
    public const int AWARD_TYPE_BOSS_DAMAGE_PRIZE_5 = 46;               // BOSS伤害额外奖励档5

    //@调整：奖励配置类型相同（虚魂挑战奖励类型修改）
    public const int AWARD_TYPE_TREASURE_CHALLENGE_BOX = 48;            //虚魂挑战宝箱奖励
    public const int AWARD_TYPE_TREASURE_CHALLENGE_FIRST_PRIZE = 49;    //虚魂挑战首通奖励
    public const int AWARD_TYPE_DUPLICATE_TREASURE_PRIZE = 50;          //副本首通/进度奖励

    public const int AWARD_TYPE_ARENA_PROMOTION_PRIZE = 51;             //竞技场晋升奖励

    public const int AWARD_TYPE_PUBLISH_CITY_TASK = 52;                 //城战任务发布奖励

    public const int AWARD_TYPE_RUNNING_DAYS_FIRST = 53;                //连续运营活动_连续登录动态礼包  连续运营活动动态描述同此表
    /// <summary>
    /// Type 55 serves both the sweep lookup and the non-first-pass branch of
    /// GetMilitrayDuplicateAward, so rows of this type are matched on data0 as a duplicate ID.
    /// </summary>
    public const int AWARD_TYPE_RANK_DUPLICATE_PRIZE_SWEEP = 55;        //扫荡军队的奖励

    public const int AWARD_TYPE_BUY_COIN_COUNT = 56;                    //成长之路_开箱子的宝箱奖励类型
    public const int AWARD_TYPE_GROWUP_ROAD_LIMIT = 57;                 //成长之路_每轮开箱子后会看到一个随机的宝箱，通过宝箱自动领取奖励配置            成长之路动态描述同此表 
    public const int AWARD_TYPE_BUY_COIN_OPEN_CHEST = 58;               //成长之路_开箱子对应宝箱

    public const int AWARD_TYPE_CITY_PREFECTER_BOX = 59;                //城市长官宝箱
    public const int AWARD_TYPE_GROWUP_ROAD_BASE = 61;                  //成长之路_为达到购买阶段
    public const int AWARD_TYPE_TITLE_PROMOTION_PRIZE = 62;             // 爵位晋升奖励

    public const int AWARD_TYPE_WORLD_PRIZE_NORMAL = 63;
    public const int AWARD_TYPE_WORLD_PRIZE_GARRISON = 64;

    public const int AWARD_TYPE_LEAGUE_DAY = 68;              //跨服联赛每日奖励
    public const int AWARD_TYPE_LEAGUE_WEEK = 69;             //跨服联赛周结算奖励

    public const int AWARD_TYPE_EXPEDITION_DUPLICATE_PRIZE = 70;        //远征副本奖励

    public const int AWARD_TYPE_BUDOKAI_BATTLE_PRIZE = 71;      //天下第一武斗大会战报奖励

    public const int AWARD_TYPE_TITLE_RIGHT = 72;               //爵位特权

    /// <summary>
    /// The ten prefect box types run from 73 to 82 without gaps, because GetCityPrefecterAward
    /// computes AWARD_TYPE_CITY_PREFECTER_BOX_1 + nIndex - 1.
    /// </summary>
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_1 = 73;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_2 = 74;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_3 = 75;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_4 = 76;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_5 = 77;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_6 = 78;
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_7 = 79;    //城市长官第7个宝箱
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_8 = 80;    //城市长官第8个宝箱
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_9 = 81;    //城市长官第9个宝箱
    public const int AWARD_TYPE_CITY_PREFECTER_BOX_10 = 82;   //城市长官第10个宝箱

    public const int AWARD_TYPE_CORPS_BOSS_DAMAGE_RANK = 83;            //军团boss伤害排行
    public const int AWARD_TYPE_CORPS_BOSS_LAST_KILL = 84;              //军团boss最后一击
    public const int AWARD_TYPE_CORPS_BOSS_JOIN = 85;                   //军团boss参与奖励

    public const int AWARD_TYPE_GET_BACK = 87;                           //6日冲级回馈
    public const int AWARD_TYPE_NORMAL_DUPLICATE_TITLE_POINT = 89;           //普遍副本
    public const int AWARD_TYPE_ESSENSE_DUPLICATE_TITLE_POINT = 90;          //精英副本

    public const int AWARD_TYPE_GUILD_WAR_BIG_CITY = 91;
    public const int AWARD_TYPE_GUILD_WAR_MIDDLE_CITY = 92;
    public const int AWARD_TYPE_GUILD_WAR_SMALL_CITY = 93;

    /// <summary>
    /// Type values need not be contiguous or small, since they only serve as keys into mapConfig.
    /// Only the ranges that are computed above depend on their order.
    /// </summary>
    public const int AWARD_TYPE_GUILD_WAR_OUTPUT = 9999;                //军团战贡献奖励

    public const int AWARD_TYPE_ACTIVITY_FIRST_PAY = 1018;  //口袋神将-首充好礼

    public const int AWARD_TYPE_PLAYER_FORCE = 1023;            //玩家的个人战力达成, 一个档次奖励
    public const int AWARD_TYPE_PLAYER_FORCE_RANK = 1024;       //战力活动个人战力明排行(前100)
    public const int AWARD_TYPE_OPENSVR_EMONEY_SPEND = 1025;    //消耗元宝达成, 一个档次奖励
    public const int AWARD_TYPE_OPENSVR_EMONEY_SPEND_RANK = 1026;       //个人元宝消耗明排行(前100)

    public const int AWARD_TYPE_ACTIVITY_SCORE = 1059;                  //积分活动档次奖励
    public const int AWARD_TYPE_ACTIVITY_SCORE_RANK = 1060;             //积分活动排行榜奖励

    public const int AWARD_TYPE_ACTIVITY_PAY_FIRST_TOTAL = 1100;//口袋神将-累计充值

    public const int AWARD_TYPE_CONTINUE_CHARGE = 1103;   //连充特惠


    /// <summary>
    /// LoaderConfig passes this name to the loader, and LoaderSuccess receives the parsed bytes for
    /// it.
    /// </summary>
    public string strFileName = "award_config.csv";
    /// <summary>
    /// Maps each award type to its rows, kept in the order the CSV helper enumerated them. Lists
    /// created by the loader always hold at least one row. "First match" lookups depend on that
    /// order.
    /// </summary>
    private Dictionary<int, List<CAwardUnitConfig>> mapConfig = new Dictionary<int, List<CAwardUnitConfig>>();

    /// <summary>
    /// Returns true unconditionally, so the IConfigLoader contract reports this table as needing
    /// encoding conversion.
    /// </summary>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// 加载配置表
    /// </summary>
    public void LoaderConfig()
    {
        // This only starts the load. The data reaches mapConfig later, when LoaderSuccess is
        // called with the file's bytes.
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// 配置表加载成功后回调
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool rslt = helper.open(buf);
        // When the buffer cannot be parsed, the method returns before Clear, so the previously
        // loaded awards stay available.
        if (!rslt)
        {
            return;
        }
        // Clearing before refilling makes a reload replace the table rather than append duplicate
        // rows to every type.
        mapConfig.Clear();
        foreach (var item in helper.mapData)
        {
            CAwardUnitConfig config = new CAwardUnitConfig();
            // Each row is parsed into its own unit. Its type, data0/data1 and award slots come
            // from Init and drive all later lookups.
            config.Init(item.Value);
            AppendAwardConfigData(config);
        }
    }

    /// <summary>
    /// 储存新的奖励配置到这里
    /// </summary>
    /// <param name="unit"></param>
    private void AppendAwardConfigData(CAwardUnitConfig unit)
    {
        // Groups the unit under its type. A type seen for the first time gets a new one-element
        // list, so no stored list is ever empty.
        if (mapConfig.ContainsKey(unit.type))
        {
            List<CAwardUnitConfig> list = mapConfig[unit.type];
            list.Add(unit);
        }
        else
        {
            List<CAwardUnitConfig> list = new List<CAwardUnitConfig>();
            list.Add(unit);
            mapConfig[unit.type] = list;
        }

    }

    /// <summary>
    /// 获得唯一的奖励,类型值相同，充值值也相同,也就是1个ID只有一个奖励。
    /// </summary>
    public CAwardUnitConfig GetUniqueAwardByTypeID(int nAwardTypeID)
    {
        // Returns the first row of the type, or null when the type is absent. Other rows of the
        // same type are ignored, so this suits types that hold one row.
        if (mapConfig.ContainsKey(nAwardTypeID) == false)
            return null;

        List<CAwardUnitConfig> list = mapConfig[nAwardTypeID];
        if (list == null)
            return null;

        if (list.Count <= 0)
            return null;

        return list[0];
    }

    /// <summary>
    /// 获取唯一的奖励,类型值相同，值0相同,给9999军团战贡献用
    /// </summary>
    public CAwardUnitConfig GetUniqueAwardByTypeID(int nAwardTypeID, int nData0)
    {
        // Linear scan for the first row whose data0 equals nData0, or null. For example, a sweep
        // lookup for duplicate 1203 returns the first type-55 row with data0 = 1203.
        if (mapConfig.ContainsKey(nAwardTypeID) == false)
            return null;

        List<CAwardUnitConfig> list = mapConfig[nAwardTypeID];
        if (list == null)
        {
            return null;
        }

        foreach (var config in list)
        {
            if (config.data0 == nData0)
            {
                return config;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取唯一的奖励,类型值相同，值0相同,值1相同,给连充累计消费用
    /// </summary>
    public CAwardUnitConfig GetUniqueAwardByTypeID(int nAwardTypeID, int nData0, int nData1)
    {
        if (mapConfig.ContainsKey(nAwardTypeID) == false)
            return null;

        List<CAwardUnitConfig> list = mapConfig[nAwardTypeID];
        if (list == null)
        {
            return null;
        }

        // Needs both columns to match. For example, GetChapterReward(4, 2) returns the first
        // type-1 row with data0 = 4 and data1 = 2. Null entries are skipped.
        for (var i = 0; i < list.Count; i++)
        {
            var config = list[i];
            if (config == null)
            {
                continue;
            }
            if (config.data0 == nData0 && config.data1 == nData1)
                return config;
        }
        return null;
    }


    /// <summary>
    /// 根据类型和区间获取唯一的配置
    /// </summary>
    public CAwardUnitConfig GetUniqueAwardByTypeIDAndInterval(int nAwardTypeID, int nData0)
    {
        if (mapConfig.ContainsKey(nAwardTypeID) == false)
        {
            return null;
        }

        List<CAwardUnitConfig> list = mapConfig[nAwardTypeID];
        if (list == null)
        {
            return null;
        }

        foreach(var config in list)
        {
            // Both bounds are inclusive. With rows [1,10] and [11,50], an nData0 of 10 hits the
            // first row and 11 hits the second. Overlapping ranges resolve to the earlier row.
            if (nData0>= config.data0 && nData0<=config.data1)
            {
                return config;
            }
        }

        return null;
    }

    /// <summary>
    /// 获得某一类奖励列表，根据奖励类型ID得到多个不同奖励
    /// </summary>
    public List<CAwardUnitConfig> GetAwardByTypeID(int nAwardTypeID)
    {
        // Always returns a new list, even empty, and never null. It is a shallow copy: callers may
        // reorder or trim it without touching mapConfig, but the unit objects are shared.
        List<CAwardUnitConfig> list = new List<CAwardUnitConfig>();
        if (mapConfig.ContainsKey(nAwardTypeID) == false)
        {
            return list;
        }
        List<CAwardUnitConfig> duplicate_list = mapConfig[nAwardTypeID];
        if (duplicate_list == null)
        {
            return list;
        }
        foreach (CAwardUnitConfig config in duplicate_list)
        {
            list.Add(config);
        }
        return list;
    }

    /// <summary>
    /// 获取某个类型下指定data0的奖励列表
    /// </summary>
    public List<CAwardUnitConfig> GetAwardByTypeID(int nAwardTypeID, int nData0)
    {
        // Builds a new list of every row of the type whose data0 equals nData0, in stored order.
        // An unknown type or no match yields an empty list, not null.
        List<CAwardUnitConfig> list = new List<CAwardUnitConfig>();
        if (mapConfig.ContainsKey(nAwardTypeID))
        {
            List<CAwardUnitConfig> duplicate_list = mapConfig[nAwardTypeID];
            if (duplicate_list != null)
            {
                foreach (var config in duplicate_list)
                {
                    if (config != null && config.data0 == nData0)
                    {
                        list.Add(config);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获取副本扫荡奖励
    /// </summary>
    /// <param name="nMilitrayDuplicateID"></param>
    /// <returns></returns>
    public CAwardUnitConfig GetMilitrayDuplicateSweepAward(int nMilitrayDuplicateID)
    {
        // Matches type 55 on data0 and returns only the first row for that duplicate ID.
        CAwardUnitConfig info = GetUniqueAwardByTypeID(AWARD_TYPE_RANK_DUPLICATE_PRIZE_SWEEP, nMilitrayDuplicateID);
        return info;
    }

    /// <summary>
    /// 获取下一个成就任务奖励信息
    /// </summary>
    /// <param name="nTaskTemplateID"></param>
    /// <returns></returns>
    public CAwardUnitConfig GetTaskAwardByID(int nTaskTemplateID)
    {
        return GetUniqueAwardByTypeID(AWARD_TYPE_TASK, nTaskTemplateID);
    }

    /// <summary>
    /// 获取每日任务成就的双倍奖励
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetAllDayTaskAward()
    {
        // Returns every row of type 6 (AWARD_TYPE_INTEGRAL_DRAW) as a fresh list.
        return GetAwardByTypeID(AWARD_TYPE_INTEGRAL_DRAW);
    }

    /// <summary>
    /// 获取成长之路开箱子对应宝箱的奖励信息
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetAllBuyCoinAward()
    {
        return GetAwardByTypeID(AWARD_TYPE_BUY_COIN_OPEN_CHEST);
    }

    /// <summary>
    /// 获取购买VIP礼金的奖励信息
    /// </summary>
    /// <param name="nVIPLevel"></param>
    /// <returns></returns>
    public CAwardUnitConfig GetVIPGiftsByLevel(int nVIPLevel)
    {
        return GetUniqueAwardByTypeID(AWARD_TYPE_VIP, nVIPLevel);
    }

    /// <summary>
    /// 获取副本章节奖励
    /// </summary>
    /// <param name="nChapterID">章节ID</param>
    /// <param name="lev">奖励的星级</param>
    /// <returns></returns>
    public CAwardUnitConfig GetChapterReward(int nChapterID, int lev)
    {
        // The chapter ID is matched against data0 and the star level against data1.
        return GetUniqueAwardByTypeID(AWARD_TYPE_DUPLICATE_STAR, nChapterID, lev);
    }

    /// <summary>
    /// 获取连续签到奖励SignDaysUnitConfig种配置列表
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetSignContinueDaysList()
    {
        return GetAwardByTypeID(AWARD_TYPE_SIGN_DAYS);
    }

    /// <summary>
    /// 获取连续签到月签到奖励Sign31UnitConfig种配置列表
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetSignMonthList(int month)
    {
        // Filters the month-sign rows by data0 equal to the month value passed in. Several rows,
        // one per day entry, can share that month.
        return GetAwardByTypeID(AWARD_TYPE_SIGN_MONTH, month);
    }


    /// <summary>
    /// 获取积极任务完成度
    /// </summary>
    /// <returns></returns>
    public int GetActionTaskAwardLimit()
    {
        // Returns the largest data1 among the type-15 rows. For example, data1 values of 20, 50
        // and 30 give 50. When the type is missing, or no data1 is above zero, the result stays 0.
        int limit = 0;
        if (mapConfig.ContainsKey(AWARD_TYPE_PROACTIVE))
        {
            List<CAwardUnitConfig> list = mapConfig[AWARD_TYPE_PROACTIVE];
            if (list != null)
            {
                foreach (CAwardUnitConfig config in list)
                {
                    if (config.data1 > limit)
                    {
                        limit = config.data1;
                    }
                }
            }
        }
        return limit;
    }



    /// <summary>
    /// 获取积极任务奖励列表
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetAllActionTaskAward()
    {
        return GetAwardByTypeID(AWARD_TYPE_PROACTIVE);
    }

    /// <summary>
    /// 获取BOSS奖励信息
    /// </summary>
    /// <param name="nGroup">属于哪一个档次，1-4</param>
    /// <param name="nRank">排名在哪个范围，1~100</param>
    /// <returns></returns>
    public List<AwardInfo> GetBossAward(int nGroup, int nRank)
    {
        // nGroup selects the type: 1 gives 18 and 4 gives 21. The rank is then matched against
        // inclusive [data0, data1] ranges.
        List<CAwardUnitConfig> list = CConfig.Award.GetAwardByTypeID((int)AWARD_TYPE_BOSS_RANK_PRIZE_1 + nGroup - 1);
        if (list != null)
        {
            // Scans from the last row backwards, so when ranges overlap, the later row in the
            // table wins. When no range contains nRank, the method returns null rather than an
            // empty list.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (nRank >= list[i].data0 && nRank <= list[i].data1)
                {
                    return list[i].GetAwardList(false);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取组队副本通关奖励
    /// </summary>
    public int GetTeamBossBaseAwardCount()
    {
        // Returns award slot 0's value from the first type-30 row, or 0 when the type is absent.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_TEAM_DUPLICATE_PRIZE);
        if (config != null)
        {
            return config.awardValue0;
        }
        return 0;
    }

    /// <summary>
    /// 获取具体组队副本额外奖励
    /// </summary>
    /// <param name="nTeamamteCount"></param>
    /// <returns></returns>
    public int GetTeamBossExtraAwardCount(int nTeamamteCount)
    {
        // Looks for the type-31 row with data0 = 0 and data1 equal to the teammate count. For
        // example, 3 teammates selects the (0, 3) row and returns its awardValue0, or 0 if none
        // matches.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_TEAM_DUPLICATE_EXTRA_PRIZE, 0, nTeamamteCount);
        if (config != null)
        {
            return config.awardValue0;
        }
        return 0;
    }

    /// <summary>
    /// 获取军队副本奖励
    /// </summary>
    /// <param name="nDuplicateID"></param>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetMilitrayDuplicateAward(int nDuplicateID, bool isFirstPass)
    {
        // First pass reads type 35 and otherwise type 55. Either way the rows are filtered by
        // data0 equal to the duplicate ID.
        int awardType = isFirstPass ? AWARD_TYPE_DUPLICATE_FIRST_PRIZE : AWARD_TYPE_RANK_DUPLICATE_PRIZE_SWEEP;
        List<CAwardUnitConfig> list = GetAwardByTypeID(awardType, nDuplicateID);
        return list;
    }

    /// <summary>
    /// Returns at most one row from each of the types 42 to 46, in type order, so the result holds
    /// between zero and five entries.
    /// </summary>
    public List<CAwardUnitConfig> GetBossAwardList( int nLev)
    {
        List<CAwardUnitConfig> list = new List<CAwardUnitConfig>();
        List<CAwardUnitConfig> listTmp = new List<CAwardUnitConfig>();
        // Types with no rows are skipped, which leaves the result shorter rather than holding a
        // null in their place.
        for (int i = CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1; i < CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5 + 1; i++)
        {
            if (!mapConfig.ContainsKey(i))
            {
                continue;
            }
            List<CAwardUnitConfig> temp = mapConfig[i];
            if (temp == null)
            {
                continue;
            }
            foreach(var award in temp)
            {
                listTmp.Add(award);
            }
            // Picks the first row of this type whose data1 is at least nLev. For example, with
            // data1 values 10, 20 and 30, an nLev of 15 selects the row with data1 = 20, while an
            // nLev of 31 adds nothing for this type.
            for(int j = 0; j < listTmp.Count; ++j)
            {
                if (nLev <= listTmp[j].data1)
                {
                    list.Add(listTmp[j]);
                    break;
                }
            }
            // The scratch list is reused across types, so it must be emptied here. Otherwise the
            // next type's scan would start with this type's rows.
            listTmp.Clear();
        }
        return list;
    }

    /// <summary>
    /// 获取世界BOSS伤害排行列表
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetWorldBossRankAwardList()
    {
        return GetAwardByTypeID(AWARD_TYPE_WORLD_BOSS_DAMAGE_RANK);
    }

    /// <summary>
    /// 获取世界BOSS最后一击奖励
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetWorldBossFinalAtkAward()
    {
        return GetUniqueAwardByTypeID(AWARD_TYPE_WORLD_BOSS_LAST_KILL);
    }

    /// <summary>
    /// 获取世界BOSS参与奖励
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetWorldBossJoinAward()
    {
        return GetUniqueAwardByTypeID(AWARD_TYPE_WORLD_BOSS_JOIN);
    }

    /// <summary>
    /// 获取副本首通礼包
    /// </summary>
    /// <param name="iDuplicatePointID"></param>
    /// <returns></returns>
    public List<AwardInfo> GetDuplicateFirstAwardList(int iDuplicatePointID)
    {
        // Type 35 matched on data0 as the duplicate point ID. This returns null when no row
        // exists, not an empty list.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_DUPLICATE_FIRST_PRIZE, iDuplicatePointID);
        if (config != null)
        {
            return config.GetAwardList(false);
        }
        return null;
    }

    /// <summary>
    /// 获取虚魂副本：副本首通奖励（通关一次奖励CSV中配置的对应奖励）
    /// </summary>
    /// <param name="nDuplicateID"></param>
    /// <returns></returns>
    public List<AwardInfo> GetTreasureActiveFirstAwardList(int nDuplicateID)
    {
        // Returns the award list of the first type-49 row whose data0 matches the duplicate, or
        // null.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_TREASURE_CHALLENGE_FIRST_PRIZE, nDuplicateID);
        if (config != null)
        {
            return config.GetAwardList(false);
        }
        return null;
    }

    /// <summary>
    /// 获取虚魂副本：副本附带的自动领取宝箱奖励（仅在首次通关的时候可以获得一个奖励）
    /// </summary>
    /// <param name="nDuplicateID"></param>
    /// <returns></returns>
    public List<AwardInfo> GetTreasureActiveAutoAwardList(int nDuplicateID)
    {
        // Same lookup as the first-pass variant, but on type 48 rows.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_TREASURE_CHALLENGE_BOX, nDuplicateID);
        if (config != null)
        {
            return config.GetAwardList(false);
        }
        return null;
    }

    /// <summary>
    /// 获取成就任务可领取的银两数
    /// </summary>
    /// <param name="nAchieveCfgID"></param>
    /// <returns></returns>
    public int GetAchieveAward(int nAchieveCfgID)
    {
        // Returns slot 0's value of the first type-5 row whose data0 matches, or 0 when none
        // matches.
        CAwardUnitConfig config = GetUniqueAwardByTypeID(AWARD_TYPE_TASK, nAchieveCfgID);
        if (config != null)
        {
            return config.awardValue0;
        }
        return 0;
    }

    /// <summary>
    /// Reads data1 of the first type-1018 row and returns 0 when the type is not loaded.
    /// </summary>
    public int GetFirstChargeNum()
    {
        int repeatTimes = 0;
        CAwardUnitConfig info = GetUniqueAwardByTypeID(AWARD_TYPE_ACTIVITY_FIRST_PAY);
        if (info != null)
        {
            repeatTimes = info.data1;
        }
        return repeatTimes;
    }
    public int GetFirstChargeRepeatNum()
    {
        int repeatTimes = 0;
        // Same as above, but reads data1 from the first type-1100 row.
        CAwardUnitConfig info = GetUniqueAwardByTypeID(AWARD_TYPE_ACTIVITY_PAY_FIRST_TOTAL);
        if (info != null)
        {
            repeatTimes = info.data1;
        }
        return repeatTimes;
    }

    /// <summary>
    /// 获取当前可领取的奖励
    /// </summary>
    /// <returns></returns>
    public List<AwardInfo> GetFirstChargeAwardList()
    {
        int awardType = 0;
        // The activity-type table is queried with the numeric value of
        // AWARD_TYPE_BOSS_RANK_PRIZE_1. Its nAwardType0 names the award type whose first row is
        // expanded.
        CActivityTypeUnitConfig cfg = CConfig.ActivityType.GetActiveConfigByTypeID(AWARD_TYPE_BOSS_RANK_PRIZE_1);
        if (cfg != null)
        {
            awardType = cfg.nAwardType0;
        }
        // An award type of 0, whether from a missing activity config or an unset column, means
        // there is nothing to show, and the method returns null.
        if (awardType != 0)
        {
            CAwardUnitConfig awardCfg = GetUniqueAwardByTypeID(awardType);
            if (awardCfg != null)
            {
                return awardCfg.GetAwardList(false);
            }
        }
        return null;
    }

    /// <summary>
    /// 获取城战任务发布，单次完成奖励信息
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetCityTaskPublishAward(int nTaskTempleteID)
    {
        return GetUniqueAwardByTypeID(AWARD_TYPE_PUBLISH_CITY_TASK, nTaskTempleteID);
    }

    /// <summary>
    /// 获取所有的连续运营_连续登录礼包配置
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetFirstContinuLoginAwardList()
    {
        return GetAwardByTypeID(AWARD_TYPE_RUNNING_DAYS_FIRST);
    }

    /// <summary>
    /// 获取连续登录礼包奖励，每条配置只取第一个奖励
    /// </summary>
    /// <returns></returns>
    public List<AwardInfo> GetFirstContinueLoginAwardList()
    {
        // Produces one AwardInfo per type-53 row from slot 0 only, with data0 as awardParam. Slots
        // 1 to 4 are not read here.
        List<AwardInfo> list = new List<AwardInfo>();

        List<CAwardUnitConfig> awardList = GetAwardByTypeID(AWARD_TYPE_RUNNING_DAYS_FIRST);
        if (awardList != null)
        {
            for (int i = 0; i < awardList.Count; i++)
            {
                AwardInfo info = new AwardInfo();
                info.awardTypeID = awardList[i].award0;
                info.awardValue = awardList[i].awardValue0;
                info.awardParam = awardList[i].data0;
                list.Add(info);
            }
        }

        return list;
    }

    /// <summary>
    /// 根据第几天，获取奖励
    /// </summary>
    /// <param name="nDay"></param>
    /// <returns></returns>
    public List<AwardInfo> GetFirstContinueLoginAwardListByDay(int nDay)
    {
        List<AwardInfo> list = new List<AwardInfo>();

        // Only rows whose data0 equals nDay are expanded.
        List<CAwardUnitConfig> awardList = GetAwardByTypeID(AWARD_TYPE_RUNNING_DAYS_FIRST, nDay);
        if (awardList != null)
        {
            for (int i = 0; i < awardList.Count; i++)
            {
                AwardInfo info = new AwardInfo();
                info.awardTypeID = awardList[i].award0;
                info.awardValue = awardList[i].awardValue0;
                info.awardParam = awardList[i].data0;
                list.Add(info);
                // Slot 0 is always added, even when award0 is 0. Slots 1 to 4 are added only when
                // their award ID is non-zero. For example, a row with award0 = 3, award1 = 0 and
                // award2 = 5 yields two entries. Every entry carries the row's data0 as
                // awardParam.
                if (awardList[i].award1 != 0)
                {
                    AwardInfo info1 = new AwardInfo();
                    info1.awardTypeID = awardList[i].award1;
                    info1.awardValue = awardList[i].awardValue1;
                    info1.awardParam = awardList[i].data0;
                    list.Add(info1);
                }
                 if (awardList[i].award2 != 0)
                {
                    AwardInfo info2 = new AwardInfo();
                    info2.awardTypeID = awardList[i].award2;
                    info2.awardValue = awardList[i].awardValue2;
                    info2.awardParam = awardList[i].data0;
                    list.Add(info2);
                }
                 if (awardList[i].award3 != 0)
                 {
                     AwardInfo info3 = new AwardInfo();
                     info3.awardTypeID = awardList[i].award3;
                     info3.awardValue = awardList[i].awardValue3;
                     info3.awardParam = awardList[i].data0;
                     list.Add(info3);
                 }
                 if (awardList[i].award4 != 0)
                 {
                     AwardInfo info4 = new AwardInfo();
                     info4.awardTypeID = awardList[i].award4;
                     info4.awardValue = awardList[i].awardValue4;
                     info4.awardParam = awardList[i].data0;
                     list.Add(info4);
                 }
            }
        }

        return list;
    }

    /// <summary>
    /// 获取城市长官宝箱配置
    /// </summary>
    /// <param name="nCityID"></param>
    /// <returns></returns>
    public CAwardUnitConfig GetCityPrefecterAwardConfig(int nCityID)
    {
        // Type 59 filtered by city ID in data0, taking only the first row.
        List<CAwardUnitConfig> list = GetAwardByTypeID(AWARD_TYPE_CITY_PREFECTER_BOX, nCityID);
        if (list != null && list.Count > 0)
        {
            return list[0];
        }

        return null;
    }

    public List<AwardInfo> GetFirstChargeRepeatAward()
    {
        List<AwardInfo> list = new List<AwardInfo>();

        // Unlike most single-row methods here, this returns an empty list rather than null when
        // type 1100 has no usable first row.
        List<CAwardUnitConfig> eqList = GetAwardByTypeID(AWARD_TYPE_ACTIVITY_PAY_FIRST_TOTAL);
        if (eqList != null && eqList.Count > 0 && eqList[0] != null)
        {
            return eqList[0].GetAwardList(false);
        }

        return list;
    }

    /// <summary>
    /// 获取战力活动排行档次
    /// </summary>
    /// <param name="activeType"></param>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetForceRankActiveRankAward(int activeType)
    {
        // An activeType equal to 22 maps to the rank type 1024, and one equal to 21 maps to 1026.
        // Any other value returns null.
        if (activeType == CAwardConfig.AWARD_TYPE_ACTIVITY_START_SERVER_PAY_TOTAL)
        {
            return GetAwardByTypeID(CAwardConfig.AWARD_TYPE_PLAYER_FORCE_RANK);
        }
        else if (activeType == CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_4)
        {
            return GetAwardByTypeID(CAwardConfig.AWARD_TYPE_OPENSVR_EMONEY_SPEND_RANK);
        }

        return null;
    }

    /// <summary>
    /// 获取战力活动档次
    /// </summary>
    /// <param name="activeType"></param>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetForceRankActiveLevelAward(byte activeType)
    {
        // The byte argument is widened to int for the comparison. The values 22 and 21 select
        // types 1023 and 1025, and anything else returns null.
        if (activeType == CAwardConfig.AWARD_TYPE_ACTIVITY_START_SERVER_PAY_TOTAL)
        {
            return GetAwardByTypeID(CAwardConfig.AWARD_TYPE_PLAYER_FORCE);
        }
        else if (activeType == CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_4)
        {
            return GetAwardByTypeID(CAwardConfig.AWARD_TYPE_OPENSVR_EMONEY_SPEND);
        }

        return null;
    }

    public CAwardUnitConfig GetTitlePromotionPrizeAwardConfig(int nPeerageTypeID)
    {
        // First row of type 62 whose data0 equals the peerage type ID, or null.
        List<CAwardUnitConfig> list = GetAwardByTypeID(AWARD_TYPE_TITLE_PROMOTION_PRIZE, nPeerageTypeID);
        if (list != null && list.Count > 0)
        {
            return list[0];
        }

        return null;
    }

    public List<CAwardUnitConfig> GetContinueChargeAward(int nAwardTypeID)
    {
        // Returns a fresh copy of every row of whatever type the caller passes.
        return GetAwardByTypeID(nAwardTypeID);
    }

    public CAwardUnitConfig GetContinueChargeAwardByDay(int nAwardTypeID, int nDay)
    {
        // The copy is never null, so the loop is reached directly. The first row with data0 equal
        // to nDay is returned.
        var awardList = GetContinueChargeAward(nAwardTypeID);
        for (int i = 0; i < awardList.Count; i++)
        {
            if (awardList[i].data0 == nDay)
            {
                return awardList[i];
            }
        }
        return null;
    }

    public CAwardUnitConfig GetArenaRankConfig(int rank)
    {
        List<CAwardUnitConfig> list = null;
        // TryGetValue fetches the type-9 list in one lookup. The rank is then matched against
        // inclusive [data0, data1] ranges, and the first containing row wins. For example, rank 7
        // matches a row with data0 = 1 and data1 = 10.
        if (this.mapConfig.TryGetValue(CAwardConfig.AWARD_TYPE_ARENA_CIRCLE, out list))
        {
            foreach (var value in list)
            {
                if (value != null)
                {
                    if (value.data0 <= rank && value.data1 >= rank)
                    {
                        return value;
                    }
                }
            }
            return null;
        }
        else
        {
            return null;
        }
    }

    public CAwardUnitConfig GetPeerageActivePrivilegeAward(int nPrivilageID)
    {
        // Scans the type-72 rows for the first whose data0 equals the privilege ID.
        List<CAwardUnitConfig> list = GetAwardByTypeID(AWARD_TYPE_TITLE_RIGHT);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].data0 == nPrivilageID)
            {
                return list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据城ID获取城市长官宝箱
    /// </summary>
    /// <param name="nCityID"></param>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public int GetCityPrefecterBox(int nCityID, int nIndex)
    {
        // Returns data1 of the selected tier row, or 0 when the index is out of range or no row
        // matches the city.
        CAwardUnitConfig award = GetCityPrefecterAward(nCityID, nIndex);
        if (award != null)
        {
            return award.data1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取某个城市的某个档次的奖励配置
    /// </summary>
    public CAwardUnitConfig GetCityPrefecterAward(int nCityID, int nIndex)
    {
        // Accepts nIndex from 1 to 10, the value of AWARD_TYPE_ARENA_DAILY_SCORE_WIN. Other values
        // return null without any lookup.
        if (nIndex < 1 || nIndex > CAwardConfig.AWARD_TYPE_ARENA_DAILY_SCORE_WIN)
            return null;

        CAwardUnitConfig award = null;
        // Maps the tier to its type. For example, nIndex 3 gives 73 + 3 - 1 = 75, and the first
        // row of that type with data0 equal to the city ID is returned.
        int nAwardType = CAwardConfig.AWARD_TYPE_CITY_PREFECTER_BOX_1 + nIndex - 1;
        award = GetUniqueAwardByTypeID(nAwardType, nCityID);

        return award;
    }

    /// <summary>
    /// 获取军团boss伤害排行列表
    /// </summary>
    /// <returns></returns>
    public List<CAwardUnitConfig> GetCorpBossRankAward(int nDuplicateID)
    {
        var tempList = new List<CAwardUnitConfig>();
        // Type-83 rows filtered by the duplicate ID in data0 are copied into another new list. The
        // result is never null.
        var awardList = GetAwardByTypeID(AWARD_TYPE_CORPS_BOSS_DAMAGE_RANK, nDuplicateID);
        if (awardList != null)
        {
            for (int i = 0; i < awardList.Count; i++)
            {
                tempList.Add(awardList[i]);
            }
        }
        return tempList;
    }

    /// <summary>
    /// 获取军团BOSS最后一击奖励
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetCorpBossFinalAtkAward(int nDuplicateID)
    {
        // First type-84 row whose data0 equals the duplicate ID, or null.
        return GetUniqueAwardByTypeID(AWARD_TYPE_CORPS_BOSS_LAST_KILL, nDuplicateID);
    }

    /// <summary>
    /// 获取军团BOSS参与奖励
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetCorpBossJoinAward(int nDuplicateID)
    {
        // First type-85 row whose data0 equals the duplicate ID, or null.
        return GetUniqueAwardByTypeID(AWARD_TYPE_CORPS_BOSS_JOIN, nDuplicateID);
    }

    /// <summary>
    /// 获取冲级回馈的奖励信息
    /// </summary>
    /// <param name="nBackAwardConfigID"></param>
    /// <returns></returns>
    public CAwardUnitConfig GetBackAward(int nBackAwardConfigID)
    {
        // First type-87 row whose data0 equals the given ID, or null.
        return GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_GET_BACK, nBackAwardConfigID);
    }
}
