/*
 * Builds an in-memory table of feature-unlock rules from fun_open.csv and answers queries about
 * it. LoaderConfig passes the file name to the inherited LoadConfigData. LoaderSuccess takes a
 * byte buffer, parses it with CSVFileHelper, and rebuilds the map keyed by nID, with one
 * CFunOpenUnitConfig per row. All later queries read only that map. The one exception is
 * GetNextOpenConfig, which also asks CData.playerInfo which features the player already has. The
 * integer constants are feature IDs that callers pass to these queries.
 */
using System.Collections.Generic;

public class CFunOpenConfig : SingletonConfig<CFunOpenConfig>, IConfigLoader
{
    /// <summary>
    /// Public and read only when LoaderConfig runs, so any change to it must happen before that
    /// call.
    /// </summary>
    public string strFileName = "fun_open.csv";
    /// <summary>
    /// Keyed by nID and shared by every query below; it is emptied and refilled only on a
    /// successful parse.
    /// </summary>
    private Dictionary<int, CFunOpenUnitConfig> mapConfig = new Dictionary<int, CFunOpenUnitConfig>();


    #region 功能使用记次
    /// <summary>
    /// These IDs, like the FUN_TYPE constants below, are plain integers that nothing here checks
    /// against the map. Looking up one with no CSV row gives null, false or an empty string,
    /// depending on the method.
    /// </summary>
    public const int FUN_USER_TYPE_CITY_PREFER_DAMAGE_EMONEY       = 78;
    public const int FUN_USER_TYPE_CITY_PREFER_BUY_LIFE_TIMES      = 79;
    public const int FUN_USER_TYPE_CITY_PREFER_LIFE_POOL           = 80;
    public const int FUN_USER_TYPE_FRIEND_STRENGTH_GIVE_TIMES      = 87;
    public const int FUN_USER_TYPE_FRIEND_STRENGTH_DRAW_TIMES      = 88;
    public const int FUN_USER_TYPE_LUCKY_CIRCLE                    = 89;
    public const int FUN_USER_TYPE_ACTIVITY_SCORE                  = 90;
    #endregion

    #region 功能类型
    #region 大世界
    /// <summary> 府中插旗 </summary>
    public const int FUN_TYPE_GOVERNMENT    = 1000;
    /// <summary>
    /// 行动
    /// </summary>
    public const int FUN_TYPE_ACTION_TASK   = 1001;
    /// <summary>
    /// 征讨
    /// </summary>
    public const int FUN_TYPE_CITY_TASK     = 1002;
    /// <summary>
    /// 驻防
    /// </summary>
    public const int FUN_TYPE_CITY_CARRISON = 1003;
    /// <summary>
    /// 贸易
    /// </summary>
    public const int FUN_TYPE_CITY_TRADE    = 1004;
    /// <summary>
    /// 招募
    /// </summary>
    public const int FUN_TYPE_CITY_PUB  = 1005;
    /// <summary>
    /// 叛军
    /// </summary>
    public const int FUN_TYPE_WORLD_BOSS    = 1006;
    /// <summary>
    /// 奇遇
    /// </summary>
    public const int FUN_TYPE_MYSTERIOUS    = 1007;
    /// <summary> 军俸 </summary>
    public const int FUN_TYPE_SALARY        = 1008;
    /// <summary> 声望 </summary>
    public const int FUN_TYPE_PRESTIGE      = 1009;
    /// <summary> 世界 </summary>
    public const int FUN_TYPE_WORLD         = 1010;
    /// <summary> 地守战 </summary>
    public const int FUN_TYPE_CITY_OCCUPY_1 = 1011;
    public const int FUN_TYPE_CITY_OCCUPY_2 = 1012;
    public const int FUN_TYPE_CITY_OCCUPY_3 = 1013;
    /// <summary> 列国武道会 </summary>
    public const int FUN_TYPE_LEAGUE_BUDOKAI = 1014;
    /// <summary> 采矿 </summary>
    public const int FUN_TYPE_WORLD_MINE   = 1015;
    /// <summary> 家族篝火 </summary>
    public const int FUN_TYPE_FAMILY_FIRE   = 1016;
    /// <summary> 家族修炼 </summary>
    public const int FUN_TYPE_FAMILY_XIULIAN = 1017;
    /// <summary> 家族秘境 </summary>
    public const int FUN_TYPE_FAMILY_ZONE = 1018;
    /// <summary>
    /// 世界妖魔
    /// </summary>
    public const int FUN_TYPE_WORLD_MONSTER = 1020;
    #endregion

    #region 大营
    /// <summary> [大营]“武将培养”->“升级”功能 </summary>
    public const int FUN_TYPE_ROLE_UPDATE_STAT = 2001;
    /// <summary> [大营]“武将培养”->“提升阶级”功能 </summary>
    public const int FUN_TYPE_ROLE_RANK = 2002;
    /// <summary> [大营]“武将培养”->“觉醒天赋”功能 </summary>
    public const int FUN_TYPE_ROLE_TALENT = 2003;
    /// <summary> [大营]“武将培养”->“结婚”功能 </summary>
    public const int FUN_TYPE_ROLE_MARRIAGE = 2004;

    /// <summary> [大营]“武将培养”->“黄金传承”功能 </summary>
    public const int FUN_TYPE_GOLD_HEART = 2005;

    /// <summary> [大营]“武将培养”->“觉醒武魂”功能 </summary>
    public const int FUN_TYPE_TREASURE = 2006;

    /// <summary> [大营]“物品培养”->“装备”功能:强化。 </summary>
    public const int FUN_TYPE_EQUIP_STRENGTH = 2007;
    /// <summary> [大营]“物品培养”->“装备”功能:升星。 </summary>
    public const int FUN_TYPE_EQUIP_UPGRADE_STAR = 2008;

    /// <summary> [大营]“物品培养”->“奇门”功能:奇门升星。 </summary>
    public const int FUN_TYPE_ARTIFACY_UPGRADE_STAR = 2009;
    /// <summary> [大营]“物品培养”->“宝物”功能:宝物升星。 </summary>
    public const int FUN_TYPE_TREASURE_UPGRADE_STAR = 2010;

    /// <summary> [大营]“物品培养”->“宝物”功能:宝物洗练。 </summary>
    public const int FUN_TYPE_TREASURE_WASH = 2011;

    /// <summary> [大营]“物品培养”->“装备”功能:合成。 </summary>
    public const int FUN_TYPE_EQUIP_COMPOSE       = 2012;
    /// <summary> [大营]“物品培养”->“装备”功能:出售。 </summary>
    public const int FUN_TYPE_EQUIP_SELL          = 2013;
    /// <summary> [大营]“物品培养”->“装备”功能:神兵。注意：现阶段神兵是可洗练的装备。 </summary>
    public const int FUN_TYPE_EQUIP_GOD_WEAPON    = 2014;
    /// <summary> [大营]“物品培养”->“装备”功能:宝物合成。 </summary>
    public const int FUN_TYPE_TREASURE_COMPOSE = 2015;
    /// <summary> [大营]“物品培养”->“装备”功能:宝物传承。 </summary>
    public const int FUN_TYPE_TREASURE_INHERIT = 2016;
    #endregion

    #region 战争棋盘
    /// <summary> [战争棋盘]副本"精华道场"开启 </summary>
    public const int FUN_TYPE_DUPLICATE_ESSENCE = 3001;
    /// <summary> [战争棋盘]功能"竞技场"开启 </summary>
    public const int FUN_TYPE_ARENA = 3002;
    /// <summary> [战争棋盘]副本"远征"开启 </summary>
    public const int FUN_TYPE_EXPEDITION = 3003;
    /// <summary> [战争棋盘]功能"演武场"开启 </summary>
    public const int FUN_TYPE_ROLE_BOSS = 3004;
    /// <summary> [战争棋盘]活动"兵营夺宝"开启 </summary>
    public const int FUN_TYPE_MILITRAY_DUPLICATE = 3005;
    /// <summary> [战争棋盘]副本"宝物道场"开启 </summary>
    public const int FUN_TYPE_TREASURE_DUPLICATE = 3006;
    /// <summary> [战争棋盘]副本"英魂修炼厅"开启 </summary>
    public const int FUN_TYPE_ROLE_SOUL_DUPLICATE = 3007;
    /// <summary> [战争棋盘]副本"浴血沙城"开启 </summary>
    public const int FUN_TYPE_FIGHT_BACKROOM = 3008;
    /// <summary> [战争棋盘]功能比武场 </summary>
    public const int FUN_TYPE_MARTIALARTS = 3009;
    /// <summary> [战争棋盘]功能霸国密诏 </summary>
    public const int FUN_TYPE_BGMZ = 3010;
    /// <summary>
    /// 满族主帐，三国争端——佟国纲历练
    /// </summary>
    public const int FUN_TYPE_MAN_ZU = 3011;

    #endregion

    #region 主界面
    /// <summary> [主界面]“抽卡池”功能:“新手抽卡池”/“英雄抽卡池”/“材料抽卡池”功能 </summary>
    public const int FUN_TYPE_LUCK_DRAW_ROLE = 4001;
    /// <summary> [主界面]“抽卡池”功能:“装备抽卡池”功能 </summary>
    public const int FUN_TYPE_LUCK_DRAW_EQUIP = 4002;
    /// <summary> [主界面]“活跃度”功能"每日任务" </summary>
    public const int FUN_TYPE_DAY_TASK = 4003;
    /// <summary> [主界面]“功勋光荣堂”功能&“成就”功能 </summary>
    public const int FUN_TYPE_ACHIEVEMENT = 4004;
    /// <summary> [主界面]“排行榜”功能 </summary>
    public const int FUN_TYPE_RANK = 4005;
    /// <summary> [主界面]“商店”功能 </summary>
    public const int FUN_TYPE_SHOP = 4006;
    /// <summary> [主界面]“背包”功能 </summary>
    public const int FUN_TYPE_BAG = 4007;
    /// <summary> [主界面]“活动管理”功能 </summary>
    public const int FUN_TYPE_OPERATE_ACTIVE = 4008;
    /// <summary> [主界面]“签到”功能 </summary>
    public const int FUN_TYPE_LOGIN = 4009;
    /// <summary> [主界面]"月签到"功能 </summary>
    public const int FUN_TYPE_SIGN_MONTH = 4010;
    /// <summary> [主界面]“连续登陆奖励”功能 </summary>
    public const int FUN_TYPE_CONTINUE_LOGIN = 4011;
    /// <summary> [主界面]“成长基金”功能 </summary>
    public const int FUN_TYPE_GROWUP = 4012;
    /// <summary> [主界面]“好友”功能 </summary>
    public const int FUN_TYPE_FRIEND = 4013;
    /// <summary> [主界面]“每日签到”功能 </summary>
    public const int FUN_TYPE_SIGN_DAY = 4014;
    public const int FUN_TYPE_ARTIFACT = 4015;
    public const int FUN_CONFIG_TYPE_XIUWEI = 4016;
    /// <summary> [主界面]"远征"副本 </summary>
    public const int FUN_CONFIG_TYPE_EXPEDITION = 4017;
    public const int FUN_CONFIG_TYPE_CORPS = 4018;
    public const int FUN_CONFIG_TYPE_ARENA = 4019;
    public const int FUN_CONFIG_TYPE_PEERAGE = 4020;
    public const int FUN_CONFIG_TYPE_EQUPMENT = 4021;
    public const int FUN_CONFIG_TYPE_PHALANX = 4022;
    /// <summary> [主界面]军团boss功能 </summary>
    public const int FUN_TYPE_CORP_RES_BOSS = 4023;
    /// <summary> [主界面]军国之战功能 </summary>
    public const int FUN_TYPE_GUILD_WAR = 4024;
    /// <summary> [主界面]新手引导功能 </summary>
    public const int FUN_TYPE_GUIDE = 5001;
    /// <summary> 军团礼包功能 </summary>
    public const int FUN_TYPE_CORP_GIFT = 5002;
    /// <summary> 军团任务功能 </summary>
    public const int FUN_TYPE_CORP_TASK = 5003;
    /// <summary> 军团boss功能 </summary>
    public const int FUN_TYPE_CORP_BOSS = 5004;
    /// <summary> 军团红包功能 </summary>
    public const int FUN_TYPE_CORP_RED_PACKET = 4025;
    /// <summary> 家族弹劾按钮 </summary>
    public const int FUN_TYPE_FAMILY_IMPEACH_BTN_SHOW = 5005;
    #endregion

    /// <summary> 玩家状态 </summary>
    public const int FUN_TYPE_PLAYER_STATE = 6000;

    /// <summary> 玩家特权 </summary>
    public const int FUN_TYPE_PLAYER_PRIVILEGE = 6001;

    /// <summary> VIP商店限时魂将 </summary>
    public const int FUN_TYPE_VIP_SHOP_ITEM_FRAGMENT = 8000;
    /// <summary> VIP商店限时装备 </summary>
    public const int FUN_TYPE_VIP_SHOP_ITEM_EQUIP = 8001;
    /// <summary> 抽法豪华抽 </summary>
    public const int FUN_TYPE_LOTTERY_EQUIP_EXTREME = 8002;

    /// <summary> 兵书强化 </summary>
    public const int FUN_TYPE_VIP_SHOP_ITEM_BREACH = 8003;

    /// <summary> 名将会 </summary>
    public const int FUN_TYPE_GENERALS_MAP = 9000;

    /// <summary> 活动找回 </summary>
    public const int FUN_TYPE_ACTIVITY_BACK_FIND = 10000;

    /// <summary> 体力找回 </summary>
    public const int FUN_TYPE_STRENGTH_BACK_FIND = 10001;

    /// <summary> 玩法找回 </summary>
    public const int FUN_TYPE_PROACTIVE_BACK_FIND = 10002;

    /// <summary>
    /// Besides naming a feature, this value is the lower bound used by GetWorldActiveFunOpenList:
    /// every row whose nID is 100000 or more is returned there. Changing it moves that boundary.
    /// </summary>
    public const int FUN_TYPE_LOTTERY_MONEY = 100000;

    #endregion



    public bool IsNeedConvertEncoding()
    {
        // Returns true unconditionally; the answer does not depend on the file.
        return true;
    }

    public void LoaderConfig()
    {
        // Hands only the file name to the inherited loader; the parsing of bytes into the map
        // happens in LoaderSuccess.
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csv = new CSVFileHelper();
        // A failed parse returns before Clear, so a previously loaded table stays usable instead
        // of being wiped.
        bool ret = csv.open(buf);
        if (!ret)
            return;

        // Cleared before refilling so that rows deleted from the file do not survive a reload.
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CFunOpenUnitConfig unit = new CFunOpenUnitConfig();
            unit.Init(item.Value);
            // Rows with a repeated nID are resolved in AppendConfigData, where the later one
            // replaces the earlier.
            AppendConfigData(unit);
        }
    }
    public void AppendConfigData(CFunOpenUnitConfig unit)
    {

        // A duplicate nID overwrites the stored unit rather than throwing, as Dictionary.Add
        // would, so the last unit appended wins.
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
    /// Direct lookup by feature ID; returns null when the CSV has no row for that ID.
    /// </summary>
    public CFunOpenUnitConfig GetFunOpenConfigUnit(int nFunType)
    {
        if (mapConfig.ContainsKey(nFunType))
        {
            return mapConfig[nFunType];
        }
        return null;
    }

    /// <summary>
    /// Finds the nearest unlock the player has not reached. A row qualifies if its level
    /// requirement is above nowLev, or, failing that, if its dungeon requirement is above
    /// nDuplicateStep. Qualifying rows are sorted by SortFunOpen and the first is returned, or null
    /// if none qualify. Example: nowLev 10, nDuplicateStep 20; row A needs level 12 and dungeon 0,
    /// row B needs level 5 and dungeon 30. Both qualify, B sorts first on level 5, so B is
    /// returned.
    /// </summary>
    public CFunOpenUnitConfig GetFunOpenConfigByLevel(int nowLev, int nDuplicateStep = 0)
    {
        List<CFunOpenUnitConfig> lstResult = new List<CFunOpenUnitConfig>();
        foreach (KeyValuePair<int, CFunOpenUnitConfig> funOpen in mapConfig)
        {
            if (funOpen.Value.nUnlockLevel > nowLev)
            {
                lstResult.Add(funOpen.Value);
            }else if (funOpen.Value.nUnlockDuplicateID > nDuplicateStep) {
                lstResult.Add(funOpen.Value);
            }
        }
        // List.Sort is not stable, so rows equal on both keys may come back in either order.
        lstResult.Sort(SortFunOpen);
        if (lstResult.Count > 0)
            return lstResult[0];
        return null;
    }

    /// <summary>
    /// 功能是否是未开启
    /// </summary>
    /// <param name="nFunID"></param>
    /// <returns></returns>
    public bool IsLocked(int nFunID)
    {
        CFunOpenUnitConfig tempConfig;
        if (mapConfig.TryGetValue(nFunID, out tempConfig))
        {
            // True only when a row exists and its nEntranceTwist is 0. An ID with no row counts as
            // not locked and returns false.
            return tempConfig.nEntranceTwist == 0;
        }
        return false;
    }

    //  升序排列
    int SortFunOpen(CFunOpenUnitConfig f1, CFunOpenUnitConfig f2)
    {
        if (f1.nUnlockLevel > f2.nUnlockLevel)
        {
            return 1;
        }else if (f1.nUnlockLevel < f2.nUnlockLevel)
        {
            return -1;
        }

        if (f1.nUnlockDuplicateID > f2.nUnlockDuplicateID)
        {
            return 1;
        }else if (f1.nUnlockDuplicateID < f2.nUnlockDuplicateID)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Returns the first row met while enumerating the dictionary whose dungeon requirement equals
    /// the argument, or null. If several rows share that value, which one comes back is not fixed
    /// by this code.
    /// </summary>
    public CFunOpenUnitConfig GetFunOpenConfigByDuplicateID(int nNormalDuplicateProcess)
    {
        foreach (KeyValuePair<int, CFunOpenUnitConfig> funOpen in mapConfig)
        {
            if (funOpen.Value.nUnlockDuplicateID == nNormalDuplicateProcess)
                return funOpen.Value;
        }
        return null;
    }

    public List<CFunOpenUnitConfig> GetCorpFunOpen()
    {
        List<CFunOpenUnitConfig> lstResult = new List<CFunOpenUnitConfig>();
        foreach (KeyValuePair<int, CFunOpenUnitConfig> funOpen in mapConfig)
        {
            // Any positive corps-level requirement counts; rows with 0 or a negative value are
            // left out.
            if (funOpen.Value.nUnlockCorpLevel > 0)
                lstResult.Add(funOpen.Value);
        }
        return lstResult;
    }

    /// <summary>
    /// 获得军职开启功能表
    /// </summary>
    public List<CFunOpenUnitConfig> GetGongXunFunOpenList()
    {
        List<CFunOpenUnitConfig> funList = new List<CFunOpenUnitConfig>();

        foreach (KeyValuePair<int, CFunOpenUnitConfig> fun in mapConfig)
        {
            // Same test as GetCorpFunOpen, but on nUnlockTitleLevel; the result is a new list
            // built on each call.
            if (fun.Value.nUnlockTitleLevel > 0)
                funList.Add(fun.Value);
        }
        return funList;
    }

    /// <summary>
    /// 根据军爵类型获取开启的功能列表
    /// </summary>
    /// <param name="nPeerageTypeID"></param>
    /// <returns></returns>
    public List<CFunOpenUnitConfig> GetFunOpenByPeerageTypeID(int nPeerageTypeID)
    {
        List<CFunOpenUnitConfig> funList = new List<CFunOpenUnitConfig>();

        foreach (KeyValuePair<int, CFunOpenUnitConfig> fun in mapConfig)
        {
            // nUnlockTitleLevel is compared to the peerage type ID, so the same column serves as
            // both. Passing 0 returns every row without a title requirement.
            if (fun.Value.nUnlockTitleLevel == nPeerageTypeID)
                funList.Add(fun.Value);
        }
        return funList;
    }

    /// <summary>
    /// 军爵类型是否存在开启功能
    /// </summary>
    /// <param name="nPeerageTypeID"></param>
    /// <returns></returns>
    public bool IsHasFunOpenByPeeragetTypeID(int nPeerageTypeID)
    {
        // Same predicate as GetFunOpenByPeerageTypeID, but it stops at the first match instead of
        // building a list.
        foreach (var item in mapConfig)
        {
            if (item.Value.nUnlockTitleLevel == nPeerageTypeID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 获取世界争霸运营活动开启列表
    /// </summary>
    /// <returns></returns>
    public List<CFunOpenUnitConfig> GetWorldActiveFunOpenList()
    {
        List<CFunOpenUnitConfig> funList = new List<CFunOpenUnitConfig>();

        foreach (var item in mapConfig)
        {
            // Selects by ID range rather than by any column of the row; see the bound at
            // FUN_TYPE_LOTTERY_MONEY.
            if (item.Value.nID >= FUN_TYPE_LOTTERY_MONEY)
                funList.Add(item.Value);
        }
        return funList;
    }

    /// <summary>
    /// Picks the next feature to advertise. Rows are dropped if they are null, have priority 0, or
    /// are already open for the current player according to CData.playerInfo. The rest are sorted
    /// by ascending nPriority, and the first one with a level, dungeon or title condition is
    /// returned. Example: unopened rows with priority 1 and no conditions, and priority 3 needing
    /// level 20, give the priority-3 row. The result changes as the player's state changes.
    /// </summary>
    public CFunOpenUnitConfig GetNextOpenConfig()
    {
        List<CFunOpenUnitConfig> temp = new List<CFunOpenUnitConfig>();
        foreach (var funOpen in mapConfig)
        {
            if (funOpen.Value == null || funOpen.Value.nPriority == 0)
                continue;
            if (CData.playerInfo.IsFunOpen(funOpen.Value.nID))
                continue;
            else
                temp.Add(funOpen.Value);
        }
        // Lower nPriority comes first; rows with equal priority may come out in either order,
        // because List.Sort is unstable.
        temp.Sort((CFunOpenUnitConfig l, CFunOpenUnitConfig r) => { return l.nPriority.CompareTo(r.nPriority); });

        for (int i = 0; i < temp.Count; i++)
        {
            var item = temp[i];
            bool isHasLevelCondition = item.nUnlockLevel != 0 || item.nUnlockDuplicateID != 0 || item.nUnlockTitleLevel != 0;
            if (isHasLevelCondition)//有等级解锁条件
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list of the stored units; adding or removing entries in it does not touch the
    /// map, but the units themselves are shared.
    /// </summary>
    public List<CFunOpenUnitConfig> GetAllFunOpenConfig()
    {
        List<CFunOpenUnitConfig> list = new List<CFunOpenUnitConfig>();
        foreach (var item in mapConfig)
        {
            list.Add(item.Value);
        }
        return list;
    }

    public CFunOpenUnitConfig GetFunOpenByPrivilegeTypeID(int nPrivilegeTypeID)
    {
        foreach (var funOpen in mapConfig)
        {
            // First row met in enumeration whose nUnlockTitleRight matches; null when none does.
            if (funOpen.Value.nUnlockTitleRight == nPrivilegeTypeID)
            {
                return funOpen.Value;
            }
        }
        return null;
    }

    public string GetNameByID(int nFunOpenID)
    {
        // Reuses GetFunOpenConfigUnit; a missing ID yields an empty string rather than null, so
        // callers can display the result directly.
        CFunOpenUnitConfig config = GetFunOpenConfigUnit(nFunOpenID);
        if (config != null)
        {
            return config.strFunName;
        }
        else
        {
            return string.Empty;
        }
    }
}
