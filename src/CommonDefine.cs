using UnityEngine;


/// <summary>
/// Shared constants and enumerations for the whole client. Members declared const are baked into
/// every call site at compile time. Members declared static, without readonly, are plain fields
/// that any code can reassign at runtime.
/// </summary>
public class CommonDefine
{
	public const float TIME_SCALE_NORMAL = 1f;
	public const int MEMORY_SIZE_SMALL	= 1024;
	public const int MEMORY_SIZE_NORMAL = 2048;

	public const int MAX_DAY_PER_WEEK = 7;
	
	public const int FRAME_RATE_PAUSE = 1;
	
	public const int MAX_ESTABLISH_AMOUNT = 3;
	
	public const int MAX_LEAGUE_LEAST_AMOUNT = 3;
	
	public const int			MAX_CITY_MASTER_ESTABLISH_AMOUNT			= 6;
	
	/// <summary>
	/// Role stars go up to 7, two more than the general cap of 5 here. These are separate limits.
	/// </summary>
	public const int MAX_STAR 								= 5;	
	public const int MAX_ROLE_STAR							= 7;
	public const int FATE_MAX_STAR 							= 5;	
	
	public const int MAX_PEERAGE_STAR 						= 5;	
	
	public const int MAX_CHAT_SHOW_LINE						= 40;
	/// <summary>
	/// Kept below MAX_CHAT_SHOW_LINE (40). Both are line counts.
	/// </summary>
	public const int MAX_CHAT_LINE							= 30;
	/// <summary>
	/// Same units as MIN_SEARCH_INTERVAL below. Both are minimum gaps between repeated actions.
	/// </summary>
	public const int MIN_WORLD_CHAT_INTERVAL				= 3;
	public const int MIN_SEARCH_INTERVAL					= 3;
	
	public const int 			NORMAL_DUPLICATE_INIT_CHAPTER_ID 			 = 101;						// 副本初始化章节
	public const int 			ESSENCE_DUPLICATE_INIT_CHAPTER_ID 			 = 701;						// 副本初始化精英章节
	/// <summary>
	/// The same digits as NORMAL_DUPLICATE_INIT_CHAPTER_ID followed by 010, and the elite pair
	/// follows the same pattern (701 and 701010).
	/// </summary>
	public const int			NORMAL_DUPLICATE_INIT_DUPLICATE_ID 			 = 101010;					// 副本初始化副本ID
	public const int			ESSENCE_DUPLICATE_INIT_DUPLICATE_ID 		 = 701010;					// 副本初始化副本ID
	
	public const int			NORMAL_DUPLICATE_FULL_STAR					 = 3;
	public const int 			NORMAL_DUPLICATE_CHAPTER_MAX_AWARD_COUNT	 = 3;

	/// <summary>
	/// 999 stands for an unlimited fight count, so any real limit must stay below it.
	/// </summary>
	public const int DUPLICATE_FIGHT_NO_LIMIT_TIMES							= 999;	//副本战斗无限次数('无限'用值理解)

	public const int DUPLICATE_WIPE_ONE										= 1;
	public const int DUPLICATE_WIPE_FIVE									= 5;
	public const int DUPLICATE_WIPE_TEN										= 10;

	public const int			MAX_BATTLE_CHECK_MSG_ROLE_AMOUT				= 30;	//发送到服务器验证战斗的最大武将数
	
	public const float			DEFAULT_PANEL_BEGIN_SHOW_TIME				= 0.25f;
	
	public const int			MAX_LOTTERY_AMOUNT							 = 10;	// 最大奖励数量	
	public const int			MAX_MAP_LOCK_AMOUNT							 = 15;	// 最大解锁数量	
	
	public const int			MAX_CUR_MAN_ZU_DUPLICATE_POINT				= 5;
	public const int			NMRQ_POINT_STEP_AMOUNT						= 5;
	public const int			NMRQ_POINT_STEP								= 5;
		
	public const int			MIN_NOTIFICATION_MESSAGE_TIME				 = 60;	// 提示信息最小时间为60
	
	/// <summary>
	/// A float twin of ONE_THOUSAND, so that division yields a fractional result rather than
	/// integer truncation.
	/// </summary>
	public const float			ONE_THOUSAND_DB								 = 1000.0f;
	public const int			ONE_THOUSAND								 = 1000;
	public const int			MIN_SECOND									 = 60;
	/// <summary>
	/// 60 * 60 = 3600. DAY_SECOND and EVERY_DAY_RESET_TIME are both built on this, so all three
	/// must stay in seconds.
	/// </summary>
	public const int			HOUR_SECOND									 = 60 * MIN_SECOND;
	
	/// <summary>
	/// 3600 * 24 = 86400 seconds.
	/// </summary>
	public const int			DAY_SECOND									= HOUR_SECOND * 24;	//一天的秒数
	
	public const int			STRENGTH_FREE_GET_MAX_COUNT					= 4;	// 体力领取最大次数
	
	public const int			ROLE_BOSS_GROUP_MAX_COUNT					= 4;	// 武将大佬缘分列表最大个数
	
	public const int			MAX_QUERY_FORCE_LIMIT						= 50;
	
	public const int			DEFAULT_LOGIN_SYNC_FLAG						= 1;	// 默认同步标志
	public const int			MAX_TITLE_REQ_AMOUNT						= 4;	// 最大称号请求次数
	public const float			DEFAULT_UPDATE_INTERVAL						= 0.5f;	// 默认刷新时间间隔
	
	public const int			MAX_VIP_LEV									= 15;	// VIP等级
	public const int			MAX_BGMZ_STEP								= 8;	// 败革围征最大关卡数
	public const int			MAX_BGMZ_CHOOSE_DUPLICATE_AMOUNT			= 3;	// 败革围征最大选关卡数
	public const int			EVERY_SELL_MAX_AMOUNT						= 80;	// 每个武将避世最大的数
	public const int			MAX_GOLDHEART_UPLEVEL_CNT				    = 10;	// 黄金之心升级
	public const float 			CLICK_DELAY_TIME 							= 0.3f;	// 点击延时时间
	
	/// <summary>
	/// Daily reset offset in seconds: 5 * 3600 = 18000, which is five hours past the day boundary.
	/// Changing HOUR_SECOND changes this value too.
	/// </summary>
	public const int EVERY_DAY_RESET_TIME = 5 * CommonDefine.HOUR_SECOND; 		//每日重置时间：5（剩余的秒数）
	
	public const int MAX_SERVER_SINGLEPAGE 									= 10; //最大服务器单页数据
	/// <summary>
	/// Normal ids are 1 to 9999 and review ids are 10000 to 19999. The two ranges are contiguous
	/// and do not overlap, so any id in 1 to 19999 falls into exactly one of them.
	/// </summary>
	public const int MIN_NOMRAL_SERVER_ID 									= 1; //正常区间最小serverid
	public const int MAX_NOMRAL_SERVER_ID 									= 9999; //正常区间最大serverid
	public const int MIN_REVIEW_SERVER_ID 									= 10000; //审核区间最小serverid
	public const int MAX_REVIEW_SERVER_ID 									= 19999; //审核区间最大serverid
	
	/// <summary>
	/// A length threshold for multicolour strings, counted in characters.
	/// </summary>
	public const int GRADIENT_STR_MIN_LIMIT = 19; //多彩色字符串需要的字数控制
	
	public const float COMMONE_ERROR_TIME = 3.0f; //异常时系统显示时间

	public const float DEFAULT_TIME_LOCK = 1f;	// 默认封锁时间

//---------------------------------------------------------------------------------------------------------------------------------
// Award
//---------------------------------------------------------------------------------------------------------------------------------
	public const int 	AWARD_TYPE_ZERO				= 0;				// 奖励类型：空
	public const int 	AWARD_TYPE_MONEY			= 1;				// 奖励类型：铜币
	public const int 	AWARD_TYPE_EMONEY			= 2;				// 奖励类型：元宝
	/// <summary>
	/// The numbering is consecutive from 0 to 23. Reward types are matched by value, so existing
	/// values must not be renumbered.
	/// </summary>
	public const int 	AWARD_TYPE_TASK_INTEGRAL	= 3;				// 奖励类型：政务积分
	public const int 	AWARD_TYPE_ARENA			= 4;				// 奖励类型：竞技场积分
	public const int	AWARD_TYPE_EXP				= 5;				// 奖励类型：武将经验
	public const int 	AWARD_TYPE_FIGHT_GENERALS_EXP = 6;				// 奖励类型：频繁武将经验
	public const int 	AWARD_TYPE_GENERALS			= 7;				// 奖励类型：武将
	public const int 	AWARD_TYPE_GENERALS_FRAGMENT	= 8;				// 奖励类型：武将碎片
	public const int 	AWARD_TYPE_MIN_TIME			= 9;				//	奖励类型：点击一分钟奖励
	public const int 	AWARD_TYPE_COMMON_POINT = 10;		// 奖励类型：通用积分
	public const int 	AWARD_TYPE_RANK_EXP = 11;		// 奖励类型：官职经验
	public const int 	AWARD_TYPE_COMMON_GENERALS_FRAGMENT = 12;		// 奖励类型：通用主将碎片
	public const int 	AWARD_TYPE_TREASURE_CHALLENGE = 13;		// 	奖励类型：宝物挑战
	public const int 	AWARD_TYPE_ARMY_SCIENCE_POINT = 14;		// 	奖励类型：兵法
	public const int 	AWARD_TYPE_GONG_XUN = 15;		// 	奖励类型：功勋
	public const int 	AWARD_TYPE_OFFICAL_MONEY = 16;		// 	奖励类型：俸禄
	public const int 	AWARD_TYPE_VITALITY = 17;		// 	奖励类型：精力
	public const int 	AWARD_TYPE_PROACTIVE_VALUE = 18;		// 	奖励类型：行动力
	public const int 	AWARD_TYPE_CORPS_EXP = 19;
	public const int 	AWARD_TYPE_CORPS_DONATE = 20;		// 奖励类型：军团贡献
	public const int 	AWARD_TYPE_EXPEDITION_MONEY = 21;		// 奖励类型：行军币
	public const int 	AWARD_TYPE_TORCH_POINT = 22;		// 奖励类型：火炬值
	public const int 	AWARD_TYPE_TALENT_POINT = 23;		// 奖励类型：天赋点
	/// <summary>
	/// Ids from here upward are item ids rather than the small reward codes 0 to 23 above. Several
	/// SPECIAL_TYPE ids below fall in this range.
	/// </summary>
	public const int 	AWARD_TYPE_ITEM_BEGIN				= 100000;			// 物品奖励类型：100000~400000等
	
	
//---------------------------------------------------------------------------------------------------------------------------------
// 特殊类型
//---------------------------------------------------------------------------------------------------------------------------------
	public const int SPECIAL_TYPE_MAI = 999;							// 特殊类型：脉
	public const int SPECIAL_TYPE_ORE_1 = 400000;
	public const int SPECIAL_TYPE_ORE_2 = 400002;
	public const int SPECIAL_TYPE_ORE_3 = 400003;
	public const int SPECIAL_TYPE_ITEM_FRAGEMNT = 200004;				// 特殊类型：装备碎片
	public const int SPECIAL_TYPE_ROLE_FRAGMENT = 300004;				// 特殊类型：武将碎片
	public const int SPECIAL_TYPE_HONNOR_TOKEN = 405001;				// 特殊类型：荣誉令牌
	public const int SPECIAL_TYPE_ARTIFACT_STONE = 405002;				// 特殊类型：神兵符石
	public const int SPECIAL_TYPE_ARMY_TECH_UP = 400624;	
	public const int SPECIAL_TYPE_STRENGTH_80 = 400354;
	public const int SPECIAL_TYPE_STRENGTH_40 = 400364;	
	/// <summary>
	/// Bounds of an item id range from 900 to 1000. They overlap SPECIAL_TYPE_MAI (999).
	/// </summary>
	public const int SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID = 900;
	public const int SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID = 1000;	
	
	public const int SPECIAL_TYPE_RANDOM_GENERAL_ICON_ID = 400301;		// 随机武将ID	
	
//---------------------------------------------------------------------------------------------------------------------------------
// Role
//---------------------------------------------------------------------------------------------------------------------------------
	public const int ROLE_INFO_LIST_TO_DISPLAY_MODEL = 0;
	public const int ROLE_INFO_HUD_TO_DISPLAY_MODEL = 1;
	
	
//---------------------------------------------------------------------------------------------------------------------------------
// Camera
//---------------------------------------------------------------------------------------------------------------------------------
	public const int AVATAR_CAMERA_MOVIE_MODEL_NONE 		= 0;				// 头像相机动画模式：无
	
//---------------------------------------------------------------------------------------------------------------------------------
// Quality
//---------------------------------------------------------------------------------------------------------------------------------
	public const int QUALITY_TYPE_WHITE						= 0;
	public const int QUALITY_TYPE_GREEN						= 1;
	public const int QUALITY_TYPE_BLUE						= 2;
	public const int QUALITY_TYPE_PURPLE					= 3;
	public const int QUALITY_TYPE_ORANGE					= 4;
	public const int QUALITY_TYPE_RED						= 5;
	
	/// <summary>
	/// Sub-grades run from 1 to 16 in ascending order. Each colour spans a contiguous block of
	/// values, for example purple is 7 to 10.
	/// </summary>
	public const int QUALITY_SMALL_TYPE_WHITE				= 1;
	public const int QUALITY_SMALL_TYPE_GREEN				= 2;
	public const int QUALITY_SMALL_TYPE_GREEN_1				= 3;
	public const int QUALITY_SMALL_TYPE_BLUE				= 4;
	public const int QUALITY_SMALL_TYPE_BLUE_1				= 5;
	public const int QUALITY_SMALL_TYPE_BLUE_2				= 6;
	public const int QUALITY_SMALL_TYPE_PURPLE				= 7;
	public const int QUALITY_SMALL_TYPE_PURPLE_1			= 8;
	public const int QUALITY_SMALL_TYPE_PURPLE_2			= 9;
	public const int QUALITY_SMALL_TYPE_PURPLE_3			= 10;
	public const int QUALITY_SMALL_TYPE_ORANGE				= 11;
	public const int QUALITY_SMALL_TYPE_ORANGE_1			= 12;
	public const int QUALITY_SMALL_TYPE_ORANGE_2			= 13;
	public const int QUALITY_SMALL_TYPE_ORANGE_3			= 14;
	public const int QUALITY_SMALL_TYPE_ORANGE_4			= 15;
	public const int QUALITY_SMALL_TYPE_RED					= 16;
//---------------------------------------------------------------------------------------------------------------------------------
// 文本相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const string STR_TITLE_COLOR = "[5fd1ff]";

	public const string STR_QUERY_WHITE_COLOR = "[e7e7e7]";
	/// <summary>
	/// Same value as STR_SAFETY_COLOR. The two are separate names, so changing one does not change
	/// the other.
	/// </summary>
	public const string STR_QUERY_GREEN_COLOR = "[a2ff00]";
	public const string STR_QUERY_BLUE_COLOR = "[00a2ff]";
	public const string STR_QUERY_PURPLE_COLOR = "[aa65ff]";
	public const string STR_QUERY_GOLD_COLOR = "[ffa800]";
	public const string STR_QUERY_RED_COLOR = "[ff641f]";

	public const string STR_WARRING_COLOR = "[ff3131]";
	public const string STR_SAFETY_COLOR = "[a2ff00]";

	public const string STR_GRAY_COLOR = "[747474]";

	public const string STR_LABEL_COLOR = "[5fd1ff]";
	public const string STR_NORMAL_COLOR = "[e7e7e7]";
	public const string STR_TIPS_COLOR = "[ffd97d]";
	public const string STR_PAGE_DEFAULT = "[8e87cf]";
	/// <summary>
	/// Closes the most recent colour tag. Each colour tag opened needs exactly one of these.
	/// </summary>
	public const string STR_END = "[-]";
	public const string STR_LF = "\n";
	/// <summary>
	/// Must be paired with STR_UNDERLINE_END.
	/// </summary>
	public const string STR_UNDERLINE_BEGIN = "[u]";
	public const string STR_UNDERLINE_END = "[/u]";
	
	public const string STR_COL_LIGHT_TITLE = "[98a2c9]";
	
//---------------------------------------------------------------------------------------------------------------------------------
// ██████ Dialog（对话框）相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int CONFIRM_DIALOG_TYPE_OKCANEL			= 0;				// 确认框类型：[ OK / Cancel ]
	public const int CONFIRM_DIALOG_TYPE_OK					= 1;				// 确认框类型：[ OK ]
	public const int CONFIRM_DIALOG_TYPE_RECHARGE			= 2;				// 确认框类型：元宝不足充值确认框

	public const int SEX_MALE								= 1;				// 性别：男
	public const int SEX_FEMALE								= 2;				// 性别：女
	public const string IMG_KEY_ACTIVE_BUTTON_NORMAL		= "fy3";
	public const string IMG_KEY_ACTIVE_BUTTON_SELECT		= "fy2";
	public const string IMG_TITLE_MENU_SELECT				= "sChoose";
	public const string IMG_TITLE_MENU_NORMAL				= "sUnChoose";
	public const int TIPS_TYPE_ITEM							= 1;
	/// <summary>
	/// The values start at 1, so 0 is not a named status.
	/// </summary>
	public const int AWARD_BOX_STATUS_DISABLED = 1;
	public const int AWARD_BOX_STATUS_ENABLED = 2;
	public const int AWARD_BOX_STATUS_COMPLETE = 3;

	public const int RELATION_FRIEND						= 0;		//亲友
	public const int RELATION_OTHER							= 1;		//其他
	
	/// <summary>
	/// 0 means the activity has not started. A zero-initialised field therefore reads as not
	/// started.
	/// </summary>
	public const int ACTIVITY_STATUS_NONE					= 0;		//活动状态(未开始)
	public const int ACTIVITY_STATUS_RUNING					= 1;		//活动状态(进行中)
	public const int ACTIVITY_STATUS_OVER					= 2;		//活动状态(已结束)
	
	
	/// <summary>
	/// Inclusive or exclusive use of the end id is decided by the callers. The span between the two
	/// ids is 30.
	/// </summary>
	public const int EXPEDITION_DUPLICATE_ID_HEAD = 660000;		//军演副本起始id
	public const int EXPEDITION_DUPLICATE_ID_END = 660030;		//军演副本结束id
	
//---------------------------------------------------------------------------------------------------------------------------------
// 选择武将相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int ROLE_SELECT_BY_CITY_GUARD_BATTLE 		= 1;	// 城池守卫进攻
	public const int ROLE_SELECT_BY_CITY_GUARD_DEFEND 		= 2;	// 城池守卫驻守
	public const int ROLE_SELECT_BY_ROLE_SOUL		 		= 3;	// 武将缘分
	public const int ROLE_SELECT_BY_ROLE_MILITRAY		 	= 4;	// 武将兵法
	public const int ROLE_SELECT_BY_NMRQ					= 5;	// 南蛮入寇
	public const int ROLE_SELECT_BY_ARENA					= 6; 	// 竞技场
	public const int ROLE_SELECT_BY_PHALANX					= 7;	// 阵法页面
	public const int ROLE_SELECT_BY_TREASURE_ACTIVE			= 8;	// 宝物副本
	public const int ROLE_SELECT_BY_ROLE_BOSS				= 9;	// 武将大佬
	public const int ROLE_SELECT_BY_EXPEDITION				= 10;		// 军事演习
	public const int ROLE_SELECT_BY_STATE					= 11;		// 城池状态
	/// <summary>
	/// No reason has the value 12. New reasons need an unused number.
	/// </summary>
	public const int ROLE_SELECT_BY_BGMZ					= 13;		// 败革围征
	public const int ROLE_SELECT_BY_CITY_MASTER_BATTLE 		= 14;	// 城池之主进攻
	public const int ROLE_SELECT_BY_CITY_MASTER_DEFEND 		= 15;	// 城池之主驻守
	public const int ROLE_SELECT_BY_GUIZHEN					= 16;		// 鬼阵
	public const int ROLE_SELECT_BY_GUILD_WAR				= 17;		// 公会战
	
	
//---------------------------------------------------------------------------------------------------------------------------------
// 排行榜相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int RANK_PAGE_FORCE						= 1;		// 战力排行
	public const int RANK_PAGE_LEVEL						= 2;		// 等级排行
	public const int RANK_PAGE_TREASURE_ACTIVE				= 3;		// 宝物排行
	public const int RANK_PAGE_OFFICAL						= 4;		// 官职排行
	public const int RANK_PAGE_HONOR						= 5;		// 荣誉排行
	public const int RANK_PAGE_ARENA						= 6;		// 竞技场排行
	public const int RANK_PAGE_LEAGUE						= 7;		// 联盟排行
	
//---------------------------------------------------------------------------------------------------------------------------------
// 宝物副本相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int TREASURE_BUFF_DEF					= 1;		// 防御BUFF
	public const int TREASURE_BUFF_ATT					= 2;		// 攻击BUFF
	public const int TREASURE_BUFF_HP					= 4;		// 血量BUFF
	
//---------------------------------------------------------------------------------------------------------------------------------
// 军团
//---------------------------------------------------------------------------------------------------------------------------------
	public const int CORP_ICON_MIN_INDEX				= 1;		
	public const int CORP_ICON_MAX_INDEX				= 10;
	
//---------------------------------------------------------------------------------------------------------------------------------
// 行动页面
//---------------------------------------------------------------------------------------------------------------------------------
	public const int ACTION_PANGEL_SUB_ACTION_TASK_PAGE		= 1;
	public const int ACTION_PANGEL_SUB_CITY_TASK_PAGE		= 2;
	
//---------------------------------------------------------------------------------------------------------------------------------
// 装备锻造相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int EQUIP_COMPOSE_CHARACTER_STYLE_SMALL	= 0;
	public const int EQUIP_COMPOSE_CHARACTER_STYLE_MIDDLE	= 1;
	public const int EQUIP_COMPOSE_CHARACTER_STYLE_LARGE	= 2;
//---------------------------------------------------------------------------------------------------------------------------------
// 军团
//---------------------------------------------------------------------------------------------------------------------------------
	public const int CORP_LIST_OPEN_MODEL_JOIN				= 1;
	public const int CORP_LIST_OPEN_MODEL_DISPLAY			= 2;
//---------------------------------------------------------------------------------------------------------------------------------
// 世界地图相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const int DEFAULT_WORLD_AVATAR_SKIN_ID 						= 1; // 设置默认世界地图形象ID 
	
//---------------------------------------------------------------------------------------------------------------------------------
// 战斗相关
//---------------------------------------------------------------------------------------------------------------------------------
	public const float FIGHT_RESULT_TWEEN_FINISH_TIME					= 30f;
	
//---------------------------------------------------------------------------------------------------------------------------------
// 炼宝页面参数
//---------------------------------------------------------------------------------------------------------------------------------
	public const int TREASURE_ACT_FORGING				= 1;
	public const int TREASURE_ACT_UPGRADE_STAR			= 2;
	public const int TREASURE_ACT_WASH					= 3;
	
//---------------------------------------------------------------------------------------------------------------------------------
// 请求任务所传用于发送到服务器取值的key
//---------------------------------------------------------------------------------------------------------------------------------
	public const string VALUE_KEY_0 = "{0}";
	public const string VALUE_KEY_1 = "{1}";
	public const string VALUE_KEY_2 = "{2}";
	public const int EQUIP_COMPOSE_SHOW_VALUE		= 0;
	public const int EQUIP_COMPOSE_SHOW_CHARACTER	= 1;
	
	
	public const int SIMPLE_TIP_STRENGTH = 1; //通用TIP上下显示【小蓝体力】
	public const int SIMPLE_TIP_PROACTIVE = 2; //通用TIP上下显示【行动力图标】
	public const int SIMPLE_TIP_MONEY = 3; //通用TIP上下显示【小铜币图标】
	public const int SIMPLE_TIP_EMONEY = 4; //通用TIP上下显示【元宝图标】
	
	/// <summary>
	/// Format pattern: with 3 as the argument this gives "bgFace3".
	/// </summary>
	public const string STR_ROLE_FACE_BG = "bgFace{0}"; //武将阅读器背景命名background
	/// <summary>
	/// The trailing literal 0 follows the argument: with 3 it gives "bgFace30". A two-digit
	/// argument such as 12 gives "bgFace120".
	/// </summary>
	public const string STR_ROLE_FACE_BG_1 = "bgFace{0}0";
	
	
	public const int BIG_MAP_OPEN_MODEL_MAP = 1;
	public const int BIG_MAP_OPEN_MODEL_CITY_LIST = 2;
	
	
	/// <summary>
	/// Tower ids start at 0, so GUILD_WAR_TOWER_ID_n equals n - 1.
	/// </summary>
	public const int GUILD_WAR_TOWER_ID_1 = 0;
	public const int GUILD_WAR_TOWER_ID_2 = 1;
	public const int GUILD_WAR_TOWER_ID_3 = 2;
	public const int GUILD_WAR_TOWER_ID_4 = 3;
	public const int GUILD_WAR_TOWER_ID_5 = 4;
	public const int GUILD_WAR_TOWER_ID_6 = 5;
	public const int GUILD_WAR_TOWER_ID_7 = 6;
	
	
	/// <summary>
	/// Declared static readonly rather than const because a Vector3 cannot be a compile-time
	/// constant in C#. The same applies to the Color fields below.
	/// </summary>
	public static readonly Vector3 DEFAULT_TOP_TOP_DIFF								= new Vector3(-130, -20, 0);
	
	/// <summary>
	/// These array sizes are fixed at 4, 9 and 4. Every element starts at 0 until code fills it in,
	/// and the references are not readonly.
	/// </summary>
	public static int[] militrayEXPItemIDArray = new int[4];
	public static int[] speaicalChestIDArray = new int[9];
	public static int[] weaponEXPItemIDArray = new int[4];
	
	/// <summary>
	/// A static field rather than a const, so it can be changed at runtime. The same holds for
	/// VIP_CARD_ITEM_END, cityTaskKey and WORLD_BOSS_AWARD_LAST_RANK.
	/// </summary>
	public static int VIP_CARD_ITEM_BASE = 400010;
	public static int VIP_CARD_ITEM_END = 400027;
	
	public static int cityTaskKey = 400642;
	
	/// <summary>
	/// The same colour as STR_NORMAL_COLOR "[e7e7e7]": 0xe7 = 231 and 231 / 255 ≈ 0.90588. If one
	/// of the pair is edited, edit the other so labels and rich text still match.
	/// </summary>
	public static readonly Color COL_FONT_NORMAL = new Color(0.90588236f, 0.90588236f, 0.90588236f);
	/// <summary>
	/// Matches STR_WARRING_COLOR "[ff3131]": 0x31 = 49 and 49 / 255 ≈ 0.19216.
	/// </summary>
	public static readonly Color COL_FONT_WARRING = new Color(1f, 0.19215687f, 0.19215687f);
	/// <summary>
	/// Matches STR_TITLE_COLOR and STR_LABEL_COLOR "[5fd1ff]": 95 / 255 ≈ 0.37255 and 209 / 255 ≈
	/// 0.81961.
	/// </summary>
	public static readonly Color COL_FONT_TITLE = new Color(0.37254903f, 0.81960785f, 1f);
	/// <summary>
	/// Matches STR_GRAY_COLOR "[747474]": 116 / 255 ≈ 0.45490.
	/// </summary>
	public static readonly Color COL_FONT_GRAY = new Color(0.45490196f, 0.45490196f, 0.45490196f);
	/// <summary>
	/// Matches STR_TIPS_COLOR "[ffd97d]": 217 / 255 ≈ 0.85098 and 125 / 255 ≈ 0.49020.
	/// </summary>
	public static readonly Color COL_FONT_TIP = new Color(1f, 0.8509804f, 0.49019608f);
	/// <summary>
	/// Matches STR_PAGE_DEFAULT "[8e87cf]": 142 / 255, 135 / 255 and 207 / 255.
	/// </summary>
	public static readonly Color COL_FONT_PAGE = new Color(0.5568628f, 0.5294118f, 0.8117647f);
	
	public static readonly Color COL_NORMAL_BTN_LABEL_TOP = new Color(0.90588236f, 0.90588236f, 0.90588236f);
	public static readonly Color COL_NORMAL_BTN_LABEL_BOTTOM = new Color(0.90588236f, 0.90588236f, 0.90588236f);
	public static readonly Color COL_SPECIAL_BTN_LABEL_TOP = new Color(1f, 0.98039216f, 0.88235295f);
	public static readonly Color COL_SPECIAL_BTN_LABEL_BOTTOM = new Color(1f, 0.7411765f, 0.5137255f);
	
	/// <summary>
	/// Matches STR_COL_MATERAL_SATIFY "[73FF01]": 115 / 255 ≈ 0.45098 and 1 / 255 ≈ 0.00392.
	/// </summary>
	public static readonly Color COL_MATERAL_SATIFY = new Color(0.4509804f, 1f, 0.003921569f);
	/// <summary>
	/// Matches STR_COL_MATERAL_WARRING "[ff0000]".
	/// </summary>
	public static readonly Color COL_MATERAL_WARRING = new Color(1f, 0f, 0f);
	/// <summary>
	/// Declared static readonly rather than const, unlike the other colour tags. The values stay
	/// unchanged after startup, but they cannot be used where C# requires a constant.
	/// </summary>
	public static readonly string STR_COL_MATERAL_SATIFY = "[73FF01]";
	public static readonly string STR_COL_MATERAL_WARRING = "[ff0000]";
	
	public static int WORLD_BOSS_AWARD_LAST_RANK = 99999;
	
	public static readonly Color COLOR_POP_LIFE_PHYSICAL_DAMAGE_TOP = new Color(1f, 0.34117648f, 0.27450982f);
	public static readonly Color COLOR_POP_LIFE_PHYSICAL_DAMAGE_BOTTOM = new Color(1f, 0.8980392f, 0.8901961f);
	public static readonly Color COLOR_POP_LIFE_MAGIC_DAMAGE_TOP = new Color(0.8f, 1f, 0.99607843f);
	public static readonly Color COLOR_POP_LIFE_MAGIC_DAMAGE_BOTTOM = new Color(0f, 0.63529414f, 1f);
	public static readonly Color COLOR_POP_LIFE_HEAL_TOP = new Color(0.8901961f, 1f, 0.45490196f);
	public static readonly Color COLOR_POP_LIFE_HEAL_BOTTOM = new Color(0.5058824f, 0.8352941f, 0.1882353f);
	public static readonly Color COLOR_POP_LIFE_CRITICAL_DAMAGE_TOP = new Color(1f, 0.95686275f, 0.5921569f);
	public static readonly Color COLOR_POP_LIFE_CRITICAL_DAMAGE_BOTTOM = new Color(0.9098039f, 0.40784314f, 0f);
	
	
	// 图标缩小右移
	public enum ADJUST_TWO_WIDGETS_TYPE
	{
		RIGHT = 0
		,LEFT = 1
	}

	public enum BAG_PAGE_TYPE
	{
		 BAG_PAGE_TYPE_ALL = 0
		,BAG_PAGE_TYPE_FRAGMENT = 1
		,BAG_PAGE_TYPE_MATERIAL = 2
		,BAG_PAGE_TYPE_BOX = 3
		,BAG_PAGE_TYPE_JEWEL = 4
	}
	
	public enum BAG_ITEM_STATUS
	{
		 BAG_NO_SHOW_ITEM = 0
		,BAG_SHOW_ITEM = 1
	}
	
	public enum BGMZ_CHOOSE_TYPE
	{
		 /// <summary>
		 /// Starts at 1, so the default value of this enum type, 0, is not a named member.
		 /// </summary>
		 BATTLE	= 1	// 战斗
		,SWEEP	= 2	// 扫荡
	}
	
	public enum CHAT_CHANNEL_TYPE
	{
		 CHAT_CHANNEL_TYPE_ALL = 0
		,CHAT_CHANNEL_TYPE_WORLD = 1
		,CHAT_CHANNEL_TYPE_ARMY = 2
		,CHAT_CHANNEL_TYPE_PRIVATE = 3
		,CHAT_CHANNEL_TYPE_NOTICE = 4
		,CHAT_CHANNEL_TYPE_FRIEND = 5
		,CHAT_CHANNEL_TYPE_SYSTEM = 6
		,CHAT_CHANNEL_TYPE_VIRTUAL = 7
		// Team and guild chat (UIChatModel leaves them out of the main chat); not numbered by the code.
		,CHAT_CHANNEL_TYPE_TEAM = 8
		,CHAT_CHANNEL_TYPE_GANG = 9
	}
	
	public enum CHAT_TWIST
	{
		 CHAT_TWIST_NO = 0
		,CHAT_TWIST_YES = 1
	}
	
	public enum CHANGE_GENERAL_SKIN_PANEL_TYPE
	{
		/// <summary>
		/// NONE is 0, so a zero-initialised field of this type means no panel.
		/// </summary>
		CHANGE_GENERAL_SKIN_PANEL_TYPE_NONE			= 0
		,CHANGE_GENERAL_SKIN_PANEL_TYPE_INFO		= 1
		,CHANGE_GENERAL_SKIN_PANEL_TYPE_PREVIEW		= 2
	}
	
	public enum CITY_PREFECTER_BOX_AWARD_INDEX
	{
		INDEX_NONE				=	0,
		INDEX_1					=	1,
		INDEX_2					=	2,
		INDEX_3					=	3,
		INDEX_4					=	4,
		INDEX_5					=	5,
		INDEX_6					=	6,
		INDEX_7					=	7,
		INDEX_8					=	8,
		INDEX_9					=	9,
		INDEX_10				=	10
	}
	
	public enum CITY_PREFECTER_BOX_AWARD_FLAG
	{
		/// <summary>
		/// Bit flags: FLAG_n = 1 &lt;&lt; (n - 1). FLAG_1 is 1 and FLAG_10 is 512, and all ten
		/// combined give 1023. They line up with INDEX_1 to INDEX_10 above. INDEX_NONE has no flag.
		/// </summary>
		FLAG_1					=	1<<0,
		FLAG_2					=	1<<1,
		FLAG_3					=	1<<2,
		FLAG_4					=	1<<3,
		FLAG_5					=	1<<4,
		FLAG_6					=	1<<5,
		FLAG_7					=	1<<6,
		FLAG_8					=	1<<7,
		FLAG_9					=	1<<8,
		FLAG_10					=	1<<9,
	}
	
	public enum CITY_TASK_PUBLISH_STATE
	{
		 CITY_TASK_CAN_PUBLISH = 0						// 可发布
		,CITY_TASK_PUBLISH = 1							// 已发布
		,CITY_TASK_PUBLISH_ACCEPT = 2					// 已发布已接受
		,CITY_TASK_PUBLISH_INIT = 3						// 已初始化
		,CITY_TASK_PUBLISH_COMPLETE = 4					// 已完成
	}
	
	public enum COMMON_COST_COSTTYPE
	{
		 /// <summary>
		 /// Starts at 1. A zero-initialised field of this type holds no named cost type.
		 /// </summary>
		 COMMON_COST_COSTTYPE_MONEY = 1					// 花费类型：铜币
		,COMMON_COST_COSTTYPE_EMONEY = 2				// 花费类型：元宝
		,COMMON_COST_COSTTYPE_STRENGTH = 3				// 花费类型：体力
		,COMMON_COST_COSTTYPE_PROACTIVE = 4				// 花费类型：行动力
		,COMMON_COST_COSTTYPE_ARENA = 5					// 花费类型：竞技场积分
	}
	
	public enum COMM_BUY_TYPE
	{
		/// <summary>
		/// The numbering has gaps at 17, 19 and 21 to 98, and 99 is a separate VIP case. A new
		/// member needs an unused number; filling a gap by moving others would shift existing
		/// values.
		/// </summary>
		BUY_NONE = 0,
		BUY_STRENGTH = 1, 					// 购买体力
		BUY_PROACTIVE = 2, 					// 购买行动力
		BUY_TALENT_POINT = 3,					// 购买天赋点数
		BUY_ARENA_BATTLE_TIME = 4,			// 购买竞技场战斗次数
		BUY_EXPEDITION_RESET_TIME = 5,		// 购买军事演习刷新次数
		BUY_MILITRAY_DUPLICATE_RESET_TIME = 6,			// 重置兵法副本次数
		BUY_TREASURE_ACTIVE_BATTLE_TIME = 7,	// 重置宝物副本战斗次数
		BUY_TREASURE_ACTIVE_RESET_TIME = 8,		// 重置宝物副本次数
		BUY_MAN_ZU_RESET_TIME = 9,				// 重置南蛮副本次数
		BUY_SINGLE_BOSS_BATTLE_TIME = 10,		// 重置单人BOSS副本战斗次数
		BUY_ZHEN_FA_RESET_TIME = 11,			// 重置阵法副本次数
		BUY_TEAM_DUPLICATE_BATTLE_TIME = 12,	// 重置组队副本战斗次数
		BUY_CITY_BATTLE_TIME = 13,				// 购买城市战斗次数
		BUY_DUPLICATE_RESET_TIME = 14,			// 重置副本
		BUY_MONEY = 15,		//铜币不足购买铜币
		BUY_MYSTERY_SHOP_REFRESH_TIME = 16,		//神秘商店刷新次数购买
		BUY_LEAGUE_TIME = 18,		//联盟赛次数购买
		BUY_EQUIP_BREACH_METATABLES = 20,		//装备突破可自动购买的材料
		BUY_VIP_NOT_ENOUGHT	= 99,	//vip等级不足导致的购买类型
	}
	
	public enum CORP_PAGE_INDEX
	{
		/// <summary>
		/// No page has the value 2. The values are not consecutive, so they cannot serve as array
		/// positions.
		/// </summary>
		PAGE_CORP_INFO  = 1
		, PAGE_CORP_ACTIVE = 3
		, PAGE_CORP_TASK = 4
		, PAGE_CORP_AUCTION = 5
		, PAGE_CORP_RED_PACKET = 6
	}
	
	/// <summary>
	/// Bit flags, so several days can be combined with |. MONDAY is 1 and SUNDAY is 64, and a full
	/// week is 127. NONE (0) means no day is set.
	/// </summary>
	public enum DAY_OF_WEEK
	{
		NONE = 0,
		MONDAY = 1 << 0,
		TUESDAY = 1 << 1,
		WEDNESDAY = 1 << 2,
		THURSDAY = 1 << 3,
		FRIDAY = 1 << 4,
		SATURDAY = 1 <<5,
		SUNDAY = 1 <<6
	}
	
	
	// 清晰度（现有美术资源顶级80）
	public enum DEFINITION_TYPE
	{
		 DEFINITION_TYPE_HIGH = 0						// 高
		,DEFINITION_TYPE_NORMAL = 1						// 标准
	}
	
	public enum DUPLICATE_MODEL
	{
		DUPLICATE_MODEL_NORMAL = 0,
		DUPLICATE_MODEL_ESSENCE = 1
	}
	
	public enum DUPLICATE_WIPE_MODEL
	{
		DUPLICATE_WIPE_MODEL_NORMAL = 0,
		DUPLICATE_WIPE_MODEL_SKIP = 1,
		// Back to the duplicate main screen after the wipe (CUIPanelContral); not numbered by the code.
		DUPLICATE_WIPE_MODEL_GO_TO_DUPLICATE_MAIN = 2
	}
	
	// 阵形类型
	public enum ESTABLISH_TYPE
	{
		ESTABLISH_TYPE_NO_PHALANX_BOUNS 		= 0,	// 不加阵法加成的阵形
		ESTABLISH_TYPE_DUPLICATE 				= 1,	// 普通副本
		ESTABLISH_TYPE_TEAM_DUPLICATE 			= 2,	// 组队副本
		ESTABLISH_TYPE_RANK_DUPLICATE			= 3,	// 精英副本
		ESTABLISH_TYPE_ARENA					= 4,	// 竞技场
		ESTABLISH_TYPE_CITY_GUARD				= 5,	// 城池守卫
		/// <summary>
		/// Takes the value 6, one past the last real type. It can serve as a count or an upper
		/// bound, so new types must be inserted before it.
		/// </summary>
		ESTABLISH_TYPE_MAX
	}
	
	public enum FATE_TYPE
	{
		 TYPE_ROLE = 1									// 缘分类型：武将
		,TYPE_EQUIPMENT = 2								// 缘分类型：装备
		,TYPE_TREASTURE = 3								// 缘分类型：宝物
	}
	
	/// <summary>
	/// Every value after NONE is a distinct power of two, so the values can be combined as a mask.
	/// ATTACK (1) shares no bit with the EVENT values.
	/// </summary>
	public enum FIGHT_DRAMA_TYPE
	{
		 FIGHT_DRAMA_TYPE_NONE = 0
		,FIGHT_DRAMA_TYPE_ATTACK = 1
		,FIGHT_DRAMA_TYPE_EVENT_MASK = 2
		,FIGHT_DRAMA_TYPE_EVENT_MASK_2 = 4
		,FIGHT_DRAMA_TYPE_EVENT_BLACK = 8
		,FIGHT_DRAMA_TYPE_EVENT_PASSCG = 16
		,FIGHT_DRAMA_TYPE_EVENT_PIC = 32
	}
	
	public enum FIGHT_REPORT_TYPE
	{
		/// <summary>
		/// 0 means no report type.
		/// </summary>
		FIGHT_REPORT_TYPE_NONE				= 0,
		FIGHT_REPORT_TYPE_ARENA				= 1,
		FIGHT_REPORT_TYPE_CITY_GUARD		= 2,
		FIGHT_REPORT_TYPE_LEAGUE			= 3,
	}
	
	// 功能配置花费不足分类错误码
	public enum FUN_CONFIG_FEE_ENOUGH_ERROR
	{
		/// <summary>
		/// 0 is the generic error. The specific shortfalls follow from 1.
		/// </summary>
		FUN_CONFIG_FEE_ENOUGH_ERROR_COMMON = 0					// 普通错误
		,FUN_CONFIG_FEE_ENOUGH_ERROR_TIMES_NOT_ENOUGH = 1		// 次数不足
		,FUN_CONFIG_FEE_ENOUGH_ERROR_MONEY_NOT_ENOUGH = 2		// 铜币不足
		,FUN_CONFIG_FEE_ENOUGH_ERROR_EMONEY_NOT_ENOUGH = 3		// 元宝不足
	}
	
	// 功能提示类型
	public enum FUN_TIP_TYPE
	{
		FUN_TIP_TYPE_NONE						=	0
		,FUN_TIP_TYPE_LEV_UP						=	1
		,FUN_TIP_TYPE_PEERAGE_UPGRADE				=	2
		,FUN_TIP_TYPE_COMMON_AWRAD					=	3
		,FUN_TIP_TYPE_FUN_OPEN						=	4
	}
	
	// 用户信息类型
	public enum FUN_USER_TYPE
	{
		/// <summary>
		/// Counter keys. 78 to 80 and 82 to 83 are not defined, so the values are sparse and cannot
		/// serve as array positions.
		/// </summary>
		FUN_USER_TYPE_SIGN_TIMES						=	0
		,FUN_USER_TYPE_TASK_INTEGRAL		 			=	1
		,FUN_USER_TYPE_TASK_INTEGRAL_AWARD	 			=	2
		,FUN_USER_TYPE_STRENGTH_BUY_TIMES	 			=	3  // 体力购买次数
		,FUN_USER_TYPE_ARENA_TIMES	 					=	4  // 面板 重置时间 次数
		,FUN_USER_TYPE_ARENA_TIMES_BUY	 				=	5  // 面板 购买次数
		,FUN_USER_TYPE_TASK_PROACTIVE					=	6  // 面板 任务活跃度
		,FUN_USER_TYPE_TASK_PROACTIVE_AWARD				=	7  // 面板 领取奖励次数
		,FUN_USER_TYPE_TASK_PROACTIVE_REFRESH			=	8  // 面板 刷新次数
		,FUN_USER_TYPE_PROACTIVE_BUY_TIMES				=	9  // 面板 购买次数
		,FUN_USER_TYPE_BOSS_JOIN_FLAG					=	10  // BOSS重置时间
		,FUN_USER_TYPE_CREATE_TEAM_TIMES				=	11  // 组队副本创建队伍次数
		,FUN_USER_TYPE_FIGHT_TEAM_TIMES					=	12  // 组队副本战斗次数
		,FUN_USER_TYPE_CORPS_TASK_TIMES					=	13 // 军团任务战斗次数
		,FUN_USER_TYPE_BGMZ_JOIN_TIMES					=	14	// 败革围征,当天参与过时为1，没有参与过为0
		,FUN_USER_TYPE_OCCUPY_CITY_TIMES				=	15	//城池次数
		,FUN_USER_TYPE_OCCUPY_CITY_BUY_TIMES			=	16	//城池购买次数
		,FUN_USER_TYPE_CITY_TASK_PUBLISH				=	17	// 发布次数
		,FUN_USER_TYPE_CITY_TASK_RECEIVE				=	18	// 接受次数
		,FUN_USER_TYPE_TRADE_BUY_TIMES					=	19	// 神秘商家购买次数
		,FUN_USER_TYPE_TRADE_REFRESH_TIMES				=	20	// 神秘商家刷新次数
		,FUN_USER_TYPE_DRUNKERY_TIMES 					= 	21 	//酒馆的次数
		,FUN_USER_TYPE_MAN_ZU_RESET_TIMES 				= 	22  // 南蛮副本的次数
		,FUN_USER_TYPE_MAN_ZU_BUY_TIMES 				= 	23  // 南蛮购买的次数
		,FUN_USER_TYPE_RANK_DUPLICATE_RESET_TIMES		= 	24	// 精英副本的次数
		,FUN_USER_TYPE_RANK_DUPLICATE_BUY_TIMES			= 	25	// 精英购买的次数
		,FUN_USER_TYPE_TREASURE_CHALLENGE_FIGHT_TIMES	= 	26  // 宝物挑战副本的次数
		,FUN_USER_TYPE_TREASURE_CHALLENGE_BUY_TIMES		= 	27 	// 宝物挑战副本购买的次数
		,FUN_USER_TYPE_TREASURE_CHALLENGE_AWARD_TIMES	= 	28 	// 宝物挑战副本领取的次数
		,FUN_USER_TYPE_TREASURE_CHALLENGE_RESET_TIMES	=	29  // 宝物挑战副本重置的次数
		,FUN_USER_TYPE_TREASURE_CHALLENGE_BUY_RESET_TIMES	= 30  // 宝物挑战副本购买重置的次数
		,FUN_USER_TYPE_DRUNKERY_REFRESH_TIMES			=	31	//酒馆的免费刷新次数
		,FUN_USER_TYPE_BOSS_BUY_FIGHT_TIMES				=  32	// BOSS购买战斗次数
		,FUN_USER_TYPE_BGMZ_BUY_FIGHT_TIMES				=  33	// 败革围征购买战斗次数
		,FUN_USER_TYPE_CORPS_LUCKY_DRAW_TIMES			=  34	// 军团抽奖次数
		,FUN_USER_TYPE_CORPS_DONATE_TIMES				=  35   // 军团捐献次数
		,FUN_USER_TYPE_CORPS_TASK_ALL_COMPLETE_AWARD	=  36   // 军团任务全体系完成奖励
		,FUN_USER_TYPE_CITY_LEV_1_TASK_REFRESH_TIMES   = 37	//城主官署任务刷新值 级别1
		,FUN_USER_TYPE_CITY_LEV_2_TASK_REFRESH_TIMES   = 38	//城主官署任务刷新值 级别2
		,FUN_USER_TYPE_CITY_LEV_3_TASK_REFRESH_TIMES   = 39	//城主官署任务刷新值 级别3
		,FUN_USER_TYPE_CITY_LEV_4_TASK_REFRESH_TIMES   = 40	//城主官署任务刷新值 级别4
		,FUN_USER_TYPE_CITY_LEV_5_TASK_REFRESH_TIMES   = 41	//城主官署任务刷新值 级别5
		,FUN_USER_TYPE_BOSS_DAMAGE_PRIZE_1	=  42	// 世界BOSS伤害奖励1
		,FUN_USER_TYPE_BOSS_DAMAGE_PRIZE_2	=  43	// 世界BOSS伤害奖励2
		,FUN_USER_TYPE_BOSS_DAMAGE_PRIZE_3	=  44	// 世界BOSS伤害奖励3
		,FUN_USER_TYPE_BOSS_DAMAGE_PRIZE_4	=  45	// 世界BOSS伤害奖励4
		,FUN_USER_TYPE_BOSS_DAMAGE_PRIZE_5	=  46	// 世界BOSS伤害奖励5
		,FUN_USER_TYPE_FIGHT_TEAM_BUY_TIMES			=  47   // 组队副本购买重置次数
		,FUN_USER_TYPE_MYSTER_SHOP			=  48   // 神秘商店操作
		,FUN_USER_TYPE_MONEY_BUY			=  49   // 招财猫抽奖
		,FUN_USER_TYPE_EMONEY_DRAW			=  50   // 聚宝盆抽奖
		,FUN_USER_TYPE_ITEM_LUCKY_DRAW		=  51   // 道具仓库抽奖
		,FUN_USER_TYPE_OPEN_MONEY_BUY_CHEST	=  52   // 招财猫二次开奖
		,FUN_USER_TYPE_COIN_DUPLICATE	=  53   // 银矿副本活动
		,FUN_USER_TYPE_EXP_DUPLICATE	=  54
		,FUN_USER_TYPE_RESET_EXPEDITION_TIMES	=  55   // 重置军演次数
		,FUN_USER_TYPE_EXPEDITION_BOX_CONTINUE	=  56   // 军演宝箱每日限制次数
		,FUN_USER_TYPE_CLEAR_OCCUPY_FIGHT_CD_TIMES = 57	// 城池清除攻占CD次数
		,FUN_USER_TYPE_BUY_TALENT = 58	// 购买天赋点
		,FUN_USER_TYPE_STONE_DUPLICATE	=  59   // 神兵符石购买次数
		,FUN_USER_TYPE_ARENA_REDRAW_TIMES	=  60   // 竞技场置顶次数
		,FUN_USER_TYPE_ACTIVITY_DAY_PAY_TOTAL = 61 //今日充值
		// 联盟赛
		,FUN_USER_TYPE_LEAGUE_FIGHT_TIMES		=	62	// 本局联盟赛挑战次数;1次/每次0有效
		,FUN_USER_TYPE_LEAGUE_SELECT_RIVAL		=	63	// 下一局匹配的对手
		,FUN_USER_TYPE_LEAGUE_BUY_FIGHT_TIMES	=	64	// 购买本局联盟赛挑战次数;1次/每次0有效
		// 酒馆
		,FUN_USER_TYPE_DRUNKERY_REFRESH_EMONEY_TIMES	= 65	//酒馆的花费次数
		,FUN_USER_TYPE_DAY_CONSUME_EMONEY = 66	//每日消耗累计元宝
		,FUN_USER_TYPE_DAY_NORMAL_DUPLICATE = 67	//每日通关副本
		,FUN_USER_TYPE_DAY_ESSENSE_DUPLICATE = 68	//每日通关精英
		,FUN_USER_TYPE_DAY_PROACTIVE_AMOUNT_STAR = 69	//每日城章星数
		,FUN_USER_TYPE_DAY_CITY_TASK_AMOUNT_STAR = 70	//每日城章星数
		,FUN_USER_TYPE_DAY_DRUNKERY_AMOUNT_GENERALS = 71	//每日招募
		,FUN_USER_TYPE_DAY_TRADE_AMOUNT_TIMES = 72	//每日神秘商店次数
		,FUN_USER_TYPE_DAY_WORLD_BOSS = 73	//每日世界BOSS
		,FUN_USER_TYPE_DAY_MYSTERY_SHOP_COST_EMONEY = 74
		,FUN_USER_TYPE_DAY_LUCKY_DRAW_GENERALS = 75	//每日将坐至堂累计抽奖
		,FUN_USER_TYPE_DAY_LUCKY_DRAW_ITEM = 76	//每日同府届英累计抽奖
		,FUN_USER_TYPE_LUCKY_DRAW_ITEM_FREE_VIP = 77	//VIP大于x能免费领取抽奖道具
		,FUN_USER_TYPE_LUCKY_DRAW_GENERALS_FREE_VIP = 81	//VIP大于x能免费领取抽奖武将
		,FUN_USER_TYPE_MIN_KEY_COPPER = 84				//VIP3-7每天掉落几个铜宝箱钥匙
		,FUN_USER_TYPE_MIN_KEY_SILVER = 85				//VIP3-7每天掉落几个银宝箱钥匙
		,FUN_USER_TYPE_MIN_KEY_GOLD = 86					//VIP3-7每天掉落几个金宝箱钥匙
	}
	
	public enum GAME_STEP
	{
		 LOGIN = 0
		,CREATE = 1
		,LEVUP = 2
		,EXIT = 3
	}
	
	public enum HONOR_TYPE
	{
		 HONOR_TYPE_NONE = 0
		,HONOR_TYPE_LAND = 1
		,HONOR_TYPE_WATER = 2
		,HONOR_TYPE_SEA = 3
		,HONOR_TYPE_WINE = 4
		,HONOR_TYPE_MOUNTAIN = 5
		,HONOR_TYPE_CLOUD = 6
	}
	
	public enum HUD_MODEL_TYPE
	{
		HUD_MODEL_TYPE_NORMAL = 0
		,HUD_MODEL_TYPE_WORLD = 1
		// The HUD with the role bars (CUIManager.CheckAndShowUIHUD): the normal HUD, the only other one
		// CSceneManager is set to.
		,HUD_MODEL_TYPE_ROLE = HUD_MODEL_TYPE_NORMAL
	}
	
	// CGlobalData.nEventPageIndex for MapRumourPanel: 0 opens its event tab; 1 asks for the timed tab
	public enum MapEventPanelPage
	{
		Page_All = 0
	}
	
	public enum NMRQ_TYPE
	{
		 NMRQ_TYPE_NONE = 0
		,NMRQ_TYPE_1 = 1
		,NMRQ_TYPE_2 = 2
		,NMRQ_TYPE_3 = 3
		,NMRQ_TYPE_4 = 4
		,NMRQ_TYPE_5 = 5
	}
	
	public enum PAY_TYPE
	{
		 PAY_TYPE_NORMAL = 0
		,PAY_TYPE_THIRDPARTY = 1
	}
	
	public enum PLAYER_OPERA_TYPE
	{
		 PLAYER_OPERA_TYPE_CHAT = 0
		,PLAYER_OPERA_TYPE_WORLD = 1
	}
	
	public enum RECV_BIG_WORLD_FLAG
	{
		 RECV_BIG_WORLD_FLAG_NO = 0
		,RECV_BIG_WORLD_FLAG_YES = 1
	}
	
	
	public enum ROLE_CLASS_TYPE
	{
		 TYPE_ALL = 0
		,TYPE_WARRIOR = 1
		,TYPE_MAGICIAN = 2
		,TYPE_DOCTOR = 3
	}
	
	// 武将名称显示模式
	public enum ROLE_NAME_DISPLAY_MODEL
	{
		 /// <summary>
		 /// Starts at 1, so 0 is not a named mode.
		 /// </summary>
		 NORMAL_MODEL = 1	// 普通模式
		,RANK_MODEL = 2		// 品级展示模式
		,QUALITY_MODEL = 3	// 品阶展示模式
	}

	// 服务器状态
	public enum SERVER_STAT
	{
		 /// <summary>
		 /// Starts at 1. A status of 0 is not a named state.
		 /// </summary>
		 SERVER_STAT_SHUNCHANG = 1
		,SERVER_STAT_FANMANG = 2
		,SERVER_STAT_HUOBAO = 3
		,SERVER_STAT_WEIHU  = 4
		,SERVER_STAT_GUANBI = 5
	}
	
	// 状态常量
	public enum STATE_TYPE
	{
		 SUCCESS	= 0	// [ 成功 ]
		,FAIL 		= 1	// [ 失败 ]
	}
	
	// 谈话窗口模式
	public enum TALK_PANEL_OPEN_MODEL
	{
		 MODEL_STORY = 0
		,MODEL_TASK = 1
		,MODEL_MOSTER = 2
	}
	
	// 法宝继承，选择基础,下一级
	public enum TREASURE_INHERIT
	{
		MODEL_SELECT_BASE_ITEM 	= 1
		,MODEL_SELECT_NEXT_ITEM = 2
	}	
	
	// 宝物锻造页面打开类型
	public enum TREASURE_PANEL_OPEN_MODEL
	{
		GOD_HEART		= 1	// 黄金之心
		,TREASURE_LIST	= 2	// 宝物列表
	}
	
	// 世界BOSS副本类型
	public enum WORLD_BOSS_TYPE
	{
		WORLD_BOSS_NONE = 0,
		WORLD_BOSS_1 = 1,
		WORLD_BOSS_2 = 2,
		WORLD_BOSS_3 = 3
	}
	// Attribute codes of the server's attribute change (stPlayerAttribChange.usAttribType), as
	// CPlayerInfoData.SyncPlayerInfo reads them: the numbers of stPlayerAttribChange.TYPE.
	public enum PLAYER_INFO_CHANGE_TYPE
	{
		 PLAYER_INFO_CHANGE_TYPE_COIN = 0x1
		,PLAYER_INFO_CHANGE_TYPE_CASH = 0x2
		,PLAYER_INFO_CHANGE_TYPE_STRENGTH = 0x3
		,PLAYER_INFO_CHANGE_TYPE_CORPSDONATE = 0x4
		,PLAYER_INFO_CHANGE_TYPE_LEVL = 0x5
		,PLAYER_INFO_CHANGE_TYPE_EXP = 0x6
		,PLAYER_INFO_CHANGE_TYPE_EMONEYPAY = 0x7
		,PLAYER_INFO_CHANGE_TYPE_VIP = 0x8
		,PLAYER_INFO_CHANGE_TYPE_ARENASCORE = 0xa
		,PLAYER_INFO_CHANGE_TYPE_ACTION = 0xb						// proactive point
		,PLAYER_INFO_CHANGE_TYPE_REIGN = 0xc						// wonder point
		,PLAYER_INFO_CHANGE_TYPE_FRIENDLEVEL = 0xd
		,PLAYER_INFO_CHANGE_TYPE_FRIENDEXP = 0xe
		,PLAYER_INFO_CHANGE_TYPE_ARMYSCIENCE = 0xf
		,PLAYER_INFO_CHANGE_TYPE_BLESS = 0x10
		,PLAYER_INFO_CHANGE_TYPE_ACHIEVEMENTCOMPLETETIMES = 0x11
		,PLAYER_INFO_CHANGE_TYPE_TITLE = 0x14
		,PLAYER_INFO_CHANGE_TYPE_OFFICALMONEY = 0x16
		,PLAYER_INFO_CHANGE_TYPE_GENERALSPOINT = 0x17
		,PLAYER_INFO_CHANGE_TYPE_EXPEDITION_SCORE = 0x19
		,PLAYER_INFO_CHANGE_TYPE_TITLE_STATE_EXP = 0x1a
		,PLAYER_INFO_CHANGE_TYPE_HONOR_LAND = 0x1b
		,PLAYER_INFO_CHANGE_TYPE_HONOR_WATER = 0x1c
		,PLAYER_INFO_CHANGE_TYPE_HONOR_SEA = 0x1d
		,PLAYER_INFO_CHANGE_TYPE_HONOR_WINE = 0x1e
		,PLAYER_INFO_CHANGE_TYPE_HONOR_MOUNTAIN = 0x1f
		,PLAYER_INFO_CHANGE_TYPE_HONOR_CLOUD = 0x20
		,PLAYER_INFO_CHANGE_TYPE_GOLDHEART_LEVEL = 0x21
		,PLAYER_INFO_CHANGE_TYPE_GOLDHEART_EXP = 0x22
		,PLAYER_INFO_CHANGE_TYPE_TALENT = 0x23
		,PLAYER_INFO_CHANGE_TYPE_TALENT_LAST_RESUME = 0x24
		,PLAYER_INFO_CHANGE_TYPE_TOTAL_FORCE = 0x28				// main battle force
	}
	
	// What CUIPanelContral opens the role select screen for (OPEN_MODEL numbers, which the screen reads).
	public enum ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL
	{
		 ROLE_BATTLE_OPEN_CHALLENGE = OPEN_MODEL.OCCUPY_MAIN_ATTACK
		,ROLE_BATTLE_OPEN_NMRQ = OPEN_MODEL.BOSS
		,ROLE_BATTLE_OPEN_PERSONAL_BOSS = OPEN_MODEL.BOSS_BASE
		,ROLE_BATTLE_OPEN_TREASURE_ACTIVE = OPEN_MODEL.TREASURE_ACTIVE
		,ROLE_BATTLE_OPEN_EXPEDITION = OPEN_MODEL.MIRROR
		,ROLE_BATTLE_OPEN_GUILD_WAR = OPEN_MODEL.GUILDWAR
		,ROLE_BATTLE_OPEN_BGMZ = OPEN_MODEL.DUPLICATE_BGMZ
		,ROLE_BATTLE_OPEN_MILITARY = OPEN_MODEL.COMMON_PHALANX_TEAM_SET
		,ROLE_BATTLE_OPEN_ZHEN_FA = OPEN_MODEL.PHALANX_TEMP
		,ROLE_BATTLE_OPEN_CITY_MASTER_CHALLENGE = OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK
		,ROLE_BATTLE_OPEN_CITY_MASTER_DEFEND = OPEN_MODEL.OCCUPY_CITY_MASTER_ATTACK_DEFINE
	}
	
	// The open mode GuiZhenPanel sets (an OPEN_MODEL number).
	public enum CGlobalData_RoleSelectPanel_OpenModel
	{
		USE_WHAT_ROLE_GUIZHEN = OPEN_MODEL.GUI_ZHEN
	}
	
	// Award types as CGlobalData's award notices name them: the AWARD_TYPE_* codes (matched by
	// the notice each case shows).
	public enum AWARD_POLICY_ENUM
	{
		 AWARD_POLICY_ENUM_MONEY = AWARD_TYPE_MONEY
		,AWARD_POLICY_ENUM_EMONEY = AWARD_TYPE_EMONEY
		,AWARD_POLICY_ENUM_TASKINT = AWARD_TYPE_TASK_INTEGRAL
		,AWARD_POLICY_ENUM_COMPETITIVE = AWARD_TYPE_ARENA
		,AWARD_POLICY_ENUM_EXP = AWARD_TYPE_EXP
		,AWARD_POLICY_ENUM_FGENEX = AWARD_TYPE_FIGHT_GENERALS_EXP
		,AWARD_POLICY_ENUM_NEW_GENERAL = AWARD_TYPE_GENERALS
		,AWARD_POLICY_ENUM_GENERAL_FRAGMENT = AWARD_TYPE_GENERALS_FRAGMENT
		,AWARD_POLICY_ENUM_TIME = AWARD_TYPE_MIN_TIME
		,AWARD_POLICY_ENUM_CORPSCONTRT = AWARD_TYPE_COMMON_POINT
		,AWARD_POLICY_ENUM_GENEX_NEW = AWARD_TYPE_RANK_EXP
		,AWARD_POLICY_ENUM_GENERAL_DEBRIS = AWARD_TYPE_COMMON_GENERALS_FRAGMENT
		,AWARD_POLICY_ENUM_TREASUREPHYSIC = AWARD_TYPE_TREASURE_CHALLENGE
	}
	
	// Panel ids (the CUIIDDefine numbers) that BagPanel and BGMZChoosePanel compare with.
	public enum PanelID
	{
		BAG = CUIIDDefine.UI_BAG_PANEL_ID,
		BGMZ_CHOOSE_PANEL = CUIIDDefine.UI_BGMZ_CHOOSE_PANEL_ID
	}

	// ---- Members the callers name and CommonDefine lacked (values from the code's own numbers
	// ---- where it has them, else the next free numbers; see each comment).

	// Award channel of a common prize message (stAwardCommonPrize.nAwardType), as CGlobalData
	// switches on it: the award table types of CAwardConfig (the boss encouragement channels are
	// its AWARD_TYPE_BOSS_DAMAGE_PRIZE_1..5 = 42..46, which CGlobalData writes as numbers). Channels
	// CAwardConfig names take its number; the others take numbers CAwardConfig leaves free.
	public enum COMMON_PRIZE_CHANNEL_TYPE
	{
		 COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE = 1	// CAwardConfig.AWARD_TYPE_DUPLICATE_STAR
		,COMMON_PRIZE_CHANNEL_TYPE_LOGINAWARD = 3	// CAwardConfig.AWARD_TYPE_SIGN_DAYS
		,COMMON_PRIZE_CHANNEL_TYPE_ESSENCE_DUPLICATE = 14
		,COMMON_PRIZE_CHANNEL_TYPE_ESSENCE_FIRSTPASS = 17
		,COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE_RANK = 29	// CAwardConfig.AWARD_TYPE_RANK_DUPLICATE_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_TEAM_DUPLICATE = 30	// CAwardConfig.AWARD_TYPE_TEAM_DUPLICATE_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_TEAM_DUPLICATE_EX = 31	// CAwardConfig.AWARD_TYPE_TEAM_DUPLICATE_EXTRA_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY = 33	// CAwardConfig.AWARD_TYPE_OCCUPY_CITY_ACHIEVEMENT_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_ACTIVE_END_OKAY = 34	// CAwardConfig.AWARD_TYPE_OCCUPY_CITY_EVERY_DAY_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_WORLD_BOSS = 41	// CAwardConfig.AWARD_TYPE_WORLD_BOSS_JOIN
		,COMMON_PRIZE_CHANNEL_TYPE_BOX = 47
		,COMMON_PRIZE_CHANNEL_TYPE_TREASURE_CHALLENGE = 48	// CAwardConfig.AWARD_TYPE_TREASURE_CHALLENGE_BOX
		,COMMON_PRIZE_CHANNEL_TYPE_TREASURE_DUPLICATE_FIRST_PASS = 49	// CAwardConfig.AWARD_TYPE_TREASURE_CHALLENGE_FIRST_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_DUPLICATE_FIRSTPASS = 50	// CAwardConfig.AWARD_TYPE_DUPLICATE_TREASURE_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_BOX2 = 54
		,COMMON_PRIZE_CHANNEL_TYPE_CITYCALLBOX = 59	// CAwardConfig.AWARD_TYPE_CITY_PREFECTER_BOX
		,COMMON_PRIZE_CHANNEL_TYPE_CITY_DENFENSE_RESULT = 60
		,COMMON_PRIZE_CHANNEL_WORLD_PRIZE_DRAW = 63	// CAwardConfig.AWARD_TYPE_WORLD_PRIZE_NORMAL
		,COMMON_PRIZE_CHANNEL_TYPE_TREASURE_DUPLICATE = 65
		,COMMON_PRIZE_CHANNEL_TYPE_UNIVERSE_DUPLICATE_FIRSTPASS = 66
		,COMMON_PRIZE_CHANNEL_TYPE_UPGRADE_CORPS_TECH = 67
		,COMMON_PRIZE_CHANNEL_TYPE_BUDOKAI = 71	// CAwardConfig.AWARD_TYPE_BUDOKAI_BATTLE_PRIZE
		,COMMON_PRIZE_CHANNEL_TYPE_CORPS_BOSS = 83	// CAwardConfig.AWARD_TYPE_CORPS_BOSS_DAMAGE_RANK
		,COMMON_PRIZE_CHANNEL_TYPE_FAMILY_BOSS_PANEL = 85	// CAwardConfig.AWARD_TYPE_CORPS_BOSS_JOIN
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_PERSONAL_OKAY = 86
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_BOSS = 88
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_OFFICER = 94
		,COMMON_PRIZE_CHANNEL_TYPE_REBELLION_KILL_SN = 95
		,COMMON_PRIZE_CHANNEL_TYPE_BATTLE_CITY_OCCUPY_ROLE = 96
		,COMMON_PRIZE_CHANNEL_RTASK_LEVEL = 97
		,COMMON_PRIZE_CHANNEL_RTASK_WING = 98
		,COMMON_PRIZE_CHANNEL_TYPE_COMMAND = 99
	}

	// Shop types CUIPanelContral opens the shop screen on (CGlobalData.nowShopType):
	// CShopItemConfig.SHOP_TYPE_* (the equipment shop is the equipment convert shop, YJ the other-
	// world land shop, the four magic shops the four space-time shops).
	public enum SHOP_TYPE
	{
		 SHOP_TYPE_ARENA = 1	// CShopItemConfig.SHOP_TYPE_ARENA
		,SHOP_TYPE_CORP = 7	// CShopItemConfig.SHOP_TYPE_CORPS
		,SHOP_TYPE_TREASURE_ACTIVE = 8	// CShopItemConfig.SHOP_TYPE_TREASURE_CHALLENGE
		,SHOP_TYPE_PEERAGE = 10	// CShopItemConfig.SHOP_TYPE_PEERAGE
		,SHOP_TYPE_MAGIC_1 = 11	// CShopItemConfig.SHOP_TYPE_SPACE_TIME_1
		,SHOP_TYPE_MAGIC_2 = 12	// CShopItemConfig.SHOP_TYPE_SPACE_TIME_2
		,SHOP_TYPE_MAGIC_3 = 13	// CShopItemConfig.SHOP_TYPE_SPACE_TIME_3
		,SHOP_TYPE_MAGIC = 14	// CShopItemConfig.SHOP_TYPE_SPACE_TIME_4
		,SHOP_TYPE_ROLE_GENERAL = 15	// CShopItemConfig.SHOP_TYPE_GENERALS_FRAGMENT_CONVERT
		,SHOP_TYPE_EQUIPMENT = 18	// CShopItemConfig.SHOP_TYPE_EQUIP_CONVERT
		,SHOP_TYPE_YJ = 29	// CShopItemConfig.SHOP_TYPE_LAND
	}
	// Shop level that locks no item (CGlobalData.nowShopLevel; items above it are locked).
	public const int MAX_SHOP_LEVEL = 999;

	// Bag tabs (CGlobalData.nBagPageType; 0, the default, is the whole bag: CItemData filters
	// only for other values). The other tabs are numbered in BagPanel's order.
	public enum BagPage
	{
		 TYPE_ALL = 0
		,TYPE_FRAGEMNT = 1
		,TYPE_BOX = 2
		,TYPE_GEM = 3
		,TYPE_MATERIAL = 4
	}

	// Task types and requirement types MainHUDMainPanel acts on (CTaskTemplateUnitConfig nTaskType /
	// nRequireType): CTaskTemplateConfig's TYPE_* and ACTION_TASK_* codes (the special task is the
	// action task, the duplicate task the regular duplicate; the build task is taken as the main
	// task; the five collection kinds are its 200-204 in order).
	public enum TaskType
	{
		 TaskTypeBuild = 1	// CTaskTemplateConfig.TYPE_MAIN
		,TaskTypeDuplicate = 2	// CTaskTemplateConfig.TYPE_FEED
		,TaskTypeSpecial = 4	// CTaskTemplateConfig.TYPE_ACTION
	}
	public enum TaskRequireType
	{
		 TaskRequireTypeTree = 200	// CTaskTemplateConfig.ACTION_TASK_COLLECT_HUNTING
		,TaskRequireTypeWood = 201	// CTaskTemplateConfig.ACTION_TASK_COLLECT_FISH
		,TaskRequireTypeCultivateTeach = 202	// CTaskTemplateConfig.ACTION_TASK_COLLECT_TREATMENT
		,TaskRequireTypeCultivateBattle = 203	// CTaskTemplateConfig.ACTION_TASK_COLLECT_ARSON
		,TaskRequireTypeCultivateEnjoy = 204	// CTaskTemplateConfig.ACTION_TASK_COLLECT_PICK
		,TaskRequireTypeTalk = 300	// CTaskTemplateConfig.ACTION_TASK_TALK_COMMON
		,TaskRequireTypeAnswer = 302	// CTaskTemplateConfig.ACTION_TASK_TALK_QUESTION
		,TaskRequireTypeDuplicate = 400	// CTaskTemplateConfig.ACTION_TASK_BATTLE_COMMON
		,TaskRequireTypeItem = 500	// CTaskTemplateConfig.ACTION_TASK_ITEM
	}
	// Map event tasks MainHUDMainPanel counts (CTaskTemplateConfig.MAP_EVENT_*).
	public enum ActionTaskType
	{
		 ActionTaskTypeTrade = 1006	// CTaskTemplateConfig.MAP_EVENT_TRADE
		,ActionTaskTypeWine = 1008	// CTaskTemplateConfig.MAP_EVENT_PUB
	}

	// Rank screen's first page (CGlobalData.rankPanelDefaultPage): the pages RankMainPanel.ShowScreen
	// reads. The league page is its first board, honour the first honour board, peerage the merit
	// board, level the level board, general force the force board.
	public enum RANK_TYPE
	{
		 RANK_TYPE_GENERAL_FORCE = 1
		,RANK_TYPE_GENERAL_LEVEL = 2
		,RANK_TYPE_TREASURE_ACTIVE = 3
		,RANK_TYPE_GENERAL_PEERAGE = 4
		,RANK_TYPE_GENERAL_HONOUR = 5
		,RANK_TYPE_ARENA = 6
		,RANK_TYPE_LEAGUE = 7
	}

	// Role avatar stage (RoleAvatarPanel): the single-role show types, which are also the row types
	// of CConfig.RoleVisualPos. 0 is none (the panel's default); the code gives no other numbers:
	// they follow in the order RoleAvatarPanel declares its shows; the first-load pose is row 0.
	// MAX_NORMAL is kept above all of them (no type gets the extra voice).
	public const int STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD = 0;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_NONE = 0;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN = 1;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_GENERALMAPAVATER = 2;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_LUCKYDRAW = 3;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_FIRSTPAY = 4;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_CONTINUELOGIN = 5;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_WORLDNEWBIEGUIDE = 6;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_OTHER = 7;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_ARMY = 8;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_NEWBIEGUIDE = 9;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_BOSS = 10;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_WORLD_BOSS = 11;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_CORP_RES_BOSS = 12;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_MILIDUP_BOSS = 13;
	public const int STAGE_ROLE_AVATAR_MOUNT_TYPE_INDEX = 14;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_ARTIFACT = 15;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_CITYGUARD = 16;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_MYSTERYSHOP = 17;
	public const int STAGE_ROLE_AVATAR_SINGLE_CHANGE_GENERAL_SKIN = 18;
	public const int STAGE_ROLE_AVATAR_SINGLE_APPEARANCE = 19;
	public const int STAGE_ROLE_AVATAR_SINGLE_ACCUMULATION = 20;
	public const int STAGE_ROLE_AVATAR_SINGLE_TYPE_MAX_NORMAL = 100;

	// Equipment positions (CItemUnitData.nPosition): the treasure slots are 8-11
	// (CConfigConfig.GetTreasurePositionOpenStar), the god weapon 7 (the artifact position the item
	// code treats apart); the armour is taken as the slot after the treasures.
	public enum EIttemEqumentType
	{
		 ITEM_POS_TYPE_TREASURE_1 = 8
		,ITEM_POS_TYPE_TREASURE_2 = 9
		,ITEM_POS_TYPE_TREASURE_3 = 10
		,ITEM_POS_TYPE_TREASURE_4 = 11
		,ITEM_POS_TYPE_ARMOR = 12
	}
	public enum R_Equip_Pos
	{
		 R_EQUIP_POS_GODWEAPON = 7
	}
	// Item page types (CItemTypeUnitConfig.nPageType): 1 equipment, 3 the general fragments
	// (ShopItemCell: soul stones), 13 the equipment fragments (UIDuplicateSubDuplicatePoint),
	// 17 the treasures (CItemUnitData.IsTreasure).
	public enum ITEM_TYPE
	{
		 ITEM_TYPE_EQUIPMENT = 1
		,ITEM_TYPE_ROLE_PIECE = 3
		,ITEM_TYPE_WEAPON_PIECE = 13
	}
	public enum EItemType
	{
		 ITEM_TYPE_TREASURE = 17
	}
	// Award type of coins in a material list ("type 1 is gold coins", CRoleUnitData).
	public enum ItemSerialize
	{
		 ITEM_SERIALIZE_MONEY = AWARD_TYPE_MONEY
	}
	// Currency of the military duplicate shown by MilitrayDuplicateMainPanel; not numbered by the
	// code: the award type after AWARD_TYPE_TALENT_POINT.
	public enum MONEY_ID
	{
		 MONEY_MILITRAY_DUPLI = 24
	}

	// Simple tip panel models (CGlobalData.simpleTipsPanelOpenModel), as SimpleTipsPanel reads them:
	// 1 strength, 2 energy, 3 coins, 4 gold.
	public enum ESimpleTipType
	{
		 Strength = 1
		,Proactive = 2
		,Money1 = 3
		,Money2 = 4
	}

	// Confirm dialog types (ShowConfirmDialog); not numbered by the code.
	public enum CONFIRM_DIALOG_TYPE
	{
		 CONFIRM_DIALOG_TYPE_OK_CANCEL = 0
		,CONFIRM_DIALOG_TYPE_ONLY_OK = 1
		,CONFIRM_DIALOG_TYPE_RECHARGE_CANCEL = 2
	}

	// Function ids: CFunOpenConfig's (the coin function is the coin buy, the strategist boss the
	// role boss, the city occupation its first occupy function), and for the occupation CD clear
	// the VIP function config id of the city occupation (CFunCostConfig).
	public enum FUN_OPEN
	{
		 FUN_COIN = 2007	// CFunCostConfig.FUN_CONFIG_TYPE_PLAYER_COIN_BUY
		,FUN_MILITRAY_DUPLICATE = CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE	// CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE
	}
	public enum FUN_OPEN_TYPE
	{
		 FUN_OPEN_TYPE_CITY_OCCUPY = (int)FUN_USER_TYPE.FUN_USER_TYPE_OCCUPY_CITY_BUY_TIMES			// 16, a use counter
		,FUN_OPEN_TYPE_STRATEGIST_BOSS = CFunOpenConfig.FUN_TYPE_ROLE_BOSS	// CFunOpenConfig.FUN_TYPE_ROLE_BOSS
		,FUN_OPEN_TYPE_CITY_OCCUPY_CLEAR_CD = 3005	// CFunCostConfig.FUN_CONFIG_TYPE_CITY_OCCUPY
	}
	public const int CORPS_RECRUIT_FUN_ID = 3017;	// CFunCostConfig.FUN_CONFIG_TYPE_CORPS_LUCKY_DRAW_TIMES

	// Jump from the HUD (Utils.JumpPanel: DROP_UI_TYPE_SOCIAL 6): the task board's action page
	// (DROP_SOCIAL_TYPE_DAILY_TASK 3) and its city page (DROP_SOCIAL_TYPE_WEEKLY_TASK 4), as
	// CheckAndShowActionTaskPanel reopens the page last used; the province map takes the unchecked 11.
	public enum MainHUDMainPanelJumpMainPage
	{
		 MainHUDMainPanelJumpMainPageActionI = 6
	}
	public enum MainHUDMainPanelJumpMainPageActionI_Sub
	{
		 MainHUDMainPanelJumpMainPageActionISubMainPage = 3
		,MainHUDMainPanelJumpMainPageActionISubWorld = 4
		,MainHUDMainPanelJumpMainPageActionISubMapProvince = 11
	}

	// Lucky draw types of the expedition awards (optAward.nLuckyDrawType; 1 is the item draw and
	// 1001-2000 the BaGua draws): not numbered by the code, the next free numbers after 2000.
	public enum LUCK_DRAW_TYPE
	{
		 LUCK_DRAW_TYPE_EXPEDITION_STAR = 2001
		,LUCK_DRAW_TYPE_EXPEDITION_TOP = 2002
		,LUCK_DRAW_TYPE_EXPEDITION_PASS_AWARD = 2003
		,LUCK_DRAW_TYPE_EXPEDITION_RANK_EX = 2004
	}
	public enum LUCK_DRAW_ITEM_TYPE
	{
		 LUCK_DRAW_ITEM_TYPE_ITEM = 1
	}

	// Award table type of a BaGua (BGMZ) duplicate: CAwardConfig.AWARD_TYPE_BGMZ_ONE_DUPLICATE_PRIZE.
	public enum BaseAwardType
	{
		 BAGUA_MISSION_SINGLE = 36	// CAwardConfig.AWARD_TYPE_BGMZ_ONE_DUPLICATE_PRIZE
	}
	// Config row of the BGMZ sweep price: CConfigConfig.CONFIG_TYPE_BGMZ_SWEEP.
	public enum CONFIG
	{
		 PRAY_PRICE_SWEEP_ADVENTURE = 145	// CConfigConfig.CONFIG_TYPE_BGMZ_SWEEP
	}

	// Open models of the corps join, treasure and role info screens and the talk dialogue: the
	// corps join models are CORP_LIST_OPEN_MODEL_JOIN / _DISPLAY; the talk dialogue's default is 0
	// (CommonTalkDialogPanel); the others are not numbered by the code and count from 1.
	public enum NOW_CORP_JOIN_PANEL_OPEN_MODEL
	{
		 NOW_CORP_JOIN_OPEN_MODEL_JOIN = CORP_LIST_OPEN_MODEL_JOIN			// 1
		,NOW_CORP_JOIN_OPEN_MODEL_LIST = CORP_LIST_OPEN_MODEL_DISPLAY		// 2
	}
	public enum NOW_SELECT_TREASURE_ACTION
	{
		 NOW_SELECT_TREASURE_ACTION_FORGING = 1
		,NOW_SELECT_TREASURE_ACTION_UPGRADE = 2
		,NOW_SELECT_TREASURE_ACTION_WASH = 3
	}
	public enum WEAPON_PANEL_OPEN_MODEL
	{
		 WEAPON_PANEL_OPEN_MODEL_LIST = 1
		,WEAPON_PANEL_OPEN_MODEL_FORGING = 2
	}
	public enum ROLE_INFO_DISPLAY_MODEL
	{
		 ROLE_INFO_DISPLAY_MODEL_VIEW_CHANGE = 1
	}
	public enum TALKDIALOG__PANELDISPLAY_MODEL
	{
		 TALKDIALOG_PANELDISPLAY_MODEL_ACTION = 1
		,TALKDIALOG_PANELDISPLAY_MODEL_WORLD_MAP = 2
	}

	// Duplicate types (CDuplicateTypeUnitConfig.nType): CDuplicateTypeConfig's normal and essence.
	public enum COMMON_DUPLICATE_TYPE
	{
		 COMMON_DUPLICATE_TYPE_NORMAL = 0	// CDuplicateTypeConfig.DUPLICATE_TYPE_NORMAL
		,COMMON_DUPLICATE_TYPE_ESSENCE = 1	// CDuplicateTypeConfig.DUPLICATE_TYPE_ESSENSE
	}
	// Duplicate screen models (CGlobalData.nDuplicateModel): DUPLICATE_MODEL's numbers; heaven
	// follows them.
	public enum DUPLICATE_DISPLAY_MODEL
	{
		 DUPLICATE_DISPLAY_MODEL_NORMAL = (int)DUPLICATE_MODEL.DUPLICATE_MODEL_NORMAL		// 0
		,DUPLICATE_DISPLAY_MODEL_ESSENCE = (int)DUPLICATE_MODEL.DUPLICATE_MODEL_ESSENCE	// 1
	}
	public const int DUPLICATE_MODEL_HEAVEN = 2;
	// Stage number of a chapter id (the code writes ChapterID % 100 everywhere else).
	public const int DUPLICATE_CHAPTER_ID_MOD_COUNT = 100;

	// Activity ids of the force and cost rank activities (MainHUDMainPanel / CActiveData read them
	// as 24 and 26); a config without a time type has 0.
	public enum ActivityType
	{
		 ActivityTypeForceRank = 24
		,ActivityTypeCostRank = 26
	}
	public enum ActivityTimeType
	{
		 ActivityTimeTypeInvalid = 0
	}

	// Corps join settings (nJointType) and boss type; not numbered by the code.
	public const int CORPS_JOINT_AUTOMATIC = 1;
	public const int CORPS_JOINT_VERIFY = 2;
	public enum CORPS_BOSS_TYPE
	{
		 CORPS_BOSS_TYPE_NORMAL = 1
	}
	// City kinds whose names MainHUDMainPanel colours; not numbered by the code.
	public enum CityType
	{
		 Color_CityType_City = 1
		,Color_CityType_Special = 2
	}
	// A friend's online flag: any value but 0 is online (CUserRelationData).
	public enum USER_RELATION_ONLINE_STATUS
	{
		 USER_RELATION_ONLINE = 1
	}
}
