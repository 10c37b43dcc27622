/*
 * Loads activity definitions from activity_type.csv into a map keyed by activity ID and answers
 * queries over them. Queries look up rows by ID, by activity type or by layout, and some serve the
 * open-server rush shops and the seven-day carnival. Searches by type or layout scan the whole
 * map, so when several rows share a type, the first one in enumeration order is returned. Some
 * queries also read the player's live activity data through CData.active, or the award table
 * through CConfig.Award, so those must be loaded as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class CActivityTypeConfig : SingletonConfig<CActivityTypeConfig>, IConfigLoader
{
    public enum ACTIVITY_TIME_TYPE
    {
        ACTIVITY_TIME_TYPE_PERMANENT = 0,				//永久
        ACTIVITY_TIME_TYPE_OPEN_SERVER = 1,				//开服几日
        ACTIVITY_TIME_TYPE_DAY_BETWEEN = 2,				//多日
        ACTIVITY_TIME_TYPE_TIME_BETWEEN = 3,			//时间段
        ACTIVITY_TIME_TYPE_CREATE_PLAYER = 4,           //创建角色后
        ACTIVITY_TIME_TYPE_TIME_CYCLE = 5,              //周期时间

        ACTIVITY_TIME_TYPE_IGNORE = 100,                //时间相关活动忽略区
    }

    public enum ACTIVITY_COMPARE_RULE
    {
        ACTIVITY_COMPARE_RULE_NULL = 0,					//比较规则:空
        ACTIVITY_COMPARE_RULE_GREATER = 1,				//比较规则:大于
        ACTIVITY_COMPARE_RULE_LESS = 2,					//比较规则:小于
        ACTIVITY_COMPARE_RULE_EQUAL = 3,				//比较规则:等于
        ACTIVITY_COMPARE_RULE_BIT_AND = 4,				//比较规则:位运算与
    }

    /// <summary>
    /// GetSevenCarnivalActivity treats values from 211 up to, but not including, 280 as carnival
    /// tasks. GetFinalAwardUnitConfig reads its award from the row of type 280.
    /// </summary>
    public enum ACTIVITY_TYPE
    {
        ACTIVITY_TYPE_LOGINS = 1,						//累计登录
        ACTIVITY_TYPE_PAY_TOTAL = 2,					//累计充值
        ACTIVITY_TYPE_DAY_PAY_TOTAL = 3,				//单日充值
        ACTIVITY_TYPE_CONSUME_TOTAL = 4,				//累计消费
        ACTIVITY_TYPE_DAY_CONSUME_TOTAL = 5,			//单日消费
        ACTIVITY_TYPE_SINGLE_PAY = 6,					//单笔充值
        ACTIVITY_TYPE_DUPLICATE_STAR = 7,				//通关副本评星
        ACTIVITY_TYPE_DUPLICATE_STEP = 8,				//通关副本关卡
        ACTIVITY_TYPE_ACTIVITY_DAYS = 9,				//活动天数
        ACTIVITY_TYPE_PLAYER_LEV = 10,					//玩家等级
        ACTIVITY_TYPE_ITEM_STRENGTH_LEV = 11,			//装备打造副本等级
        ACTIVITY_TYPE_ARENA_RANK = 12,					//竞技场排名
        ACTIVITY_TYPE_TITLE_RANK = 13,					//封号排名
        ACTIVITY_TYPE_DRAW_GENERALS_AMOUNT = 14,		//累计抽武将次数
        ACTIVITY_TYPE_DRAW_ITEM_AMOUNT = 15,			//累计抽装备次数
        ACTIVITY_TYPE_START_FUND_BUY = 16,				//成长基金
        ACTIVITY_TYPE_ALL_PLAYERS_WELFARE = 17,			//全民福利
        ACTIVITY_TYPE_FIRST_PAY = 18,					//首次充值
        ACTIVITY_TYPE_WANHUAYAN = 20,					//万话言
        ACTIVITY_TYPE_PLAYER_FORCE = 23,				//玩家战力
        ACTIVITY_TYPE_PLAYER_FORCE_RANK = 24,			//战力排行
        ACTIVITY_TYPE_PLAYER_COST = 25,					//消耗活动
        ACTIVITY_TYPE_PLAYER_COST_RANK = 26,			//消耗榜
        ACTIVITY_TYPE_RECRUIT_DISCOUNT = 41,			//累计招将
        ACTIVITY_TYPE_COPY_DOUBLE = 42,					//副本双倍
        ACTIVITY_TYPE_COPY_TIME = 43,					//副本开始
        ACTIVITY_TYPE_RECRUIT = 44,						//招募活动

        ACTIVITY_TYPE_CONSUME_COIN = 46,				//消费铜币
        
        ACTIVITY_TYPE_EQUIP = 47,						//装备活动
        ACTIVITY_TYPE_LOTTERY_MONEY = 49,                   //消费充值活动
        ACTIVITY_TYPE_EQUIP_EXTREME = 50,               //装备福利

        ACTIVITY_TYPE_NEW_AWARD_1 = 51,					//签到
        ACTIVITY_TYPE_NEW_AWARD_2 = 52,					//月卡
        ACTIVITY_TYPE_NEW_AWARD_3 = 53,					//VIP
        ACTIVITY_TYPE_NEW_AWARD_4 = 54,					//等级礼包
        ACTIVITY_TYPE_NEW_AWARD_5 = 55,					//补领签到
        ACTIVITY_TYPE_NEW_AWARD_6 = 56,					//补领月卡
        ACTIVITY_TYPE_DRAW_CRICLE_EMONEY = 57,          //元宝千人日抽
        ACTIVITY_TYPE_DRAW_CRICLE_COIN = 58,            //铜币千人日抽
        ACTIVITY_TYPE_AWAKE_BOX_POINT = 59,             //觉醒宝箱累计分数
        ACTIVITY_TYPE_AWAKE_BOX_RANK = 60,              //觉醒宝箱分数排行榜
        ACTIVITY_TYPE_NEW_TIME_1 = 61,                  //复活甲
        ACTIVITY_TYPE_NEW_TIME_2 = 62,                  //玩家充值
        ACTIVITY_TYPE_NEW_TIME_3 = 63,                  //不死神甲
        ACTIVITY_TYPE_NEW_TIME_4 = 64,                  //体验VIP

        NORMAL_DUPLICATE_BATTLE = 71,                   //普通副本战力榜
        ESSENCE_DUPLICATE_BATTLE = 72,                  //精英副本战力榜
        EXPEDITION = 73,                                //国战战力榜
        WORLD_BOSS = 74,                                //通天殿战力榜


        ACTIVITY_TYPE_PAY_FIRST_TOTAL  = 100,			//充值首充与追加类型
        ACTIVITY_TYPE_CONTINUE_CHARGE_COPY = 101,       //充值连续充值
        ACTIVITY_TYPE_CONTINUE_CHARGE = 105,            //连续充值类型


        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY1 = 111, //开服抢购第1天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY2 = 112, //开服抢购第2天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY3 = 113, //开服抢购第3天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY4 = 114, //开服抢购第4天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY5 = 115, //开服抢购第5天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY6 = 116, //开服抢购第6天
        ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY7 = 117, //开服抢购第7天

        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY1 = 121,       //开服半价第1天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY2 = 122,       //开服半价第2天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY3 = 123,       //开服半价第3天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY4 = 124,       //开服半价第4天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY5 = 125,       //开服半价第5天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY6 = 126,       //开服半价第6天
        ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY7 = 127,       //开服半价第7天

        ACTIVITY_TYPE_COLLECT_AWARD_PAGE1 = 131,        //开服集字赠送活动1页
        ACTIVITY_TYPE_COLLECT_AWARD_PAGE2 = 132,        //开服集字赠送活动2页
        ACTIVITY_TYPE_COLLECT_AWARD_PAGE3 = 133,        //开服集字赠送活动3页

        ACTIVITY_TYPE_NEW_AWARD_1_NEW = 151,            //新版每日签到一号活动类型
        ACTIVITY_TYPE_NEW_AWARD_3_NEW = 153,            //新版VIP礼包,全部购买
        ACTIVITY_TYPE_NEW_AWARD_4_NEW = 154,            //新版升级礼包


        ACTIVITY_TYPE_OPEN_SERVER_LEV = 211,			//开服活动:图鉴卡牌等级达成活动
        ACTIVITY_TYPE_OPEN_SERVER_NORMAL_DUPLICATE = 212,	//开服活动:普通副本打关卡最高关
        ACTIVITY_TYPE_OPEN_SERVER_ESSENSE_DUPLICATE = 213,   //开服活动:精英副本打关卡最高关

        ACTIVITY_TYPE_OPEN_SERVER_EQUIP_STRENGTH = 221,     //开服活动:装备强化
        ACTIVITY_TYPE_OPEN_SERVER_EQUIP_QUALITY = 222,      //开服活动:装备品质
        ACTIVITY_TYPE_OPEN_SERVER_EQUIP_STAR = 223,         //开服活动:装备星级
        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_WEAPON_STAR_TOTAL = 224,     //单张卡牌武器星级总数
        ACTIVITY_TYPE_OPEN_SERVER_EQUIP_STAR_TOTAL = 225,   //单张卡牌武器星级数,数量

        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_LEV = 231,		//开服活动:武将强化
        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_QUALITY = 232,	//开服活动:武将品质
        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_STAR = 233,		//开服活动:武将星级
        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_RANK = 234,		//开服活动:武将进阶

		ACTIVITY_TYPE_OPEN_SERVER_GENERALS_WEAPON = 236,//开服活动:武将开启武器
        ACTIVITY_TYPE_OPEN_SERVER_GENERALS_APTITUDE = 237,  //武将天赋达到情况
        ACTIVITY_TYPE_OPEN_SERVER_TREASURE_STRENGTH = 241,  //宝物强化
		ACTIVITY_TYPE_OPEN_SERVER_TREASURE_QUALITY = 242,   //宝物品质
		ACTIVITY_TYPE_OPEN_SERVER_TREASURE_STAR = 243,      //宝物星级
		ACTIVITY_TYPE_OPEN_SERVER_TREASURE_WASH = 244,      //宝物洗练

        ACTIVITY_TYPE_OPEN_SERVER_TREASURE_DUPLICATE = 251, //历代装宝战力
        ACTIVITY_TYPE_OPEN_SERVER_RANK_DUPLICATE = 252,    //装宝副本战力榜
        ACTIVITY_TYPE_OPEN_SERVER_RANK_LONG = 253,          //万里长征战力榜

		ACTIVITY_TYPE_OPEN_SERVER_ARENA_GROUP = 273,       //竞技场复仇次数
		ACTIVITY_TYPE_OPEN_SERVER_ARENA_RANK = 274,       //竞技场名次

		ACTIVITY_TYPE_OPEN_SERVER_COMPLIETE = 280,          //开服盛典
    }

    public enum ACTIVITY_LAYOUT_TYPE
    {
        ACTIVITY_LAYOUT_TYPE_9 = 9,						//布局类型9 公告栏
    }

    /// <summary>
    /// Rush-shop layouts are built on this base: layout 111 (base + 1) is the open-server rush shop
    /// and layout 121 (base + 11) is the half-price shop.
    /// </summary>
    public const int MAX_LAYOUT_TYPE = 110;                 //开服活动或者7日活动的最大排列

    public string strFileName = "activity_type.csv";
    public const int kActiveFlagNew = 100;

    /// <summary>
    /// Keyed by each row's nID. A later row with the same ID replaces the earlier one.
    /// </summary>
    private Dictionary<int, CActivityTypeUnitConfig> mapConfig = new Dictionary<int, CActivityTypeUnitConfig>();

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
        CSVFileHelper data = new CSVFileHelper();
        bool results = data.open(buf);
        // A failed parse returns before Clear, so the previous map stays in use.
        if (results == false)
        {
            return;
        }

        mapConfig.Clear();
        foreach (var item in data.mapData)
        {
            CActivityTypeUnitConfig unit = new CActivityTypeUnitConfig();
            unit.Init(item.Value);
            if (mapConfig.ContainsKey(unit.nID))
            {
                mapConfig[unit.nID] = unit;
            }
            else
            {
                mapConfig.Add(unit.nID, unit);
            }
        }
    }

    /// <summary>
    /// Direct map lookup by activity ID. Returns null when the ID is absent.
    /// </summary>
    public CActivityTypeUnitConfig GetActiveConfigByID(int nActiveID)
    {
        if (true == mapConfig.ContainsKey(nActiveID))
            return mapConfig[nActiveID];

        return null;
    }

    /// <summary>
    /// Linear scan that returns the first entry, in enumeration order, whose nActivityType matches.
    /// Returns null if none does.
    /// </summary>
    public CActivityTypeUnitConfig GetActiveConfigByTypeID(int nActiveTypeID)
    {
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
           if(item.Value.nActivityType == nActiveTypeID)
           {
               return item.Value;
           }
        }
        
        return null;
    }

    /// <summary>
    /// Returns the nPicture of the first-pay activity row, or 0 when no such row is loaded.
    /// </summary>
    public int GetFirstChargeModelID()
    {
        int nModelID = 0;
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID((int)ACTIVITY_TYPE.ACTIVITY_TYPE_FIRST_PAY);
        if (tyActiveConfig != null)
        {
            nModelID = tyActiveConfig.nPicture;
        }
        return nModelID;
    }



    /// <summary>
    /// Same scan as GetActiveConfigByTypeID: the first entry of the given type, or null.
    /// </summary>
    public CActivityTypeUnitConfig GetFirstActiveConfigByType(int nActiveType)
    {
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nActivityType == nActiveType)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// 七天嘉年华 整个布局的配置
    /// </summary>
    /// <param name="nLayout"></param>
    /// <returns></returns>
    public List<CActivityTypeUnitConfig> GetSevenCarnivalActivityByLayout(int nLayout)
    {
        // Collects every entry whose nLayoutType equals nLayout. An unknown layout gives an empty
        // list rather than null.
        List <CActivityTypeUnitConfig> list = new List<CActivityTypeUnitConfig>();
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nLayoutType==nLayout)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }


    /// <summary>
    /// The day is nData / 10 using integer division, so a row matches when its own nData falls in
    /// the same block of ten. For example, nData 23 gives day 2 and matches rows in the given
    /// layout with nData 20 to 29.
    /// </summary>
    public List<CActivityTypeUnitConfig> GetRushShopConfig(int nLayout,int nData)
    {     
        List<CActivityTypeUnitConfig> list = new List<CActivityTypeUnitConfig>();
        int nCurLimitDay=nData/10;
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nLayoutType == nLayout)
            {
                int nLimitDay = item.Value.nData / 10;
                if (nLimitDay==nCurLimitDay)
                {
                    list.Add(item.Value);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the row of type nType whose nData is exactly day * 10 + 1. For nData 23 that is the
    /// row with nData 21. Returns null if no such row exists.
    /// </summary>
    public CActivityTypeUnitConfig GetRushShopLastConfig(int nType, int nData)
    {
        int nCurLimitDay = nData / 10;

        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nActivityType == nType)
            {
                int targetData = nCurLimitDay * 10 + 1;
                if (targetData == item.Value.nData)
                {
                    return item.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Open-server rush shop entries are those in layout 111 (MAX_LAYOUT_TYPE + 1). The list
    /// follows enumeration order.
    /// </summary>
    public List<CActivityTypeUnitConfig> GetRushShop()
    {
        List <CActivityTypeUnitConfig> list = new List<CActivityTypeUnitConfig>();
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if(item.Value.nLayoutType == MAX_LAYOUT_TYPE+1)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Half-price shop entries are those in layout 121 (MAX_LAYOUT_TYPE + 11).
    /// </summary>
    public List<CActivityTypeUnitConfig> GetSevenRushShop()
    {
        List<CActivityTypeUnitConfig> list = new List<CActivityTypeUnitConfig>();
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nLayoutType == MAX_LAYOUT_TYPE + 11)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Starts with the first half-price day-1 config as a fallback. It is then replaced by each
    /// layout-121 entry in the same ten-block day as nData for which the player has live activity
    /// data, so the last such entry in enumeration order is returned. The result is null if no
    /// day-1 row exists and nothing matches.
    /// </summary>
    public CActivityTypeUnitConfig GetCurSevenRuchShop(int nData)
    {
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID((int)ACTIVITY_TYPE.ACTIVITY_TYPE_SEVEN_RUSH_SHOP_DAY1);
        int nCurLimitDay = nData / 10;
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nLayoutType == MAX_LAYOUT_TYPE + 11 && nCurLimitDay == item.Value.nData / 10 && CData.active.GetActiveDataByID(item.Value.nID) != null)
            {
                tyActiveConfig = item.Value;
            }
        }
        return tyActiveConfig;
    }

    /// <summary>
    /// Same selection as GetCurSevenRuchShop, applied to the open-server rush shop. The fallback is
    /// the day-1 rush shop config and the candidates are layout-111 entries.
    /// </summary>
    public CActivityTypeUnitConfig GetCurRuchShop(int nData)
    {
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID((int)ACTIVITY_TYPE.ACTIVITY_TYPE_OPEN_SERVER_RUSH_SHOP_DAY1);
        int nCurLimitDay = nData / 10;
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nLayoutType == MAX_LAYOUT_TYPE+1 && nCurLimitDay == item.Value.nData/10&& CData.active.GetActiveDataByID(item.Value.nID)!= null)
            {
                tyActiveConfig = item.Value;
            }
        }
        return tyActiveConfig;
    }

    /// <summary>
    /// 判断时间类型是否过期
    /// </summary>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public bool isTimeUpData(int nTime)
    {
        // Returns true as soon as any loaded entry reports true from its own isTimeUpData for
        // nTime. An empty map gives false.
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.isTimeUpData(nTime) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取开服盛典的 数据,data1对应 固定的奖励ID
    /// </summary>
    /// <returns></returns>
    public CAwardUnitConfig GetFinalAwardUnitConfig()
    {
        // Returns null when no row of type 280 exists. Otherwise the loop leaves temp at the last
        // award in the list returned for nAwardType0, so that final entry is returned, and an
        // empty list gives null.
        CAwardUnitConfig temp = null;
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID((int)ACTIVITY_TYPE.ACTIVITY_TYPE_OPEN_SERVER_COMPLIETE);
        if (tyActiveConfig == null)
        {
            return null;
        }

        List<CAwardUnitConfig> listAwardConfig = CConfig.Award.GetAwardByTypeID(tyActiveConfig.nAwardType0);

        for (int i = 0; i < listAwardConfig.Count; i++)
        {
            temp = listAwardConfig[i];
        }
        return temp;
    }

    /// <summary>
    /// 获取七天嘉年华的 数据
    /// </summary>
    /// <returns></returns>
    public List<CActivityTypeUnitConfig> GetSevenCarnivalActivity()
    {
        // Picks one activity type per layout among the carnival types, 211 up to but not including
        // 280. Each layout is compared only with the previous kept entry, so a layout that
        // reappears after a different one is added again.
        List<CActivityTypeUnitConfig> list = new List<CActivityTypeUnitConfig>();
        List<int> activityTypeList = new List<int> ();
        // Because the start value is 0, an entry with nLayoutType 0 is skipped until another
        // layout has been seen.
        int lastLayout = 0;
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            CActivityTypeUnitConfig tyActiveConfig = item.Value;
            if (tyActiveConfig == null) continue;

            if (tyActiveConfig.nActivityType>=(int)ACTIVITY_TYPE.ACTIVITY_TYPE_OPEN_SERVER_COMPLIETE)
            {
                continue;
            }

            if (tyActiveConfig.nActivityType < (int)ACTIVITY_TYPE.ACTIVITY_TYPE_OPEN_SERVER_LEV)
            {
                continue;
            }

            if (lastLayout == tyActiveConfig.nLayoutType) continue;
            lastLayout = tyActiveConfig.nLayoutType;
            activityTypeList.Add (tyActiveConfig.nActivityType);
        }

        // Each collected type is resolved again through GetActiveConfigByTypeID. That returns the
        // first entry of the type, which need not be the entry that was seen in the loop above.
        for (int i = 0; i < activityTypeList.Count; i++)
        {
            CActivityTypeUnitConfig tyActiveConfig = GetActiveConfigByTypeID (activityTypeList[i]);

            if (tyActiveConfig != null)
            {
                list.Add(tyActiveConfig);    
            }
        }
        return list;
    }

    /// <summary>
    /// Returns 0 unless the player has live activity data for this type and a config row of the
    /// type exists. In that case the row's nData is the count.
    /// </summary>
    public int GetCopyDoubleTimes( int nTypeID)
	{
		CActiveUnitData temp = CData.active.GetActiveData(nTypeID);
        if (temp == null)
        {
            return 0;
        }
        
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID(nTypeID);

        if (tyActiveConfig != null)
        {
            return tyActiveConfig.nData;

        }
        return 0;

    }
	
	/// <summary>
	/// nData is read as a percentage, so 200 gives a multiplier of 2.0. Returns 1.0, meaning no
	/// change, when the activity is not live or has no config row.
	/// </summary>
	public float GetCopyDoubleAward( int nTypeID)
	{
		CActiveUnitData temp = CData.active.GetActiveData(nTypeID);
		if(temp == null)
		{
			return 1.0f;
		}
        CActivityTypeUnitConfig tyActiveConfig = this.GetActiveConfigByTypeID(nTypeID);

        if (tyActiveConfig != null)
        {
            return tyActiveConfig.nData/100.0f;

        }
        return 1.0f;
	}

    /// <summary>
    /// 获取所有页面type类型
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllActivePageType()
    {
        // Returns the activity IDs, not the types, of every entry with a nonzero nDisplay, in
        // enumeration order.
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, CActivityTypeUnitConfig> item in mapConfig)
        {
            if (item.Value.nDisplay!=0)
            {
                list.Add(item.Value.nID);
            }
        }
        return list;
    }

    /// <summary>
    /// Same lookup as GetActiveConfigByID: the entry for nID, or null.
    /// </summary>
    public CActivityTypeUnitConfig GetActivityConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

}
