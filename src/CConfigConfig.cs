/*
 * Holds the client's tuning values as typed rows, each an nType key with five integer columns,
 * nData1 to nData5. A row parsed in LoaderSuccess or built in AppendConfigDataByServer goes
 * through AppendConfigData. That method stores the row in mapConfig under its type, then runs
 * UpdateValues to copy columns into named fields, lists, dictionaries and CommonDefine arrays,
 * often scaling per-mille values by 0.001. Getters either return those cached members or fetch the
 * row on each call, falling back to a fixed default, mostly 0, when the type is absent. Cached
 * members keep their initial values until their row has been applied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

    /// <summary>
    /// The public LoaderConfig, IsNeedConvertEncoding, Init and LoaderSuccess members are its
    /// load-side entry points, and AppendConfigDataByServer is the path for rows sent at run time.
    /// Everything else either reads the row table, reads the members UpdateValues derives from it,
    /// or does both, so all state lives in this one instance.
    /// </summary>
    public class CConfigConfig : SingletonConfig<CConfigConfig>, IConfigLoader
    {
        /// <summary>
        /// Each constant below is an nType key, and comments here call the row whose nType is N
        /// "row N". A CSV or server row with that type is stored in mapConfig under it, then
        /// UpdateValues or a getter reads its five columns. The numbers are not contiguous. Several
        /// getters loop over runs of consecutive keys, such as 240 to 249, 403 to 417 and 2260 to
        /// 2269, so renumbering inside those runs changes which rows the loops see.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_ITEM_EMONEY = 1;			// 英雄招募金币
        /// <summary>
        /// Row 2 fills the four luckDrawRole* fields from columns 2 to 5, in the order single cost,
        /// multi cost, single soul, multi soul; column 1 is not read by UpdateValues for this type.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_GENERALS_EMONEY = 2;		// 宝物建材抽取钻石
        /// <summary>
        /// Row 3 maps columns 1 to 5, in order, onto strengthBaseLimit, strengthRevoverTime,
        /// strengthBuyRecoverValue, strengthMaxLimit and strengthLevelUpRecoverValue, replacing all
        /// five each time it arrives.
        /// </summary>
        public const int CONFIG_TYPE_STRENGTH_INFO = 3;						// 活力各项参数
        /// <summary>
        /// Row 4 gives the soul cost of each star step in columns 1 to 4 and roleMaxStar in column
        /// 5; GetRoleUpdateStarSoulCost later selects one of the four step costs by the role's
        /// current star.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_EVOLUTION_SOUL = 4;			// 英雄升星-魂魄
        /// <summary>
        /// Row 5 gives the money cost of the four star steps in columns 1 to 4; column 5 is not
        /// read, and GetRoleUpdateStarMoneyCost selects among the four by current star.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_EVOLUTION_MONEY = 5;			// 英雄升星-金币
        /// <summary>
        /// Row 6 fills expItemValue1 to expItemValue5 from columns 1 to 5 in order.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_GENERALS_EXP = 6;					// 强化材料对应的经验值
        /// <summary>
        /// Rows 7 and 8 together carry five cost/rate pairs split across the row boundary: row 7
        /// holds cost1, rate1, cost2, rate2, cost3 and row 8 holds rate3, cost4, rate4, cost5,
        /// rate5. Pair 3 is therefore only complete once both rows have been applied.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_COMPOSE1 = 7;						// 强化英雄道具一二星道具消耗和概率
        public const int CONFIG_TYPE_ITEM_COMPOSE2 = 8;						// 强化英雄道具三四五星道具消耗和概率
        /// <summary>
        /// Only column 1 is read, into itemCompFailRate.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_COMPOSE_FAIL = 9;					// 强化英雄道具失败消耗道具比例
        /// <summary>
        /// Row 10 fills itemTransferCost_1 to _5 from its five columns and row 11 supplies the
        /// sixth cost in its column 1.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_TRANSFER_EMONEY1 = 10;				// 宝物洗炼钻石消耗
        public const int CONFIG_TYPE_ITEM_TRANSFER_EMONEY2 = 11;				// 宝物洗炼金币消耗
        /// <summary>
        /// Only columns 1 and 2 are read from this row, into baseFriendLimit and nBlackAmountLimit.
        /// The friend chat values come from row 301, the add-friend level from row 302 and the
        /// strength gift values from row 182.
        /// </summary>
        public const int CONFIG_TYPE_USER_RELATION = 12;					// 好友最大个数、聊天cd、屏蔽好友人数上限、是否可以删除对主表现好友聊天
        /// <summary>
        /// Column 1 is copied into dayTaskRefreshTime without conversion.
        /// </summary>
        public const int CONFIG_TYPE_EVERYDAY_TASK_REFRESH_TIME = 13;		// 行动日常任务刷新时间
        /// <summary>
        /// Column 1 is copied into signFillCost.
        /// </summary>
        public const int CONFIG_TYPE_SIGN_DAY = 14;							// 补签消耗成都币
        public const int CONFIG_TYPE_VIP_EMONEYPAY1 = 15;					// vip每日礼包（1~2）充值钻石
        public const int CONFIG_TYPE_VIP_EMONEYPAY2 = 16;					// vip每日礼包（3）充值钻石,（4~5）充值钻石
        public const int CONFIG_TYPE_VIP_EMONEYPAY3 = 17;					// vip每日礼包（6~7）充值钻石,（8）充值钻石
        public const int CONFIG_TYPE_CHAPTER_STAR_AWARD = 18;				// 章节星数宝箱
        /// <summary>
        /// The column order differs from the field declaration order: column 1 becomes
        /// arenaFreeTimes, column 2 arenaCDClearUnit and column 3 arenaSettlementTime.
        /// </summary>
        public const int CONFIG_TYPE_ARENA_CD_TIME = 19;					// 竞技场CD一个单位时间的参数
        public const int CONFIG_TYPE_ARENA_RIVAL = 20;						// 竞技场匹配对手个数
        /// <summary>
        /// Not cached; GetArenaUpgradeRank fetches this row on each call and maps groups 1 to 5
        /// onto columns 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_ARENA_RANK_LIMIT = 21;					// 分组排名上限
        public const int CONFIG_TYPE_MIN1 = 22;								// 对战联盟军团各级别限制
        public const int CONFIG_TYPE_MIN2 = 23;								// 对战联盟军团各级别人数上限
        public const int CONFIG_TYPE_MIN3 = 24;								// 对战联盟军团基本人数上限、升级军团可增加人数
        public const int CONFIG_TYPE_SHOP2_REFRESH_COST = 25;				// 刷新武将商店消耗钻石数量
        /// <summary>
        /// Columns 1 to 4 become magicShopRefreshTime1 to 4; column 5 is not read.
        /// </summary>
        public const int CONFIG_TYPE_SHOP2_REFRESH_TIME = 26;				// 刷新时间
        public const int CONFIG_TYPE_SHOP_REFRESH_AMOUNT1 = 27;				// 武将商店标签数量， 宝物商店标签数量， 黑市商店标签数量，装备商店标签数量	
        /// <summary>
        /// Columns 1 to 4 become mineShopRefreshTime1 to 4; column 5 is not read.
        /// </summary>
        public const int CONFIG_TYPE_SHOP3_REFRESH_TIME = 28;				// 刷新时间
        /// <summary>
        /// This row fills the four actionTask* fields in column order: refresh cost, refresh limit,
        /// free refresh limit and the return on giving up an epic task.
        /// </summary>
        public const int CONFIG_TYPE_PROACTIVE_INFO = 29;					// 行动点参数说明
        /// <summary>
        /// This row fills the five proactive* fields in column order: base limit, recover time, buy
        /// recover value, max limit and level-up recover value.
        /// </summary>
        public const int CONFIG_TYPE_PROACTIVE_RESUME = 30;					// 恢复和购买所需行动点
        public const int CONFIG_TYPE_PROACTIVE_STAR = 31;					// 行动点恢复时间和上限
        /// <summary>
        /// Not cached. Column 1 is returned by GetNormalDuplicateWipeOneReqStar, and columns 2 and
        /// 3 by the one-wipe and ten-wipe VIP getters.
        /// </summary>
        public const int CONFIG_TYPE_NORMAL_DUPLICATE_AUTO_BATTLE = 32;     // 普通副本一键战斗vip要求 	
        /// <summary>
        /// Rows 33 and 34 each hold two value pairs. UpdateValues stores them as Vector2 entries of
        /// m_listRoleBossLev, row 33 in slots 0 and 1 and row 34 in slots 2 and 3, with columns 1
        /// and 2 forming the first pair of a row and columns 3 and 4 the second.
        /// </summary>
        public const int CONFIG_BOSS_LEVEL_GROUP_ONE = 33;                  // 世界boss第一组等级区间
        public const int CONFIG_BOSS_LEVEL_GROUP_TWO = 34;                  // 世界boss第二组等级区间

        /// <summary>
        /// Not cached. Column 1 is read by GetBossPersistTime and GetBossTimeLimit, column 2 by
        /// GetBossBeginTime, column 3 by GetBossEndTime and column 5 by GetBossModelID; column 4 is
        /// never read.
        /// </summary>
        public const int CONFIG_BOSS_INFO = 35;                             // 世界 boss相关参数

        /// <summary>
        /// Columns 1 to 5 become corpCreateCostMoney, corpCreateVIPLevel, corpBaseMemberLimit,
        /// corpLevelAddMembers and corpQuitDelayTime.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_INFO = 36;                       // 军团人数上限

        // 演武场
        public const int CONFIG_TYPE_RANK_DUPLICATE_ID_1 = 37;              
        /// <summary>
        /// Rows 37 to 41 fill dictMilitrayDuplicate keys 1 to 21, five keys per row in column
        /// order, with row 41 giving only key 21 from its column 1. Row 37's column 1 is also
        /// stored as militrayDuplicateBaseBattleTimes.
        /// </summary>
        public const int CONFIG_TYPE_RANK_DUPLICATE_ID_2 = 38;              
        public const int CONFIG_TYPE_RANK_DUPLICATE_ID_3 = 39;
        public const int CONFIG_TYPE_RANK_DUPLICATE_ID_4 = 40;
        public const int CONFIG_TYPE_RANK_DUPLICATE_ID_5 = 41;

        /// <summary>
        /// Column 1 is copied into socialRoleMinmingLighttingEffect.
        /// </summary>
        public const int CONFIG_ROLE_LIGHTTING_EFFECT = 42;				// 武将升级提示光效

        /// <summary>
        /// Column 1 is used twice, cached as teamDuplicateBaseBattleTimes and returned by
        /// GetMaxTeamBossFightTimes; column 2 becomes teamDuplicateMaxPlayers. The same id is also
        /// passed to CData.active.GetActiveData by the copy-double getters near the end.
        /// </summary>
        public const int CONFIG_TYPE_DUPLICATE_TEAM = 43;				// 英雄远征

        /// <summary>
        /// Columns 1 to 4 become roleTransferCoseEMoney, roleTransferLevelRate,
        /// roleTransferMilitrayCost and roleTransferMilitrayPercent.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_TRANSFER = 44;            // 武将转换武将  46

        /// <summary>
        /// Columns 1 to 3 become soulRoleExchangeMilitrayEXP, soulCommExchangeMilitrayEXP and
        /// roleMilitrayOpenStar.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_RANK = 45;                // 武将转换军令经验

        /// <summary>
        /// Columns 1 to 5 become treasureDismantFragment1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_TREATURE_DISMANT = 47;             // 宝物分解

        /// <summary>
        /// Columns 1 to 5 become roleActiveSoulCost1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_ROLE_ACTIVE = 48;                  // 武将激活

        /// <summary>
        /// Row 49 fills the five fightLifeRecovery* timing and amount fields in column order. Row
        /// 50 adds fightLifeRecoveryScale and fightLifeRecoveryLighttingEffect from its first two
        /// columns.
        /// </summary>
        public const int CONFIG_TYPE_BLOOD_BOTTLE_SET_1 = 49;           // 自动恢复血量设置
        public const int CONFIG_TYPE_BLOOD_BOTTLE_SET_2 = 50;           // 自动恢复血量值最低百分比

        public const int CONFIG_TYPE_ARENA_STAND_POS_1 = 51;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_2 = 52;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_3 = 53;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_4 = 54;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_5 = 55;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_6 = 56;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_7 = 57;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_8 = 58;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_9 = 59;            // 演武场站位
        public const int CONFIG_TYPE_ARENA_STAND_POS_10 = 60;           // 演武场站位

        /// <summary>
        /// Columns 1 to 3 are cached as the three newbie role type ids and column 4 as
        /// newbieGuideDuplicateID. GetSelectRoleTypeID1 and GetNewbieGuideDuplicateID also re-read
        /// columns 1 and 4 from the stored row on each call.
        /// </summary>
        public const int CONFIG_TYPE_NEW_GUIDE_GENERALS = 61;           // 新手引导系统

        /// <summary>
        /// Columns 1 to 5 become the five maxStarByQuery* caps that GetMaxStarByQuery selects with
        /// quality values 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_UPDATA_STAR = 62;             // 宝物觉醒

        public const int CONFIG_TYPE_MONSTER_DATA_FACTOR = 63;          // 计算怪物属性的系数
        public const int CONFIG_TYPE_ITEM_COMPOSE_FAIL_BLESS_VALUE = 64;// 强化装备未成功，祝福值和条件
        /// <summary>
        /// Not cached; GetComposeSuccUseBless maps quality 1 to 4 onto columns 1 to 4 on each call.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUCCESS_BLESS_CONSUME = 65;// 装备强化成功祝福值消耗
        public const int CONFIG_TYPE_GIVE_FOR_TEST = 66;                // 内网功能
        public const int CONFIG_TYPE_BATTLE_CHECK = 67;                 // 战斗验证参数
        /// <summary>
        /// Column 1 is stored raw in critDamageRate. Column 2 is divided by 1000 into
        /// finalDamageRate, so a value of 1200 becomes 1.2f.
        /// </summary>
        public const int CONFIG_TYPE_CRIT_SET = 68;                     // 战斗暴击伤害百分比（默认120%）
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUB_TYPE_POINT1 = 69;  // 装备强化合成满级几率UI表现
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUB_TYPE_POINT2 = 70;  // 装备强化合成满级几率UI表现
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUB_TYPE_POINT3 = 71;  // 装备强化合成满级几率UI表现
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUB_TYPE_POINT4 = 72;  // 装备强化合成满级几率UI表现
        public const int CONFIG_TYPE_ITEM_COMPOSE_SUB_TYPE_POINT5 = 73;  // 装备强化合成满级几率UI表现

        public const int CONFIG_TYPE_ARENA_KERNEL = 74;           // 竞技场信用度

        /// <summary>
        /// Column 1 becomes corpSingleTaskCompleteCost, column 2 corpAllTaskCompleteRate and column
        /// 3 corpTaskTimes.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_TASK_COMPLETE_COST = 75;   // 任务一键完成的消耗（76）
        /// <summary>
        /// Only column 1 is read, into corpDeputyMasterCount.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_POSITION_NUM = 77;         // 军团职位数量（77）
        public const int CONFIG_TYPE_CORPS_UPGRADE = 78;              // 军团升级相关（78）

        /// <summary>
        /// Not cached; only column 5 is read, by GetBGMZMaxTimes.
        /// </summary>
        public const int CONFIG_TYPE_BGMZ_TIME = 79;                  // 镖局每笔交易时间

        /// <summary>
        /// Columns 1 to 5 become cityLevelLimit_1 to _5, which GetCityBattleLevLimit returns for
        /// city levels 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_OCCUYP_CITY_LEV_REQ = 80;        // 攻城略地功能解锁所需管理府（88）
        /// <summary>
        /// Columns 1 to 5 become cityBattlePositionCount_1 to _5, which GetCityOfficialCount
        /// returns for city levels 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_OCCUYP_CITY_AMOUNT = 81;         // 攻城略地 roomcard 城市 官职 数目
        /// <summary>
        /// Columns 1 to 5 become cityDefinedDuplicate_1 to _5.
        /// </summary>
        public const int CONFIG_TYPE_OCCUYP_CITY_DUPLICATE = 82;      // 攻城略地 roomcard 城市 副本id
        /// <summary>
        /// Columns 1 to 3 become cityOccupationAwardTime, cityBattleTimes and cityOccupationNumber.
        /// Type 180 further down, spelled OCCUPY, is a different row that fills
        /// arrayIsUnlimitCityOccupy.
        /// </summary>
        public const int CONFIG_TYPE_OCCUYP_CITY_SET = 83;            // 攻城略地 战斗广播cd 占领后的报名时间

        public const int CONFIG_TYPE_OCCUPY_CITY_STAND_POS_1 = 84;    // 攻城略地复活站位id 主公军团
        public const int CONFIG_TYPE_OCCUPY_CITY_STAND_POS_2 = 85;    // 攻城略地复活站位id 其他联盟军团
        public const int CONFIG_TYPE_OCCUPY_CITY_STAND_POS_3 = 86;    // 攻城略地复活站位id 我军重生点
        public const int CONFIG_TYPE_OCCUPY_CITY_STAND_POS_4 = 87;    // 攻城略地复活站位id 敌军重生点

        public const int CONFIG_TYPE_TREASURE_MAP_TIME = 88;          // 寻宝奖励时间间隔 单位秒

        /// <summary>
        /// Only columns 2 and 3 are read, into cityTaskEndTime and cityTaskMaxUseTimes.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_INFO = 89;              // 城池任务 
        /// <summary>
        /// This row fills cityTaskOfficeMoneyCost_1 to _5, which GetCityTaskPublishCost returns by
        /// level 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_TIME = 90;              // 城池任务时间设置
        public const int CONFIG_TYPE_BROADCAST_NOTICE_SET = 91;        // 跑马灯 cd

        /// <summary>
        /// Not cached; only column 1 is read, by GetFightDirectionArrowLightEffect.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_CONFIG_1 = 92;              // 战斗相关配置1
        /// <summary>
        /// Not cached. Columns 1 to 3 divided by 1000 form a camera position and column 4 is a raw
        /// angle, read by GetFightAreaCameraPos and GetFightAreaCameraAngle.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_CONFIG_2 = 93;              // 战斗相关配置2

        public const int CONFIG_TYPE_SHOP_TREASURE_REFRESH = 94;      //宝物商店刷新设置
        public const int CONFIG_TYPE_SHOP_EQUIP_REFRESH = 95;         //装备商店刷新设置
        public const int CONFIG_TYPE_SHOP_BLACK_REFRESH = 96;         //黑市商店刷新设置

        /// <summary>
        /// Not cached. Columns 1 to 3 are the normal cost, special cost and special VIP level.
        /// Columns 4 and 5 are divided by 10 with integer division to give the two excite values.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_CONFIG1 = 97;         // 世界boss钻石鼓舞一次消耗（98）
        /// <summary>
        /// Not cached; columns 1 and 2 are returned by the normal and special inspire max-percent
        /// getters.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_CONFIG2 = 98;         // 世界boss要求鼓舞玩家血量下线
        /// <summary>
        /// Not cached. Columns 1 to 3 are refresh times for boss indexes 1 to 3, and column 4 is
        /// returned by GetWorldBossExistTime.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_CONFIG3 = 99;         // 世界boss开启时间（97）

        public const int CONFIG_TYPE_NEWS_LEV_POINT = 100;            // 地图国事等级区间
        /// <summary>
        /// Columns 1 to 5 become mapEventRateLevel_1 to _5; GetTradeAwardTimes divides the chosen
        /// value by 1000 when read.
        /// </summary>
        public const int CONFIG_TYPE_NEWS_AWARD_RATE = 101;           // 地图国事不同等级区间对应奖励倍数
        public const int CONFIG_TYPE_NEWS_AWARD_EMONEY_RATE = 102;    // 地图国事万一几率获取物品对应大区间
        /// <summary>
        /// GetMapEventNextRefreshTime treats the five columns as ascending time points and returns
        /// the first one still ahead of the server time, wrapping to column 1 plus one day.
        /// </summary>
        public const int CONFIG_TYPE_MAP_NEWS_REFRESH_TIME = 104;     // 国事刷新时间
        public const int CONFIG_TYPE_DRUNKERY_GUESS_AWARD_POINT = 105;      // 猜拳酒馆奖励静态表对应索引
        public const int CONFIG_TYPE_DRUNKERY_GUESS_MONEY_EMONEY = 106;     // 猜拳酒馆兑换消耗
        public const int CONFIG_TYPE_DRUNKERY_GUESS_FRAGMENT_NUM = 107;     // 猜拳酒馆碎片数目
        public const int CONFIG_TYPE_DRUNKERY_GUESS_FRAGMENT_POINT = 108;   // 猜拳酒馆碎片静态表对应索引
        public const int CONFIG_TYPE_DRUNKERY_GUESS_WIN_POINT = 109;        // 猜拳酒馆猜赢一次胜场

        /// <summary>
        /// Column 1 becomes treasureActiveResetFreeTimes and column 2 treasureActiveJumpLevel.
        /// </summary>
        public const int CONFIG_TYPE_TREASURE_DUPLICATE_RESET_INFO = 110;  // 寻宝活动免费重置次数
        /// <summary>
        /// Columns 1 to 5 become treasureActiveBuffHP, ATT and DEF, then treasureActiveBuffCost and
        /// treasureActiveFreeTimes.
        /// </summary>
        public const int CONFIG_TYPE_TREASURE_DUPLICATE_BUFF_INFO = 111;   // 寻宝活动每次双倍掉落参数

        /// <summary>
        /// Not cached; only column 3 is read, by GetNMRQMaxTimes.
        /// </summary>
        public const int CONFIG_TYPE_MAN_ZU_TIME = 112;                    // 每日次数限制
        /// <summary>
        /// Rows 113 to 115 are not cached. GetNMRQWipeFreeVip, GetNMRQWipeFreeLev and
        /// GetNMRQWipeDuplicateID read them on each call, each mapping index 0 to 4 onto columns 1
        /// to 5.
        /// </summary>
        public const int CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_1 = 113;       // 免费vip等级
        public const int CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_2 = 114;       // 免费普通副本等级
        public const int CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_3 = 115;       // 免费普通副本id
        /// <summary>
        /// Not cached; GetRoleMilitrayItemEXP maps item levels 0 to 3 onto columns 1 to 4.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_RANK_ITEM = 116;             // 武将转换军令奖励

        public const int CONFIG_TYPE_TREASURE_LUCKY_DRAW_1 = 117;          // 每日免费抽奖次数限制
        public const int CONFIG_TYPE_TREASURE_LUCKY_DRAW_2 = 118;          // 抽奖钻石消耗
        public const int CONFIG_TYPE_TREASURE_LUCKY_DRAW_3 = 119;          // 击10公告文字

        /// <summary>
        /// Not cached. GetRoleBossAddAttr derives three percentages from columns 1 to 3, and
        /// columns 4 and 5 are returned as the buff cost and the free fight count.
        /// </summary>
        public const int CONFIG_TYPE_BOSS_BUFF_INFO = 120;                 // 自动恢复血量活力消耗（121）
        // 联盟军团
        public const int CONFIG_TYPE_CORPS_ADD_DONATE = 122;

        /// <summary>
        /// This row fills cityTaskRefreshCost_1 to _5, which GetCityTaskPublishRefreshCost returns
        /// by level 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_REFRESH_QUALITY = 123;      // 普通城池任务刷新品质概率
        /// <summary>
        /// Columns 1 to 4 become worldPrizeBaseOfficalMoney, worldPrizeBaseGongXun,
        /// worldPrizeBaseXinZhengLin and worldPrizeDelayTiime.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_PRIZE_SET = 124;                // 大荒城主发放奖励相关配置

        public const int CONFIG_TYPE_CITY_LEVEL_1_TASK_REFRESH_QUALITY = 125;
        public const int CONFIG_TYPE_CITY_LEVEL_2_TASK_REFRESH_QUALITY = 126;
        public const int CONFIG_TYPE_CITY_LEVEL_3_TASK_REFRESH_QUALITY = 127;
        public const int CONFIG_TYPE_CITY_LEVEL_4_TASK_REFRESH_QUALITY = 128;
        public const int CONFIG_TYPE_CITY_LEVEL_5_TASK_REFRESH_QUALITY = 129;

        public const int CONFIG_TYPE_FIRST_CITY_BATTLE = 131;              // 第一个城池战斗难度设置

        /// <summary>
        /// Not cached; GetRoleWeaponEXPItemAddEXP maps indexes 0 to 3 onto columns 1 to 4.
        /// </summary>
        public const int CONFIG_TYPE_ROLE_WEAPON_EXP = 132;                // 武将转职经验

        public const int CONFIG_TYPE_TREASURE_CHANGE = 134;                // 兑换宝物

        /// <summary>
        /// Rows 135 and 136 fill the four Vector3 slots of m_listGetStrengthData in interleaved
        /// order: row 135 gives slots 0 and 2 and row 136 gives slots 1 and 3. Each slot takes two
        /// adjacent columns as x and y and the row's column 5 as z.
        /// </summary>
        public const int CONFIG_TYPE_STRENGTH_PRESENT_1 = 135;             // 赠送好友活力
        public const int CONFIG_TYPE_STRENGTH_PRESENT_2 = 136;             // 赠送好友可获得多少活力，好友可赠送次数，好友可领取次数，好友申请可以最大队列大小 

        /// <summary>
        /// This id is not handled by UpdateValues, so a row of this type is only kept in mapConfig.
        /// </summary>
        public const int CONFIG_TYPE_FUND_BUY_AGENT = 137;                 // 部分战局跳过战斗需要的v6等级

        /// <summary>
        /// Columns 1, 3 and 4 become nEssenceBaseTimes, nEssenceWipeModel and
        /// nEssenceContinueWipeTimes; column 2 is skipped.
        /// </summary>
        public const int CONFIG_TYPE_ESSENSE_DUPLICATE_SET = 139;                 // 精英副本挑战次数

        public const int CONFIG_TYPE_SHOP_DIAO_CHAN = 140;                 // 刷新时间
        public const int CONFIG_TYPE_SHOP_HUANG_YUE_YING = 141;
        public const int CONFIG_TYPE_SHOP_ZHEN_JI = 142;
        public const int CONFIG_TYPE_SHOP_SUN_SHANG_XIANG = 143;
        /// <summary>
        /// Not cached; only column 1 is read, by GetLotteryGeneralPerExchangeMoney.
        /// </summary>
        public const int CONFIG_TYPE_SHOP_GENERALS = 144;
        /// <summary>
        /// Columns 2 and 3 become nTaskCityPublishDelayTime and nTaskCityMaxPublishTimes; the
        /// second is what GetCityTaskPublishLimit returns.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_PUBLISH_SET = 146;          // 城池任务发布多少级免需要时间

        public const int CONFIG_TYPE_BGMZ_SWEEP = 145;                     // 镖局扫荡自动押送数目

        /// <summary>
        /// Not cached; the three GetEssenceDuplicateWipe* getters read columns 1 to 3 in the same
        /// layout as row 32.
        /// </summary>
        public const int CONFIG_TYPE_ESSENSE_DUPLICATE_AUTO_BATTLE = 147;  // 精英副本价格

        /// <summary>
        /// Not cached; GetCityTaskPublishTime maps official index 1 to 5 onto columns 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_PUBLISH_TIME = 149;         // 礼品官发布任务多少时间后完成

        /// <summary>
        /// Used by GetExploreTresureFreshTime with the same five-point next-time search as the map
        /// event refresh row.
        /// </summary>
        public const int CONFIG_TYPE_EMONEY_DRAW_REFRESH_TIME = 150;     // 钻石奖池刷新时间间隔
        /// <summary>
        /// Not cached; columns 1 to 3 are returned by the draw cost, refresh cost and free count
        /// getters.
        /// </summary>
        public const int CONFIG_TYPE_EXPLORE_TREASURE = 151;             // 钻石奖池每次抽取花费，每次刷新钻石奖池需要花费的价格 ，每天免费的次数
        /// <summary>
        /// Columns 1 and 2 are scaled by 0.001 into the two decompose rate fields and column 5
        /// becomes nEquipSellGetItemTypeID; columns 3 and 4 are not read.
        /// </summary>
        public const int CONFIG_TYPE_BACK_MOENY_RATE = 152;              // 返还 【金币】 的比例 【钻石】 的比例 分解获得的宝物Id
		/// <summary>
		/// Columns 1 to 5 become nEquipDecomposeReturnFragment0 to 4.
		/// </summary>
		public const int CONFIG_TYPE_BACK_ITEM_FRAGMENT_NUM=153;         // 返还材料 生肖碎片 圣音，圣书，战局品阶，战局升级，调整
        /// <summary>
        /// Not cached; column 1 is returned by GetActive9BuyVipNeed.
        /// </summary>
        public const int CONFIG_TYPE_ACTIVE_PARAM = 157;                 // 激活活动消耗的vip 等级

        /// <summary>
        /// Columns 1 and 2 become expeditionDuplicateBaseBattleTimes and
        /// expeditionDuplicateRolesBottomLevel.
        /// </summary>
        public const int CONFIG_TYPE_EXPEDITION_SET = 159;                 // 百战全胜开启，赢数目限制
        public const int CONFIG_TYPE_TITLE_STATE = 168;
        /// <summary>
        /// Not cached; column 1 is returned by GetTalentSingleBuyPoint.
        /// </summary>
        public const int CONFIG_TYPE_TALENT = 170;                        // 一键加点消耗
        /// <summary>
        /// Each of the five columns is read as a flag, true only when it equals exactly 1, into
        /// arrayIsUnlimitCityOccupy slots 0 to 4.
        /// </summary>
        public const int CONFIG_TYPE_OCCUPY_CITY_SET = 180;                  // boss伤害排名开启参数

        /// <summary>
        /// Columns 1 to 4 become nGiveFriendStrengthValue, nGiveFriendStrengthMaxTime,
        /// nReceiveFriendStrengthMaxTime and nApplyFriendMaxCount.
        /// </summary>
        public const int CONFIG_TYPE_GIVE_FRIEND_STRENGTH = 182;             // 赠送好友活力，每日可领取的次数

        /// <summary>
        /// Column 1 becomes nWorldBossLifeShow.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_LIFE_SET = 183;              // 战局血条段数

        /// <summary>
        /// Columns 1 to 4 become the single-draw item type and count, then the ten-draw item type
        /// and count.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_GENERALS = 187;              // 每日抽取武将一次、10次对应获得的批量材料数目

        /// <summary>
        /// Not cached; column 1 is returned by GetWorldCharDelayTime, which falls back to 3 when
        /// the row is absent.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_CHAT_SET = 196;              // 每日抽取武将一次、10次对应获得的批量材料数目

        /// <summary>
        /// Rows 198 and 199 build dictEquipComposeInfo keys 0 to 4 together: row 198 sets each
        /// entry's item type id and row 199 its count, one key per column.
        /// </summary>
        public const int CONFIG_TYPE_COMPOSE_ITEM_CONSUME_1 = 198;          // 一键强化相关 道具1
        public const int CONFIG_TYPE_COMPOSE_ITEM_CONSUME_2 = 199;          // 一键强化相关 道具1
        /// <summary>
        /// Column 1 becomes nEquipComposeQualityLimit and column 2 nEquipComposeQualityMax.
        /// </summary>
        public const int CONFIG_TYPE_COMPOSE_ITEM_LIMIT = 200;          // 一键强化上限
        /// <summary>
        /// Column 1 becomes nPhalanxBonusProportion.
        /// </summary>
        public const int CONFIG_TYPE_PHALANX = 227;//阵型相关    
        /// <summary>
        /// Column 1 becomes nEquipDownStarMaterialNeed.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_DOWN_STAR = 201;          // 装备降星消耗
        /// <summary>
        /// Not cached; GetOpenMidasChest returns the nonzero columns of this row as a new list on
        /// each call.
        /// </summary>
        public const int CONFIG_TYPE_MONEY_BUT_OPEN_CHEST = 205;//宝箱 金币购买
        public const int CONFIG_TYPE_BACKROOM_COST = 209;//内功房消耗
        public const int CONFIG_TYPE_GOLD_HEART = 210;//内功房赤胆解锁条件
        /// <summary>
        /// Column 1 becomes nHonorRankMin and column 2 nHonorAndStoryChangeRate.
        /// </summary>
        public const int CONFIG_TYPE_HONOR = 211;//功勋荣誉设置
        /// <summary>
        /// Columns 1 to 4 become the VIP level and cost for fast completion of question tasks, then
        /// the same pair for battle tasks.
        /// </summary>
        public const int CONFIG_TYPE_PROACTIVE_EMONEY_PASS = 214;//跳过副本消耗钻石
        public const int CONFIG_TYPE_BACKROOM_DUPLICATE_ID = 218;//内功房副本专用ID（用于判定和活动所用）
        public const int CONFIG_TYPE_WANHUAYAN1_ID = 219;//万花宴活动开始时间（星期天和周期17点）
        public const int CONFIG_TYPE_WANHUAYAN2_ID = 220;//万花宴活动开始时间（星期天和周期17点）
        public const int CONFIG_TYPE_WANHUAYAN3_ID = 221;//万花宴活动持续时间

        public const int CONFIG_TYPE_IOS_PAY_1 = 232;//ios支付功能  兑换比例和订阅信息
        public const int CONFIG_TYPE_IOS_PAY_2 = 233;//ios支付功能  后台服 两个url

        /// <summary>
        /// Rows 240 to 249 are scanned in id order by GetCopyDouble, GetCopyDoubleTimes and
        /// GetCopyDoubleAward, which match column 4 against a function id. The loops run from the
        /// _0 constant to the _9 constant, so the ten ids must stay consecutive.
        /// </summary>
        public const int CONFIG_TYPE_COPY_DOUBLE_0 = 240;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_1 = 241;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_2 = 242;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_3 = 243;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_4 = 244;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_5 = 245;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_6 = 246;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_7 = 247;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_8 = 248;          // 队伍副本通关双倍活动id
        public const int CONFIG_TYPE_COPY_DOUBLE_9 = 249;          // 队伍副本通关双倍活动id
        /// <summary>
        /// Not cached; GetTreasurePositionOpenStar maps position indexes 8 to 11 onto columns 1 to
        /// 4.
        /// </summary>
        public const int CONFIG_TYPE_TREASURE_POS = 250;          // 宝物开放

        /// <summary>
        /// Columns 1 and 2 become nCityTaskBattleFastCompleteVipLevel and
        /// nCityTaskBattleFastCompleteCost.
        /// </summary>
        public const int CONFIG_TYPE_CITY_TASK_EMONEY_PASS = 251;          //城主任务 钻石战斗限制

        /// <summary>
        /// Only column 5 is read. nCityMasterLifeBouns becomes 1 plus column 5 divided by 1000 with
        /// integer division, so 2500 gives 3.
        /// </summary>
        public const int CONFIG_TYPE_CITY_MASTER_LIFE_BOUNS = 256;          // 锦囊积分，每两个积分 累计加 1 伤害    x/2+1

        /// <summary>
        /// Column 2 becomes nCorpInspireCost, column 3 nCorpInspireAskVip and column 5 divided by
        /// 10 nCorpInspireExciteAdd. Row 258 supplies the max percent in column 2, row 259 the
        /// advance time in column 3 and row 260 a position from columns 1 to 3.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_BOSS_EXCITE_SET = 257; // boss鼓舞参数
        public const int CONFIG_TYPE_CORPS_BOSS_SET = 258; // boss参数
        public const int CONFIG_TYPE_CORPS_BOSS_DUPLICATE_ID = 259; // boss副本ID
        public const int CONFIG_TYPE_CORPS_BOSS_POS = 260; // boss放置点坐标

        /// <summary>
        /// Rows 280 to 283 fill disEquipStrengthMaxLevel and rows 284 to 287 fill
        /// disEquipUpgradeStarNeedLevel, each as keys 0 to 19. Their getters turn a quality into a
        /// key by subtracting 1.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_1 = 280;         //品质强化上限等级
        public const int CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_2 = 281;         //品质强化上限等级
        public const int CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_3 = 282;         //品质强化上限等级
        public const int CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_4 = 283;         //品质强化上限等级
        public const int CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_1 = 284;         //品质升星需要等级
        public const int CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_2 = 285;         //品质升星需要等级
        public const int CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_3 = 286;         //品质升星需要等级
        public const int CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_4 = 287;         //品质升星需要等级
        /// <summary>
        /// Rows 288 to 291 fill m_dictSellEquip for qualities 1 to 16, five per row, with row 291
        /// supplying only quality 16 from its column 1.
        /// </summary>
        public const int CONFIG_TYPE_SELL_EQUIP_QUALITY_1 = 288;         //出售装备返回数目
        public const int CONFIG_TYPE_SELL_EQUIP_QUALITY_2 = 289;         //出售装备返回数目
        public const int CONFIG_TYPE_SELL_EQUIP_QUALITY_3 = 290;         //出售装备返回数目
        public const int CONFIG_TYPE_SELL_EQUIP_QUALITY_4 = 291;         //出售装备返回数目
        /// <summary>
        /// Not handled by UpdateValues, so a row of this type is only kept in mapConfig.
        /// </summary>
        public const int CONFIG_TYPE_FAMILY_FIRE_AWARD = 292;               // 圣物鼓舞ID
        /// <summary>
        /// Columns 1 to 3 become nFamilyFireBuffAdd, nFamilyFireBuffCost and nFamilyFireBuffMax.
        /// </summary>
        public const int CONFIG_TYPE_FAMILY_FIRE_COST = 293;               // 圣物鼓舞系数，消耗，上限
        /// <summary>
        /// Not cached; column 1 is returned by GetFixActivitySecond.
        /// </summary>
        public const int CONFIG_FIX_ACTIVITY_SECOND = 294;// 固定的配置

        public const int CONFIG_TYPE_WORLD_CHAT = 300;       // 世界聊天cd
        /// <summary>
        /// Column 1 becomes isCanUnFriendChat and column 2 FriendChatSceond, both as plain
        /// integers.
        /// </summary>
        public const int CONFIG_TYPE_FRIEND_CHAT = 301;       // 好友聊天cd
        /// <summary>
        /// Only column 1 is read, into addFriendLevel.
        /// </summary>
        public const int CONFIG_TYPE_ADD_FRIEND = 302;       // 添加好友cd

        /// <summary>
        /// Column 1 becomes nCorpChangeNameNeedLev and column 2 nCorpChangeNameNeedEmoney.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_MODIFY_NAME = 303;     //军团修改名字

        /// <summary>
        /// Not cached; GetWorldMonsterBattleMaxTime returns column 2 and gives -1 when this row is
        /// missing.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_MONSTER_TIMEOUT = 330;     //屠魔超时
        /// <summary>
        /// Not cached; GetWorldMonsterBattleAward maps monster classes 1 to 3 onto columns 1 to 3.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_MONSTER_AWARD = 331;     //屠魔奖励倍率

        /// <summary>
        /// Not cached; GetTreasureInheritCost returns column 2 for a full inherit and column 1
        /// otherwise.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_REAL_INHERIT = 332;     // 高级传承属性百分比
        /// <summary>
        /// All five columns are divided by 1000 into the nGuiZhen* return fractions, so 500 becomes
        /// 0.5f.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_ORIGINAL_BACK = 334; // 归真
        /// <summary>
        /// Not cached; column 3 is returned as the cost and column 4 as the free level.
        /// </summary>
        public const int CONFIG_TYPE_GENERALS_ORIGINAL_BACK_COST = 335; // 归真消耗

        /// <summary>
        /// Only column 1 is read, into nCorpsTransferNeedLev.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_TRANSFER = 337;     //转移军团长权限条件参数
        /// <summary>
        /// Only column 1 is read, into nExpeditionSweepSwitch.
        /// </summary>
        public const int CONFIG_TYPE_EXPEDITION_SWEEP = 338;   //远征副本扫荡开关

        /// <summary>
        /// Only column 1 is read, into nLuckDrawCricleEmoney.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_EMONEY = 353; // 方士奇遇 价格
        /// <summary>
        /// Columns 1 to 3 become nLuckDrawCricleFreeTime, nLuckDrawCricleCoin and
        /// nLuckDrawCricleRechange.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_TIMES = 354; // 方士奇遇 免费次数 神秘图腾 免费次数|道具1|道具2 


        /// <summary>
        /// Columns 1 to 3 become nAwakeBoxFreeTime, nAwakeBoxOneCost and nAwakeBoxTenCost.
        /// </summary>
        public const int CONFIG_TYPE_ACTIVITY_SCORE_INFO = 355; // 狂热觉醒 神秘图套活动获得1个or多个道具的活动时间.  用于狂热觉醒的积分计算

        /// <summary>
        /// Columns 1 to 3 become nChairmanLineTime, nDelatePeriodDay and nCycleDonateDay.
        /// </summary>
        public const int CONFIG_TYPE_COPRS_DELATE_INFO = 356; // 闪刀横飞 三天算一个轮回周期.  用于军团长多久发言或活跃
 
        
        /// <summary>
        /// Row 401 reads columns 1, 2 and 4. Row 402 fills five regeneration and prize fields in
        /// column order. Row 424 reads columns 2 to 4, scaling column 3 by 0.001.
        /// </summary>
        public const int CONFIG_TYPE_OCCUPY_PREFER_SET_1  = 401; // 大荒城主设置
        public const int CONFIG_TYPE_OCCUPY_PREFER_SET_2  = 402; // 大荒城主设置
        /// <summary>
        /// Rows 403 to 417 are rank bands. GetOccupyPreferAwardRate returns column 3 of the first
        /// row whose columns 1 and 2 enclose the rank, looping from _PRIZE_1 to _PRIZE_15, so these
        /// ids must stay consecutive.
        /// </summary>
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_1 = 403; // 大荒城主1-3名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_2 = 404; // 大荒城主1-3名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_3 = 405; // 大荒城主1-3名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_4 = 406; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_5 = 407; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_6 = 408; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_7 = 409; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_8 = 410; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_9 = 411; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_10 = 412; // 大荒城主4-10名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_11 = 413; // 大荒城主11-最后一名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_12 = 414; // 大荒城主11-最后一名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_13 = 415; // 大荒城主11-最后一名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_14 = 416; // 大荒城主11-最后一名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_PRIZE_15 = 417; // 大荒城主11-最后一名奖励
        public const int CONFIG_TYPE_OCCUPY_PREFER_SET_3 = 424; // 大荒城主设置

        /// <summary>
        /// Looked up only by GetBossMinPercent, which returns column 1, or 0 when the row is
        /// absent.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_HP_PERCENT = 1234567;//【数值】世界boss，玩家自己出刀是否末刀最小血量百分比,参数填入初定数值25填40%(战局使用参数)

        /// <summary>
        /// Only column 2 is read, into nGuildWarRebornTime.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_BATTLE_SETTING = 450; // 攻防战基础参数
        /// <summary>
        /// Rows 458 to 464 give the seven tower positions from columns 1 to 3 scaled by 0.001. Rows
        /// 458, 462 and 464 also give a reward time and value in columns 4 and 5, for the tiny, mid
        /// and big tower fields respectively.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_1 = 458; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_2 = 459; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_3 = 460; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_4 = 461; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_5 = 462; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_6 = 463; // 攻防战防御塔设置
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_7 = 464; // 攻防战防御塔设置
        /// <summary>
        /// Row 465 fills guard tower limits 1 to 5 from its five columns and row 466 fills limits 6
        /// and 7 from its first two.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_GUARD = 465; // 攻防战结束奖励倍率（奖励处理），战死高级奖励，最大守护塔个数
        public const int CONFIG_TYPE_CORPS_BATTLE_TOWER_GUARD_1 = 466; // 攻防战结束奖励倍率（奖励处理），战死高级奖励，最大守护塔个数

        /// <summary>
        /// This row, not row 2, fills the luckDrawSingle* and luckDrawMulti* fields: costs from
        /// columns 1 and 2, fragments from columns 3 and 4.
        /// </summary>
        public const int CONFIG_TYPE_LUCKY_DRAW_EXTREME_ITEM_EMONEY = 600; // 卓越战局价格钻石
        /// <summary>
        /// Row 601 fills listLotteryMayDrop and row 2600 fills listLotteryMayDropExtreme, each with
        /// all five columns including zeros.
        /// </summary>
        public const int CONFIG_TYPE_LOTTERY_MAY_DROP = 601; // 希望获得 配置
 

        public const int CONFIG_TYPE_CORPS_AUCTION = 770; // 军团拍卖时间

        /// <summary>
        /// Column 3 of rows 900 and 903 is returned by GetCDClearCostArena and GetWorldBossCost.
        /// Rows 906 and 907 cache column 3 as clear costs, and row 904 caches columns 1 and 3.
        /// </summary>
        public const int CONFIG_TYPE_CD_ARENA = 900; // cd竞技场
        public const int CONFIG_TYPE_CD_DUPLICATE_TEAM = 901; // 每天英雄远征次数
        public const int CONFIG_TYPE_CD_CITY_BATTLE = 902; // 城池战斗每天次数
        public const int CONFIG_TYPE_CD_WORLD_BOSS = 903; // 世界boss每天次数
        public const int CONFIG_TYPE_CD_CITY_TASK_REFRESH = 904; // 城市任务刷新cd
        public const int CONFIG_TYPE_CD_OCCUPY_CITY_QUIT = 905; // 攻城拔寨退出cd
        public const int CONFIG_TYPE_CD_CORP_BOSS = 906; // 联盟boss副本cd
        public const int CONFIG_TYPE_CD_WORLD_MONSTER = 907; // 屠魔每天次数
        public const int CONFIG_TYPE_CD_CORPS_TREASURE_BOSS = 908; // 秘境boss战斗cd
        public const int CONFIG_TYPE_CD_CORP_TREASURE_USER = 909; // 秘境玩家战斗cd
        /// <summary>
        /// Not cached; GetArenaRankAmount maps groups 1 to 5 onto columns 1 to 5 of this row.
        /// </summary>
        public const int CONFIG_TYPE_ARENA_RANK_GROUP_AMOUNT = 100007;

        public const int CONFIG_TYPE_ACTIVITY_START_SERVER_PAY_TOTAL = 100001;      // 狂欢开服活动 累计充值送绑钻 充值制定绑钻奖励
        public const int CONFIG_TYPE_ACTIVITY_START_SERVER_FIRST_PAY = 100002; 		// 狂欢开服活动 首冲双倍 首冲双倍倍率
        public const int CONFIG_TYPE_ACTIVITY_START_SERVER_VIP = 100003; 			// 狂欢开服活动 VIP体验 体验VIP等级和时间
        public const int CONFIG_TYPE_ACTIVITY_START_SERVER_LEV_MULTI = 100004; 		// 狂欢开服活动 升级大礼包 每升3级20钻石，60级后每升五级50钻石
        /// <summary>
        /// Not cached; only column 3 is read, by GetActivityStartFundBuyEMoneyPay.
        /// </summary>
        public const int CONFIG_TYPE_ACTIVITY_START_FUND_BUY = 100005;              //8888返利的鉆石
        public const int CONFIG_TYPE_CONTINUE_LOING_INFO = 100006;                  //连续登录活动信息

        public const int CONFIG_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL_EVERY_DAY = 200001; 	// 假日充值活动 每日充值送绑钻 累计充值制定绑钻奖励
        public const int CONFIG_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL = 200002; 			// 假日充值活动 累计充值限购活动 累计充值制定绑钻奖励
        public const int CONFIG_TYPE_ACTIVITY_HOLIDAY_PAY_TOTAL_MULTI = 200003; 	// 假日充值活动 限时充值活动 累计充值制定绑钻的倍数

        /// <summary>
        /// Not cached; column 1 feeds GetFightGuardNPCLightEffect and column 2
        /// GetFightPursuitNPCLightEffect.
        /// </summary>
        public const int CONFIG_TYPE_NPC_LIGHT_EFFECT_SET = 1000; // 武将头顶光效配置

        /// <summary>
        /// Not cached; column 1 is returned by the rescue-on getter and column 2 by the rescue-off
        /// getter.
        /// </summary>
        public const int CONFIG_TYPE_RESCUE_LIGHT_EFFECT_SET = 1001; // 武将进出解救光特效配置

        /// <summary>
        /// Not cached; column 1 is returned by GetFightNormalHitLightEffect.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_LIGHT_EFFECT_SET = 1002; // 普通攻击战斗武将身上的光特效配置

        /// <summary>
        /// Columns 1 to 3 divided by 1000 replace the 5, 5 and 3 initial values of the three
        /// distance limit fields.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_DISTANCE_LIMIT = 1003; // 杀敌机会距离阀值和协助出战距离阀值
        /// <summary>
        /// Column 1 becomes socialRoleDust and column 2 divided by 1000 becomes
        /// socialRoleDustLimitDistance.
        /// </summary>
        public const int CONFIG_TYPE_SOCIAL_ROLE = 1004; // 尘烟配置参数
        /// <summary>
        /// Column 1 becomes attackRangeEffectType.
        /// </summary>
        public const int CONFIG_TYPE_ROLE_FIGHT_ATTACK = 1005; // 攻击范围显示类型

        /// <summary>
        /// Not cached. Columns 1 and 2 are the band bounds used by
        /// GetShowEquipComposeCharacterStyle, and column 3 is returned by GetEquipComposeShowStyle.
        /// </summary>
        public const int CONFIG_TYPE_COMPOSE_SHOW_STYLE = 1006;             // 打造装备相关数据1
        /// <summary>
        /// Not cached; GetRoleGrowIndex compares a percentage against columns 1 and 2, each divided
        /// by 10.
        /// </summary>
        public const int CONFIG_TYPE_ROLE_GROW = 1007;                      // 武将成长相关数据1（1007）


        public const int CONFIG_TYPE_FIGHT_CITY_CONFIG1 = 2000;             // 城池战斗配置1
        /// <summary>
        /// Not cached; column 1 is returned by GetFightCityAirWallID.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_CITY_CONFIG2 = 2001;             // 城池战斗配置2

        /// <summary>
        /// Rows 2018 and 2004 are the start and follow camera poses. Columns 1 to 3 scaled by 0.001
        /// form a position and column 4 is a raw angle.
        /// </summary>
        public const int CONFIG_TYPE_THE_LENS_SET1 = 2018;                  //起始镜头
        public const int CONFIG_TYPE_THE_LENS_SET2 = 2004;                  // 跟随镜头


        /// <summary>
        /// Column 1 becomes fightRoleArmyScale unscaled.
        /// </summary>
        public const int CONFIG_TYPE_ROLE_ARMY_SCALE = 2005;				// 小兵模型缩放比

        /// <summary>
        /// Columns 1 to 4 divided by 1000 become the arena camera's min X, max X, min Z and max Z.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_ARENA_CAMERA = 2007;			// 演武场镜头
        /// <summary>
        /// Not cached. Columns 1 and 2 are two time limits, and columns 3 to 5 are pause flags that
        /// count as on when nonzero.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_ARENA = 2008;					// 演武场战斗参数配置

        /// <summary>
        /// Columns 1 to 4 divided by 1000 become the city guard camera's min X, max X, min Z and
        /// max Z.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_CITY_GUARD = 2009;			    // 城池战斗, 据点攻防战 划分区域, 镜头边界配置

        /// <summary>
        /// Not cached; GetFightSkillControlPoint maps indexes 1 to 5 onto columns 1 to 5.
        /// </summary>
        public const int CONFIG_TYPE_SKILL_CONTROL_POINT = 2010;			// 技能控制点配置

        /// <summary>
        /// Not cached; GetRoleAttendReliveLife returns column 1, or 1 when the row is missing.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_ROLE_RELIVE = 2011;				// 战局角色复活相关

        /// <summary>
        /// Not cached; column 1 is returned by GetWorldNewbieGuideGeneralsTypeID.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_NEWBIE_GUIDE = 2012;             // 世界副本新手引导恢复主角血量为的武将id;

        /// <summary>
        /// Not cached; IsSDKPayFunOpen treats a nonzero column 1 as on and a missing row as off.
        /// </summary>
        public const int CONFIG_TYPE_SDK_PAY_DATA = 2013;                   // sdk 数据

        /// <summary>
        /// Columns 1, 2, 4 and 5 are divided by 1000; column 3 becomes socialRoleCreateAmountLimit
        /// as is.
        /// </summary>
        public const int CONFIG_TYPE_SOCIAL_ROLE_LIMIT = 2014;             // 世界场景加载人视距加载限定

        public const int CONFIG_TYPE_MYSTERIOUS_STORE_NPC = 2015;           // 神秘商店类型
        
        /// <summary>
        /// Not cached; column 1 is returned by GetNewbieSocialOperaTigger.
        /// </summary>
        public const int CONFIG_TYPE_NEWBIE_DATA = 2016;//新手引导相关

        /// <summary>
        /// Not cached; GetTreasureWashColor compares a per-mille progress against columns 1 to 4 as
        /// ascending thresholds.
        /// </summary>
        public const int CONFIG_TYPE_TREASURE_WAFE_COLOR= 2017;//洗练属性进度条颜色

        /// <summary>
        /// Not cached. Columns 1 and 2 give the attacker's X and Z and columns 3 and 4 the
        /// defender's, all scaled by 0.001 with Y fixed at 0.
        /// </summary>
        public const int CONFIG_TYPE_WHEEL_WAR_CONFIG1 = 2019;            // 轮回战的自动战斗位置配置
        /// <summary>
        /// Not cached; column 1 is returned by GetWheelWarFightAirWallID.
        /// </summary>
        public const int CONFIG_TYPE_WHEEL_WAR_CONFIG2 = 2020;            // 轮回战的配置

        /// <summary>
        /// Rows 2021 and 2022 use the same layout as the city lens rows: a position scaled from
        /// columns 1 to 3 and a raw angle in column 4.
        /// </summary>
        public const int CONFIG_TYPE_WHEEL_WAR_SET1 = 2021;                  //起始镜头
        public const int CONFIG_TYPE_WHEEL_WAR_SET2 = 2022;                  // 跟随镜头

        /// <summary>
        /// Only columns 1 and 2 are read, as the wheel war camera's min and max X divided by 1000.
        /// </summary>
        public const int CONFIG_TYPE_WHEEL_WAR = 2023;                         // 轮回

        /// <summary>
        /// Not cached; columns 1 to 4 are read by four separate getters as level, role type id,
        /// gift item id and VIP level.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_FIRST_LOSE_TIP = 2024;       // 战局选择失败，第一次开启提示界面

        /// <summary>
        /// Not cached; column 1 is returned by GetNewbieGuideDialogID.
        /// </summary>
        public const int CONFIG_TYPE_NEWBIE_GUIDE_CHOOSE_NAME = 2025;//新手引导对话框设置

        /// <summary>
        /// Not cached; a position scaled from columns 1 to 3 and a raw angle in column 4.
        /// </summary>
        public const int CONFIG_TYPE_EXPEDITION_CAMERA = 2026;				// 英雄远征镜头配置

        public const int CONFIG_TYPE_SLOT_MACHINE_TIMES = 2027;				// 老虎机开始滚动次数范围
        public const int CONFIG_TYPE_SLOT_MACHINE_SPEED = 2028;				// 老虎机每个控件滚动速度四段不同值  最中间是速度不变 s2 s1 | s3  自左到右 s2 s1 s3 s4

        /// <summary>
        /// Columns 1 to 4 become the corps boss model, model quality, scale and direction.
        /// </summary>
        public const int CONFIG_TYPE_CORP_BOSS_VISUAL = 2029;				// 联盟boss设置
        /// <summary>
        /// Each world boss visual row maps duplicate id, model, model quality, scale and direction
        /// onto columns 1 to 5, with scale before direction.
        /// </summary>
        public const int CONFIG_TYPE_WORLD_BOSS_1_VISUAL = 2030;			// 世界boss设置
        public const int CONFIG_TYPE_WORLD_BOSS_2_VISUAL = 2031;			// 世界boss设置
        public const int CONFIG_TYPE_WORLD_BOSS_3_VISUAL = 2032;			// 世界boss设置

        /// <summary>
        /// Column 1 becomes nLuckDrawCricleTurnSpeed, column 2 nLuckDrawCricleTurnRounds and column
        /// 3 nLuckDrawCricleTurnTime.
        /// </summary>
        public const int CONFIG_TYPE_CRICLE_TRUN_TIME = 2036;               //轮盘时间设置--快转慢快-转速-转圈
        /// <summary>
        /// Column 1 becomes nAddHonorItemTypeID.
        /// </summary>
        public const int CONFIG_TYPE_HONOR_INFO = 2041;  			       // 荣誉描述  ID
 
        /// <summary>
        /// Column 1 becomes nFightRoleUndeadStatus.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_ROLE_SET = 2040; 		       // 战局角色死亡处理类型
  
        /// <summary>
        /// Columns 1 and 2 become the two shop open flags. IsGeneralShopOpen also re-reads column 1
        /// from the stored row, treating nonzero or a missing row as open.
        /// </summary>
        public const int CONFIG_TYPE_SHOP_OPEN_CLOSE_FLAG = 2052; 		   // 商城关闭功能,装备商店  其他
        /// <summary>
        /// Columns 1 to 5 become the skip item ids that GetComposeSkipItemTypeID returns for
        /// qualities 0 to 4.
        /// </summary>
        public const int CONFIG_TYPE_COMPOSE_QUALITY_SKIP_ITEM_TYPE_ID = 2053; // 装备品阶跳转道具id，绿蓝紫金橙红
        /// <summary>
        /// Column 1 becomes nEquipComposeRandomSkipItemTypeID, which is also the fallback for other
        /// qualities.
        /// </summary>
        public const int CONFIG_TYPE_COMPOSE_RANDOM_SKIP_ITEM_TYPE_ID = 2054; // 装备跳转道具id,当强化无法合成，跳转道具显示id

        /// <summary>
        /// Not cached; column 1 is returned by GetRankDataSaveTime.
        /// </summary>
        public const int CONFIG_TYPE_RANK_DATA_SAVE_TIME = 2055;        // 排行榜定时数据

        public const int NOTICE_DATE = 2056;        // 玩家 战斗力，等级，VIp等级 改变 重新发送类似广告条信息

        public const int CHAT_BUBBLES = 2057;       // 聊天气泡的显示时间

        /// <summary>
        /// Rows 2059 to 2064 each list up to five item quality ids. A value of 0 or less is treated
        /// as empty by both AddItemQuality and CheckItemQuality.
        /// </summary>
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_WHITE = 2059;        // 物品大品质颜色表
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_GREEN = 2060;        // 物品大品质颜色表
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_BLUE = 2061;         // 物品大品质颜色表
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_PURPLE = 2062;       // 物品大品质颜色表
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_ORANGE = 2063;       // 物品大品质颜色表
        public const int CONFIG_TYPE_ITEM_BIG_QUALITY_RED = 2064;         // 物品大品质颜色表

        /// <summary>
        /// Column 1 becomes nFamilyFireRoleEffect.
        /// </summary>
        public const int CONFIG_TYPE_FAMILIY_STAGE = 2070;         // 家族舞台
        /// <summary>
        /// Rows 2071, 2072, 2073 and 2311 each rebuild their lstCorps* list from the row's nonzero
        /// columns every time they arrive.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_GIFT = 2071;         // 军团礼物的贡献物品
        public const int CONFIG_TYPE_CORPS_FIRE = 2072;         // 军团篝火的燃料
        public const int CONFIG_TYPE_CORPS_BOSS = 2073;         // 军团boss的挑战物品
        public const int CONFIG_TYPE_CORPS_BATTLE = 2311;         // 攻防战决战的报名物品
        /// <summary>
        /// Not cached; GetMineDigEffect maps dig types 0 to 2 onto columns 1 to 3.
        /// </summary>
        public const int CONFIG_TYPE_MINE_DIG_EFFECT = 2074;         // 挖矿光效ID

        /// <summary>
        /// Not cached; column 1 is returned by GetFamilyZoneMapID and column 2 by
        /// GetFamilyZoneMapIDHead.
        /// </summary>
        public const int CONFIG_TYPE_FAMILY_ZONE = 2098;				// 家族居住区ID

        /// <summary>
        /// Not cached; column 1 is returned by GetNewDayTime.
        /// </summary>
        public const int CONFIG_TYPE_NEW_DAY = 2500;//新的一天计算方式

        /// <summary>
        /// Column 1 becomes citySelectLightingEffect.
        /// </summary>
        public const int CONFIG_TYPE_WORLD = 2100;				// 世界副本相关参数

        /// <summary>
        /// bShowAnswerBookButton stays true until this row arrives, after which it is true only
        /// when column 1 equals 1.
        /// </summary>
        public const int CONFIG_QUESTION_ANSWER_ACTIVE = 2101;     //是否开启问答活动入口

        /// <summary>
        /// The three resource boss rows share the world boss column layout, with scale in column 4
        /// and direction in column 5. Row 2105 gives the three weapon effects in columns 1 to 3.
        /// </summary>
        public const int CONFIG_TYPE_CORP_RES_BOSS1_VISUAL = 2102;      //攻防崴 资源战斗boss
        public const int CONFIG_TYPE_CORP_RES_BOSS2_VISUAL = 2103;      //攻防崴 资源战斗boss
        public const int CONFIG_TYPE_CORP_RES_BOSS3_VISUAL = 2104;      //攻防崴 资源战斗boss

        public const int CONFIG_TYPE_CORP_RES_BOSS_WEAPON_EFFECT = 2105; // 联盟boss三种资源 大炮光效
        /// <summary>
        /// Column 1 becomes socialFamilyTowerAttackEffect and column 2
        /// socialFamilyTowerDefendEffect.
        /// </summary>
        public const int CONFIG_TYPE_CORP_TOWER_EFFECT = 2106; // 联盟boss三种资源 大炮光效

        /// <summary>
        /// Not cached; GetLairdBoxConfig collects rows 2110 to 2113 in that order, skipping any
        /// that are absent.
        /// </summary>
        public const int CONFIG_CITY_LARID_BOX_AWARD_1 = 2110;         // 城主奖励 4 个箱子概率

        public const int CONFIG_CITY_LARID_BOX_AWARD_2 = 2111;

        public const int CONFIG_CITY_LARID_BOX_AWARD_3 = 2112;

        public const int CONFIG_CITY_LARID_BOX_AWARD_4 = 2113;

        /// <summary>
        /// Not cached; GetBossDamageRank_Btn maps ids 0 to 3 onto columns 1 to 4.
        /// </summary>
        public const int CONFIG_BOSS_DAMAGE_RANK           = 2114;                 // boss伤害排名的最小出刀次数

        /// <summary>
        /// Not cached; GetTitlePointItemType builds an AwardInfo from columns 1 and 2 with 0 as its
        /// third argument.
        /// </summary>
        public const int CONFIG_TYPE_DUPLICATE_STAR_EXCHANGE = 2115; //通关星数兑换  活动关闭时，获得的物品id

        /// <summary>
        /// Not cached; column 1 is returned by ChatShowEquipAmount.
        /// </summary>
        public const int CONFIG_TYPE_CHAT_SHOW_EQUIP_AMOUNT = 2117; // 聊天栏显示数量
 
        /// <summary>
        /// Column 1 divided by 1000 becomes nShowJoystickDelayTime, so 1500 gives 1.5f.
        /// </summary>
        public const int CONFIG_TYPE_SHOW_JOYSTICK_DELAY_TIME = 2200;           // 战局系统介绍，延迟显示虚拟摇杆时间


        #region 大乱斗
        /// <summary>
        /// Not cached. The three GetFightMultipleWheelWarCamera* getters read a position scaled
        /// from columns 1 to 3, a raw angle in column 4 and a raw Y angle in column 5.
        /// </summary>
        public const int CONFIG_TYPE_MULTIPLE_WHEEL_WAR_CAMERA = 2210;          // 大乱斗镜头配置
        #endregion

        #region 武道会
        /// <summary>
        /// The GetFightBudokaiCamera* getters pick one of these three rows by index 1 to 3, using
        /// the same column layout as row 2210.
        /// </summary>
        public const int CONFIG_TYPE_BUDOKAI_CAMERA1 = 2201;                  // 武道会镜头配置1
        public const int CONFIG_TYPE_BUDOKAI_CAMERA2 = 2202;                  // 武道会镜头配置2
        public const int CONFIG_TYPE_BUDOKAI_CAMERA3 = 2203;                  // 武道会镜头配置3
        #endregion



        #region 采集战

        /// <summary>
        /// Not handled by UpdateValues, so a row of this type is only kept in mapConfig.
        /// </summary>
        public const int CONFIG_TYPE_CITY_MASTER_WAR_AWARD = 2227;              // 采集战奖励

        // 战局猜测区域 极限挑战
        public const int CONFIG_TYPE_INTATITE1 = 2223;                          // 战局技能参数 CD
        /// <summary>
        /// Rows 2223 and 2224 append scaled values to intatiteCastSkillCDList, five from row 2223
        /// and one from row 2224. List positions depend on the order the rows arrive.
        /// </summary>
        public const int CONFIG_TYPE_INTATITE2 = 2224;                          // 战局技能参数 CD


        #region 联盟
        /// <summary>
        /// Each tower row carries X, Y and Z in columns 1 to 3, a collider size in column 4 and an
        /// action distance in column 5. The three GetFamilyTower* getters divide all of them by
        /// 1000.
        /// </summary>
        public const int CONFIG_TYPE_FAMILY_TOWER1 = 2234;                     // 联盟巨大防御塔1 塔的碰撞信息 1_x 2 _ y 3_z 强制碰撞半径*1000
        public const int CONFIG_TYPE_FAMILY_TOWER2 = 2235;                     // 联盟巨大防御塔2
        public const int CONFIG_TYPE_FAMILY_TOWER3 = 2236;                     // 联盟巨大防御塔3
        public const int CONFIG_TYPE_FAMILY_TOWER4 = 2237;                     // 联盟巨大防御塔4
        public const int CONFIG_TYPE_FAMILY_TOWER5 = 2238;                     // 联盟巨大防御塔5
        public const int CONFIG_TYPE_FAMILY_TOWER6 = 2239;                     // 联盟巨大防御塔6
        public const int CONFIG_TYPE_FAMILY_TOWER7 = 2240;                     // 联盟巨大防御塔7
        #endregion

        // 军团战
        public const int CONFIG_TYPE_GUILD_WAR_OUTPUT_AWARD_BEGIN = 2260;        // 输出奖励开始
        /// <summary>
        /// GetGuildWarOutPutAwardData returns the rows present among 2260 to 2269 inclusive, in id
        /// order.
        /// </summary>
        public const int CONFIG_TYPE_GUILD_WAR_OUTPUT_AWARD_END   = 2269;        // 输出奖励开始
        #region 世界boss

        /// <summary>
        /// Columns 1 to 3 become the three anger stage values and column 4 divided by 1000 becomes
        /// the notice time.
        /// </summary>
        public const int CONFIG_BOSS_ANGER = 2300;          //世界boss愤怒次数对应概率（出现愤怒状态概率）
        /// <summary>
        /// Column 1 becomes nLotteryGeneralFreeItem and column 2 nLotteryEquipFreeItem.
        /// </summary>
        public const int CONFIG_LOTTERY_FREE_INFO  =  2301; // 免费物品配置 装备随机抽取和武将

        /// <summary>
        /// Columns 1 to 3 become the penetration default, min and max, and row 2303 fills the
        /// resistance trio in the same column order.
        /// </summary>
        public const int CONFIG_FIGHT_PENETRATION =     2302; // 穿透属性配置
        public const int CONFIG_FIGHT_RESIST_PENETRATION = 2303; // 抵抗穿透属性配置
        #endregion


        /// <summary>
        /// Columns 1 to 4 divided by 1000 become this camera's min X, max X, min Z and max Z; the
        /// position getters use row 2210 instead.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_MULTIPLE_WHEEL_WAR_CAMERA = 2310; // 大乱斗玩家镜头配置


        /// <summary>
        /// Rows 2230 and 2231 give scaled X and Z bounds. Rows 2232 and 2233 are read per call for
        /// a scaled position and raw angles, and only row 2233 has a Y angle getter.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_FAMILY_RES_PVP_CAMERA_MIN_MAX = 2230;// 驱逐镜头
        public const int CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA_MIN_MAX = 2231;// 攻防镜头
        public const int CONFIG_TYPE_FIGHT_FAMILY_RES_PVP_CAMERA = 2232;// 驱逐镜头
        public const int CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA = 2233;// 攻防镜头


        #region 挖矿
        /// <summary>
        /// Row 2400 gives scaled X and Z bounds. Row 2401 is read per call for a scaled position
        /// and a raw angle.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_MINE_MIN_MAX = 2400;//镜头范围
        public const int CONFIG_TYPE_FIGHT_MINE_CAMERA = 2401;//镜头
        #endregion

        public const int CONFIG_TYPE_BOSS_DAMAGE_PAGE = 2402;
        /// <summary>
        /// Column 1 becomes nCorpsCastleRefreshTime.
        /// </summary>
        public const int CONFIG_TYPE_CORPS_CASTLE = 2403;                 //大本营任务刷新
        public const int CONFIG_TYPE_LOTTERY_MAY_DROP_EXTREME = 2600; // 卓越  可能掉落物品
        public const int CONFIG_TYPE_DEFINE_ROLE_EXP_ITEM = 2800;       //武将经验道具ID
        /// <summary>
        /// Rows 2801 to 2807 write into CommonDefine rather than this class. Row 2801 fills
        /// militrayEXPItemIDArray 0 to 3, rows 2802 to 2804 fill speaicalChestIDArray slots 0 to 8
        /// three per row, row 2805 the two VIP card bounds, row 2806 cityTaskKey and row 2807
        /// weaponEXPItemIDArray 0 to 3.
        /// </summary>
        public const int CONFIG_TYPE_DEFINE_MILITRAY_EXP_ITEM = 2801;   //军令经验道具ID
        public const int CONFIG_TYPE_DEFINE_EQUIPMENT_CHEST = 2802;      //装备宝箱
        public const int CONFIG_TYPE_DEFINE_TREASURE_CHEST = 2803;      //宝物宝箱
        public const int CONFIG_TYPE_DEFINE_GENERAL_CHEST = 2804;      //英雄宝箱

        public const int CONFIG_TYPE_DEFINE_VIP_CARD = 2805;      //尊享卡配置参数
        public const int CONFIG_TYPE_DEFINE_CITY_TASK_KEY = 2806;      //师徒试炼参数

        public const int CONFIG_TYPE_DEFINE_WEAPON_EXP_ITEM = 2807;  //转职丹配置

        /// <summary>
        /// Column 1 becomes fightNormalHit unscaled and column 2 divided by 1000 becomes
        /// fightSelfLifeRecoverInterval.
        /// </summary>
        public const int CONFIG_TYPE_FIGHT_DATA1 = 2901;           //战斗表现参浪
        /// <summary>
        /// Column 1 becomes nFirstChargeShowGeneralTypeID.
        /// </summary>
        public const int CONFIG_TYPE_FIRST_CHARGE_VIEW = 2902;     //首充界面 造型类id

        /// <summary>
        /// Rows 2903, 2904 and 2907 set twelve isLocked* flags between them, four, five and three
        /// respectively, each true only when its column equals 1.
        /// </summary>
        public const int CONFIG_TYPE_LOCKED_ACTIVE_FLAG1 = 2903;     //活动锁定字段
        public const int CONFIG_TYPE_LOCKED_ACTIVE_FLAG2 = 2904;     //活动锁定字段
        public const int CONFIG_TYPE_LOCKED_ACTIVE_FLAG3 = 2907;     //活动锁定字段
        /// <summary>
        /// Not cached; each column feeds one IsNotificationMessage* getter and counts as on when
        /// nonzero.
        /// </summary>
        public const int CONFIG_TYPE_NOTIFICATION_MESSAGE = 2905;     //运宝活动关闭活动开启提示内容
        /// <summary>
        /// Not cached; IsDDActiveTopRole compares a role's partner type with all five columns.
        /// </summary>
        public const int CONFIG_TYPE_ACTIVE_DDTOP = 2906;//当前有队标活动的副将类型
        /// <summary>
        /// Not cached; IsRandomFree is true only when column 1 equals 1.
        /// </summary>
        public const int CONFIG_TYPE_ZHIFUBAO_FREE = 2908;     //获取是否支持支付

        /// <summary>
        /// Column 1 becomes nMinCountTime and column 2 nMinBtnRefreshCDTime.
        /// </summary>
        public const int CONFIG_TYPE_MIN_COUNT_DOWN = 2601;           // 配置分钟倒计时时间
        /// <summary>
        /// Not cached; column 1 is returned by GetNewbieGuideLevLimit.
        /// </summary>
        public const int CONFIG_TYPE_NEWBIE_GUIDE = 2950;           // 新手引导配置
        #endregion
        
        #region 抽奖配置

        /// <summary>
        /// Filled from row 1: columns 2 and 3 give the single and multi costs and columns 4 and 5
        /// the matching fragment counts.
        /// </summary>
        public int luckDrawItemSingleCost;                                  // 英雄招募金币换绑钻单次价格
        public int luckDrawItemSingleFragment;                              // 英雄招募金币换绑钻单次获得战局材料
        public int luckDrawItemMultiCost;                                   // 英雄招募金币换绑钻批量价格
        public int luckDrawItemMultiFragment;                               // 战局材料

        /// <summary>
        /// These four are filled from row 600, not row 2: columns 1 and 2 the costs, 3 and 4 the
        /// fragments.
        /// </summary>
        public int luckDrawSingleCost;                                      // 宝物建材抽取钻石单价
        public int luckDrawSingleFragment;                                  // 宝物建材抽取钻石材料
        public int luckDrawMultiCost;                                       // 宝物建材抽取钻石批量价格
        public int luckDrawMultiFragment;                                   // 宝物建材抽取钻石材料


        /// <summary>
        /// Filled from row 2, columns 2 to 5, in the order single cost, multi cost, single soul,
        /// multi soul.
        /// </summary>
        public int luckDrawRoleSingleCost;                                  // 英雄基础抽取钻石单价
        public int luckDrawRoleSingleSoul;                                  // 英雄基础抽取钻石材料
        public int luckDrawRoleMultiCost;                                   // 英雄基础抽取钻石批量价格
        public int luckDrawRoleMultiSoul;                                   // 英雄基础抽取钻石材料

        #endregion

        #region 活力配置
        /// <summary>
        /// Filled from row 3 in field order; all are 0 until that row is applied.
        /// </summary>
        public int strengthBaseLimit;                                       // 设置活力上限 
        public int strengthRevoverTime;                                     // 活力恢复时间（分钟）
        public int strengthBuyRecoverValue;                                 // 购买活力单次回复多少量
        public int strengthMaxLimit;                                        // 活动上限（不受vip影响）
        public int strengthLevelUpRecoverValue;                             // 武将升级，增加活力值
        #endregion

        #region 英雄升级配置

        /// <summary>
        /// Read by GetRoleUpdateStarSoulCost with current stars 1 to 4; any other star returns 0
        /// rather than one of these.
        /// </summary>
        public int upStarSoulCost_1to2;
        public int upStarSoulCost_2to3;
        public int upStarSoulCost_3to4;
        public int upStarSoulCost_4to5;

        /// <summary>
        /// Column 5 of row 4, set alongside the four soul costs.
        /// </summary>
        public int roleMaxStar;                                             //开启

        /// <summary>
        /// Read by GetRoleUpdateStarMoneyCost with the same star-to-field mapping as the soul
        /// costs.
        /// </summary>
        public int upStarMoneyCost_1to2;
        public int upStarMoneyCost_2to3;
        public int upStarMoneyCost_3to4;
        public int upStarMoneyCost_4to5;

        #endregion
        #region 强化配置

        /// <summary>
        /// expItemValue1 to 5 come from row 6, columns 1 to 5.
        /// </summary>
        public int expItemValue1;

        public int expItemValue2;

        public int expItemValue3;

        public int expItemValue4;

        public int expItemValue5;

        // 强化相关
        public int itemCompCost_1;
        /// <summary>
        /// Pairs 1 to 5 are addressed by GetItemCompRateByQuality and GetItemCompCostByQuality with
        /// quality 0 selecting pair 1 up to quality 4 selecting pair 5.
        /// </summary>
        public int itemCompRate_1;
        public int itemCompCost_2;
        public int itemCompRate_2;
        public int itemCompCost_3;
        public int itemCompRate_3;
        public int itemCompCost_4;
        public int itemCompRate_4;
        public int itemCompCost_5;
        public int itemCompRate_5;
        /// <summary>
        /// Column 1 of row 9.
        /// </summary>
        public int itemCompFailRate;       // 强化失败消耗比例道具比例
        #endregion

        #region 宝物洗炼

        /// <summary>
        /// itemTransferCost_1 to _5 come from row 10 and _6 from column 1 of row 11.
        /// </summary>
        public int itemTransferCost_1;
        public int itemTransferCost_2;
        public int itemTransferCost_3;
        public int itemTransferCost_4;
        public int itemTransferCost_5;
        public int itemTransferCost_6;

        #endregion

        #region 补签消耗

        /// <summary>
        /// Column 1 of row 14.
        /// </summary>
        public int signFillCost;            // 补签消耗翡翠币

        #endregion
        
        #region 刷新时间配置
        /// <summary>
        /// Column 1 of row 13, stored exactly as given with no conversion in this class.
        /// </summary>
        public int dayTaskRefreshTime;      // 行动每日任务刷新时间（配置小时， 换算成秒） 
        #endregion

        #region 好友关系推荐参数
        /// <summary>
        /// baseFriendLimit and nBlackAmountLimit come from row 12, addFriendLevel from row 302, and
        /// the two chat fields from row 301.
        /// </summary>
        public int baseFriendLimit;//好友基础上限
        public int addFriendLevel;//关系等级键入
        public int isCanUnFriendChat;
        public int FriendChatSceond;
        public int nBlackAmountLimit;//黑名单
        /// <summary>
        /// The four strength gift fields come from row 182, columns 1 to 4.
        /// </summary>
        public int nGiveFriendStrengthValue; //赠送好友，每次点将赠送值 1
        public int nGiveFriendStrengthMaxTime;//赠送好友，可赠送次数 3
        public int nReceiveFriendStrengthMaxTime;//赠送好友，可领取次数 30
        public int nApplyFriendMaxCount;//赠送好友，申请队列保留人数上限 60
        #endregion

        #region 竞技场信息
        /// <summary>
        /// From row 19, where column 2 is the CD clear unit, column 3 the settlement time and
        /// column 1 the free times.
        /// </summary>
        public int arenaCDClearUnit;         // 竞技场CD清除参数参数
        public int arenaSettlementTime;      // 竞技场结算时间
        public int arenaFreeTimes;          // 增加vip等级，增加竞技场免费次数 enum_vip_level
        #endregion

        #region 商店刷新时间
        /// <summary>
        /// The magic shop times come from row 26 and the mine shop times from row 28, columns 1 to
        /// 4 each.
        /// </summary>
        public int magicShopRefreshTime1;
        public int magicShopRefreshTime2;
        public int magicShopRefreshTime3;
        public int magicShopRefreshTime4;

        public int mineShopRefreshTime1;
        public int mineShopRefreshTime2;
        public int mineShopRefreshTime3;
        public int mineShopRefreshTime4;
        #endregion

        #region 行动日常任务
        /// <summary>
        /// Filled from row 29 in field order.
        /// </summary>
        public int actionTaskRefreshCost;       // 行动日常任务刷新消耗
        public int actionTaskRefreshLimit;      // 消耗消耗上线
        public int actionTaskRefreshFreeLimit;  // 免费刷新次数
        public int actionTaskGiveUpEpicTaskReturnEmoney; // 放弃任务返回绑钻
        #endregion

        #region 行动点
        /// <summary>
        /// Filled from row 30 in field order.
        /// </summary>
        public int proactiveBaseLimit;      // 设置行动点基础上限
        public int proactiveRevoverTime;    // 行动点恢复时间
        public int proactiveBuyRecoverValue;// 购买行动点恢复值
        public int proactiveMaxLimit;       // 设置行动点恢复上限值
        public int proactiveLevelUpRecoverValue;             // 武将升级，增加行动点

        #endregion
        #region 军团信息
        /// <summary>
        /// Filled from row 36 in field order.
        /// </summary>
        public int corpCreateCostMoney;// 创建军团消耗钻石 
        public int corpCreateVIPLevel;//创建军团限制vip等级（加钻直接添加）
        public int corpBaseMemberLimit;//军团基础成员上限
        public int corpLevelAddMembers;//军团提升，可增加人成员数
        public int corpQuitDelayTime;//退出军团cd 军团建设次数 彻底清除角色军团信息的时间
        #endregion

        #region 副本条件
        /// <summary>
        /// Column 1 of row 37, which is also stored as the duplicate id for rank level 1.
        /// </summary>
        public int militrayDuplicateBaseBattleTimes;            // 演武场副本基础挑战次数
        /// <summary>
        /// Row 159 columns 1 and 2.
        /// </summary>
        public int expeditionDuplicateBaseBattleTimes;  // 远征副本基础挑战次数
        public int expeditionDuplicateRolesBottomLevel;// 远征副本限制角色等级

        /// <summary>
        /// Row 43 columns 1 and 2.
        /// </summary>
        public int teamDuplicateBaseBattleTimes;        // 小队副本每日基础次数
        public int teamDuplicateMaxPlayers;             // 小队副本最大人数
        #endregion

        #region 武将转换武将
        /// <summary>
        /// Row 44 columns 1 to 4.
        /// </summary>
        public int roleTransferCoseEMoney;   // 转换消耗钻石
        public int roleTransferLevelRate;   // 转换概率
        public int roleTransferMilitrayCost;   // 转换消耗军令经验
        public int roleTransferMilitrayPercent;   // 转换消耗降低百分比
        #endregion
        #region "武将转换军令"
        //武将转换军令
        public int soulRoleExchangeMilitrayEXP;   //魂魄武将转军令经验
        /// <summary>
        /// Row 45 columns 2 and 3; soulRoleExchangeMilitrayEXP above is its column 1.
        /// </summary>
        public int soulCommExchangeMilitrayEXP;   //碎片武将转军令经验
        public int roleMilitrayOpenStar;
        #endregion
        #region 武将激活
        /// <summary>
        /// Row 48 columns 1 to 5.
        /// </summary>
        public int roleActiveSoulCost1;//激活武将所需魂魄 1
        public int roleActiveSoulCost2; // 2
        public int roleActiveSoulCost3; // 3
        public int roleActiveSoulCost4; // 4
        public int roleActiveSoulCost5; // 5
        #endregion

        #region 宝物分解
        /// <summary>
        /// Row 47 columns 1 to 5.
        /// </summary>
        public int treasureDismantFragment1; // 灰 1
        public int treasureDismantFragment2; // 2
        public int treasureDismantFragment3; // 3   
        public int treasureDismantFragment4; // 4     
        public int treasureDismantFragment5; // 5
        #endregion

        #region 战斗参数配置
        /// <summary>
        /// Column 1 of row 68, unscaled.
        /// </summary>
        public int critDamageRate;               // 暴击伤害
        /// <summary>
        /// Column 2 of row 68 times 0.001.
        /// </summary>
        public float finalDamageRate;              // 保留小数点后2位

        /// <summary>
        /// Row 49 columns 1 to 5 fill the first five of these; the last two come from row 50.
        /// </summary>
        public int fightLifeRecoveryCD;                     // 自动恢复的cd时间
        public int fightLifeRecoveryAmount;                 // 每次cd回血血量百分比
        public int fightLifeRecoveryImmediatelyScale;       // 触发瞬间恢复的血量百分比
        public int fightLifeRecoveryTimes;                  // 多少次
        public int fightLifeRecoveryInterval;               // 间隔
        public int fightLifeRecoveryScale;                  // 自动恢复血量最低百分比
        public int fightLifeRecoveryLighttingEffect;        // 战局回复UI所触发的光效
        #endregion

        #region "洗练商城配置参数"
        /// <summary>
        /// Indexed by GetMaxStarByQuery with qualities 1 to 5; any other quality returns 10
        /// instead.
        /// </summary>
        public int maxStarByQueryGreen;
        public int maxStarByQueryBlue;
        public int maxStarByQueryPurple;
        public int maxStarByQueryGold;
        public int maxStarByQueryRed;
        #endregion
        #region Neibie Guide
        /// <summary>
        /// Column 4 of row 61; the three role type ids below take columns 1 to 3.
        /// </summary>
        public int newbieGuideDuplicateID;
        public int newbieGuideRoleTypeID1;                                  // 演武场战斗站位
        public int newbieGuideRoleTypeID2;                                  // 演武场战斗站位
        public int newbieGuideRoleTypeID3;                                  // 演武场战斗站位
        #endregion

        #region 攻城略地

        /// <summary>
        /// Level limits from row 80, read by GetCityBattleLevLimit with levels 1 to 5; other levels
        /// return 0.
        /// </summary>
        public int cityLevelLimit_1;
        public int cityLevelLimit_2;
        public int cityLevelLimit_3;
        public int cityLevelLimit_4;
        public int cityLevelLimit_5;

        /// <summary>
        /// From row 81, read by GetCityOfficialCount with levels 1 to 5.
        /// </summary>
        public int cityBattlePositionCount_1;
        public int cityBattlePositionCount_2;
        public int cityBattlePositionCount_3;
        public int cityBattlePositionCount_4;
        public int cityBattlePositionCount_5;

        /// <summary>
        /// From row 82, columns 1 to 5.
        /// </summary>
        public int cityDefinedDuplicate_1;
        public int cityDefinedDuplicate_2;
        public int cityDefinedDuplicate_3;
        public int cityDefinedDuplicate_4;
        public int cityDefinedDuplicate_5;

        /// <summary>
        /// Five slots fixed at construction. Row 180 overwrites all five each time it arrives, so
        /// the length must stay at least 5 or the fifth write throws IndexOutOfRangeException.
        /// </summary>
        public bool[] arrayIsUnlimitCityOccupy = new bool[5];

        /// <summary>
        /// From row 83 columns 1 to 3.
        /// </summary>
        public int cityOccupationAwardTime; // 攻城略地 奖励时间间隔
        public int cityBattleTimes;         // 攻城略地 每次发表言论所需时间(BUFF时间)
        public int cityOccupationNumber;    // 攻城略地 占领人数也时候 广播次数加一

        /// <summary>
        /// Column 1 of row 2100.
        /// </summary>
        public int citySelectLightingEffect;

        #endregion

        #region 世界boss数据
        /// <summary>
        /// Bosses 1 to 3 come from rows 2030 to 2032; each row's columns 4 and 5 go to Scale and
        /// Direction in that order, not the declaration order.
        /// </summary>
        public int socialWorldBoss_1_DuplicateID;
        public int socialWorldBoss_1_Model;
        public int socialWorldBoss_1_ModelQuality;
        public int socialWorldBoss_1_Direction;
        public int socialWorldBoss_1_Scale;

        public int socialWorldBoss_2_DuplicateID;
        public int socialWorldBoss_2_Model;
        public int socialWorldBoss_2_ModelQuality;
        public int socialWorldBoss_2_Direction;
        public int socialWorldBoss_2_Scale;


        public int socialWorldBoss_3_DuplicateID;
        public int socialWorldBoss_3_Model;
        public int socialWorldBoss_3_ModelQuality;
        public int socialWorldBoss_3_Direction;
        public int socialWorldBoss_3_Scale;


        // 军团boss
        public int socialFamilyResBoss_1_DuplicateID;
        /// <summary>
        /// Rows 2102 to 2104 fill the first five fields of each resource boss, and the
        /// Weapon_Effect fields come from row 2105.
        /// </summary>
        public int socialFamilyResBoss_1_Model;
        public int socialFamilyResBoss_1_ModelQuality;
        public int socialFamilyResBoss_1_Direction;
        public int socialFamilyResBoss_1_Scale;
        public int socialFamilyResBoss_1_Weapon_Effect;

        public int socialFamilyResBoss_2_DuplicateID;
        public int socialFamilyResBoss_2_Model;
        public int socialFamilyResBoss_2_ModelQuality;
        public int socialFamilyResBoss_2_Direction;
        public int socialFamilyResBoss_2_Scale;
        public int socialFamilyResBoss_2_Weapon_Effect;


        public int socialFamilyResBoss_3_DuplicateID;
        public int socialFamilyResBoss_3_Model;
        public int socialFamilyResBoss_3_ModelQuality;
        public int socialFamilyResBoss_3_Direction;
        public int socialFamilyResBoss_3_Scale;
        public int socialFamilyResBoss_3_Weapon_Effect;

        /// <summary>
        /// From row 2029 columns 1 to 4: model, quality, scale, direction.
        /// </summary>
        public int nCropBossModel;
        public int nCropBossModelQuality;
        public int nCropBossScale;
        public int nCropBossDirection;


        /// <summary>
        /// Column 2 of row 257.
        /// </summary>
        public int nCorpInspireCost;                // 军团boss每次炼魂消耗的官品
        /// <summary>
        /// Column 3 of row 257.
        /// </summary>
        public int nCorpInspireAskVip;              // 军团boss炼魂请求的最低vip要求
        /// <summary>
        /// Column 5 of row 257 divided by 10 with integer division, so 55 gives 5.
        /// </summary>
        public int nCorpInspireExciteAdd;           // 前端表现 军团boss炼魂，每个提示增加伤害    5
        /// <summary>
        /// Column 2 of row 258.
        /// </summary>
        public int nCorpInspireMaxPercent;          // 炼魂次数对应加成最大百分点 100% = 1000
        /// <summary>
        /// Column 3 of row 259.
        /// </summary>
        public int nCorpAdvanceTime;                // 军团boss开始特效前置时间
        #endregion

        #region 参数
        /// <summary>
        /// Column 3 of row 906.
        /// </summary>
        public int nClearCorpBossCDTimeCost;             // 清除联盟boss 战斗CD 消耗
        /// <summary>
        /// Column 3 of row 907.
        /// </summary>
        public int nClearWorldMonsterBattleCDTimeCost;   // 清除vip屠魔cd 消耗

        #endregion

        #region 战局表现参数
        /// <summary>
        /// Column 1 of row 2005.
        /// </summary>
        public int fightRoleArmyScale;                             // 小兵模型缩放比
        #endregion
        #region 尘烟配置参数
        /// <summary>
        /// Row 1004 column 1; the distance below is column 2 divided by 1000.
        /// </summary>
        public int socialRoleDust;                                 // 尘烟战灯
        public float socialRoleDustLimitDistance;                  // 尘烟战灯距离
        #endregion

        #region 攻击范围配置参数
        /// <summary>
        /// Column 1 of row 1005.
        /// </summary>
        public int attackRangeEffectType;
        #endregion

        /// <summary>
        /// Column 2 of row 89; the max use times below is column 3.
        /// </summary>
        public int cityTaskEndTime;                 // 城主发布任务比如游戏时间后变为可完成
        public int cityTaskMaxUseTimes;             // 每天发布任务最大次数
        /// <summary>
        /// From row 90, read by GetCityTaskPublishCost with levels 1 to 5.
        /// </summary>
        public int cityTaskOfficeMoneyCost_1;       // 城池任务发布所需消耗1
        public int cityTaskOfficeMoneyCost_2;       // 城池任务发布所需消耗2
        public int cityTaskOfficeMoneyCost_3;       // 城池任务发布所需消耗3
        public int cityTaskOfficeMoneyCost_4;       // 城池任务发布所需消耗4
        public int cityTaskOfficeMoneyCost_5;       // 城池任务发布所需消耗5

        /// <summary>
        /// From row 123, read by GetCityTaskPublishRefreshCost with levels 1 to 5.
        /// </summary>
        public int cityTaskRefreshCost_1;       // 城池任务刷新消耗1
        public int cityTaskRefreshCost_2;       // 城池任务刷新消耗2
        public int cityTaskRefreshCost_3;       // 城池任务刷新消耗3
        public int cityTaskRefreshCost_4;       // 城池任务刷新消耗4
        public int cityTaskRefreshCost_5;       // 城池任务刷新消耗5

        /// <summary>
        /// Columns 2 and 3 of row 146.
        /// </summary>
        public int nTaskCityPublishDelayTime; // 礼品官发布任务多少时间后完成
        public int nTaskCityMaxPublishTimes; // 礼品官每天发布任务次数上线

        /// <summary>
        /// Columns 1 and 3 of row 904.
        /// </summary>
        public int cdCityTaskRefreshDelayTime;      // 城池任务刷新的cd
        public int cdCityTaskRefreshClearCost;     // 城池上任务刷新上限

        /// <summary>
        /// From row 101. GetTradeAwardTimes divides the chosen value by 1000, so 1500 reads as 1.5,
        /// and levels outside 1 to 5 read as 1.
        /// </summary>
        public int mapEventRateLevel_1;         // 地图随机事件，不同级别对应奖励倍数 
        public int mapEventRateLevel_2;
        public int mapEventRateLevel_3;
        public int mapEventRateLevel_4;
        public int mapEventRateLevel_5;

        // 寻宝
        public int treasureActiveBuffHP;
        /// <summary>
        /// Row 111 columns 1 to 5 fill the HP, ATT and DEF buffs, the buff cost and the free times.
        /// </summary>
        public int treasureActiveBuffATT;
        public int treasureActiveBuffDEF;
        public int treasureActiveBuffCost;

        public int treasureActiveFreeTimes;      // 探宝每日增加次数

        /// <summary>
        /// Row 110 columns 1 and 2.
        /// </summary>
        public int treasureActiveResetFreeTimes;     // 增加vip等级，探宝每日重置次数
        public int treasureActiveJumpLevel;     // 探宝跳转vip等级

        #region 镜头位置

        // 演武场镜头                   
        public float fFightArenaCameraMinPosX;
        /// <summary>
        /// Each camera bound below is a row value divided by 1000, so 12500 becomes 12.5f; all stay
        /// 0 until their row arrives.
        /// </summary>
        public float fFightArenaCameraMaxPosX;
        public float fFightArenaCameraMinPosZ;
        public float fFightArenaCameraMaxPosZ;

        // 大乱斗玩家镜头
        public float fFightMultipleWheelWarCameraMinPosX;
        /// <summary>
        /// Row 2310 columns 1 to 4.
        /// </summary>
        public float fFightMultipleWheelWarCameraMaxPosX;
        public float fFightMultipleWheelWarCameraMinPosZ;
        public float fFightMultipleWheelWarCameraMaxPosZ;

        // 军团资源战pvp镜头 min max
        public float fFightFamilyResPVPCameraMinPosX;
        /// <summary>
        /// Row 2230 columns 1 to 4.
        /// </summary>
        public float fFightFamilyResPVPCameraMaxPosX;
        public float fFightFamilyResPVPCameraMinPosZ;
        public float fFightFamilyResPVPCameraMaxPosZ;


        // 军团攻防战pvp镜头 min max
        public float fFightFamilyPVPCameraMinPosX;
        /// <summary>
        /// Row 2231 columns 1 to 4.
        /// </summary>
        public float fFightFamilyPVPCameraMaxPosX;
        public float fFightFamilyPVPCameraMinPosZ;
        public float fFightFamilyPVPCameraMaxPosZ;

        // 挖矿镜头
        public float fFightMineCameraMinPosX;
        /// <summary>
        /// Row 2400 columns 1 to 4.
        /// </summary>
        public float fFightMineCameraMaxPosX;
        public float fFightMineCameraMinPosZ;
        public float fFightMineCameraMaxPosZ;

        // 据点攻防战镜头
        public float fFightCityGuardCameraMinPosX;
        /// <summary>
        /// Row 2009 columns 1 to 4.
        /// </summary>
        public float fFightCityGuardCameraMaxPosX;
        public float fFightCityGuardCameraMinPosZ;
        public float fFightCityGuardCameraMaxPosZ;

        // 轮回战镜头
        public float fWheelWarFightCameraMinPosX;
        /// <summary>
        /// Row 2023 columns 1 and 2.
        /// </summary>
        public float fWheelWarFightCameraMaxPosX;


        /// <summary>
        /// These three keep their initial values until row 1003 arrives, then become columns 1 to 3
        /// divided by 1000.
        /// </summary>
        public float enemyActivationDistanceLimit = 5.0f;
        public float bossMeetControlRoleDistanceLimit = 5.0f;
        public float teammateCallBackDistanceLimit = 3.0f;

        #endregion
        #region 联盟数据
        /// <summary>
        /// From row 122, whose columns alternate score and need: column 1 money score, 2 money
        /// need, 3 emoney score, 4 emoney need, 5 exp.
        /// </summary>
        public int corpDonateMoneyNeed;         // 捐献功勋点
        public int corpDonateMoneyScore;
        public int corpDonateEMoneyNeed;        // 捐献钻石
        public int corpDonateEMoneyScore;
        public int corpDonateEXP;               // 捐献获得经验
        /// <summary>
        /// Column 1 of row 77.
        /// </summary>
        public int corpDeputyMasterCount;       // 副军团长个数
        /// <summary>
        /// Row 75 columns 1 to 3.
        /// </summary>
        public int corpSingleTaskCompleteCost;  // 联盟任务单个任务完成消耗
        public int corpAllTaskCompleteRate;     // 联盟任务全部完成概率
        public int corpTaskTimes;               // 联盟任务时间（秒）
        #endregion

        //官品奖励
        public int worldPrizeBaseOfficalMoney;   // 第一次占领 绑定钱 = 基数*要发的倍数        
        /// <summary>
        /// Row 124 fills worldPrizeBaseOfficalMoney and the next three fields from columns 1 to 4.
        /// </summary>
        public int worldPrizeBaseGongXun;        // 功勋倍
        public int worldPrizeBaseXinZhengLin;    //信政邻倍

        public int worldPrizeDelayTiime;             // 每天发放时间 12*3600；

        /// <summary>
        /// Rebuilt from all five columns, zeros included, whenever row 601 arrives; the extreme
        /// list below does the same for row 2600.
        /// </summary>
        public System.Collections.Generic.List<int> listLotteryMayDrop = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> listLotteryMayDropExtreme = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Keys 0 to 4. Each entry gets its item type id from row 198 and its count from row 199;
        /// whichever row comes first creates the entries and the other updates them in place.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ItemInfo> dictEquipComposeInfo = new System.Collections.Generic.Dictionary<int, ItemInfo>();
        /// <summary>
        /// Read by position through GetIntitateCastSkilLCD, which returns 0 for any index outside
        /// the list.
        /// </summary>
        public System.Collections.Generic.List<float> intatiteCastSkillCDList = new System.Collections.Generic.List<float>();

        #region 各类传送主公门口

        /// <summary>
        /// Tower positions for indexes 0 to 6 of GetFamilyTowerPos, zero until rows 458 to 464
        /// arrive. Because these are fields, UpdateValues can set .x, .y and .z on the stored value
        /// directly.
        /// </summary>
        public UnityEngine.Vector3 socialStageFamilyTowerPos1 = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 socialStageFamilyTowerPos2 = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 socialStageFamilyTowerPos3 = UnityEngine.Vector3.zero;

        public UnityEngine.Vector3 socialStageFamilyTowerPos4 = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 socialStageFamilyTowerPos5 = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 socialStageFamilyTowerPos6 = UnityEngine.Vector3.zero;

        public UnityEngine.Vector3 socialStageFamilyTowerPos7 = UnityEngine.Vector3.zero;
        #endregion
        #region "远征镜头"
        /// <summary>
        /// Column 1 of row 42.
        /// </summary>
        public int socialRoleMinmingLighttingEffect;                // 武将闪耀的光特效
        #endregion

        #region 扫荡副本条件设置
        /// <summary>
        /// Row 214 columns 1 to 4 fill the question and battle pairs; the city task pair below
        /// comes from row 251.
        /// </summary>
        public int nTaskQuestionFastCompleteVIPLevel;
        public int nTaskQuestionFastCompleteCost;

        public int nTaskBattleFastCompleteVIPLevel;
        public int nTaskBattleFastCompleteCost;

        public int nCityTaskBattleFastCompleteVipLevel;
        public int nCityTaskBattleFastCompleteCost;

        #endregion
        #region 头像设置
        /// <summary>
        /// Row 2014: columns 1, 2, 4 and 5 divided by 1000 and column 3 raw.
        /// </summary>
        public float socialRoleTooFarDistanceLimitX;//social role twice too far distance to load another social role
        public float socialRoleTooFarDistanceLimitZ;//social role twice too far distance to load another social role
        public int socialRoleCreateAmountLimit;    //social role toomany limit
        public float socialRoleSendMoveTimeLimit;  //social role toomany limit
        public float socialRoleSendMoveDistanceLimit;  //social role toomany limit
        #endregion
        #region 精英副本次数限制
        /// <summary>
        /// Row 139 columns 1, 3 and 4.
        /// </summary>
        public int nEssenceBaseTimes;
        public int nEssenceWipeModel;
        public int nEssenceContinueWipeTimes;
        #endregion

        #region 装备分解

        /// <summary>
        /// Column 1 of row 152 times 0.001f. The product is computed as a float and then widened to
        /// double, so 300 gives about 0.3 at float precision.
        /// </summary>
        public double nEquipDecomposeReturnStrengthOrUpgradeMoneyRate;// 装备洗练，觉醒，强化，返还材料的比例
        public double nEquipDecomposeReturnSellPriceMoneyRate;// 装备售卖获得强化材料的比例
        /// <summary>
        /// Row 153 columns 1 to 5.
        /// </summary>
        public int nEquipDecomposeReturnFragment0;
        public int nEquipDecomposeReturnFragment1;
        public int nEquipDecomposeReturnFragment2;
        public int nEquipDecomposeReturnFragment3;
        public int nEquipDecomposeReturnFragment4;
        /// <summary>
        /// Column 5 of row 152.
        /// </summary>
        public int nEquipSellGetItemTypeID;// 择才获得物品的道具TypeID


        #endregion

        #region 家族鼓舞
        /// <summary>
        /// Row 293 columns 1 to 3.
        /// </summary>
        public int nFamilyFireBuffAdd;  // 鼓舞
        public int nFamilyFireBuffCost;

        public int nFamilyFireBuffMax;
        #endregion


        /// <summary>
        /// Column 1 of row 201.
        /// </summary>
        public int nEquipDownStarMaterialNeed; // 装备降星所需材料数量

        #region 大乱斗配置

        /// <summary>
        /// Columns 1 and 2 of row 401; column 4 gives the protect time below.
        /// </summary>
        public int nCityMasterWarStartTime;     // 活动开始的时间 锁定国事和当前方（设置时分 20：00）
        public int nCityMasterWarEndTime;       // 活动结束时间 从时间开始到时间点（设置时分 21：30）
        public int nCityMasterOccupyProtectTime;// 占领后保护时间 秒为单位（15）
        /// <summary>
        /// Row 402 columns 1 to 5 fill these five fields in order.
        /// </summary>
        public int nCityMasterHPRegenerationTime;//武将自动恢复HP时间  （30）
        public int nCityMasterHPRegeneration;// 恢复百分之多少 10.0f
        public int nCityMasterPotionHeal;// 恢复百分之多少 10.0f
        public int nCityMasterOccupyPrizeEMoneyLimit;// 占领的奖励 钻石 (15 点数累计奖励)
        public int nCityMasterDamagePrizeEMoneyLimit;//输出奖励只发钻石 (15),伤害击败数目 = 累计伤害数据/1亿（1亿）
        /// <summary>
        /// Column 2 of row 424; the award max below is its column 4.
        /// </summary>
        public int nCityMasterChangeGeneralsTime;        // 切换武将时间间隔（15）
        public int nCityMasterOccupyAwardMax;           // 武将数量限制（5）
        /// <summary>
        /// Starts at 1. Row 256 sets it to 1 plus column 5 divided by 1000 with integer division.
        /// </summary>
        public int nCityMasterLifeBouns = 1;                   // 2*积分 +1的显示血量
        /// <summary>
        /// Starts at 1. Row 424 sets it to column 3 times 0.001.
        /// </summary>
        public float nCityMasterChallengeForceNeed = 1;//挑战武力 1 （功能暂时不开启）*1000

        #endregion

        #region 头衔称号相关设置
        /// <summary>
        /// Row 211 columns 1 and 2; nAddHonorItemTypeID is column 1 of row 2041.
        /// </summary>
        public int nHonorRankMin;//头衔称号最小值开启关联
        public int nHonorAndStoryChangeRate;//头衔称号最小值开启关联
        public int nAddHonorItemTypeID;
        /// <summary>
        /// All false until rows 2903, 2904 and 2907 arrive.
        /// </summary>
        public bool isLockedVIP;//锁定vip等级 为0 ，锁定
        public bool isLockedGiftKey;// 锁定礼包码兑换
        public bool isLockedFirstPay;// 锁定首冲
        public bool isLockedActive;//锁定所有活动
        public bool isLockedOpenServer;//锁定开服活动（新服狂欢）
        public bool isLockedForceRank;//锁定武力排行
        public bool isLockedGiftBox;//锁定独占礼包
        public bool isLockedRank;//锁定 排行功能
        public bool isLockedRankActive;//锁定 排行活动
        public bool isLockedJingXiZhuanPan;//锁定 极喜转盘
        public bool isLockedShenJingLuanPan;//锁定 神经乱盘
        public bool isLockedXianShiBaoXiang;//锁定 限时宝箱
        #endregion

        /// <summary>
        /// Column 1 of row 2040.
        /// </summary>
        public int nFightRoleUndeadStatus;	// 表现是否复活  1 复活

        #region 武将战斗表现动画配置
        /// <summary>
        /// Row 2901 column 1, raw; the interval below is its column 2 times 0.001.
        /// </summary>
        public int fightNormalHit;// 0 - 可受击 1 - 不受击直接最后一次
        public float fightSelfLifeRecoverInterval; // 0 - 时间去除从开始到结束   10000 - 1秒
        #endregion
 
        /// <summary>
        /// Column 1 of row 2200 times 0.001.
        /// </summary>
        public float nShowJoystickDelayTime;        // 延迟显示摇杆时间

        #region 信仰(世界)boss愤怒机制
        /// <summary>
        /// Row 2300 columns 1 to 3. Column 4 times 0.001 becomes the notice time, which stays 0
        /// until the row is applied.
        /// </summary>
        public int nBossAngerStatus1;//第一阶段
        public int nBossAngerStatus2;//第二阶段
        public int nBossAngerStatus3;//第三阶段
        public float nBossAngerNoticeTime;//阶段提示时间 不配默认显示1.5f时间
        //武将商城武将2关闭
        public int nCommonGeneralShopOpenFlag;
        /// <summary>
        /// Columns 1 and 2 of row 2052 fill the common and god shop flags.
        /// </summary>
        public int nGodGeneralShopOpenFlag;
        #endregion

        #region 题库开关开启\
        /// <summary>
        /// True by default, so the button shows when row 2101 is absent.
        /// </summary>
        public bool bShowAnswerBookButton=true;
        #endregion
        /// <summary>
        /// Row 200 columns 1 and 2.
        /// </summary>
        public int nEquipComposeQualityLimit;   // 装备打造锁定按钮默认品阶
        public int nEquipComposeQualityMax;     // 装备打造锁定按钮最大品阶

        /// <summary>
        /// Column 1 of row 2902.
        /// </summary>
        public int nFirstChargeShowGeneralTypeID;   // 首冲界面提升英雄形象

        /// <summary>
        /// Column 1 of row 227.
        /// </summary>
        public int nPhalanxBonusProportion;         // 阵型加成比例

        /// <summary>
        /// Row 187 columns 1 to 4 in field order.
        /// </summary>
        public int nLotteryGeneralOneSendItemTypeID;     // 单抽武将额外获得的材料类型
        public int nLotteryGeneralOneSendItemNum;        // 单抽武将额外获得的材料个数
        public int nLotteryGeneralTenSendItemTypeID;     // 百抽武将额外获得的材料类型 
        public int nLotteryGeneralTenSendItemNum;        // 百抽武将额外获得的材料个数

        /// <summary>
        /// Row 2301 columns 1 and 2.
        /// </summary>
        public int nLotteryGeneralFreeItem;        // 抽取武将 降低价格的道具
        public int nLotteryEquipFreeItem;        // 抽取装备 降低价格的道具

        /// <summary>
        /// Row 2053 columns 1 to 5; GetComposeSkipItemTypeID picks one by quality 0 to 4.
        /// </summary>
        public int nEquipComposeGreenSkipItemTypeID;   //打造装备跳转道具ID-绿
        public int nEquipComposeBlueSkipItemTypeID;   //打造装备跳转道具ID-蓝
        public int nEquipComposePurpleSkipItemTypeID;   //打造装备跳转道具ID-紫
        public int nEquipComposeOrangeSkipItemTypeID;   //打造装备跳转道具ID-橙
        public int nEquipComposeRedSkipItemTypeID;   //打造装备跳转道具ID-红
 
        /// <summary>
        /// Column 1 of row 2054, also the result of GetComposeSkipItemTypeID for qualities outside
        /// 0 to 4.
        /// </summary>
        public int nEquipComposeRandomSkipItemTypeID;   //打造装备跳转道具ID-随机品阶

        /// <summary>
        /// Row 2302 columns 1 to 3 in the order default, min, max.
        /// </summary>
        public int nPenetrationDefault;                  // 默认出来的穿透属性
        public int nPenetrationMin;                      // 穿透属性最大值
        public int nPenetrationMax;                      // 穿透属性最小值

        /// <summary>
        /// Row 2303 columns 1 to 3 in the same order.
        /// </summary>
        public int nResistPenetrationDefault;            // 默认出来的抵抗穿透属性
        public int nResistPenetrationMin;                // 抵抗穿透属性最大值
        public int nResistPenetrationMax;                // 抵抗穿透属性最小值

        /// <summary>
        /// Row 2601 columns 1 and 2.
        /// </summary>
        public int nMinCountTime;                        // 倒计时时间
        public int nMinBtnRefreshCDTime;                 // 分钟级别领取按钮频繁冷却时间

        /// <summary>
        /// Column 1 of row 2070.
        /// </summary>
        public int nFamilyFireRoleEffect;               // 火角色头顶光环

        /// <summary>
        /// Column 1 of row 338.
        /// </summary>
        public int nExpeditionSweepSwitch;              // 远征副本扫荡开关

        /// <summary>
        /// Column 1 of row 353; the next three are row 354 columns 1 to 3.
        /// </summary>
        public int nLuckDrawCricleEmoney;               // 转盘
        public int nLuckDrawCricleFreeTime;
        public int nLuckDrawCricleCoin;
        public int nLuckDrawCricleRechange;
        /// <summary>
        /// Row 2036: column 1 speed, column 2 rounds, column 3 time, which differs from the field
        /// order here.
        /// </summary>
        public int nLuckDrawCricleTurnSpeed;    //转速
        public int nLuckDrawCricleTurnTime;    //时间
        public int nLuckDrawCricleTurnRounds;    //圈数

        /// <summary>
        /// Row 355 columns 1 to 3.
        /// </summary>
        public int nAwakeBoxFreeTime;              // 觉醒神秘图套
        public int nAwakeBoxOneCost;
        public int nAwakeBoxTenCost;

        /// <summary>
        /// Row 356 columns 1 to 3.
        /// </summary>
        public int nChairmanLineTime;             // 军团长多久活跃间隔
        public int nDelatePeriodDay;              // 军团长需要活跃级声明多少开内

        public int nCycleDonateDay;              // 必须每个周期贡献过

        /// <summary>
        /// Row 303 columns 1 and 2.
        /// </summary>
        public int nCorpChangeNameNeedLev;       // 军团改名需要vip等级
        public int nCorpChangeNameNeedEmoney;    // 军团改名消耗

        /// <summary>
        /// Column 1 of row 337.
        /// </summary>
        public int nCorpsTransferNeedLev;        // 转移军团长需要达到的vip等级

        /// <summary>
        /// Column 1 of row 2403.
        /// </summary>
        public int nCorpsCastleRefreshTime;      // 刷新时间

        // 军团战

        public int nGuildWarBigTowerAwardTime;      // 防火塔产出时间
        /// <summary>
        /// The big, mid and tiny tower reward time and value pairs come from columns 4 and 5 of
        /// rows 464, 462 and 458 respectively.
        /// </summary>
        public int nGuildWarBigTowerAwardValue;     // 防火塔产出数值  

        public int nGuildWarMidTowerAwardTime;      // 防火塔产出时间
        public int nGuildWarMidTowerAwardValue;     // 防火塔产出数值  

        public int nGuildWarTinyTowerAwardTime;      // 防火塔产出时间
        public int nGuildWarTinyTowerAwardValue;     // 防火塔产出数值  


        /// <summary>
        /// Column 2 of row 450.
        /// </summary>
        public int nGuildWarRebornTime;  // 攻防战重生时间

        #region 归真相关配置
        /// <summary>
        /// Row 334 columns 1 to 5 times 0.001, so 800 becomes 0.8f.
        /// </summary>
        public float nGuiZhenRoleEXPReturnPer;    // 武将经验返回百分比
        public float nGuiZhenRoleMaterialReturnPer;      // 武将材料返回百分比
        public float nGuiZhenRoleMoneyReturnPer;  // 武将银币返回百分比
        public float nGuiZhenWeaponEXPReturnPer;   // 武器经验返回百分比
        public float nGuiZhenWeaponMaterialReturnPer;    // 武器材料返回百分比

        #endregion

        /// <summary>
        /// Column 1 of row 183.
        /// </summary>
        public int nWorldBossLifeShow;  // 生命条数

        /// <summary>
        /// Limits 1 to 5 come from row 465 and limits 6 and 7 from row 466.
        /// </summary>
        public int nGuildWarMaxGuardTower1;  // 生命条数   守护最大数量
                                            
        public int nGuildWarMaxGuardTower2;  // 生命条数   守护最大数量
                                             
        public int nGuildWarMaxGuardTower3;  // 生命条数   守护最大数量
                                             
        public int nGuildWarMaxGuardTower4;  // 生命条数   守护最大数量
                                                 
        public int nGuildWarMaxGuardTower5;  // 生命条数   守护最大数量
                                                    
        public int nGuildWarMaxGuardTower6;  // 生命条数   守护最大数量
                                                
        public int nGuildWarMaxGuardTower7;  // 生命条数   守护最大数量
        /// <summary>
        /// Row 2106 columns 1 and 2.
        /// </summary>
        public int socialFamilyTowerAttackEffect;    // 攻防战
        public int socialFamilyTowerDefendEffect;    // 攻防战
        /// <summary>
        /// Every applied row keyed by nType; a later row of the same type replaces the earlier one.
        /// Many getters read it on each call, so they see a server row as soon as it is appended.
        /// </summary>
        private Dictionary<int, CConfigUnitConfig> mapConfig = new Dictionary<int, CConfigUnitConfig>();

        /// <summary>
        /// Maps quality 1 to 16 to a sell amount, filled by rows 288 to 291 through
        /// UpdateSellEquipInfo.
        /// </summary>
        private Dictionary<int, int> m_dictSellEquip = new Dictionary<int, int>();

        /// <summary>
        /// Only nonzero columns are kept, so each of these four lists holds 0 to 5 item ids.
        /// </summary>
        public System.Collections.Generic.List<int> lstCorpsGiftItemID = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> lstCorpsFireItemID = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> lstCorpsBossItemID = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> lstCorpsBattleItemID = new System.Collections.Generic.List<int>();

        /// <summary>
        /// The name LoaderConfig passes to LoadConfigData.
        /// </summary>
        public string strFileName = "config.csv";

        /// <summary>
        /// Four slots filled in pairs by rows 135 and 136; a slot whose row has not arrived stays
        /// Vector3.zero.
        /// </summary>
        public UnityEngine.Vector3[] m_listGetStrengthData = new UnityEngine.Vector3[4];

        /// <summary>
        /// Slots 0 and 1 come from row 33 and slots 2 and 3 from row 34, each as a pair of adjacent
        /// columns.
        /// </summary>
        public UnityEngine.Vector2[] m_listRoleBossLev = new UnityEngine.Vector2[4];

        /// <summary>
        /// Keys 0 to 19 from rows 280 to 283.
        /// </summary>
        public Dictionary<int, int> disEquipStrengthMaxLevel = new Dictionary<int, int>();
        /// <summary>
        /// Keys 0 to 19 from rows 284 to 287.
        /// </summary>
        public Dictionary<int, int> disEquipUpgradeStarNeedLevel = new Dictionary<int, int>();

        /// <summary>
        /// Rank level 1 to 21 mapped to a duplicate id, from rows 37 to 41.
        /// </summary>
        public Dictionary<int, int> dictMilitrayDuplicate = new Dictionary<int, int>();

        /// <summary>
        /// Columns 1 to 3 of row 260, stored without scaling.
        /// </summary>
        public UnityEngine.Vector3 vecCorpBossPosition = UnityEngine.Vector3.zero;

        /// <summary>
        /// Maps index 0 to 6 onto the seven tower position fields. Any other index, negative ones
        /// included, returns Vector3.zero, which is also what a tower whose row has not arrived
        /// holds.
        /// </summary>
        public UnityEngine.Vector3 GetFamilyTowerPos(int index)
        {
            if (index == 0)
            {
                return socialStageFamilyTowerPos1;
            }
            else if (index == 1)
            {
                return socialStageFamilyTowerPos2;
            }
            else if (index == 2)
            {
                return socialStageFamilyTowerPos3;
            }
            else if (index == 3)
            {
                return socialStageFamilyTowerPos4;
            }
            else if (index == 4)
            {
                return socialStageFamilyTowerPos5;
            }
            else if (index == 5)
            {
                return socialStageFamilyTowerPos6;
            }
            else if (index == 6)
            {
                return socialStageFamilyTowerPos7;
            }

            return UnityEngine.Vector3.zero;
        }

        //读取
        public void LoaderConfig()
        {
            // Passes strFileName to LoadConfigData, which is not declared in this class.
            LoadConfigData(strFileName);
        }
        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool IsNeedConvertEncoding()
        {
            return true;
        }

        /// <summary>
        /// Does nothing; every collection and default here is already set by a field initializer.
        /// </summary>
        public void Init()
        {

        }
        /// <summary>
        /// Parses buf with CSVFileHelper and applies each parsed row. If open returns false the
        /// method returns before touching mapConfig, so the rows from any earlier load, and the
        /// members derived from them, stay in place.
        /// </summary>
        public void LoaderSuccess(string strFileName, byte[] buf)
        {
            CSVFileHelper m_CasvFilecell = new CSVFileHelper();
            if (!m_CasvFilecell.open(buf))
            {
                return;
            }
            // Rows are cleared before reloading. Fields set by UpdateValues keep their old values
            // until a new row of the same type overwrites them, and the cast-skill CD rows keep
            // appending to their list.
            mapConfig.Clear();
            // Each entry's value initializes one CConfigUnitConfig, which then takes the same path
            // as a server row; rows are applied in the order mapData enumerates them.
            var mapData = m_CasvFilecell.mapData;
            foreach (var item in mapData)
            {
                CConfigUnitConfig unit = new CConfigUnitConfig();
                unit.Init(item.Value);
                AppendConfigData(unit);
            }
        }

        /// <summary>
        /// Stores or replaces the row before deriving cached values from it, so a getter that
        /// re-reads mapConfig and a field set by UpdateValues both reflect the same latest row.
        /// </summary>
        private void AppendConfigData(CConfigUnitConfig unit)
        {
            if (mapConfig.ContainsKey(unit.nType))
            {
                mapConfig[unit.nType] = unit;
            }
            else
            {
                mapConfig.Add(unit.nType, unit);
            }
            UpdateValues(unit);
        }

        /// <summary>
        /// Builds a row from the server's type and five columns and applies it exactly as a CSV
        /// row. It overrides a row of the same type until another row of that type arrives or the
        /// next successful LoaderSuccess clears mapConfig.
        /// </summary>
        public void AppendConfigDataByServer(int nType, int nData1, int nData2, int nData3, int nData4, int nData5)
        {
            CConfigUnitConfig unitConfig = new CConfigUnitConfig();
            unitConfig.Init(nType, nData1, nData2, nData3, nData4, nData5);

            AppendConfigData(unitConfig);
        }


        /// <summary>
        /// Public access to the stored row for nType, or null when none has been applied.
        /// </summary>
        public CConfigUnitConfig GetConfigUnit(int nType)
        {
            return GetConfigUnitByType(nType);
        }

        /// <summary>
        /// Null is the value every getter in this class checks to detect a missing row.
        /// </summary>
        private CConfigUnitConfig GetConfigUnitByType(int nType)
        {
            if (mapConfig.ContainsKey(nType))
            {
                return mapConfig[nType];
            }
            return null;
        }


        /// <summary>
        /// Copies a row's columns into the cached members chosen by its type. Types not listed
        /// reach default and are kept only in mapConfig. Each case overwrites just the members it
        /// names, so applying a newer row of the same type replaces those values and leaves the
        /// rest alone.
        /// </summary>
        private void UpdateValues(CConfigUnitConfig unit)
        {

            switch (unit.nType)
            {
                // Column 1 is not read here; columns 2 and 3 are costs and 4 and 5 fragment
                // counts.
                case CONFIG_TYPE_LUCKY_DRAW_ITEM_EMONEY:
                    {
                        //材料 
                        luckDrawItemSingleCost = unit.nData2;
                        luckDrawItemMultiCost = unit.nData3;
                        luckDrawItemSingleFragment = unit.nData4;
                        luckDrawItemMultiFragment = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_LUCKY_DRAW_GENERALS_EMONEY:
                    {
                        luckDrawRoleSingleCost = unit.nData2;
                        luckDrawRoleMultiCost = unit.nData3;
                        luckDrawRoleSingleSoul = unit.nData4;
                        luckDrawRoleMultiSoul = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_STRENGTH_INFO:
                    {
                        strengthBaseLimit = unit.nData1;
                        strengthRevoverTime = unit.nData2;
                        strengthBuyRecoverValue = unit.nData3;
                        strengthMaxLimit = unit.nData4;
                        strengthLevelUpRecoverValue = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_GENERALS_EVOLUTION_SOUL:
                    {
                        //消耗魂魄 花费香币
                        upStarSoulCost_1to2 = unit.nData1;
                        upStarSoulCost_2to3 = unit.nData2;
                        upStarSoulCost_3to4 = unit.nData3;
                        upStarSoulCost_4to5 = unit.nData4;
                        roleMaxStar = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_GENERALS_EVOLUTION_MONEY:
                    {
                        upStarMoneyCost_1to2 = unit.nData1;
                        upStarMoneyCost_2to3 = unit.nData2;
                        upStarMoneyCost_3to4 = unit.nData3;
                        upStarMoneyCost_4to5 = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_ITEM_GENERALS_EXP:
                    {
                        expItemValue1 = unit.nData1;
                        expItemValue2 = unit.nData2;
                        expItemValue3 = unit.nData3;
                        expItemValue4 = unit.nData4;
                        expItemValue5 = unit.nData5;
                        break;
                    }
                // Row 7 ends mid-pair with cost 3; its rate is the first column of row 8 below.
                case CONFIG_TYPE_ITEM_COMPOSE1:
                    {
                        itemCompCost_1 = unit.nData1;
                        itemCompRate_1 = unit.nData2;
                        itemCompCost_2 = unit.nData3;
                        itemCompRate_2 = unit.nData4;
                        itemCompCost_3 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_COMPOSE2:
                    {
                        itemCompRate_3 = unit.nData1;
                        itemCompCost_4 = unit.nData2;
                        itemCompRate_4 = unit.nData3;
                        itemCompCost_5 = unit.nData4;
                        itemCompRate_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_COMPOSE_FAIL:
                    {
                        itemCompFailRate = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_ITEM_TRANSFER_EMONEY1:
                    {
                        itemTransferCost_1 = unit.nData1;
                        itemTransferCost_2 = unit.nData2;
                        itemTransferCost_3 = unit.nData3;
                        itemTransferCost_4 = unit.nData4;
                        itemTransferCost_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_TRANSFER_EMONEY2:
                    {
                        itemTransferCost_6 = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_USER_RELATION:
                    {
                        baseFriendLimit = unit.nData1;
                        nBlackAmountLimit = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_ADD_FRIEND:
                    {
                        addFriendLevel = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_FRIEND_CHAT:
                    {
                        isCanUnFriendChat = unit.nData1;
                        FriendChatSceond = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_GIVE_FRIEND_STRENGTH:
                    {
                        nGiveFriendStrengthValue = unit.nData1;
                        nGiveFriendStrengthMaxTime = unit.nData2;
                        nReceiveFriendStrengthMaxTime = unit.nData3;
                        nApplyFriendMaxCount = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_WORLD_BOSS_LIFE_SET:
                    {
                        nWorldBossLifeShow = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_EVERYDAY_TASK_REFRESH_TIME:
                    {
                        dayTaskRefreshTime = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_SIGN_DAY:
                    {
                        signFillCost = unit.nData1;
                        break;
                    }
                // Columns are not taken in order here: free times come from column 1 even though
                // it is assigned last.
                case CONFIG_TYPE_ARENA_CD_TIME:
                    {
                        arenaCDClearUnit = unit.nData2;
                        arenaSettlementTime = unit.nData3;
                        arenaFreeTimes = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_SHOP2_REFRESH_TIME:
                    {
                        magicShopRefreshTime1 = unit.nData1;
                        magicShopRefreshTime2 = unit.nData2;
                        magicShopRefreshTime3 = unit.nData3;
                        magicShopRefreshTime4 = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_SHOP3_REFRESH_TIME:
                    {
                        mineShopRefreshTime1 = unit.nData1;
                        mineShopRefreshTime2 = unit.nData2;
                        mineShopRefreshTime3 = unit.nData3;
                        mineShopRefreshTime4 = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_PROACTIVE_INFO:
                    {
                        actionTaskRefreshCost = unit.nData1;
                        actionTaskRefreshLimit = unit.nData2;
                        actionTaskRefreshFreeLimit = unit.nData3;
                        actionTaskGiveUpEpicTaskReturnEmoney = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_PROACTIVE_RESUME:
                    {
                        proactiveBaseLimit = unit.nData1;
                        proactiveRevoverTime = unit.nData2;
                        proactiveBuyRecoverValue = unit.nData3;
                        proactiveMaxLimit = unit.nData4;
                        proactiveLevelUpRecoverValue = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORPS_INFO:
                    {
                        corpCreateCostMoney = unit.nData1;
                        corpCreateVIPLevel = unit.nData2;
                        corpBaseMemberLimit = unit.nData3;
                        corpLevelAddMembers = unit.nData4;
                        corpQuitDelayTime = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_EXPEDITION_SET:
                    {
                        expeditionDuplicateBaseBattleTimes = unit.nData1;
                        expeditionDuplicateRolesBottomLevel = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_OCCUPY_CITY_SET:
                    {
                        // The post-increment walks slots 0 to 4, so column n lands in slot n-1.
                        // Any value other than 1, such as 2, reads as false.
                        int idx = 0;
                        arrayIsUnlimitCityOccupy[idx++] = unit.nData1 == 1;
                        arrayIsUnlimitCityOccupy[idx++] = unit.nData2 == 1;
                        arrayIsUnlimitCityOccupy[idx++] = unit.nData3 == 1;
                        arrayIsUnlimitCityOccupy[idx++] = unit.nData4 == 1;
                        arrayIsUnlimitCityOccupy[idx++] = unit.nData5 == 1;
                        break;
                    }
                case CONFIG_TYPE_RANK_DUPLICATE_ID_1:
                    {
                        // Column 1 serves twice, as the base battle count and as the duplicate id
                        // for rank level 1.
                        militrayDuplicateBaseBattleTimes = unit.nData1;
                        UpdateRankDuplicate(1, unit.nData1);
                        UpdateRankDuplicate(2, unit.nData2);
                        UpdateRankDuplicate(3, unit.nData3);
                        UpdateRankDuplicate(4, unit.nData4);
                        UpdateRankDuplicate(5, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_RANK_DUPLICATE_ID_2:
                    {
                        UpdateRankDuplicate(6, unit.nData1);
                        UpdateRankDuplicate(7, unit.nData2);
                        UpdateRankDuplicate(8, unit.nData3);
                        UpdateRankDuplicate(9, unit.nData4);
                        UpdateRankDuplicate(10, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_RANK_DUPLICATE_ID_3:
                    {
                        UpdateRankDuplicate(11, unit.nData1);
                        UpdateRankDuplicate(12, unit.nData2);
                        UpdateRankDuplicate(13, unit.nData3);
                        UpdateRankDuplicate(14, unit.nData4);
                        UpdateRankDuplicate(15, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_RANK_DUPLICATE_ID_4:
                    {
                        UpdateRankDuplicate(16, unit.nData1);
                        UpdateRankDuplicate(17, unit.nData2);
                        UpdateRankDuplicate(18, unit.nData3);
                        UpdateRankDuplicate(19, unit.nData4);
                        UpdateRankDuplicate(20, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_RANK_DUPLICATE_ID_5:
                    {
                        // Only column 1 is used here, so the table ends at rank level 21.
                        UpdateRankDuplicate(21, unit.nData1);
                        break;
                    }
                case CONFIG_ROLE_LIGHTTING_EFFECT:
                    {
                        socialRoleMinmingLighttingEffect = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_DUPLICATE_TEAM:
                    {
                        teamDuplicateBaseBattleTimes = unit.nData1;
                        teamDuplicateMaxPlayers = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_GENERALS_TRANSFER:
                    {
                        roleTransferCoseEMoney = unit.nData1;
                        roleTransferLevelRate = unit.nData2;
                        roleTransferMilitrayCost = unit.nData3;
                        roleTransferMilitrayPercent = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_GENERALS_RANK:
                    {
                        soulRoleExchangeMilitrayEXP = unit.nData1;
                        soulCommExchangeMilitrayEXP = unit.nData2;
                        roleMilitrayOpenStar = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_BLOOD_BOTTLE_SET_1:
                    {
                        fightLifeRecoveryCD = unit.nData1;
                        fightLifeRecoveryAmount = unit.nData2;
                        fightLifeRecoveryImmediatelyScale = unit.nData3;
                        fightLifeRecoveryTimes = unit.nData4;
                        fightLifeRecoveryInterval = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_BLOOD_BOTTLE_SET_2:
                    {
                        fightLifeRecoveryScale = unit.nData1;
                        fightLifeRecoveryLighttingEffect = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_NEW_GUIDE_GENERALS:
                    {
                        newbieGuideRoleTypeID1 = unit.nData1;
                        newbieGuideRoleTypeID2 = unit.nData2;
                        newbieGuideRoleTypeID3 = unit.nData3;
                        newbieGuideDuplicateID = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_ROLE_ACTIVE:
                    {
                        roleActiveSoulCost1 = unit.nData1;
                        roleActiveSoulCost2 = unit.nData2;
                        roleActiveSoulCost3 = unit.nData3;
                        roleActiveSoulCost4 = unit.nData4;
                        roleActiveSoulCost5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_TREATURE_DISMANT:
                    {
                        treasureDismantFragment1 = unit.nData1;
                        treasureDismantFragment2 = unit.nData2;
                        treasureDismantFragment3 = unit.nData3;
                        treasureDismantFragment4 = unit.nData4;
                        treasureDismantFragment5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_UPDATA_STAR:
                    {
                        maxStarByQueryGreen = unit.nData1;
                        maxStarByQueryBlue = unit.nData2;
                        maxStarByQueryPurple = unit.nData3;
                        maxStarByQueryGold = unit.nData4;
                        maxStarByQueryRed = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CRIT_SET:
                    {
                        critDamageRate = unit.nData1;
                        // Column 2 is per-mille: 1200 becomes 1.2f.
                        finalDamageRate = unit.nData2 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_OCCUYP_CITY_LEV_REQ:
                    {
                        cityLevelLimit_1 = unit.nData1;
                        cityLevelLimit_2 = unit.nData2;
                        cityLevelLimit_3 = unit.nData3;
                        cityLevelLimit_4 = unit.nData4;
                        cityLevelLimit_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_OCCUYP_CITY_AMOUNT:
                    {
                        cityBattlePositionCount_1 = unit.nData1;
                        cityBattlePositionCount_2 = unit.nData2;
                        cityBattlePositionCount_3 = unit.nData3;
                        cityBattlePositionCount_4 = unit.nData4;
                        cityBattlePositionCount_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_OCCUYP_CITY_DUPLICATE:
                    {
                        cityDefinedDuplicate_1 = unit.nData1;
                        cityDefinedDuplicate_2 = unit.nData2;
                        cityDefinedDuplicate_3 = unit.nData3;
                        cityDefinedDuplicate_4 = unit.nData4;
                        cityDefinedDuplicate_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_OCCUYP_CITY_SET:
                    {
                        cityOccupationAwardTime = unit.nData1;
                        cityBattleTimes = unit.nData2;
                        cityOccupationNumber = unit.nData3;
                        break;
                    }

                case CONFIG_TYPE_WORLD_BOSS_1_VISUAL:
                    {
                        socialWorldBoss_1_DuplicateID = unit.nData1;
                        socialWorldBoss_1_Model = unit.nData2;
                        socialWorldBoss_1_ModelQuality = unit.nData3;
                        // Scale comes from column 4 and direction from column 5 in all six boss
                        // visual cases.
                        socialWorldBoss_1_Scale = unit.nData4;
                        socialWorldBoss_1_Direction = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_WORLD_BOSS_2_VISUAL:
                    {
                        socialWorldBoss_2_DuplicateID = unit.nData1;
                        socialWorldBoss_2_Model = unit.nData2;
                        socialWorldBoss_2_ModelQuality = unit.nData3;
                        socialWorldBoss_2_Scale = unit.nData4;
                        socialWorldBoss_2_Direction = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_WORLD_BOSS_3_VISUAL:
                    {
                        socialWorldBoss_3_DuplicateID = unit.nData1;
                        socialWorldBoss_3_Model = unit.nData2;
                        socialWorldBoss_3_ModelQuality = unit.nData3;
                        socialWorldBoss_3_Scale = unit.nData4;
                        socialWorldBoss_3_Direction = unit.nData5;
                        break;
                    }

                case CONFIG_TYPE_CORP_RES_BOSS1_VISUAL:
                    {
                        socialFamilyResBoss_1_DuplicateID = unit.nData1;
                        socialFamilyResBoss_1_Model = unit.nData2;
                        socialFamilyResBoss_1_ModelQuality = unit.nData3;
                        socialFamilyResBoss_1_Scale = unit.nData4;
                        socialFamilyResBoss_1_Direction = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORP_RES_BOSS2_VISUAL:
                    {
                        socialFamilyResBoss_2_DuplicateID = unit.nData1;
                        socialFamilyResBoss_2_Model = unit.nData2;
                        socialFamilyResBoss_2_ModelQuality = unit.nData3;
                        socialFamilyResBoss_2_Scale = unit.nData4;
                        socialFamilyResBoss_2_Direction = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORP_RES_BOSS3_VISUAL:
                    {
                        socialFamilyResBoss_3_DuplicateID = unit.nData1;
                        socialFamilyResBoss_3_Model = unit.nData2;
                        socialFamilyResBoss_3_ModelQuality = unit.nData3;
                        socialFamilyResBoss_3_Scale = unit.nData4;
                        socialFamilyResBoss_3_Direction = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORP_RES_BOSS_WEAPON_EFFECT:
                    {
                        socialFamilyResBoss_1_Weapon_Effect = unit.nData1;
                        socialFamilyResBoss_2_Weapon_Effect = unit.nData2;
                        socialFamilyResBoss_3_Weapon_Effect = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_ROLE_ARMY_SCALE:
                    {
                        fightRoleArmyScale = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_CORP_BOSS_VISUAL:
                    {
                        nCropBossModel = unit.nData1;
                        nCropBossModelQuality = unit.nData2;
                        nCropBossScale = unit.nData3;
                        nCropBossDirection = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_CITY_TASK_INFO:
                    {
                        cityTaskEndTime = unit.nData2;
                        cityTaskMaxUseTimes = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CITY_TASK_TIME:
                    {
                        cityTaskOfficeMoneyCost_1 = unit.nData1;
                        cityTaskOfficeMoneyCost_2 = unit.nData2;
                        cityTaskOfficeMoneyCost_3 = unit.nData3;
                        cityTaskOfficeMoneyCost_4 = unit.nData4;
                        cityTaskOfficeMoneyCost_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_NEWS_AWARD_RATE:
                    {
                        mapEventRateLevel_1 = unit.nData1;
                        mapEventRateLevel_2 = unit.nData2;
                        mapEventRateLevel_3 = unit.nData3;
                        mapEventRateLevel_4 = unit.nData4;
                        mapEventRateLevel_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_TREASURE_DUPLICATE_BUFF_INFO:
                    {
                        treasureActiveBuffHP = unit.nData1;
                        treasureActiveBuffATT = unit.nData2;
                        treasureActiveBuffDEF = unit.nData3;
                        treasureActiveBuffCost = unit.nData4;
                        treasureActiveFreeTimes = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_TREASURE_DUPLICATE_RESET_INFO:
                    {
                        treasureActiveResetFreeTimes = unit.nData1;
                        treasureActiveJumpLevel = unit.nData2;
                        break;
                    }

                case CONFIG_TYPE_FIGHT_ARENA_CAMERA:
                    {
                        // All camera bounds are per-mille integers: -8000 becomes -8.0f.
                        fFightArenaCameraMinPosX = unit.nData1 * 0.001f;
                        fFightArenaCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightArenaCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightArenaCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_MULTIPLE_WHEEL_WAR_CAMERA:
                    {
                        fFightMultipleWheelWarCameraMinPosX = unit.nData1 * 0.001f;
                        fFightMultipleWheelWarCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightMultipleWheelWarCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightMultipleWheelWarCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_FAMILY_RES_PVP_CAMERA_MIN_MAX:
                    {
                        fFightFamilyResPVPCameraMinPosX = unit.nData1 * 0.001f;
                        fFightFamilyResPVPCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightFamilyResPVPCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightFamilyResPVPCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA_MIN_MAX:
                    {
                        fFightFamilyPVPCameraMinPosX = unit.nData1 * 0.001f;
                        fFightFamilyPVPCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightFamilyPVPCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightFamilyPVPCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_CITY_GUARD:
                    {
                        fFightCityGuardCameraMinPosX = unit.nData1 * 0.001f;
                        fFightCityGuardCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightCityGuardCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightCityGuardCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_WHEEL_WAR:
                    {
                        fWheelWarFightCameraMinPosX = unit.nData1 * 0.001f;
                        fWheelWarFightCameraMaxPosX = unit.nData2 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_DISTANCE_LIMIT:
                    {
                        enemyActivationDistanceLimit = unit.nData1 * 0.001f;
                        bossMeetControlRoleDistanceLimit = unit.nData2 * 0.001f;
                        teammateCallBackDistanceLimit = unit.nData3 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_SOCIAL_ROLE:
                    {
                        socialRoleDust = unit.nData1;
                        socialRoleDustLimitDistance = unit.nData2 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_ROLE_FIGHT_ATTACK:
                    {
                        attackRangeEffectType = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_CORPS_ADD_DONATE:
                    {
                        corpDonateMoneyScore = unit.nData1;
                        corpDonateMoneyNeed = unit.nData2;
                        corpDonateEMoneyScore = unit.nData3;
                        corpDonateEMoneyNeed = unit.nData4;
                        corpDonateEXP = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORPS_POSITION_NUM:
                    {
                        corpDeputyMasterCount = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_CORPS_TASK_COMPLETE_COST:
                    {
                        corpSingleTaskCompleteCost = unit.nData1;
                        corpAllTaskCompleteRate = unit.nData2;
                        corpTaskTimes = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CITY_TASK_REFRESH_QUALITY:
                    {
                        cityTaskRefreshCost_1 = unit.nData1;
                        cityTaskRefreshCost_2 = unit.nData2;
                        cityTaskRefreshCost_3 = unit.nData3;
                        cityTaskRefreshCost_4 = unit.nData4;
                        cityTaskRefreshCost_5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CD_CITY_TASK_REFRESH:
                    {
                        cdCityTaskRefreshDelayTime = unit.nData1;
                        cdCityTaskRefreshClearCost = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_WORLD_PRIZE_SET:
                    {
                        worldPrizeBaseOfficalMoney = unit.nData1;
                        worldPrizeBaseGongXun = unit.nData2;
                        worldPrizeBaseXinZhengLin = unit.nData3;
                        worldPrizeDelayTiime = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_MILITRAY_EXP_ITEM:
                    {
                        // These writes go to CommonDefine's static arrays, so indexes 0 to 3 must
                        // exist in them.
                        CommonDefine.militrayEXPItemIDArray[0] = unit.nData1;
                        CommonDefine.militrayEXPItemIDArray[1] = unit.nData2;
                        CommonDefine.militrayEXPItemIDArray[2] = unit.nData3;
                        CommonDefine.militrayEXPItemIDArray[3] = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_EQUIPMENT_CHEST:
                    {
                        // The three chest rows share speaicalChestIDArray: equipment in slots 0 to
                        // 2, treasure in 3 to 5 and general in 6 to 8.
                        CommonDefine.speaicalChestIDArray[0] = unit.nData1;
                        CommonDefine.speaicalChestIDArray[1] = unit.nData2;
                        CommonDefine.speaicalChestIDArray[2] = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_TREASURE_CHEST:
                    {
                        CommonDefine.speaicalChestIDArray[3] = unit.nData1;
                        CommonDefine.speaicalChestIDArray[4] = unit.nData2;
                        CommonDefine.speaicalChestIDArray[5] = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_GENERAL_CHEST:
                    {
                        CommonDefine.speaicalChestIDArray[6] = unit.nData1;
                        CommonDefine.speaicalChestIDArray[7] = unit.nData2;
                        CommonDefine.speaicalChestIDArray[8] = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_VIP_CARD:
                    {
                        CommonDefine.VIP_CARD_ITEM_BASE = unit.nData1;
                        CommonDefine.VIP_CARD_ITEM_END = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_CITY_TASK_KEY:
                    {
                        CommonDefine.cityTaskKey = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_DEFINE_WEAPON_EXP_ITEM:
                    {
                        CommonDefine.weaponEXPItemIDArray[0] = unit.nData1;
                        CommonDefine.weaponEXPItemIDArray[1] = unit.nData2;
                        CommonDefine.weaponEXPItemIDArray[2] = unit.nData3;
                        CommonDefine.weaponEXPItemIDArray[3] = unit.nData4;
                        break;
                    }
                // Column 5 becomes the z of both vectors in this row; slots 1 and 3 are left for
                // row 136.
                case CONFIG_TYPE_STRENGTH_PRESENT_1:
                    {
                        // 可以领取的战局活力
                        m_listGetStrengthData[0] = new UnityEngine.Vector3(unit.nData1, unit.nData2, unit.nData5);
                        m_listGetStrengthData[2] = new UnityEngine.Vector3(unit.nData3, unit.nData4, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_STRENGTH_PRESENT_2:
                    {
                        // 是否可以赠送战局活力
                        m_listGetStrengthData[1] = new UnityEngine.Vector3(unit.nData1, unit.nData2, unit.nData5);
                        m_listGetStrengthData[3] = new UnityEngine.Vector3(unit.nData3, unit.nData4, unit.nData5);
                        break;
                    }
                case CONFIG_BOSS_LEVEL_GROUP_ONE:
                    {
                        // Each Vector2 takes two adjacent columns as x and y; nothing here checks
                        // their relative size.
                        m_listRoleBossLev[0] = new UnityEngine.Vector2(unit.nData1, unit.nData2);
                        m_listRoleBossLev[1] = new UnityEngine.Vector2(unit.nData3, unit.nData4);
                        break;
                    }
                case CONFIG_BOSS_LEVEL_GROUP_TWO:
                    {
                        m_listRoleBossLev[2] = new UnityEngine.Vector2(unit.nData1, unit.nData2);
                        m_listRoleBossLev[3] = new UnityEngine.Vector2(unit.nData3, unit.nData4);
                        break;
                    }
                case CONFIG_TYPE_SOCIAL_ROLE_LIMIT:
                    {
                        socialRoleTooFarDistanceLimitX = unit.nData1 * 0.001f;
                        socialRoleTooFarDistanceLimitZ = unit.nData2 * 0.001f;
                        socialRoleCreateAmountLimit = unit.nData3;
                        socialRoleSendMoveTimeLimit = unit.nData4 * 0.001f;
                        socialRoleSendMoveDistanceLimit = unit.nData5 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_ESSENSE_DUPLICATE_SET:
                    {
                        nEssenceBaseTimes = unit.nData1;
                        nEssenceWipeModel = unit.nData3;
                        nEssenceContinueWipeTimes = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_BACK_MOENY_RATE:
                    {
                        // 0.001f makes each product a float before it is widened into the double
                        // field.
                        nEquipDecomposeReturnStrengthOrUpgradeMoneyRate = unit.nData1 * 0.001f;
                        nEquipDecomposeReturnSellPriceMoneyRate = unit.nData2 * 0.001f;
                        nEquipSellGetItemTypeID = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_BACK_ITEM_FRAGMENT_NUM:
                    {
                        nEquipDecomposeReturnFragment0 = unit.nData1;
                        nEquipDecomposeReturnFragment1 = unit.nData2;
                        nEquipDecomposeReturnFragment2 = unit.nData3;
                        nEquipDecomposeReturnFragment3 = unit.nData4;
                        nEquipDecomposeReturnFragment4 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CITY_TASK_PUBLISH_SET:
                    {
                        nTaskCityPublishDelayTime = unit.nData2;
                        nTaskCityMaxPublishTimes = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_ITEM_DOWN_STAR:
                    {
                        nEquipDownStarMaterialNeed = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_1:
                    {
                        // The four STRENGTH_TOP rows fill keys 0..19, five per row, by type, so a
                        // row loaded again (a server row) replaces its own five.
                        disEquipStrengthMaxLevel[0] = unit.nData1;
                        disEquipStrengthMaxLevel[1] = unit.nData2;
                        disEquipStrengthMaxLevel[2] = unit.nData3;
                        disEquipStrengthMaxLevel[3] = unit.nData4;
                        disEquipStrengthMaxLevel[4] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_2:
                    {
                        disEquipStrengthMaxLevel[5] = unit.nData1;
                        disEquipStrengthMaxLevel[6] = unit.nData2;
                        disEquipStrengthMaxLevel[7] = unit.nData3;
                        disEquipStrengthMaxLevel[8] = unit.nData4;
                        disEquipStrengthMaxLevel[9] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_3:
                    {
                        disEquipStrengthMaxLevel[10] = unit.nData1;
                        disEquipStrengthMaxLevel[11] = unit.nData2;
                        disEquipStrengthMaxLevel[12] = unit.nData3;
                        disEquipStrengthMaxLevel[13] = unit.nData4;
                        disEquipStrengthMaxLevel[14] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_STRENGTH_TOP_4:
                    {
                        disEquipStrengthMaxLevel[15] = unit.nData1;
                        disEquipStrengthMaxLevel[16] = unit.nData2;
                        disEquipStrengthMaxLevel[17] = unit.nData3;
                        disEquipStrengthMaxLevel[18] = unit.nData4;
                        disEquipStrengthMaxLevel[19] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_LOTTERY_MAY_DROP:
                    {
                        // The row's five entries, zeros included, replace the ones a previous
                        // arrival of this row gave.
                        listLotteryMayDrop.Clear();
                        listLotteryMayDrop.Add(unit.nData1);
                        listLotteryMayDrop.Add(unit.nData2);
                        listLotteryMayDrop.Add(unit.nData3);
                        listLotteryMayDrop.Add(unit.nData4);
                        listLotteryMayDrop.Add(unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_LOTTERY_MAY_DROP_EXTREME:
                    {
                        listLotteryMayDropExtreme.Clear();
                        listLotteryMayDropExtreme.Add(unit.nData1);
                        listLotteryMayDropExtreme.Add(unit.nData2);
                        listLotteryMayDropExtreme.Add(unit.nData3);
                        listLotteryMayDropExtreme.Add(unit.nData4);
                        listLotteryMayDropExtreme.Add(unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_LUCKY_DRAW_EXTREME_ITEM_EMONEY:
                    {
                        luckDrawSingleCost = unit.nData1;
                        luckDrawMultiCost = unit.nData2;
                        luckDrawSingleFragment = unit.nData3;
                        luckDrawMultiFragment = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_1:
                    {
                        // This builds the same layout as the strength caps: keys 0..19, five per
                        // row, by type.
                        disEquipUpgradeStarNeedLevel[0] = unit.nData1;
                        disEquipUpgradeStarNeedLevel[1] = unit.nData2;
                        disEquipUpgradeStarNeedLevel[2] = unit.nData3;
                        disEquipUpgradeStarNeedLevel[3] = unit.nData4;
                        disEquipUpgradeStarNeedLevel[4] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_2:
                    {
                        disEquipUpgradeStarNeedLevel[5] = unit.nData1;
                        disEquipUpgradeStarNeedLevel[6] = unit.nData2;
                        disEquipUpgradeStarNeedLevel[7] = unit.nData3;
                        disEquipUpgradeStarNeedLevel[8] = unit.nData4;
                        disEquipUpgradeStarNeedLevel[9] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_3:
                    {
                        disEquipUpgradeStarNeedLevel[10] = unit.nData1;
                        disEquipUpgradeStarNeedLevel[11] = unit.nData2;
                        disEquipUpgradeStarNeedLevel[12] = unit.nData3;
                        disEquipUpgradeStarNeedLevel[13] = unit.nData4;
                        disEquipUpgradeStarNeedLevel[14] = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_ITEM_QUALITY_UPGRADE_LEV_BOTTOM_4:
                    {
                        disEquipUpgradeStarNeedLevel[15] = unit.nData1;
                        disEquipUpgradeStarNeedLevel[16] = unit.nData2;
                        disEquipUpgradeStarNeedLevel[17] = unit.nData3;
                        disEquipUpgradeStarNeedLevel[18] = unit.nData4;
                        disEquipUpgradeStarNeedLevel[19] = unit.nData5;

                        break;
                    }

                case CONFIG_TYPE_HONOR:
                    {
                        nHonorRankMin = unit.nData1;
                        nHonorAndStoryChangeRate = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_HONOR_INFO:
                    {
                        nAddHonorItemTypeID = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_FIGHT_ROLE_SET:
                    {
                        nFightRoleUndeadStatus = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_PROACTIVE_EMONEY_PASS:
                    {
                        nTaskQuestionFastCompleteVIPLevel = unit.nData1;
                        nTaskQuestionFastCompleteCost = unit.nData2;
                        nTaskBattleFastCompleteVIPLevel = unit.nData3;
                        nTaskBattleFastCompleteCost = unit.nData4;
                        break;
                    }

                case CONFIG_TYPE_FIGHT_DATA1:
                    {
                        fightNormalHit = unit.nData1;
                        fightSelfLifeRecoverInterval = unit.nData2 * 0.001f;

                        break;
                    }
                case CONFIG_TYPE_WORLD:
                    {
                        citySelectLightingEffect = unit.nData1;
                        break;
                    }

                case CONFIG_TYPE_SHOW_JOYSTICK_DELAY_TIME:
                    {
                        nShowJoystickDelayTime = unit.nData1 * 0.001f;
                        break;
                    }

                case CONFIG_BOSS_ANGER:
                    {
                        nBossAngerStatus1 = unit.nData1;
                        nBossAngerStatus2 = unit.nData2;
                        nBossAngerStatus3 = unit.nData3;
                        nBossAngerNoticeTime = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_QUESTION_ANSWER_ACTIVE:
                    {
                        bShowAnswerBookButton = unit.nData1 == 1;
                        break;
                    }

                case CONFIG_TYPE_SHOP_OPEN_CLOSE_FLAG:
                    {
                        nCommonGeneralShopOpenFlag = unit.nData1;
                        nGodGeneralShopOpenFlag = unit.nData2;
                        break;
                    }

                case CONFIG_TYPE_COMPOSE_QUALITY_SKIP_ITEM_TYPE_ID:
                    {
                        nEquipComposeGreenSkipItemTypeID = unit.nData1;
                        nEquipComposeBlueSkipItemTypeID = unit.nData2;
                        nEquipComposePurpleSkipItemTypeID = unit.nData3;
                        nEquipComposeOrangeSkipItemTypeID = unit.nData4;
                        nEquipComposeRedSkipItemTypeID = unit.nData5;
                        break;
                    }

                case CONFIG_TYPE_COMPOSE_RANDOM_SKIP_ITEM_TYPE_ID:
                    {
                        nEquipComposeRandomSkipItemTypeID = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_INTATITE1: 
                    {
                        // Values are per-mille, so 2500 is stored as 2.5f. When row 2224 arrives
                        // after this row, its value lands at index 5.
                        intatiteCastSkillCDList.Add(unit.nData1 * 0.001f);
                        intatiteCastSkillCDList.Add(unit.nData2 * 0.001f);
                        intatiteCastSkillCDList.Add(unit.nData3 * 0.001f);
                        intatiteCastSkillCDList.Add(unit.nData4 * 0.001f);
                        intatiteCastSkillCDList.Add(unit.nData5 * 0.001f);
                        break;
                    }
                case CONFIG_TYPE_INTATITE2:
                    {
                        intatiteCastSkillCDList.Add(unit.nData1 * 0.001f);
                        break;
                    }
                case CONFIG_TYPE_COMPOSE_ITEM_CONSUME_1:
                    {
                        // Each key is created on first sight with only its type id set; row 199
                        // later fills the count on the same ItemInfo.
                        if (dictEquipComposeInfo.ContainsKey(0))
                        {
                            dictEquipComposeInfo[0].nItemTypeID = unit.nData1;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemTypeID = unit.nData1;
                            dictEquipComposeInfo.Add(0, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(1))
                        {
                            dictEquipComposeInfo[1].nItemTypeID = unit.nData2;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemTypeID = unit.nData2;
                            dictEquipComposeInfo.Add(1, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(2))
                        {
                            dictEquipComposeInfo[2].nItemTypeID = unit.nData3;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemTypeID = unit.nData3;
                            dictEquipComposeInfo.Add(2, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(3))
                        {
                            dictEquipComposeInfo[3].nItemTypeID = unit.nData4;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemTypeID = unit.nData4;
                            dictEquipComposeInfo.Add(3, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(4))
                        {
                            dictEquipComposeInfo[4].nItemTypeID = unit.nData5;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemTypeID = unit.nData5;
                            dictEquipComposeInfo.Add(4, iter03);
                        }
                        break;
                    }
                case CONFIG_TYPE_COMPOSE_ITEM_CONSUME_2:
                    {
                        // The mirror of the row 198 case: it sets counts and creates entries whose
                        // type id stays at its default until row 198 arrives.
                        if (dictEquipComposeInfo.ContainsKey(0))
                        {
                            dictEquipComposeInfo[0].nItemNum = unit.nData1;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemNum = unit.nData1;
                            dictEquipComposeInfo.Add(0, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(1))
                        {
                            dictEquipComposeInfo[1].nItemNum = unit.nData2;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemNum = unit.nData2;
                            dictEquipComposeInfo.Add(1, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(2))
                        {
                            dictEquipComposeInfo[2].nItemNum = unit.nData3;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemNum = unit.nData3;
                            dictEquipComposeInfo.Add(2, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(3))
                        {
                            dictEquipComposeInfo[3].nItemNum = unit.nData4;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemNum = unit.nData4;
                            dictEquipComposeInfo.Add(3, iter03);
                        }

                        if (dictEquipComposeInfo.ContainsKey(4))
                        {
                            dictEquipComposeInfo[4].nItemNum = unit.nData5;
                        }
                        else
                        {
                            ItemInfo iter03 = new ItemInfo();
                            iter03.nItemNum = unit.nData5;
                            dictEquipComposeInfo.Add(4, iter03);
                        }
                        break;
                    }
                case CONFIG_TYPE_COMPOSE_ITEM_LIMIT:
                    {
                        nEquipComposeQualityLimit = unit.nData1;
                        nEquipComposeQualityMax = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_OCCUPY_PREFER_SET_1:
                    {
                        nCityMasterWarStartTime = unit.nData1;
                        nCityMasterWarEndTime = unit.nData2;
                        nCityMasterOccupyProtectTime = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_OCCUPY_PREFER_SET_2:
                    {
                        nCityMasterHPRegenerationTime = unit.nData1;
                        nCityMasterHPRegeneration = unit.nData2;
                        nCityMasterPotionHeal = unit.nData3;
                        nCityMasterOccupyPrizeEMoneyLimit = unit.nData4;
                        nCityMasterDamagePrizeEMoneyLimit = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_OCCUPY_PREFER_SET_3:
                    {
                        nCityMasterChangeGeneralsTime = unit.nData2;
                        // Column 3 is per-mille: 1000 becomes 1.0f.
                        nCityMasterChallengeForceNeed = unit.nData3 * 0.001f;
                        nCityMasterOccupyAwardMax = unit.nData4;
                        break;
                    }
                case CONFIG_TYPE_PHALANX:
                    {
                        nPhalanxBonusProportion = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_FIRST_CHARGE_VIEW:
                    {
                        nFirstChargeShowGeneralTypeID = unit.nData1;
                        break;
                    }

                case CONFIG_TYPE_LUCKY_DRAW_GENERALS:
                    {
                        nLotteryGeneralOneSendItemTypeID = unit.nData1;
                        nLotteryGeneralOneSendItemNum = unit.nData2;
                        nLotteryGeneralTenSendItemTypeID = unit.nData3;
                        nLotteryGeneralTenSendItemNum = unit.nData4;
                        break;
                    }
                case CONFIG_LOTTERY_FREE_INFO:
   	                {
		                nLotteryGeneralFreeItem=unit.nData1;
		                nLotteryEquipFreeItem=unit.nData2;
		                break;
                    }
                case CONFIG_TYPE_LOCKED_ACTIVE_FLAG1:
                    {
                        isLockedVIP = unit.nData1 == 1;
                        isLockedGiftKey = unit.nData2 == 1;
                        isLockedFirstPay = unit.nData3 == 1;
                        isLockedActive = unit.nData4 == 1;
                        break;
                    }
                case CONFIG_TYPE_LOCKED_ACTIVE_FLAG2:
                    {
                        isLockedOpenServer = unit.nData1 == 1;
                        isLockedForceRank = unit.nData2 == 1;
                        isLockedGiftBox = unit.nData3 == 1;
                        isLockedRank = unit.nData4 == 1;
                        isLockedRankActive = unit.nData5 == 1;
                        break;
                    }
                case CONFIG_TYPE_LOCKED_ACTIVE_FLAG3:
                    {
                        isLockedJingXiZhuanPan = unit.nData1 == 1;
                        isLockedShenJingLuanPan = unit.nData2 == 1;
                        isLockedXianShiBaoXiang = unit.nData3 == 1;
                        break;
                    }

                case CONFIG_TYPE_SELL_EQUIP_QUALITY_1:
                    {
                        UpdateSellEquipInfo(1, unit.nData1);
                        UpdateSellEquipInfo(2, unit.nData2);
                        UpdateSellEquipInfo(3, unit.nData3);
                        UpdateSellEquipInfo(4, unit.nData4);
                        UpdateSellEquipInfo(5, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_SELL_EQUIP_QUALITY_2:
                    {
                        UpdateSellEquipInfo(6, unit.nData1);
                        UpdateSellEquipInfo(7, unit.nData2);
                        UpdateSellEquipInfo(8, unit.nData3);
                        UpdateSellEquipInfo(9, unit.nData4);
                        UpdateSellEquipInfo(10, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_SELL_EQUIP_QUALITY_3:
                    {
                        UpdateSellEquipInfo(11, unit.nData1);
                        UpdateSellEquipInfo(12, unit.nData2);
                        UpdateSellEquipInfo(13, unit.nData3);
                        UpdateSellEquipInfo(14, unit.nData4);
                        UpdateSellEquipInfo(15, unit.nData5);
                        break;
                    }
                case CONFIG_TYPE_SELL_EQUIP_QUALITY_4:
                    {
                        UpdateSellEquipInfo(16, unit.nData1);
                        break;
                    }
                case CONFIG_TYPE_CITY_MASTER_LIFE_BOUNS:
                    {
                        // Integer division truncates before adding, so 2999 gives 1 + 2 = 3.
                        nCityMasterLifeBouns = 1 + unit.nData5 / 1000;
                        break;
                    }

                case CONFIG_TYPE_CORP_TOWER_EFFECT:
                    {
                        socialFamilyTowerAttackEffect = unit.nData1;
                        socialFamilyTowerDefendEffect = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BOSS_EXCITE_SET:
                    {
                        nCorpInspireCost = unit.nData2;
                        nCorpInspireAskVip = unit.nData3;
                        // Integer division: 55 becomes 5.
                        nCorpInspireExciteAdd = unit.nData5 / 10;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BOSS_SET:
                    {
                        nCorpInspireMaxPercent = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BOSS_DUPLICATE_ID:
                    {
                        nCorpAdvanceTime = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BOSS_POS:
                    {
                        // Unscaled, unlike the per-mille tower coordinates below.
                        vecCorpBossPosition = new UnityEngine.Vector3(unit.nData1, unit.nData2, unit.nData3);
                        break;
                    }
                case CONFIG_TYPE_CD_CORP_BOSS:
                    {
                        nClearCorpBossCDTimeCost = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CD_WORLD_MONSTER:
                    {
                        nClearWorldMonsterBattleCDTimeCost = unit.nData3;
                        break;
                    }

                case CONFIG_FIGHT_PENETRATION:
                    {
                        nPenetrationDefault = unit.nData1;
                        nPenetrationMin = unit.nData2;
                        nPenetrationMax = unit.nData3;
                        break;
                    }
                case CONFIG_FIGHT_RESIST_PENETRATION:
                    {
                        nResistPenetrationDefault = unit.nData1;
                        nResistPenetrationMin = unit.nData2;
                        nResistPenetrationMax = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_MIN_COUNT_DOWN:
                    {
                        nMinCountTime = unit.nData1;
                        nMinBtnRefreshCDTime = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_FAMILIY_STAGE:
                    {
                        nFamilyFireRoleEffect = unit.nData1;
                        break;
                    }

                case CONFIG_TYPE_FIGHT_MINE_MIN_MAX:
                    {
                        fFightMineCameraMinPosX = unit.nData1 * 0.001f;
                        fFightMineCameraMaxPosX = unit.nData2 * 0.001f;
                        fFightMineCameraMinPosZ = unit.nData3 * 0.001f;
                        fFightMineCameraMaxPosZ = unit.nData4 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_CORPS_CASTLE:
                    {
                        nCorpsCastleRefreshTime = unit.nData1;
                        break;
                    }

                case CONFIG_TYPE_FAMILY_FIRE_COST:
                    {
                        nFamilyFireBuffAdd = unit.nData1;
                        nFamilyFireBuffCost = unit.nData2;
                        nFamilyFireBuffMax = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CORPS_MODIFY_NAME:
                    {
                        nCorpChangeNameNeedLev = unit.nData1;
                        nCorpChangeNameNeedEmoney = unit.nData2;

                        break;
                    }
                case CONFIG_TYPE_CITY_TASK_EMONEY_PASS:
                    {
                        nCityTaskBattleFastCompleteVipLevel = unit.nData1;
                        nCityTaskBattleFastCompleteCost = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_GENERALS_ORIGINAL_BACK:
                    {
                        nGuiZhenRoleEXPReturnPer = unit.nData1 * 0.001f;
                        nGuiZhenRoleMaterialReturnPer = unit.nData2 * 0.001f;
                        nGuiZhenRoleMoneyReturnPer = unit.nData3 * 0.001f;
                        nGuiZhenWeaponEXPReturnPer = unit.nData4 * 0.001f;
                        nGuiZhenWeaponMaterialReturnPer = unit.nData5 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_CORPS_GIFT:
                    {
                        lstCorpsGiftItemID.Clear();

                        // Zero columns are skipped, so list indexes do not match column numbers:
                        // columns 0, 7, 0, 9, 0 give the list [7, 9].
                        if (unit.nData1 != 0)
                            lstCorpsGiftItemID.Add(unit.nData1);
                        if (unit.nData2 != 0)
                            lstCorpsGiftItemID.Add(unit.nData2);
                        if (unit.nData3 != 0)
                            lstCorpsGiftItemID.Add(unit.nData3);
                        if (unit.nData4 != 0)
                            lstCorpsGiftItemID.Add(unit.nData4);
                        if (unit.nData5 != 0)
                            lstCorpsGiftItemID.Add(unit.nData5);

                        break;
                    }
                case CONFIG_TYPE_CORPS_FIRE:
                    {
                        lstCorpsFireItemID.Clear();

                        if (unit.nData1 != 0)
                            lstCorpsFireItemID.Add(unit.nData1);
                        if (unit.nData2 != 0)
                            lstCorpsFireItemID.Add(unit.nData2);
                        if (unit.nData3 != 0)
                            lstCorpsFireItemID.Add(unit.nData3);
                        if (unit.nData4 != 0)
                            lstCorpsFireItemID.Add(unit.nData4);
                        if (unit.nData5 != 0)
                            lstCorpsFireItemID.Add(unit.nData5);

                        break;
                    }
                case CONFIG_TYPE_CORPS_BOSS:
                    {
                        lstCorpsBossItemID.Clear();

                        if (unit.nData1 != 0)
                            lstCorpsBossItemID.Add(unit.nData1);
                        if (unit.nData2 != 0)
                            lstCorpsBossItemID.Add(unit.nData2);
                        if (unit.nData3 != 0)
                            lstCorpsBossItemID.Add(unit.nData3);
                        if (unit.nData4 != 0)
                            lstCorpsBossItemID.Add(unit.nData4);
                        if (unit.nData5 != 0)
                            lstCorpsBossItemID.Add(unit.nData5);

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE:
                    {
                        lstCorpsBattleItemID.Clear();

                        if (unit.nData1 != 0)
                            lstCorpsBattleItemID.Add(unit.nData1);
                        if (unit.nData2 != 0)
                            lstCorpsBattleItemID.Add(unit.nData2);
                        if (unit.nData3 != 0)
                            lstCorpsBattleItemID.Add(unit.nData3);
                        if (unit.nData4 != 0)
                            lstCorpsBattleItemID.Add(unit.nData4);
                        if (unit.nData5 != 0)
                            lstCorpsBattleItemID.Add(unit.nData5);

                        break;
                    }
                case CONFIG_TYPE_CORPS_TRANSFER:
                    {
                        nCorpsTransferNeedLev = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_EXPEDITION_SWEEP:
                    {
                        nExpeditionSweepSwitch = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_LUCKY_DRAW_EMONEY:
                    {
                        nLuckDrawCricleEmoney = unit.nData1;
                        break;
                    }
                case CONFIG_TYPE_LUCKY_DRAW_TIMES:
                    {
                        nLuckDrawCricleFreeTime = unit.nData1;
                        nLuckDrawCricleCoin = unit.nData2;
                        nLuckDrawCricleRechange = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_ACTIVITY_SCORE_INFO:
                    {
                        nAwakeBoxFreeTime = unit.nData1;
                        nAwakeBoxOneCost = unit.nData2;
                        nAwakeBoxTenCost = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_COPRS_DELATE_INFO:
                    {
                        nChairmanLineTime = unit.nData1;
                        nDelatePeriodDay = unit.nData2;
                        nCycleDonateDay = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CRICLE_TRUN_TIME:
                    {
                        nLuckDrawCricleTurnSpeed = unit.nData1;
                        nLuckDrawCricleTurnRounds = unit.nData2;
                        nLuckDrawCricleTurnTime = unit.nData3;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_SETTING:
                    {
                        nGuildWarRebornTime = unit.nData2;
                        break;
                    }


                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_1:      // 攻防战防御塔设置
                    {
                        // Assigning a component of the field changes the stored Vector3 itself,
                        // because the member is a field and not a property returning a copy.
                        socialStageFamilyTowerPos1.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos1.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos1.z = unit.nData3 * 0.001f;

                        // Only rows 458, 462 and 464 set reward times; rows 459 to 461 and 463
                        // give a position only.
                        nGuildWarTinyTowerAwardTime = unit.nData4;
                        nGuildWarTinyTowerAwardValue = unit.nData5;


                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_2:      // 攻防战防御塔设置
                    {

                        socialStageFamilyTowerPos2.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos2.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos2.z = unit.nData3 * 0.001f;

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_3:      // 攻防战防御塔设置
                    {


                        socialStageFamilyTowerPos3.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos3.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos3.z = unit.nData3 * 0.001f;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_4:      // 攻防战防御塔设置
                    {
                        socialStageFamilyTowerPos4.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos4.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos4.z = unit.nData3 * 0.001f;

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_5:      // 攻防战防御塔设置
                    {
                        socialStageFamilyTowerPos5.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos5.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos5.z = unit.nData3 * 0.001f;

                        nGuildWarMidTowerAwardTime = unit.nData4;
                        nGuildWarMidTowerAwardValue = unit.nData5;

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_6:      // 攻防战防御塔设置
                    {
                        socialStageFamilyTowerPos6.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos6.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos6.z = unit.nData3 * 0.001f;

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_SET_7:      // 攻防战防御塔设置
                    {

                        socialStageFamilyTowerPos7.x = unit.nData1 * 0.001f;
                        socialStageFamilyTowerPos7.y = unit.nData2 * 0.001f;
                        socialStageFamilyTowerPos7.z = unit.nData3 * 0.001f;

                        nGuildWarBigTowerAwardTime = unit.nData4;
                        nGuildWarBigTowerAwardValue = unit.nData5;

                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_GUARD:      // 攻防战防守数量
                    {
                        nGuildWarMaxGuardTower1 = unit.nData1;
                        nGuildWarMaxGuardTower2 = unit.nData2;
                        nGuildWarMaxGuardTower3 = unit.nData3;

                        nGuildWarMaxGuardTower4 = unit.nData4;
                        nGuildWarMaxGuardTower5 = unit.nData5;
                        break;
                    }
                case CONFIG_TYPE_CORPS_BATTLE_TOWER_GUARD_1:      // 攻防战防守数量
                    {
                        nGuildWarMaxGuardTower6 = unit.nData1;
                        nGuildWarMaxGuardTower7 = unit.nData2;
                        break;
                    }
                case CONFIG_TYPE_CORPS_AUCTION:
                    {
                        break;
                    }

                default:
                    break;
            }


        }

        /// <summary>
        /// Adds or overwrites the amount for a quality, so a later row replaces the earlier amount
        /// instead of throwing on the existing key.
        /// </summary>
        private void UpdateSellEquipInfo(int nQuality, int nAmount)
        {
            if (m_dictSellEquip.ContainsKey(nQuality))
            {
                m_dictSellEquip[nQuality] = nAmount;
            }
            else
            {
                m_dictSellEquip.Add(nQuality, nAmount);
            }
        }

        /// <summary>
        /// Returns 0 for a quality never filled, such as 0 or 17.
        /// </summary>
        public int GetSellEquipGetAmount(int nQuality)
        {
            if (m_dictSellEquip.ContainsKey(nQuality))
            {
                return m_dictSellEquip[nQuality];
            }
            return 0;
        }

        /// <summary>
        /// Star 1 returns the 1-to-2 cost and so on up to star 4; star 5, 0 or any other value
        /// returns 0.
        /// </summary>
        public int GetRoleUpdateStarSoulCost(int nowRoleStar)
        {
            switch (nowRoleStar)
            {
                case 1:
                    return upStarSoulCost_1to2;
                case 2:
                    return upStarSoulCost_2to3;
                case 3:
                    return upStarSoulCost_3to4;
                case 4:
                    return upStarSoulCost_4to5;
            }
            return 0;
        }

        /// <summary>
        /// Same star-to-field mapping as the soul cost getter, over the money costs.
        /// </summary>
        public int GetRoleUpdateStarMoneyCost(int nowRoleStar)
        {
            switch (nowRoleStar)
            {
                case 1:
                    return upStarMoneyCost_1to2;
                case 2:
                    return upStarMoneyCost_2to3;
                case 3:
                    return upStarMoneyCost_3to4;
                case 4:
                    return upStarMoneyCost_4to5;
            }
            return 0;
        }

        // 宝物分解
        public int GetTreasureDismantFragment(int nTreasureQuery)
        {


            return 0;
        }

        /// <summary>
        /// Qualities 1 to 5 select the five caps; anything else returns 10.
        /// </summary>
        public int GetMaxStarByQuery(int nQueryType)
        {
            if (nQueryType == 1)
            {
                return maxStarByQueryGreen;
            }
            else if (nQueryType == 2)
            {
                return maxStarByQueryBlue;
            }
            else if (nQueryType == 3)
            {
                return maxStarByQueryPurple;
            }
            else if (nQueryType == 4)
            {
                return maxStarByQueryGold;
            }
            else if (nQueryType == 5)
            {
                return maxStarByQueryRed;
            }
            return 10;
        }

        /// <summary>
        /// City levels 1 to 5 read the cached counts; other levels return 0.
        /// </summary>
        public int GetCityOfficialCount(int nCityLevel)
        {
            if (nCityLevel == 1)
            {
                return cityBattlePositionCount_1;
            }
            else if (nCityLevel == 2)
            {
                return cityBattlePositionCount_2;
            }
            else if (nCityLevel == 3)
            {
                return cityBattlePositionCount_3;
            }
            else if (nCityLevel == 4)
            {
                return cityBattlePositionCount_4;
            }
            else if (nCityLevel == 5)
            {
                return cityBattlePositionCount_5;
            }

            return 0;
        }

        /// <summary>
        /// City levels 1 to 5 read the cached limits; other levels return 0.
        /// </summary>
        public int GetCityBattleLevLimit(int nCityLevel)
        {
            if (nCityLevel == 1)
            {
                return cityLevelLimit_1;
            }
            else if (nCityLevel == 2)
            {
                return cityLevelLimit_2;
            }
            else if (nCityLevel == 3)
            {
                return cityLevelLimit_3;
            }
            else if (nCityLevel == 4)
            {
                return cityLevelLimit_4;
            }
            else if (nCityLevel == 5)
            {
                return cityLevelLimit_5;
            }
            return 0;
        }

        /// <summary>
        /// Levels 1 to 5 return the cached rate divided by 1000, so 2000 gives 2.0; other levels
        /// return the neutral multiplier 1.
        /// </summary>
        public float GetTradeAwardTimes(int nLevel)
        {
            if (nLevel == 1)
                return mapEventRateLevel_1 * 0.001f;
            if (nLevel == 2)
                return mapEventRateLevel_2 * 0.001f;
            if (nLevel == 3)
                return mapEventRateLevel_3 * 0.001f;
            if (nLevel == 4)
                return mapEventRateLevel_4 * 0.001f;
            if (nLevel == 5)
                return mapEventRateLevel_5 * 0.001f;

            return 1;

        }

        /// <summary>
        /// Returns the first of the five columns greater than Utils.GetServerTotalSec(); past all
        /// five it returns column 1 plus 86400, one day later. With columns 3600, 43200, 64800,
        /// 72000, 79200 and a time of 50000 the result is 64800. The columns must be ascending for
        /// this to find the next point.
        /// </summary>
        public int GetMapEventNextRefreshTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MAP_NEWS_REFRESH_TIME);
            if (unit != null)
            {
                int nowTime = Utils.GetServerTotalSec();
                if (nowTime < unit.nData1)
                    return unit.nData1;
                else if (nowTime < unit.nData2)
                    return unit.nData2;
                else if (nowTime < unit.nData3)
                    return unit.nData3;
                else if (nowTime < unit.nData4)
                    return unit.nData4;
                else if (nowTime < unit.nData5)
                    return unit.nData5;
                else
                    return unit.nData1 + 86400;
            }
            // 0 when row 104 is absent.
            return 0;
        }

        /// <summary>
        /// Takes a long level; levels 1 to 5 return the row 90 costs and any other value returns 0.
        /// </summary>
        public int GetCityTaskPublishCost(long nLevel)
        {
            if (nLevel == 1)
                return cityTaskOfficeMoneyCost_1;
            else if (nLevel == 2)
                return cityTaskOfficeMoneyCost_2;
            else if (nLevel == 3)
                return cityTaskOfficeMoneyCost_3;
            else if (nLevel == 4)
                return cityTaskOfficeMoneyCost_4;
            else if (nLevel == 5)
                return cityTaskOfficeMoneyCost_5;
            return 0;
        }

        /// <summary>
        /// Takes a long level; levels 1 to 5 return the row 123 costs and any other value returns
        /// 0.
        /// </summary>
        public int GetCityTaskPublishRefreshCost(long nLevel)
        {
            if (nLevel == 1)
                return cityTaskRefreshCost_1;
            else if (nLevel == 2)
                return cityTaskRefreshCost_2;
            else if (nLevel == 3)
                return cityTaskRefreshCost_3;
            else if (nLevel == 4)
                return cityTaskRefreshCost_4;
            else if (nLevel == 5)
                return cityTaskRefreshCost_5;

            return 0;
        }
        /// <summary>
        /// Adds or overwrites one rank level's duplicate id, so reapplying a row replaces its keys.
        /// </summary>
        private void UpdateRankDuplicate(int nLevel, int nDuplicateID)
        {
            if (dictMilitrayDuplicate.ContainsKey(nLevel))
            {
                dictMilitrayDuplicate[nLevel] = nDuplicateID;
            }
            else
            {
                dictMilitrayDuplicate.Add(nLevel, nDuplicateID);
            }
        }

        /// <summary>
        /// Returns 0 for a rank level never filled.
        /// </summary>
        public int GetMilitrayDuplicateID(int nMilitrayLevel)
        {
            if (dictMilitrayDuplicate.ContainsKey(nMilitrayLevel))
            {
                return dictMilitrayDuplicate[nMilitrayLevel];
            }
            return 0;
        }

        /// <summary>
        /// Reads column 1 of row 61 from mapConfig on each call rather than the cached
        /// newbieGuideRoleTypeID1.
        /// </summary>
        public int GetSelectRoleTypeID1()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_NEW_GUIDE_GENERALS);
            if (unit != null)
                return unit.nData1;
            return 0;
        }

        /// <summary>
        /// Groups 1 to 5; any other group or a missing row returns 0.
        /// </summary>
        public int GetArenaUpgradeRank(int nGroup)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ARENA_RANK_LIMIT);
            if (unit != null)
            {
                switch (nGroup)
                {
                    case 1:
                        return unit.nData1;
                    case 2:
                        return unit.nData2;
                    case 3:
                        return unit.nData3;
                    case 4:
                        return unit.nData4;
                    case 5:
                        return unit.nData5;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads row 2052 through CConfig.Config instead of this instance; the private lookup is
        /// reachable because the call sits inside this class. A missing row reads as open.
        /// </summary>
        public bool IsGeneralShopOpen
        {
            get
            {
                var unit = CConfig.Config.GetConfigUnitByType(CONFIG_TYPE_SHOP_OPEN_CLOSE_FLAG);
                if (unit != null)
                {
                    return unit.nData1 != 0;
                }
                return true;
            }
        }

        /// <summary>
        /// Groups 1 to 5 of row 100007; any other group or a missing row returns 0.
        /// </summary>
        public int GetArenaRankAmount(int nGroup)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ARENA_RANK_GROUP_AMOUNT);
            if (unit != null)
            {
                switch (nGroup)
                {
                    case 1:
                        return unit.nData1;
                    case 2:
                        return unit.nData2;
                    case 3:
                        return unit.nData3;
                    case 4:
                        return unit.nData4;
                    case 5:
                        return unit.nData5;
                }
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of row 43, read on each call.
        /// </summary>
        public int GetMaxTeamBossFightTimes()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_DUPLICATE_TEAM);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        /// <summary>
        /// The five world boss inspire getters all read row 97 on each call and return 0 when it is
        /// missing.
        /// </summary>
        public int GetWorldBossNormalInspireCost()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG1);
            if (unit != null)
                return unit.nData1;
            return 0;
        }

        public int GetWorldBossSpecialInspireCost()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG1);
            if (unit != null)
                return unit.nData2;
            return 0;
        }

        public int GetWorldBossSpeicalInspireVip()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG1);
            if (unit != null)
                return unit.nData3;
            return 0;
        }
        /// <summary>
        /// Integer division: 125 gives 12.
        /// </summary>
        public int GetWorldBossNormalExciteAdd()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG1);
            if (unit != null)
                return unit.nData4 / 10;
            return 0;
        }
        public int GetWorldBossSpecialExciteAdd()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG1);
            if (unit != null)
                return unit.nData5 / 10;
            return 0;
        }

        /// <summary>
        /// Boss indexes 1 to 3 read columns 1 to 3; any other index returns 0.
        /// </summary>
        public int GetWorldBossRefreshTime(int bossIdx)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG3);
            if (unit != null)
            {
                if (bossIdx == 1)
                {
                    return unit.nData1;
                }
                else if (bossIdx == 2)
                {
                    return unit.nData2;
                }
                else if (bossIdx == 3)
                {
                    return unit.nData3;
                }
            }
            return 0;
        }

        public int GetWorldBossExistTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG3);
            if (unit != null)
            {
                return unit.nData4;
            }

            return 0;
        }

        public int GetWorldBossNormalInspireMaxPercent()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG2);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        public int GetWorldBossSpecialInspireMaxPercent()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_CONFIG2);
            if (unit != null)
            {
                return unit.nData2;
            }
            return 0;
        }

        /// <summary>
        /// Column 5 of row 79.
        /// </summary>
        public int GetBGMZMaxTimes()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_BGMZ_TIME);
            if (unit != null)
                return unit.nData5;
            return 0;
        }

        /// <summary>
        /// Column 3 of row 112.
        /// </summary>
        public int GetNMRQMaxTimes()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MAN_ZU_TIME);
            if (unit != null)
                return unit.nData3;
            return 0;
        }

        /// <summary>
        /// Indexes 0 to 4 map onto columns 1 to 5; the two methods below use the same mapping for
        /// rows 114 and 115.
        /// </summary>
        public int GetNMRQWipeFreeVip(int nIndex)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_1);
            if (unit != null)
            {
                switch (nIndex)
                {
                    case 0:
                        return unit.nData1;
                    case 1:
                        return unit.nData2;
                    case 2:
                        return unit.nData3;
                    case 3:
                        return unit.nData4;
                    case 4:
                        return unit.nData5;
                }
            }
            return 0;
        }

        public int GetNMRQWipeFreeLev(int nIndex)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_2);
            if (unit != null)
            {
                switch (nIndex)
                {
                    case 0:
                        return unit.nData1;
                    case 1:
                        return unit.nData2;
                    case 2:
                        return unit.nData3;
                    case 3:
                        return unit.nData4;
                    case 4:
                        return unit.nData5;
                }
            }
            return 0;
        }

        public int GetNMRQWipeDuplicateID(int nIndex)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MAN_ZU_AUTO_BATTLE_SET_3);
            if (unit != null)
            {
                switch (nIndex)
                {
                    case 0:
                        return unit.nData1;
                    case 1:
                        return unit.nData2;
                    case 2:
                        return unit.nData3;
                    case 3:
                        return unit.nData4;
                    case 4:
                        return unit.nData5;
                }
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of row 35.
        /// </summary>
        public int GetBossPersistTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_BOSS_INFO);
            if (unit != null)
                return unit.nData1;
            return 0;
        }

        public int GetBossBeginTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_BOSS_INFO);
            if (unit != null)
                return unit.nData2;
            return 0;
        }

        public int GetBossEndTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_BOSS_INFO);
            if (unit != null)
                return unit.nData3;
            return 0;
        }

        /// <summary>
        /// Reads the same column 1 of row 35 as GetBossPersistTime.
        /// </summary>
        public int GetBossTimeLimit()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_BOSS_INFO);
            if (unit != null)
                return unit.nData1;
            return 0;
        }

        public int GetBossModelID()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_BOSS_INFO);
            if (unit != null)
                return unit.nData5;
            return 0;
        }

        /// <summary>
        /// Row 32: column 1 is the star requirement and columns 2 and 3 the two VIP levels.
        /// </summary>
        public int GetNormalDuplicateWipeOneReqStar()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_NORMAL_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        public int GetNormalDuplicateWipeOneReqVip()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_NORMAL_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData2;
            }
            return 0;
        }

        public int GetNormalDuplicateWipeTenReqVip()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_NORMAL_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData3;
            }
            return 0;
        }

        /// <summary>
        /// Row 147 in the same layout as row 32.
        /// </summary>
        public int GetEssenceDuplicateWipeOneReqStar()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ESSENSE_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        public int GetEssenceDuplicateWipeOneReqVip()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ESSENSE_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData2;
            }
            return 0;
        }

        public int GetEssenceDuplicateWipeTenReqVip()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ESSENSE_DUPLICATE_AUTO_BATTLE);
            if (unit != null)
            {
                return unit.nData3;
            }
            return 0;
        }

        /// <summary>
        /// Row 151 columns 1 to 3 feed the three explore getters.
        /// </summary>
        public int GetExploreTresureDrawCost()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_EXPLORE_TREASURE);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        public int GetExploreTresureFreshCost()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_EXPLORE_TREASURE);
            if (unit != null)
            {
                return unit.nData2;
            }
            return 0;
        }

        public int GetExploreTresureFreeTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_EXPLORE_TREASURE);
            if (unit != null)
            {
                return unit.nData3;
            }
            return 0;
        }

        /// <summary>
        /// Same next-refresh search as GetMapEventNextRefreshTime, over row 150.
        /// </summary>
        public int GetExploreTresureFreshTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_EMONEY_DRAW_REFRESH_TIME);
            if (unit != null)
            {
                int nowTime = Utils.GetServerTotalSec();
                if (nowTime < unit.nData1)
                    return unit.nData1;
                else if (nowTime < unit.nData2)
                    return unit.nData2;
                else if (nowTime < unit.nData3)
                    return unit.nData3;
                else if (nowTime < unit.nData4)
                    return unit.nData4;
                else if (nowTime < unit.nData5)
                    return unit.nData5;
                else
                    return unit.nData1 + 86400; // 第二天
            }
            return 0;
        }

        /// <summary>
        /// Returns a new list on every call holding the nonzero columns in column order; an absent
        /// row gives an empty list, never null.
        /// </summary>
        public System.Collections.Generic.List<int> GetOpenMidasChest()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MONEY_BUT_OPEN_CHEST);
            System.Collections.Generic.List<int> chestItemtype = new System.Collections.Generic.List<int>();
            if (unit != null)
            {
                if (unit.nData1 != 0)
                {
                    chestItemtype.Add(unit.nData1);
                }
                if (unit.nData2 != 0)
                {
                    chestItemtype.Add(unit.nData2);
                }
                if (unit.nData3 != 0)
                {
                    chestItemtype.Add(unit.nData3);
                }
                if (unit.nData4 != 0)
                {
                    chestItemtype.Add(unit.nData4);
                }
                if (unit.nData5 != 0)
                {
                    chestItemtype.Add(unit.nData5);
                }
            }
            return chestItemtype;
        }

        /// <summary>
        /// Column 3 of row 100005.
        /// </summary>
        public int GetActivityStartFundBuyEMoneyPay()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ACTIVITY_START_FUND_BUY);
            if (unit != null)
            {
                return unit.nData3;
            }
            return 0;
        }

        /// <summary>
        /// Columns 1 to 3 of row 93 divided by 1000 form the position; a missing row gives
        /// Vector3.zero.
        /// </summary>
        public UnityEngine.Vector3 GetFightAreaCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_CONFIG_2);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Column 4 is returned unscaled.
        /// </summary>
        public int GetFightAreaCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_CONFIG_2);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }
        /// <summary>
        /// Row 2232 in the same position-plus-angle layout.
        /// </summary>
        public UnityEngine.Vector3 GetFightFamilyResPVPCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FAMILY_RES_PVP_CAMERA);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightFamilyResPVPCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FAMILY_RES_PVP_CAMERA);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Row 2233; its column 5 feeds GetFightFamilyPVPCameraYAngle.
        /// </summary>
        public UnityEngine.Vector3 GetFightFamilyPVPCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightFamilyPVPCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }
        public int GetFightFamilyPVPCameraYAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FAMILY_PVP_CAMERA);
            if (config != null)
            {
                return config.nData5;
            }
            return 0;
        }

        /// <summary>
        /// Row 2401 in the same position-plus-angle layout.
        /// </summary>
        public UnityEngine.Vector3 GetFightMineCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_MINE_CAMERA);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightMineCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_MINE_CAMERA);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Row 2026 in the same position-plus-angle layout.
        /// </summary>
        public UnityEngine.Vector3 GetFightExpedtionCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_EXPEDITION_CAMERA);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightExpedtionCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_EXPEDITION_CAMERA);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Row 2018 gives the start pose.
        /// </summary>
        public UnityEngine.Vector3 GetFightCityCameraStartPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_THE_LENS_SET1);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightCityCameraStartAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_THE_LENS_SET1);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Row 2004 gives the follow pose.
        /// </summary>
        public UnityEngine.Vector3 GetFightCityCameraEndPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_THE_LENS_SET2);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f,
                    config.nData3 * 0.001f);
            }

            return UnityEngine.Vector3.zero;
        }

        public int GetFightCityCameraEndAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_THE_LENS_SET2);
            if (config != null)
            {
                return config.nData4;
            }

            return 0;
        }

        /// <summary>
        /// Column 1 of row 2001.
        /// </summary>
        public int GetFightCityAirWallID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_CITY_CONFIG2);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Rows 2021 and 2022 give the start and follow poses for wheel war.
        /// </summary>
        public UnityEngine.Vector3 GetWheelWarFightCameraStartPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_SET1);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f,
                    config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetWheelWarFightCameraStartAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_SET1);
            if (config != null)
            {
                return config.nData4;
            }

            return 0;
        }

        public UnityEngine.Vector3 GetWheelWarFightCameraEndPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_SET2);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f,
                    config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetWheelWarFightCameraEndAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_SET2);
            if (config != null)
            {
                return config.nData4;
            }

            return 0;
        }

        /// <summary>
        /// Y is fixed at 0 and columns 1 and 2 give X and Z, so 1500 and -2000 become (1.5, 0,
        /// -2.0).
        /// </summary>
        public UnityEngine.Vector3 GetWheelWarFightAttackRolePos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_CONFIG1);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f, 0,
                    config.nData2 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Columns 3 and 4 of the same row, with Y fixed at 0.
        /// </summary>
        public UnityEngine.Vector3 GetWheelWarFightDefendRolePos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_CONFIG1);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData3 * 0.001f, 0,
                    config.nData4 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Column 1 of row 2020.
        /// </summary>
        public int GetWheelWarFightAirWallID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WHEEL_WAR_CONFIG2);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Row 2210: scaled position here, raw angles in the next two getters.
        /// </summary>
        public UnityEngine.Vector3 GetFightMultipleWheelWarCameraPos()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_MULTIPLE_WHEEL_WAR_CAMERA);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        public int GetFightMultipleWheelWarCameraAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_MULTIPLE_WHEEL_WAR_CAMERA);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        public int GetFightMultipleWheelWarCameraYAngle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_MULTIPLE_WHEEL_WAR_CAMERA);
            if (config != null)
            {
                return config.nData5;
            }
            return 0;
        }

        /// <summary>
        /// Indexes 1 to 3 pick rows 2201 to 2203. Any other index leaves the type at 0 and looks up
        /// type 0, which gives Vector3.zero unless a row of type 0 was loaded.
        /// </summary>
        public UnityEngine.Vector3 GetFightBudokaiCameraPos(int index)
        {
            int ConfigTypeID = 0;
            if (index == 1)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA1;
            }
            else if (index == 2)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA2;
            }
            else if (index == 3)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA3;
            }
            
            var config = GetConfigUnitByType(ConfigTypeID);
            if (config != null)
            {
                return new UnityEngine.Vector3(config.nData1 * 0.001f,
                    config.nData2 * 0.001f, config.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Same index selection as the position getter; column 4 raw.
        /// </summary>
        public int GetFightBudokaiCameraAngle(int index)
        {
            int ConfigTypeID = 0;
            if (index == 1)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA1;
            }
            else if (index == 2)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA2;
            }
            else if (index == 3)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA3;
            }
            
            var config = GetConfigUnitByType(ConfigTypeID);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Same index selection; column 5 raw.
        /// </summary>
        public int GetFightBudokaiCameraYAngle(int index)
        {
            int ConfigTypeID = 0;
            if (index == 1)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA1;
            }
            else if (index == 2)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA2;
            }
            else if (index == 3)
            {
                ConfigTypeID = CONFIG_TYPE_BUDOKAI_CAMERA3;
            }
            
            var config = GetConfigUnitByType(ConfigTypeID);
            if (config != null)
            {
                return config.nData5;
            }
            return 0;
        }

        /// <summary>
        /// Row 2024 columns 1 to 4 are split across this and the next three getters; row 2025
        /// column 1 goes to GetNewbieGuideDialogID.
        /// </summary>
        public int GetFirstLoseTipLev()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FIRST_LOSE_TIP);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetNewbieGuideDialogID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NEWBIE_GUIDE_CHOOSE_NAME);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFirstLoseTipRoleTypeID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FIRST_LOSE_TIP);
            if (config != null)
            {
                return config.nData2;
            }
            return 0;
        }

        public int GetFirstLoseTipGiftItemID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FIRST_LOSE_TIP);
            if (config != null)
            {
                return config.nData3;
            }
            return 0;
        }

        public int GetFirstLoseTipVipLev()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_FIRST_LOSE_TIP);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of row 157.
        /// </summary>
        public int GetActive9BuyVipNeed()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ACTIVE_PARAM);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of row 92.
        /// </summary>
        public int GetFightDirectionArrowLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_CONFIG_1);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFightGuardNPCLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NPC_LIGHT_EFFECT_SET);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFightPursuitNPCLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NPC_LIGHT_EFFECT_SET);
            if (config != null)
            {
                return config.nData2;
            }
            return 0;
        }

        public int GetFightRescueRoleOnLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_RESCUE_LIGHT_EFFECT_SET);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFightRescueRoleOffLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_RESCUE_LIGHT_EFFECT_SET);
            if (config != null)
            {
                return config.nData2;
            }
            return 0;
        }

        public int GetFightNormalHitLightEffect()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FIGHT_LIGHT_EFFECT_SET);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }
        /// <summary>
        /// Levels 0 to 3 read columns 1 to 4; column 5 is never returned.
        /// </summary>
        public int GetRoleMilitrayItemEXP(int nItemLevel)
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_GENERALS_RANK_ITEM);
            if (config != null)
            {
                switch (nItemLevel)
                {
                    case 0:
                        return config.nData1;
                    case 1:
                        return config.nData2;
                    case 2:
                        return config.nData3;
                    case 3:
                        return config.nData4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Ids 0 to 3 read columns 1 to 4; other ids return 0.
        /// </summary>
        public int GetBossDamageRank_Btn(int nShowId)
        {
            var config = GetConfigUnitByType(CONFIG_BOSS_DAMAGE_RANK);
            if (config != null)
            {
                switch (nShowId)
                {
                    case 0:
                        return config.nData1;
                    case 1:
                        return config.nData2;
                    case 2:
                        return config.nData3;
                    case 3:
                        return config.nData4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Zeroes all three outputs first so callers always get defined values, then fills them
        /// from row 120 with integer divisions: column 3 by 10000, columns 1 and 2 by 10. Columns
        /// 150, 200 and 25000 give 15, 20 and 2.
        /// </summary>
        public void GetRoleBossAddAttr(ref int iAddBaoJiPercent, ref int iAddAtkPercent, ref int iAddAtkSpeedPercent)
        {
            iAddBaoJiPercent = 0;
            iAddAtkPercent = 0;
            iAddAtkSpeedPercent = 0;
            var config = GetConfigUnitByType(CONFIG_TYPE_BOSS_BUFF_INFO);
            if (config != null)
            {
                iAddBaoJiPercent = config.nData3 / 10000;
                iAddAtkPercent = config.nData1 / 10;
                iAddAtkSpeedPercent = config.nData2 / 10;
            }
        }

        /// <summary>
        /// Column 4 of row 120; the free fight count below is column 5.
        /// </summary>
        public int GetRoleBossBuyBuffCost()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_BOSS_BUFF_INFO);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        public int GetRoleBossFreeFightTimes()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_BOSS_BUFF_INFO);
            if (config != null)
            {
                return config.nData5;
            }
            return 0;
        }

        /// <summary>
        /// Row 2008: columns 1 and 2 are time limits and columns 3 to 5 pause flags read by the
        /// next three methods.
        /// </summary>
        public int GetArenaLimitTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ARENA);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        public int GetCityGuardLimitTime()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ARENA);
            if (unit != null)
            {
                return unit.nData2;
            }
            return 0;
        }

        public bool IsShowGamePauseInArena()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ARENA);
            if (unit != null)
            {
                return unit.nData3 != 0;
            }
            return false;
        }

        public bool IsShowGamePauseInCityGuard()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ARENA);
            if (unit != null)
            {
                return unit.nData4 != 0;
            }
            return false;
        }

        public bool IsShowGamePauseInExpedition()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ARENA);
            if (unit != null)
            {
                return unit.nData5 != 0;
            }
            return false;
        }

        /// <summary>
        /// Indexes 1 to 5; anything else returns 0.
        /// </summary>
        public int GetFightSkillControlPoint(int index)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_SKILL_CONTROL_POINT);
            if (unit != null)
            {
                switch (index)
                {
                    case 1:
                        return unit.nData1;
                    case 2:
                        return unit.nData2;
                    case 3:
                        return unit.nData3;
                    case 4:
                        return unit.nData4;
                    case 5:
                        return unit.nData5;
                }
            }
            return 0;
        }

        /// <summary>
        /// Defaults to 1, not 0, when the row is absent.
        /// </summary>
        public int GetRoleAttendReliveLife()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_FIGHT_ROLE_RELIVE);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 1;
        }
        public int GetWorldNewbieGuideGeneralsTypeID()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_WORLD_NEWBIE_GUIDE);
            if (unit != null)
            {
                return unit.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Three bands: above column 2 gives 2, from column 1 to column 2 inclusive gives 1, below
        /// column 1 gives 0. With 30 and 70, rates 80, 50 and 10 give 2, 1 and 0.
        /// </summary>
        public int GetShowEquipComposeCharacterStyle(int nSuccRate)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_COMPOSE_SHOW_STYLE);
            if (unit != null)
            {
                if (nSuccRate > unit.nData2)
                    return 2;
                else if (nSuccRate >= unit.nData1 && nSuccRate <= unit.nData2)
                    return 1;
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// Compares against columns divided by 10 with integer division and returns 3, 1 or 0. With
        /// columns 500 and 800, nPer 90 gives 3, 60 gives 1 and 40 gives 0; a value equal to a
        /// bound falls to the lower band.
        /// </summary>
        public int GetRoleGrowIndex(int nPer)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ROLE_GROW);
            if (unit != null)
            {
                if (nPer > unit.nData2 / 10)
                    return 3;
                else if (nPer > unit.nData1 / 10)
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Indexes 0 to 3; anything else returns 0.
        /// </summary>
        public int GetRoleWeaponEXPItemAddEXP(int nIndex)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_ROLE_WEAPON_EXP);
            if (unit != null)
            {
                if (nIndex == 0)
                    return unit.nData1;
                else if (nIndex == 1)
                    return unit.nData2;
                else if (nIndex == 2)
                    return unit.nData3;
                else if (nIndex == 3)
                    return unit.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of row 2013; nonzero counts as open.
        /// </summary>
        public bool IsSDKPayFunOpen()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_SDK_PAY_DATA);
            if (unit != null)
            {
                return unit.nData1 != 0;
            }
            return false;
        }

        public int GetNewbieSocialOperaTigger()
        {
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_NEWBIE_DATA);
            if (unit != null)
            {
                return unit.nData1;
            }

            return 0;
        }

        /// <summary>
        /// Official indexes 1 to 5 read columns 1 to 5; anything else returns 0.
        /// </summary>
        public int GetCityTaskPublishTime(int nOfficalIndex)
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_CITY_TASK_PUBLISH_TIME);
            if (config != null)
            {
                if (nOfficalIndex == 1)
                {
                    return config.nData1;
                }
                else if (nOfficalIndex == 2)
                {
                    return config.nData2;
                }
                else if (nOfficalIndex == 3)
                {
                    return config.nData3;
                }
                else if (nOfficalIndex == 4)
                {
                    return config.nData4;
                }
                else if (nOfficalIndex == 5)
                {
                    return config.nData5;
                }
            }
            return 0;
        }
        /// <summary>
        /// Turns nNow over nMax into per-mille, truncates it to int, and returns the tag for the
        /// first threshold column it is under; at or above column 4 gives the last tag. With
        /// thresholds 200, 400, 600, 800, 30 of 120 gives 250, so the second threshold's tag is
        /// returned. A value of 0 or less, or a missing row, gives the first tag.
        /// </summary>
        public string GetTreasureWashColor(int nNow,int nMax)
        {
            // Both operands become floats before dividing, so integer division cannot zero the
            // ratio.
            var pro = (int)((nNow * 1.0f / (nMax * 1.0f)) * 1000);

            var config = GetConfigUnitByType(CONFIG_TYPE_TREASURE_WAFE_COLOR);
            if (config != null)
            {
                if (pro <= 0)
                {
                    return "[e7e7e7]";//不显示
                }

                if (pro< config.nData1)
                {
                    return "[a2ff00]";
                }
                else if (pro < config.nData2)
                {
                    return "[00a2ff]";
                }
                else if (pro < config.nData3)
                {
                    return "[aa65ff]";
                }
                else if (pro < config.nData4)
                {
                    return "[ffa800]";
                }
                else 
                {
                    return "[ff641f]";
                }
            }

            return "[e7e7e7]";

        }

        /// <summary>
        /// Returns the cached column 3 of row 146.
        /// </summary>
        public int GetCityTaskPublishLimit()
        {
            return nTaskCityMaxPublishTimes;
        }

        /// <summary>
        /// Quality 1 maps to key 0 and 20 to key 19; 0 and negatives are used as given, so 0 also
        /// reads key 0. Missing keys return 0.
        /// </summary>
        public int GetEquipStrengthLevelLimit(int nItemQuality)
        {
            int nInt = nItemQuality > 0 ? nItemQuality - 1 : nItemQuality;
            if (disEquipStrengthMaxLevel.ContainsKey(nInt))
            {
                return disEquipStrengthMaxLevel[nInt];
            }

            return 0;
        }

        public int GetMaxEquipStrengthLevel()
        {
            int nRet = 0;

            // Keys follow the rows' types, so a missing row leaves a gap; every value is read. The
            // result is 0 when the table is empty.
            foreach (int nLevel in disEquipStrengthMaxLevel.Values)
            {
                if (nLevel > nRet)
                {
                    nRet = nLevel;
                }
            }

            return nRet;
        }

        /// <summary>
        /// Same quality-to-key mapping, over disEquipUpgradeStarNeedLevel.
        /// </summary>
        public int GetEquipUpgradeQualityNeedLevel(int nItemQuality)
        {
            int nInt = nItemQuality > 0 ? nItemQuality - 1 : nItemQuality;

            if (disEquipUpgradeStarNeedLevel.ContainsKey(nInt))
            {
                return disEquipUpgradeStarNeedLevel[nInt];
            }
            return 0;
        }

        /// <summary>
        /// Returns the first match in id order, so if two rows share a function id the lower id
        /// wins; null when none match.
        /// </summary>
        public CConfigUnitConfig GetCopyDouble(int nFunID)
        {
            // This scans config types 240 to 249 for the row whose column 4 equals nFunID.
            for (int i = CONFIG_TYPE_COPY_DOUBLE_0; i <= CONFIG_TYPE_COPY_DOUBLE_9; ++i)
            {
                CConfigUnitConfig psData = GetConfigUnitByType(i);
                if (psData != null && psData.nData4 == nFunID)
                {
                    return psData;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 before scanning when CData.active.GetActiveData(43) returns null. Otherwise it
        /// returns column 2 of the first row whose column 4 equals nFunID, or 0.
        /// </summary>
        public int GetCopyDoubleTimes(int nFunID)
        {
            CActiveUnitData activeData = CData.active.GetActiveData(CONFIG_TYPE_DUPLICATE_TEAM);
            if (activeData == null)
            {
                return 0;
            }

            for (int i = CONFIG_TYPE_COPY_DOUBLE_0; i <= CONFIG_TYPE_COPY_DOUBLE_9; ++i)
            {
                CConfigUnitConfig psData = GetConfigUnitByType(i);
                if (psData != null && psData.nData4 == nFunID)
                {
                    return psData.nData2;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same gate and scan, but returns column 1 and uses 1 as the result in both failure cases.
        /// </summary>
        public int GetCopyDoubleAward(int nFunID)
        {
            CActiveUnitData activeData = CData.active.GetActiveData(CONFIG_TYPE_DUPLICATE_TEAM);
            if (activeData == null)
            {
                return 1;
            }

            for (int i = CONFIG_TYPE_COPY_DOUBLE_0; i <= CONFIG_TYPE_COPY_DOUBLE_9; ++i)
            {
                CConfigUnitConfig psData = GetConfigUnitByType(i);
                if (psData != null && psData.nData4 == nFunID)
                {
                    return psData.nData1;
                }
            }

            return 1;
        }

        /// <summary>
        /// Builds a new list on each call; a missing row shifts later rows forward, so a list
        /// position is not a fixed box number.
        /// </summary>
        public List<CConfigUnitConfig> GetLairdBoxConfig()
        {
            List<CConfigUnitConfig> lstConfig = new List<CConfigUnitConfig>();

            CConfigUnitConfig psData = GetConfigUnitByType(CONFIG_CITY_LARID_BOX_AWARD_1);
            if (psData != null)
            {
                lstConfig.Add(psData);
            }

            psData = GetConfigUnitByType(CONFIG_CITY_LARID_BOX_AWARD_2);
            if (psData != null)
            {
                lstConfig.Add(psData);
            }

            psData = GetConfigUnitByType(CONFIG_CITY_LARID_BOX_AWARD_3);
            if (psData != null)
            {
                lstConfig.Add(psData);
            }

            psData = GetConfigUnitByType(CONFIG_CITY_LARID_BOX_AWARD_4);
            if (psData != null)
            {
                lstConfig.Add(psData);
            }

            return lstConfig;
        }

        /// <summary>
        /// Positions 8 to 11 read columns 1 to 4; others return 0.
        /// </summary>
        public int GetTreasurePositionOpenStar(int nPosIndex)
        {
            CConfigUnitConfig psData = GetConfigUnitByType(CONFIG_TYPE_TREASURE_POS);
            if (psData != null)
            {
                if (nPosIndex == 8)
                {
                    return psData.nData1;
                }
                else if (nPosIndex == 9)
                {
                    return psData.nData2;
                }
                else if (nPosIndex == 10)
                {
                    return psData.nData3;
                }
                else if (nPosIndex == 11)
                {
                    return psData.nData4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Qualities 0 to 4 select pairs 1 to 5; anything else returns -1 as the rate.
        /// </summary>
        public int GetItemCompRateByQuality(int nQuality)
        {
            switch (nQuality)
            {
                case 0: return itemCompRate_1;
                case 1: return itemCompRate_2;
                case 2: return itemCompRate_3;
                case 3: return itemCompRate_4;
                case 4: return itemCompRate_5;
                default:
                    break;
            }
            return -1;
        }

        /// <summary>
        /// Same mapping; out-of-range qualities return a cost of 0.
        /// </summary>
        public int GetItemCompCostByQuality(int nQuality)
        {
            switch (nQuality)
            {
                case 0: return itemCompCost_1;
                case 1: return itemCompCost_2;
                case 2: return itemCompCost_3;
                case 3: return itemCompCost_4;
                case 4: return itemCompCost_5;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Qualities 1 to 4, unlike the zero-based compose getters above.
        /// </summary>
        public int GetComposeSuccUseBless(int iQuality)
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_ITEM_COMPOSE_SUCCESS_BLESS_CONSUME);
            if (config != null)
            {
                switch (iQuality)
                {
                    case 1: return config.nData1;
                    case 2: return config.nData2;
                    case 3: return config.nData3;
                    case 4: return config.nData4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Column 3 of row 1006.
        /// </summary>
        public int GetEquipComposeShowStyle()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_COMPOSE_SHOW_STYLE);
            if (config != null)
            {
                return config.nData3;
            }
            return 0;
        }

        /// <summary>
        /// Bounds-checked, so any index before rows 2223 and 2224 arrive returns 0.
        /// </summary>
        public float GetIntitateCastSkilLCD(int intatiteIndex)
        {
            if (intatiteIndex >= 0 && intatiteIndex < intatiteCastSkillCDList.Count)
                return intatiteCastSkillCDList[intatiteIndex];
            return 0.0f;
        }

        /// <summary>
        /// Builds a set of item quality ids from the rows of the chosen colours. colorTypes must
        /// not be null; values that match none of the six colours tested are ignored.
        /// </summary>
        public Dictionary<int, bool> GetItemQualityListBySelect(List<int> colorTypes)
        {
            Dictionary<int, bool> idTypeList = new Dictionary<int, bool>();

            for (int i = 0; i < colorTypes.Count; i++)
            {
                if (colorTypes[i] == (int)FontEnum.WHITE)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_WHITE);
                }
                else if (colorTypes[i] == (int)FontEnum.GREEN)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_GREEN);
                }
                else if (colorTypes[i] == (int)FontEnum.BLUE)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_BLUE);
                }
                else if (colorTypes[i] == (int)FontEnum.PURPLE)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_PURPLE);
                }
                else if (colorTypes[i] == (int)FontEnum.ORANGE)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_ORANGE);
                }
                else if (colorTypes[i] == (int)FontEnum.RED)
                {
                    AddItemQuality(ref idTypeList, CONFIG_TYPE_ITEM_BIG_QUALITY_RED);
                }
            }

            return idTypeList;
        }

        /// <summary>
        /// Adds each positive column of the row as a key. Dictionary.Add throws ArgumentException
        /// on a key already present, so listing the same colour twice, or one id in two selected
        /// rows, raises instead of merging.
        /// </summary>
        private void AddItemQuality(ref Dictionary<int, bool> idTypeList, int nConfigTypeID)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(nConfigTypeID);
            if (unit != null)
            {
                if (idTypeList == null)
                {
                    idTypeList = new Dictionary<int, bool>();
                }

                if (unit.nData1 > 0)
                {
                    idTypeList.Add(unit.nData1, true);
                }

                if (unit.nData2 > 0)
                {
                    idTypeList.Add(unit.nData2, true);
                }

                if (unit.nData3 > 0)
                {
                    idTypeList.Add(unit.nData3, true);
                }

                if (unit.nData4 > 0)
                {
                    idTypeList.Add(unit.nData4, true);
                }

                if (unit.nData5 > 0)
                {
                    idTypeList.Add(unit.nData5, true);
                }

            }
        }

        /// <summary>
        /// Checks the colour rows in the order white, green, blue, purple, orange, red and returns
        /// the first that lists nQuality. An id found in no row, or rows not loaded, resolves to
        /// white.
        /// </summary>
        public int GetItemQualityType(int nQuality)
        {
            if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_WHITE))
            {
                return (int)FontEnum.WHITE;
            }
            else if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_GREEN))
            {
                return (int)FontEnum.GREEN;
            }
            else if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_BLUE))
            {
                return (int)FontEnum.BLUE;
            }
            else if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_PURPLE))
            {
                return (int)FontEnum.PURPLE;
            }
            else if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_ORANGE))
            {
                return (int)FontEnum.ORANGE;
            }
            else if (CheckItemQuality(nQuality, CONFIG_TYPE_ITEM_BIG_QUALITY_RED))
            {
                return (int)FontEnum.RED;
            }
            return (int)FontEnum.WHITE;
        }

        /// <summary>
        /// A column matches only when it is positive and equal to nQuality, so 0 never matches.
        /// </summary>
        private bool CheckItemQuality(int nQuality, int nConfigTypeID)
        {
            CConfigUnitConfig unit = GetConfigUnitByType(nConfigTypeID);
            if (unit != null)
            {
                if (unit.nData1 > 0
                    && unit.nData1 == nQuality)
                {
                    return true;
                }
                else if (unit.nData2 > 0
                    && unit.nData2 == nQuality)
                {
                    return true;
                }
                else if (unit.nData3 > 0
                    && unit.nData3 == nQuality)
                {
                    return true;
                }
                else if (unit.nData4 > 0
                    && unit.nData4 == nQuality)
                {
                    return true;
                }
                else if (unit.nData5 > 0
                    && unit.nData5 == nQuality)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Scans rows 403 to 417 in order and returns column 3 of the first band with column 1
        /// &lt;= nRank &lt;= column 2. Rank 5 with bands 1-3 and 4-10 matches the second; absent
        /// rows are skipped and no match gives 0.
        /// </summary>
        public int GetOccupyPreferAwardRate(int nRank)
        {
            int BeginIndex = CONFIG_TYPE_OCCUPY_PREFER_PRIZE_1;
            int EndIndex = CONFIG_TYPE_OCCUPY_PREFER_PRIZE_15;
            for (int i = BeginIndex; i <= EndIndex; ++i)
            {
                var unit = GetConfigUnitByType(i);
                if (unit != null)
                {
                    if (nRank >= unit.nData1 && nRank <= unit.nData2)
                    {
                        return unit.nData3;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts from the random-quality id and overrides it for qualities 0 to 4.
        /// </summary>
        public int GetComposeSkipItemTypeID(int nQuality)
        {
            int nItemTypeID = nEquipComposeRandomSkipItemTypeID;
            switch (nQuality)
            {
                case 0:
                    nItemTypeID = nEquipComposeGreenSkipItemTypeID;
                    break;
                case 1:
                    nItemTypeID = nEquipComposeBlueSkipItemTypeID;
                    break;
                case 2:
                    nItemTypeID = nEquipComposePurpleSkipItemTypeID;
                    break;
                case 3:
                    nItemTypeID = nEquipComposeOrangeSkipItemTypeID;
                    break;
                case 4:
                    nItemTypeID = nEquipComposeRedSkipItemTypeID;
                    break;
                default:
                    break;
            }
            return nItemTypeID;
        }

        public int GetNewDayTime()
        {
            //0-23是时刻区间
            var config = GetConfigUnitByType(CONFIG_TYPE_NEW_DAY);
            // Column 1 of row 2500; 0 when absent.
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetRankDataSaveTime()
        {
            //0-23是时刻区间
            var config = GetConfigUnitByType(CONFIG_TYPE_RANK_DATA_SAVE_TIME);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetWorldMonsterBattleMaxTime()
        {
            //屠魔超时
            var config = GetConfigUnitByType(CONFIG_TYPE_WORLD_MONSTER_TIMEOUT);
            // -1 marks a missing row.
            if (config != null)
            {
                return config.nData2;
            }
            return -1;
        }

        public int GetWorldMonsterBattleAward(int nMonsterClassifyType)
        {
            //屠魔奖励倍率
            var config = GetConfigUnitByType(CONFIG_TYPE_WORLD_MONSTER_AWARD);
            // Monster classes 1 to 3; anything else returns 0.
            if (config != null)
            {
                if (nMonsterClassifyType == 1)
                {
                    return config.nData1;
                }
                else if (nMonsterClassifyType == 2)
                {
                    return config.nData2;
                }
                else if (nMonsterClassifyType == 3)
                {
                    return config.nData3;
                }
            }
            return 0;
        }

        public int GetNewbieGuideLevLimit()
        {
            //新手引导开放等级
            var config = GetConfigUnitByType(CONFIG_TYPE_NEWBIE_GUIDE);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetTreasureInheritCost(bool isFull)
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_ITEM_REAL_INHERIT);
            if (config != null)
            {
                return isFull ? config.nData2 : config.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Column 1 of the CONFIG_TYPE_WORLD_BOSS_HP_PERCENT row.
        /// </summary>
        public int GetBossMinPercent()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_WORLD_BOSS_HP_PERCENT);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetMineDigEffect(int digType)
        {
            // 0 为普通 1为中 2为大
            CConfigUnitConfig unit = GetConfigUnitByType(CONFIG_TYPE_MINE_DIG_EFFECT);
            // Dig types 0 to 2; anything else returns 0.
            if (unit != null)
            {
                if (digType == 0)
                {
                    return unit.nData1;
                }

                if (digType == 1)
                {
                    return unit.nData2;
                }
                if (digType == 2)
                {
                    return unit.nData3;
                }

            }
            return 0;
        }
        //读取配置中的战斗塔位置
        public UnityEngine.Vector3 GetFamilyTowerColliderPos(int towerIndex)
        {
            // Indexes 0 to 6 pick rows 2234 to 2240. Columns 1 to 3 divided by 1000 give the
            // position, so 12000 becomes 12.0; other indexes or a missing row give Vector3.zero.
            CConfigUnitConfig unit = null;
            if (towerIndex == 0)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER1);
            }
            else if (towerIndex == 1)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER2);
            }
            else if (towerIndex == 2)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER3);
            }
            else if (towerIndex == 3)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER4);
            }
            else if (towerIndex == 4)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER5);
            }
            else if (towerIndex == 5)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER6);
            }
            else if (towerIndex == 6)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER7);
            }
            if (unit != null)
            {
                return new UnityEngine.Vector3(unit.nData1 * 0.001f, unit.nData2 * 0.001f, unit.nData3 * 0.001f);
            }
            return UnityEngine.Vector3.zero;
        }

        //读取塔的碰撞大小
        public float GetFamilyTowerColliderSize(int towerIndex)
        {
            // Column 4 divided by 1000, with the same index selection; 0 for an unknown index or
            // missing row.
            CConfigUnitConfig unit = null;
            if (towerIndex == 0)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER1);
            }
            else if (towerIndex == 1)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER2);
            }
            else if (towerIndex == 2)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER3);
            }
            else if (towerIndex == 3)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER4);
            }
            else if (towerIndex == 4)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER5);
            }
            else if (towerIndex == 5)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER6);
            }
            else if (towerIndex == 6)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER7);
            }
            if (unit != null)
            {
                return unit.nData4 * 0.001f;
            }
            return 0.0f;
        }

        //读取塔的范围大小控制（攻击与行动范围一致）
        public float GetFamilyTowerActionDistance(int towerIndex)
        {
            // Column 5 divided by 1000, with the same index selection.
            CConfigUnitConfig unit = null;
            if (towerIndex == 0)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER1);
            }
            else if (towerIndex == 1)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER2);
            }
            else if (towerIndex == 2)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER3);
            }
            else if (towerIndex == 3)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER4);
            }
            else if (towerIndex == 4)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER5);
            }
            else if (towerIndex == 5)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER6);
            }
            else if (towerIndex == 6)
            {
                unit = GetConfigUnitByType(CONFIG_TYPE_FAMILY_TOWER7);
            }
            if (unit != null)
            {
                return unit.nData5 * 0.001f;
            }
            return 0.0f;
        }

        //是否开放强运体力不足运送提示
        public bool IsNotificationMessageStrengthLimit()
        {
            // The five notification getters each read one column of row 2905, treating nonzero as
            // on and a missing row as off.
            var config = GetConfigUnitByType(CONFIG_TYPE_NOTIFICATION_MESSAGE);
            if (config != null)
            {
                return config.nData1 != 0;
            }
            return false;
        }

        //是否开放强运体力不足庆贺提示
        public bool IsNotificationMessageProactivePointLimit()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NOTIFICATION_MESSAGE);
            if (config != null)
            {
                return config.nData2 != 0;
            }
            return false;
        }
        //是否开放boss开启提示
        public bool IsNotificationMessageBossBegin()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NOTIFICATION_MESSAGE);
            if (config != null)
            {
                return config.nData3 != 0;
            }
            return false;
        }
        //是否开放友情系统活力领取提示
        public bool IsNotificationMessagePresentStrength()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NOTIFICATION_MESSAGE);
            if (config != null)
            {
                return config.nData4 != 0;
            }
            return false;
        }
        //是否开放军团战提示
        public bool IsNotificationMessageGuildWarActivity()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_NOTIFICATION_MESSAGE);
            if (config != null)
            {
                return config.nData5 != 0;
            }
            return false;
        }

        /// <summary>
        /// New list on each call with the present rows from 2260 to 2269 in id order.
        /// </summary>
        public System.Collections.Generic.List<CConfigUnitConfig> GetGuildWarOutPutAwardData()
        {
            System.Collections.Generic.List<CConfigUnitConfig> dataList = new System.Collections.Generic.List<CConfigUnitConfig>();
            for (int i = CONFIG_TYPE_GUILD_WAR_OUTPUT_AWARD_BEGIN; i <= CONFIG_TYPE_GUILD_WAR_OUTPUT_AWARD_END; i++)
            {
                var config = GetConfigUnitByType(i);
                if (config != null)
                {
                    dataList.Add(config);
                }
            }
            return dataList;
        }

        //判定某个副将是否本周种族队标副将
        public bool IsDDActiveTopRole(int nRoleTypeID)
        {
            // Needs a role type with a positive partner type, and then any of the five columns
            // equal to it makes the role match. Zero columns cannot match because zero partner
            // types are rejected first.
            var config = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
            if (config != null && config.nPartnerType > 0)
            {
                var configData = GetConfigUnitByType(CONFIG_TYPE_ACTIVE_DDTOP);
                if (configData != null)
                {
                    if (configData.nData1 == config.nPartnerType)
                    {
                        return true;
                    }
                    if (configData.nData2 == config.nPartnerType)
                    {
                        return true;
                    }
                    if (configData.nData3 == config.nPartnerType)
                    {
                        return true;
                    }
                    if (configData.nData4 == config.nPartnerType)
                    {
                        return true;
                    }
                    if (configData.nData5 == config.nPartnerType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //获取固定配置的秒数
        public int GetFixActivitySecond()
        {
            var config = GetConfigUnitByType(CONFIG_FIX_ACTIVITY_SECOND);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Column 3 of row 903.
        /// </summary>
        public int GetWorldBossCost()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_CD_WORLD_BOSS);
            if (config != null)
            {
                return config.nData3;
            }

            return 0;
        }

        /// <summary>
        /// Column 3 of row 900.
        /// </summary>
        public int GetCDClearCostArena()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_CD_ARENA);
            if (config != null)
            {
                return config.nData3;
            }

            return 0;
        }

        /// <summary>
        /// Column 1 of row 144.
        /// </summary>
        public int GetLotteryGeneralPerExchangeMoney()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_SHOP_GENERALS);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetTalentSingleBuyPoint()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_TALENT);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFamilyZoneMapID()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FAMILY_ZONE);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        public int GetFamilyZoneMapIDHead()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_FAMILY_ZONE);
            if (config != null)
            {
                return config.nData2;
            }
            return 0;
        }
        public int ChatShowEquipAmount()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_CHAT_SHOW_EQUIP_AMOUNT);
            if (config != null)
            {
                return config.nData1;
            }
            return 0;
        }

        /// <summary>
        /// Reads column 4 of row 61 through the public GetConfigUnit; it equals the cached
        /// newbieGuideDuplicateID once that row has been applied.
        /// </summary>
        public int GetNewbieGuideDuplicateID()
        {
            var config = GetConfigUnit(CONFIG_TYPE_NEW_GUIDE_GENERALS);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }

        /// <summary>
        /// Returns a new AwardInfo from columns 1 and 2 with 0 as the third value, or a
        /// default-constructed one when the row is missing.
        /// </summary>
        public AwardInfo GetTitlePointItemType()
        {
            var config = GetConfigUnit(CONFIG_TYPE_DUPLICATE_STAR_EXCHANGE);
            if (config != null)
            {
                return new AwardInfo(config.nData1, config.nData2, 0);
            }
            return new AwardInfo();
        }

        /// <summary>
        /// True only when column 1 is exactly 1.
        /// </summary>
        public bool IsRandomFree()
        {
            var config = GetConfigUnitByType(CONFIG_TYPE_ZHIFUBAO_FREE);
            if (config == null)
            {
                return false;
            }
            return (config.nData1 == 1);
        }

		/// <summary>
		/// Falls back to 3 when the row is missing.
		/// </summary>
		public int GetWorldCharDelayTime()
        {
            var config = GetConfigUnit(CONFIG_TYPE_WORLD_CHAT_SET);
            if (config != null)
            {
                return config.nData1;
            }
            return 3;
        }

        /// <summary>
        /// Row 335: column 3 is the cost and column 4, read below, the free level.
        /// </summary>
        public int GetRoleGuiZhenCost()
        {
            var config = GetConfigUnit(CONFIG_TYPE_GENERALS_ORIGINAL_BACK_COST);
            if (config != null)
            {
                return config.nData3;
            }
            return 0;
        }

        public int GetRoleGuiZhenFreeLevel()
        {
            var config = GetConfigUnit(CONFIG_TYPE_GENERALS_ORIGINAL_BACK_COST);
            if (config != null)
            {
                return config.nData4;
            }
            return 0;
        }
    }
