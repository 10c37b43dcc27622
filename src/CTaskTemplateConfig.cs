/*
 * Holds the task type and requirement codes used by the task logic, and loads task_template.csv
 * into a map keyed by task nID. LoaderSuccess clears the map and both random-name lists, then
 * builds one CTaskTemplateUnitConfig per CSV row. AppendTaskTemplateData stores each unit and
 * collects the names of action and city tasks whose nQuery is 4. The lookup methods scan the map
 * by ID, task type or requirement type. GetTotalDayTaskScore combines this map with the award
 * config and the player's task data, so those must be loaded before it is called.
 */
using System.Collections.Generic;


public class CTaskTemplateConfig : SingletonConfig<CTaskTemplateConfig>, IConfigLoader
{
	#region  每日任务逻辑数据
	//任务类型
	public const int  TYPE_NONE           =0;//空任务，每日任务重置后，用于占位
	public const int  TYPE_MAIN           =1;//主线任务
	public const int  TYPE_FEED           =2;//常规副本
	public const int  TYPE_DAY            =3;//每日任务
	public const int  TYPE_ACTION         =4;//交互任务
	public const int  TYPE_MAP_EVENT      =5;//副本地图事件
	public const int  TYPE_CORP           =6;//军团任务
	public const int  TYPE_CITY_TASK      =7;//公会任务
	public const int  TYPE_AHIEVE         =8;//成就任务
    public const int  TASK_TYPE_GROW      =9;//成长任务
    /// <summary>
    /// Codes 11 to 14 are the ones placed in TaskSpecificTimeSet below.
    /// </summary>
    public const int TASK_TYPE_NORMAL_DUPLICATE = 11;
    public const int TASK_TYPE_ESSENSE_DUPLICATE = 12;
    public const int TASK_TYPE_EXPEDITION = 13;
    public const int TASK_TYPE_WORLD_BOSS = 14;  
    


	/*每日任务：条件检查类型*/
	public const int EVERYDAY_TASK_REQUIRE_LUCKY_DRAW_ITEM				=101;//为铁匠铺抽1次奖励
	public const int EVERYDAY_TASK_REQUIRE_LUCKY_DRAW_GENERALS			=102;//为武将回廊抽1次奖励
	public const int EVERYDAY_TASK_REQUIRE_TYPE_NORMAL_DUPLICATE_TIMES	=103;//征战n次
	public const int EVERYDAY_TASK_REQUIRE_TYPE_ARENA					=104;//竞技场n次
	public const int EVERYDAY_TASK_REQUIRE_TYPE_ITEM_STRENGTH			=105;//装备n强化
	public const int EVERYDAY_TASK_REQUIRE_TYPE_ITEM_COMPOSE			=106;//装备n合成
	public const int EVERYDAY_TASK_REQUIRE_TYPE_PROACTIVE				=107;//领取1次定时赠送的体力，领取x次定时赠送的体力
	public const int EVERYDAY_TASK_REQUIRE_TYPE_MONTH_CARD				=108;//支付大月卡（SELVIVIKGameSetting中的MONTH_CARD取得月卡牛id）
	public const int EVERYDAY_TASK_REQUIRE_TYPE_ALL_LIFE_CARD			=109;//支付终身卡（SELVIVIKGameSetting中的ALL_LIFE_CARD）
	public const int EVERYDAY_TASK_REQUIRE_TYPE_GONG_XUN				=110;//获得n点功勋
	public const int EVERYDAY_TASK_REQUIRE_TYPE_ARMY_TYPE_SCIENCE		=111;//科技自习n时长
	public const int EVERYDAY_TASK_REQUIRE_TYPE_TREASURE_STRENGTH		=112;//神器强化n次
    public const int EVERYDAY_TASK_REQUIRE_TYPE_SINGLE_BOSS_FIGHT       =113;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_TEAM_FIGHT              =114;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_BGMZ_FIGHT              =115;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_TREASURE_FIGHT          =116;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_RANK_FIGHT              =117;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_MAN_ZU_FIGHT            =118;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_LOGIN                   =119;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_STRENGTH_BUY            =120;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_MONEY_BUY               =121;
    public const int EVERYDAY_TASK_REQUIRE_TYPE_ESSENSE_DUPLICATE_TIMES =122;
    public const int EVERYDAY_TASK_ERQUIRE_TYPE_CORP_DONATION			=123;//军团
    public const int EVERYDAY_TASK_REQUIRE_TYPE_GENERALS_LEVEL          =125;//武将升级						
	public const int EVERYDAY_TASK_ERQUIRE_TYPE_PROACTIVE_BUY           =126;//体力不足到达1次确认购买体力或定时体力恢复次数
	public const int EVERYDAY_TASK_ERQUIRE_TYPE_TRADE					=127;//商队交易
	public const int EVERYDAY_TASK_ERQUIRE_TYPE_PUB                     =128;//酒馆
	public const int EVERYDAY_TASK_ERQUIRE_TYPE_CITY_TASK               =129;//公会任务
	public const int EVERYDAY_TASK_ERQUIRE_TYPE_CORP_TASK               =130;//军团任务	
	public const int EVERYDAY_TASK_ERQUIRE_VIP_CONSUME                  =131;
	public const int EVERYDAY_TASK_REQUIRE_CLOUD                        =132;
    public const int EVERYDAY_TASK_REQUIRE_MONSTER                      =133;
	/*交互任务：动态数据ID*/
    // 采集打猎
    public const int ACTION_TASK_COLLECT_HUNTING                           = 200;//在野外19~22随机地图发生该事件
    // 采集钓鱼
    public const int ACTION_TASK_COLLECT_FISH                               = 201;//在野外19~22随机地图发生该事件
    // 采集草药
    public const int ACTION_TASK_COLLECT_TREATMENT                       = 202;//在野外19~22随机地图发生该事件
    //采集放火
    public const int ACTION_TASK_COLLECT_ARSON                             = 203;
    //采集矿镐
    public const int ACTION_TASK_COLLECT_PICK                               = 204;
	//NPC对话闲聊
	public const int ACTION_TASK_TALK_COMMON							    = 300;
	//NPC对话邮件
	public const int ACTION_TASK_TALK_MAIL							        = 301;
	//NPC对话问答
	public const int ACTION_TASK_TALK_QUESTION							    = 302;
	//战斗任务
	public const int ACTION_TASK_BATTLE_COMMON							    = 400;//战斗任务
	public const int ACTION_TASK_BATTLE_SINGLE							    = 401;//单挑
    public const int ACTION_TASK_BATTLE_TEAM                                = 402;//多人战
    public const int ACTION_TASK_BATTLE_SAVE								= 403;	//保卫城池
	public const int ACTION_TASK_ITEM										= 500;//道具交接

    /*副本地图任务，动态数据ID*/
    public const int MAP_EVENT_BUFF_MINE = 2001;//金矿/铁矿
    public const int MAP_EVENT_BUFF_MONEY = 2002;//印钞机
    public const int MAP_EVENT_BATTLE = 1003;//战斗
    public const int MAP_EVENT_BUFF_CITY = 1004;//城市出售
    public const int MAP_EVENT_MOVE_GIFT = 1005;//路过响应
    public const int MAP_EVENT_TRADE = 1006;//商队交易
    public const int MAP_EVENT_MINE_OPEN = 1007;//开启矿坑
    public const int MAP_EVENT_PUB				   =1008;//酒馆接任务
	public const int MAP_EVENT_TRADE_MYSTERY_SHOP = 10001;//神秘商店
	
	//共用交互任务
	public const int MAP_EVENT_ACTION_TASK_MYSTERY_SHOP = 11001;//神秘商店
	public const int MAP_EVENT_ACTION_TASK_MONSTER = 11002;//妖怪关卡

	//配表可动态增加这个数据。只允许数字
	public static readonly HashSet<int> TaskSpecificTimeSet = new HashSet<int>(){TASK_TYPE_NORMAL_DUPLICATE,TASK_TYPE_ESSENSE_DUPLICATE,TASK_TYPE_EXPEDITION,TASK_TYPE_WORLD_BOSS};

	//历史开服天数特殊任务需要填写number，其它找配置表
	#region 开服时间活动
	public enum ACHIEVE_REQUIRE_TYPE{
		TASK_REQUIRE_TYPE_LEV = 1,//领主达到等级
		TASK_REQUIRE_TYPE_GENERALS_LUCKY_DRAW,//武将抽卡
		TASK_REQUIRE_TYPE_GENERALS_STAR,//激活n将达到x星！！！
		TASK_REQUIRE_TYPE_TITLE_GONG_XUN,//赏赐玩家到X品阶/累积达到功勋
		TASK_REQUIRE_TYPE_TITLE_LEV,//领主达到到X品阶
		TASK_REQUIRE_TYPE_TREASURE_CHART_NUM,//拥有x个神器
		TASK_REQUIRE_TYPE_TREASURE_CHART_STAR,//任意神器达到x星
		TASK_REQUIRE_TYPE_EQUIP_STRENGTH,//任意装备强化达到X级
		TASK_REQUIRE_TYPE_EQUIP_QUALITY,//任意装备达到X阶
		TASK_REQUIRE_TYPE_ARENA_WIN,//竞技场获取胜利
		TASK_REQUIRE_TYPE_ARENA_GROUP,//竞技场达到段位
		TASK_REQUIRE_TYPE_FORCE,//战斗力
		TASK_REQUIRE_TYPE_NORMAL_DUPLICATE_PASS,//通关指定副本 ，难填number2
		TASK_REQUIRE_TYPE_NORMAL_DUPLICATE_STAR,//副本达到X星 配number2
		TASK_REQUIRE_TYPE_DUPLICATE_TREASURE_RANK,//挑战神器达到X阶
		TASK_REQUIRE_TYPE_DUPLICATE_MAN_ZU_RANK,//挑战蛮族关卡达到x阶
		TASK_REQUIRE_TYPE_TITLE_GONG_XUN_CRYCLE,//周期内累计功勋
		TASK_REQUIRE_TYPE_GAIN_EMONEY,//获得元宝
		TASK_REQUIRE_TYPE_CONSUME_EMONEY,//消耗元宝
		TASK_REQUIRE_TYPE_GAIN_MONEY,//获得金币
		TASK_REQUIRE_TYPE_CONSUME_MONEY,//消耗金币
		TASK_REQUIRE_TYPE_GENERALS_STAR_AMOUNT,//数量
		TASK_REQUIRE_TYPE_GENERALS_RANK_AMOUNT,//武将突破达到x阶的个数
		TASK_REQUIRE_TYPE_EQUIP_STRENGTH_AMOUNT,//装备强化达到x级的个数
		TASK_REQUIRE_TYPE_EQUIP_QUALITY_AMOUNT,//装备达到X阶的个数
		TASK_REQUIRE_TYPE_EQUIP_STAR_AMOUNT,//装备达到X星的个数
		TASK_REQUIRE_TYPE_DUPLICATE_TOTAL_FIGHT_TIMES,//征战总次数
		TASK_REQUIRE_TYPE_ARENA_RANK,//竞技场达到x名
		TASK_REQUIRE_TYPE_ARENA_TOTAL_FIGHT_TIMES,//累计n次/竞技场完成一次挑战之后
		TASK_REQUIRE_TYPE_ARENA_SCORE,//领主武力值达到X
		TASK_REQUIRE_TYPE_LUCKY_DRAW_GENERAL_EMONEY_TEN_TIMES,//武将素材10次抽奖			
		TASK_REQUIRE_TYPE_LUCKY_DRAW_GENERAL_EMONEY_TIMES,//武将素材1次抽奖	
		TASK_REQUIRE_TYPE_LUCKY_DRAW_ITEM_EMONEY_TEN_TIMES,//物品素材10次抽奖				
		TASK_REQUIRE_TYPE_LUCKY_DRAW_ITEM_EMONEY_TIMES,//物品素材1次抽奖
		TASK_REQUIRE_TYPE_DRUNKERY_WIN_TIMES,//酒馆挑战n次
		TASK_REQUIRE_TYPE_PUBLIC_CITY_TASK_TIMES,//公会任务
		TASK_REQUIRE_TYPE_TASK_PROACTIVE_TIMES,//完成主动赠送体力任务
		TASK_REQUIRE_TYPE_WORLD_BOSS_JOIN_TIMES,//世界boss参加次数
		TASK_REQUIRE_TYPE_WORLD_BOSS_KILL_TIMES,//世界boss击杀次数
		TASK_REQUIRE_TYPE_TRADE_TIMES,//商队交易功能n次
		TASK_REQUIRE_TYPE_MEANING_QUALITY_AMOUNT,//拥有n个x阶意义
		TASK_REQUIRE_TYPE_MEANING_STAR_AMOUNT,//拥有n个x星意义
		TASK_REQUIRE_TYPE_GOLD_HEART_LEV,//神心上祭到x级
		TASK_REQUIRE_TYPE_CORPS_DONATE_TIMES,//军团捐赠x次
		TASK_REQUIRE_TYPE_ARTIFACT_REFINE_TIMES,//神器强化
		TASK_REQUIRE_TYPE_TEAM_DUPLICATE_FIGHT_TIMES,//队伍副本x次
		TASK_REQUIRE_TYPE_SECRET_DUPLICATE_TIMES,//队伍密室x次
		TASK_REQUIRE_TYPE_BOSS_FIGHT_TIMES,//单挑boss x次
		TASK_REQUIRE_TYPE_BOSS_KILL_TIMES,//单挑boss财线
		TASK_REQUIRE_TYPE_RANK_DUPLICATE_TIMES,//排名战x次
		TASK_REQUIRE_TYPE_EXPECTION_DUPLICATE_TIMES,//远征战x次
		TASK_REQUIRE_TYPE_TREASURE_DUPLICATE_TIMES,//神器挑战x次

	    #region 成长任务类型
	    //成长任务：条件检查类型
	    GROW_TASK_REQUIRE_TYPE_GENERALS_QUALITY = 40001,		//n个武将达到X阶
	    GROW_TASK_REQUIRE_TYPE_GENERALS_STAR = 40002,			//n个武将达到N星
	    GROW_TASK_REQUIRE_TYPE_GENERALSFATE = 40003,			//n个武将突破到x阶
	    GROW_TASK_REQUIRE_TYPE_GENERALS_LEV = 40004,			//n个xlv武将
	    GROW_TASK_REQUIRE_TYPE_GENERALS_RANK = 40005,			//武将突破达到x阶数量
	    GROW_TASK_REQUIRE_TYPE_LUCKY_DRAW_GENERALS = 40006,	//累计招募武将
	    GROW_TASK_REQUIRE_TYPE_ITEM_STRENGTH = 40007,			//n个装备强化达到N级
	    GROW_TASK_REQUIRE_TYPE_ITEM_QUALITY = 40008,			//n个装备达到X阶
	    GROW_TASK_REQUIRE_TYPE_ITEM_STAR = 40009,				//n个装备达到X星			
	    GROW_TASK_REQUIRE_TYPE_TITLE  = 40010,			        //玩家达到x品阶
	    GROW_TASK_REQUIRE_TYPE_GOD_HEART = 40011,              //神心等级达到x级
	    GROW_TASK_REQUIRE_TYPE_ITEM_DRAW = 40012,              //完成n次铁匠铺抽奖
	    #endregion

	    #region 主线任务
	    /* 主线任务 动态数据ID */
	    PRINCIPAL_TASK_REQUIRE_TYPE_NORMAL_DUPLICATE_PASS		 = 3001,//完成副本chapterId
	    PRINCIPAL_TASK_REQUIRE_TYPE_LUCKY_DRAW_GENERALS	     = 3002,//武将抽卡
	    PRINCIPAL_TASK_REQUIRE_TYPE_EQUIP_STRENGTH	             = 3003,//装备强化达到10级
	    PRINCIPAL_TASK_REQUIRE_TYPE_GENERALS_STAR		         = 3004,//获取武将 x将激活
	    PRINCIPAL_TASK_REQUIRE_TYPE_ARMY_ACTIVE	             = 3005,//激活军团技能
	    PRINCIPAL_TASK_REQUIRE_TYPE_GENERALS_ACTIVE	         = 3006,//武将同步率X%
	    #endregion

	    #region 每日任务
	    /* 每日任务 动态数据ID */
	    DAILY_TASK_EVENT_SPECIFY_DUPLICATE						= 45001,		//开启指定副本	
	    DAILY_TASK_EVENT_NORMAL_DUPLICATE						= 45002,		//征战	
	    DAILY_TASK_EVENT_ESSENSE_DUPLICATE						= 45003,		//经验副本	
	    DAILY_TASK_EVENT_CORPS_TASK							= 45004,		//军团任务
	    DAILY_TASK_EVENT_SECRET_DUPLICATE						= 45005,		//密室战	
	    DAILY_TASK_EVENT_RANK_FIGHT							= 45006,		//排名战	
	    DAILY_TASK_EVENT_TREASURE_FIGHT						= 45007,		//神器挑战	
	    DAILY_TASK_EVENT_TEAM_FIGHT							= 45008,		//多人战	
	    DAILY_TASK_EVENT_SINGLE_BOSS_FIGHT					= 45009,		//单挑boss关卡	
	    DAILY_TASK_EVENT_EXPEDITION_FIGHT					= 45010,		//远征战
	    DAILY_TASK_EVENT_ARENA								= 45011,		//竞技场(1：挑战/ 2：一键快速挑战)
	    DAILY_TASK_EVENT_CITY_TASK							= 45012,		//加入公会工会任务
	    DAILY_TASK_EVENT_PROACTIVE							= 45013,		//体力主动赠送
	    DAILY_TASK_EVENT_GENERALS_LEV						= 45101,		//获取指定数量XLv级以上的武将
	    DAILY_TASK_EVENT_GENERALS_STAR						= 45102, 		//n个x星武将
	    DAILY_TASK_EVENT_GENERALS_RANK						= 45103, 		//武将突破达到x阶
	    DAILY_TASK_EVENT_GENERALS_TALENT					= 45104,		//天赋升级	
	    DAILY_TASK_EVENT_ITEM_STRENGTH						= 45201, 		//装备强化x次
	    DAILY_TASK_EVENT_ITEM_STAR							= 45202, 		//装备累计x次升星/强化
	    DAILY_TASK_EVENT_ITEM_QUALITY						= 45203,		//n件大于品级x的装备
	    DAILY_TASK_EVENT_GOD_HEART							= 45301,		//神心上祭x次
	    DAILY_TASK_EVENT_TRADE								= 45401,		//商队交易
	    DAILY_TASK_EVENT_DRUNKERY							= 45402,		//挑战酒馆
	    DAILY_TASK_EVENT_CORPS_DONATE						= 45501,		//军团捐赠
	    DAILY_TASK_EVENT_LUCKY_DRAW_CORPS					= 45502,		//军机处召唤
	    DAILY_TASK_EVENT_LUCKY_DRAW_GENERALS					= 45601,		//招才纳贤（召唤武将 武将抽卡）
	    DAILY_TASK_EVENT_LUCKY_DRAW_ITEM					= 45602,		//铁匠铺抽奖
	    DAILY_TASK_EVENT_PROACTIVE_BUY						= 45603,		//(体力不足到达1次打开购买体力界面或定时体力恢复次数购买)
	    DAILY_TASK_EVENT_STRENGTH_BUY						= 45604,		//体力购买N1次
	    DAILY_TASK_EVENT_MONEY_BUY							= 45605,		//金币购买N1次
	    DAILY_TASK_EVENT_SPACE_TIME_SHOP					= 45701,		//时空商店购买n次
	    DAILY_TASK_EVENT_ARENA_SHOP							= 45702,		//竞技商店购买n次
	    DAILY_TASK_EVENT_TREASURE_CHALLENGE_SHOP			= 45703,		//神器挑战商店购买n次
	    DAILY_TASK_EVENT_CORPS_SHOP							= 45704,		//军团商店购买n次
	    DAILY_TASK_EVENT_EQUIP_CONVERT_SHOP					= 45705,		//装备兑换商店购买n次
	    DAILY_TASK_EVENT_EXPEDITION_SHOP					= 45706,		//远征商店购买n次
		DAILY_TASK_EVENT_WORLD_BOSS							= 45801,		//世界boss击杀	
	    #endregion
	}
	#endregion
	#endregion

	/// <summary>
	/// Written only by GetTotalDayTaskScore, which resets it to 0 on each call, so it holds the
	/// last computed result.
	/// </summary>
	private int totalDayTaskScore;

    //配置文件名
    public string strFileName = "task_template.csv";

    //数据词典
    Dictionary<int,CTaskTemplateUnitConfig> mapConfig = new Dictionary<int, CTaskTemplateUnitConfig>();

	//内容随机
	private List<string> m_nameList4 = new List<string>();
	/// <summary>
	/// m_nameList4 and m_nameList7 are filled only by AppendTaskTemplateData and read only by
	/// GetRandomName4 and GetRandomName7.
	/// </summary>
	private List<string> m_nameList7 = new List<string>();

	public bool IsNeedConvertEncoding()
	{
		return true;
	}

	public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}

	public void LoaderSuccess(string strFileName,byte[] buf)
	{
		//打开文件
		CSVFileHelper csv = new CSVFileHelper();
		// If the CSV fails to open, the method returns before clearing, so the map and the name
		// lists keep the data of the previous load.
		bool bIsOpenSuc = csv.open(buf);
		if(!bIsOpenSuc)
		{
			return;
		}

		//释放
		mapConfig.Clear();
		//内容随机
		m_nameList4.Clear();
		m_nameList7.Clear();
		// Rows are added in the CSV helper's map order, and a later row with an ID already seen
		// replaces the earlier unit.
		foreach (KeyValuePair<int,CSVFileHelper.stTrunkData> pair in csv.mapData) 
		{
			CTaskTemplateUnitConfig unit = new CTaskTemplateUnitConfig();
			unit.Init(pair.Value);
			AppendTaskTemplateData(unit);
		}
	}

	/// <summary>
	/// Callers can add a unit outside a load. A repeated nID replaces the map entry, but its name
	/// is still appended to a name list, so the list can hold names from both rows.
	/// </summary>
	public void AppendTaskTemplateData(CTaskTemplateUnitConfig unit)
	{
		if(mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID,unit);
		}

		//内容随机
		if(unit.nTaskType == TYPE_ACTION && unit.nQuery == 4)
		{
			m_nameList4.Add(unit.strName);
		}
		else if(unit.nTaskType == TYPE_CITY_TASK && unit.nQuery == 4) 
		{
			m_nameList7.Add(unit.strName);
		}
	}

	public string GetRandomName4()
	{
		if(m_nameList4.Count > 0)
		{
			// Unity's integer Random.Range excludes the upper bound, so with 3 names the index is
			// 0, 1 or 2. The Count check prevents indexing an empty list with Range(0,0).
			int randomIndex = UnityEngine.Random.Range(0,m_nameList4.Count);
			return m_nameList4[randomIndex];
		}

		return string.Empty;
	}

	public string GetRandomName7()
	{
		if(m_nameList7.Count > 0)
		{
			// Draws from m_nameList7 the same way GetRandomName4 draws from its list, and returns
			// an empty string when no city task name was loaded.
			int randomIndex = UnityEngine.Random.Range(0,m_nameList7.Count);
			return m_nameList7[randomIndex];
		}
		
		return string.Empty;
	}

	public CTaskTemplateUnitConfig GetTaskByID(int nTaskID)
	{
		// Returns null for an unknown ID, so callers must check the result before using it.
		if(mapConfig.ContainsKey(nTaskID))
		{
			return mapConfig[nTaskID];
		}
		return null;
	}

	public List<CTaskTemplateUnitConfig> GetTaskByTaskType(int nTaskType)
	{
		// Builds a new list on each call, which is empty when no task matches. The order follows
		// dictionary enumeration, which is not sorted by ID.
		List<CTaskTemplateUnitConfig> lst = new List<CTaskTemplateUnitConfig>();
		foreach(KeyValuePair<int,CTaskTemplateUnitConfig> pair in mapConfig)
		{
			if(pair.Value.nTaskType == nTaskType)
			{
				lst.Add(pair.Value);
			}
		}
		return lst;
	}

	public List<CTaskTemplateUnitConfig> GetTaskByRequireType(int nRequireType)
	{
		// Same scan as GetTaskByTaskType, but matched on nRequireType across all task types.
		List<CTaskTemplateUnitConfig> lst = new List<CTaskTemplateUnitConfig>();

		foreach(KeyValuePair<int,CTaskTemplateUnitConfig> pair in mapConfig)
		{
			if(pair.Value.nRequireType == nRequireType)
			{
				lst.Add(pair.Value);
			}
		}
		return lst;
	}

	/// <summary>
	/// Gets the total day task score.
	/// </summary>
	/// <returns>The total day task score.</returns>
	public int GetTotalDayTaskScore()
	{
		// Reset first so the result reflects only the current map, award config and task data.
		totalDayTaskScore = 0;

		foreach (KeyValuePair<int,CTaskTemplateUnitConfig> pair in mapConfig)
		{
			if(pair.Value != null && pair.Value.nTaskType == CTaskTemplateConfig.TYPE_DAY)
			{
				// The award config is looked up by the task's own ID, so a daily task with no
				// award entry adds nothing.
				CAwardUnitConfig unitConfig = CConfig.Award.GetTaskAwardByID(pair.Value.nID);
				if(unitConfig != null)
				{
					List<AwardInfo> awardList = unitConfig.GetAwardList(false);
					for (int i = 0; i < awardList.Count; i++)
					{
						// An award counts only when its awardTypeID is 3 and the player's task
						// data has a task with this template's require type; each matching award
						// adds its awardValue. For example, two daily tasks with type-3 awards of
						// 10 and 20, both present in task data, give 30.
						if(awardList[i].awardTypeID == 3 
                            && CData.taskData.isHaveTaskByRequire(pair.Value.nRequireType))
						{
							totalDayTaskScore += awardList[i].awardValue;
						}
					}
				}
			}
		}

		// When no award matched, which includes an empty map, the method returns 999 rather than
		// 0.
		if(totalDayTaskScore == 0)
		{
			totalDayTaskScore = 999;
		}

		return totalDayTaskScore;
	}

	public int GetAchieveTotalScore()
	{
		int nAchieveTotalScore = 0;

		foreach (KeyValuePair<int,CTaskTemplateUnitConfig> pair in mapConfig)
		{
			// Counts achievement templates, adding 1 per TYPE_AHIEVE entry without consulting
			// awards, so five achievement rows give 5.
			if(pair.Value != null && pair.Value.nTaskType == CTaskTemplateConfig.TYPE_AHIEVE)
			{
				nAchieveTotalScore++;
			}
		}
		return nAchieveTotalScore;
	}

	// Task types CTaskUnitData tells apart (nTaskType): the grow-up task is TASK_TYPE_GROW (9) and
	// the map event TYPE_MAP_EVENT (5); the others have no code above and take the free 10
	// ("code 10 is not defined") and then 15, 16.
	public enum TASK_TYPE
	{
		/// <summary>
		/// These two members take their values from the constants above, so changing TYPE_MAP_EVENT
		/// or TASK_TYPE_GROW changes them too.
		/// </summary>
		TASK_EVENT = TYPE_MAP_EVENT,
		TASK_GROWING_UP = TASK_TYPE_GROW,
		TASK_GROWING_UP1 = 10,
		TASK_THROWING_UP_ROAD = 15,
		TASK_ACTIVITY = 16,
	}

	// Requirement types (nRequireType) of those tasks whose progress CTaskUnitData.isFinish reads
	// from nData2. The code gives no numbers: each task type's list is numbered from 1.
	public enum TASK_REQUIRE_TYPE
	{
		// TASK_GROWING_UP1
		TASK_REQUIRE_POINT = 1,
		TASK_REQUIRE_FAST2_USER_BUILDING_LEVEL = 2,
		TASK_REQUIRE_ARMY_TRAIN = 3,
		TASK_REQUIRE_ARMY_LEVEL = 4,
		TASK_REQUIRE_AUTO_BUILD_LEVEL = 5,
		TASK_REQUIRE_FAST_BUILD_LEVEL = 6,
		TASK_REQUIRE_UNIVERSITY = 7,
		TASK_REQUIRE_ARMY_FORGE = 8,
		TASK_REQUIRE_ROLE_FORGE = 9,
		TASK_REQUIRE_SALTY = 10,
		// TASK_THROWING_UP_ROAD
		POWER_TOP_ATTACK_MODE = 1,
		POWER_TOP_ATTACK_MODE_TEAM = 2,
		POWER_TOP_ATTACK_ISLEAGUE_WAR = 3,
		POWER_TOP_ATTACK_ISBOSS = 4,
		POWER_TOP_ATTACK_ISMEETTING = 5,
		POWER_TOP_ATTACK_ISDAY = 6,
		POWER_TOP_ATTACK_ISBIGHER = 7,
		POWER_TOP_ATTACK_ISROLERANK = 8,
		POWER_TOP_STRONG_ISEQUIP = 9,
		POWER_TOP_STRONG_ISTREASURE = 10,
		POWER_TOP_STRONG_UNLOCK = 11,
		POWER_TOP_9 = 12,
		// TASK_ACTIVITY
		TASK_REQUIRE_ACTIVITY_SUNDAY_BANQUET = 1,
		TASK_REQUIRE_ACTIVITY_COPPER_TEEMNG = 2,
		TASK_REQUIRE_ACTIVITY_CONSUMING_BONUS = 3,
		TASK_REQUIRE_ACTIVITY_BIRTHDAY_BANQUET = 4,
		TASK_REQUIRE_ACTIVITY_VIP_LUCKYDRAW = 5,
		TASK_REQUIRE_ACTIVITY_FOOLSDAY = 6,
	}
}
