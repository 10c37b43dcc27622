/*
 * Declares one class that holds nothing but string values. It has six static fields at the top and
 * a long run of const strings after them, grouped under feature headings. No member computes,
 * calls or checks anything, so every rule a maintainer must keep is about the exact characters of
 * each value. Values ending in an underscore are prefixes; joined with a suffix they produce full
 * keys, and in several groups the numbered siblings beside a prefix are exactly that prefix plus a
 * digit. The spelling, case and separator style of a value often differ from its constant name, so
 * the value, not the name, decides what it matches.
 */
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
/// <summary>
/// Holds only lookup keys for the localized text table, never the display text itself. A value must
/// match its table entry character for character, so renaming a value breaks every lookup that uses
/// it, while renaming a constant only breaks callers at compile time. Several values are spelled
/// differently from their constant names ("reconncet", "engough", "militray", "SELVARIA"), and
/// those spellings are what the table must contain. The members that are not const are ordinary
/// static fields read at run time. The const members are copied into each caller when it is
/// compiled, so changing a const value takes effect only in code that is recompiled.
/// </summary>
public class CStringDefine
{
	/// <summary>
	/// A public static field with neither const nor readonly, so any code can reassign it at run
	/// time and every later read sees the new value. Its value equals
	/// STR_WORLD_MONSTER_CLASSIFY_NAME_BASE plus "ex": "world_monster_classify_name_" + "ex" gives
	/// "world_monster_classify_name_ex". A key built from that prefix with the suffix "ex"
	/// therefore lands on this same entry rather than a separate one.
	/// </summary>
	public static string STR_WORLD_MONSTER_CLASSIFY_NAME_EX = "world_monster_classify_name_ex";
	/// <summary>
	/// Prefix ending in an underscore; a full key is this plus a suffix, for example 3 gives
	/// "world_monster_classify_name_3". Because it is a field rather than a const, it cannot serve
	/// as a case label in a switch or as an attribute argument, both of which need compile-time
	/// constants.
	/// </summary>
	public static string STR_WORLD_MONSTER_CLASSIFY_NAME_BASE = "world_monster_classify_name_";
	/// <summary>
	/// Color counterpart of the name prefix above, built the same way:
	/// "world_monster_classify_color_" plus a suffix. A name key and a color key refer to the same
	/// classification only when both are given the same suffix; the two prefixes share nothing
	/// beyond "world_monster_classify_".
	/// </summary>
	public static string STR_WORLD_MONSTER_CLASSIFY_COLOR_BASE = "world_monster_classify_color_";
	/// <summary>
	/// A complete key, used as is rather than extended. Like the other five fields in this group it
	/// is read at run time instead of being copied into callers, so reassigning it changes what
	/// callers see without recompiling them.
	/// </summary>
	public static string STR_WORLD_MONSTER_BATTLE_DELAY = "world_monster_battle_delay";
	/// <summary>
	/// This and the next field differ only in their last word, "refresh" against "battle". A
	/// one-word slip in either value selects the other entry instead of failing to find one.
	/// </summary>
	public static string STR_WORLD_MONSTER_TIP_REFRESH = "world_monster_tip_refresh";
	public static string STR_WORLD_MONSTER_TIP_BATTLE = "world_monster_tip_battle";
    /// <summary>
    /// Const from here to the end of the class. The value is a camelCase name, not an address, so
    /// whatever host this stands for has to come from wherever the name is matched. The three host
    /// keys that follow differ from this one only in their leading word or trailing word.
    /// </summary>
    public const string SERVER_URL_HOST_NORMAL = "serverURLHostNormal";			
    public const string REPORT_URL_HOST_NORMAL = "reportURLHostNormal";			
    /// <summary>
    /// Shares "updateURLHost" with the next constant; the final word, "Normal" or "Permanent", is
    /// the only thing that separates the two keys.
    /// </summary>
    public const string UPDATE_URL_HOST_NORMAL = "updateURLHostNormal";			
    public const string UPDATE_URL_HOST_PERMANENT = "updateURLHostPermanent";
    /// <summary>
    /// Path keys pair with the host keys above by name only. Nothing in this class links a path key
    /// to a host key or joins the two.
    /// </summary>
    public const string SERVER_URL_PATH = "serverURLPath";						
    public const string NOTICE_URL_PATH = "noticeURLPath";						
    public const string CHANNEL_URL_PATH = "channelURLPath";						
    /// <summary>
    /// This and the next value differ only in their leading word, "pak" against "res", and both end
    /// in "UpdateURLPath".
    /// </summary>
    public const string PAK_UPDATE_URL_PATH = "pakUpdateURLPath";                  
    public const string RES_UPDATE_URL_PATH = "resUpdateURLPath";                  
    /// <summary>
    /// Ends in "ConfigPath" with no "URL" in it, unlike the path keys just above, so a search for
    /// "URLPath" will not find it.
    /// </summary>
    public const string SERVER_CONFIG_PATH = "serverConfigPath";                   
    /// <summary>
    /// The only value in this run that ends in "URL" rather than in "Host" or "Path".
    /// </summary>
    public const string COMPLAINTS_URL = "complaintsURL";
	
	//字符串模板拼接字串
	public const string BACK_GAME_TIP = "backGameTip";							//返回游戏房间的提示
	
	/// <summary>
	/// This and the next value both begin "reconncetServerPanel" and part only after it, with "Tip"
	/// against "AutoMax". A search for the ordinary letter order of that word finds neither
	/// constant.
	/// </summary>
	public const string STR_RECONNECT_SERVER_PANEL_TIP = "reconncetServerPanelTip";
	/// <summary>
	/// Ends in "AutoMax", so its value is not a prefix of the tip key above, nor the other way
	/// round.
	/// </summary>
	public const string STR_RECONNECT_SERVER_PANEL_AUTO_MAX = "reconncetServerPanelAutoMax";
	
	/// <summary>
	/// camelCase like the URL keys, while most keys further down use snake_case with underscores.
	/// Both styles occur throughout, so a new key's spelling has to be copied from its entry; it
	/// cannot be derived from the constant name.
	/// </summary>
	public const string STR_WELCOME_WORDS = "welcomeWords";                      //欢迎语
    /// <summary>
    /// Another camelCase value under an upper-snake constant name; it maps SERVER_CLOSE_TIP to
    /// "serverCloseTip", with no separators.
    /// </summary>
    public const string SERVER_CLOSE_TIP = "serverCloseTip";                     //热更服务器维护提示
	/// <summary>
	/// The value "moviesg" is all lower case with no separator, although the constant name is split
	/// as MOVIE_SG.
	/// </summary>
	public const string MOVIE_SG = "moviesg";
	
	/// <summary>
	/// Holds the key for the application's name, not the name itself.
	/// </summary>
	public const string APP_NAME = "appName";
	
    /// <summary>
    /// Four level keys share "comm_level_" with COMM_LEVEL further down, whose value is
    /// "comm_level". That shorter value plus "_cn" gives exactly "comm_level_cn", so a
    /// StartsWith("comm_level") test matches all five keys.
    /// </summary>
    public const string COMM_LEVEL_CN = "comm_level_cn";
	public const string COMM_LEVEL_EN = "comm_level_en";
	/// <summary>
	/// "comm_level_ex_cn" inserts "ex_" before the language tag, so it is not the CN key plus a
	/// suffix; "comm_level_cn" is not a prefix of it.
	/// </summary>
	public const string COMM_LEVEL_EX_CN = "comm_level_ex_cn";
	/// <summary>
	/// Ends in "city" rather than a language tag, unlike the three keys just above it.
	/// </summary>
	public const string COMM_LEVEL_CITY = "comm_level_city";
	
	/// <summary>
	/// The value keeps the constant's shortened "streng", not the full word used by STRENGTH
	/// ("comm_strength") below.
	/// </summary>
	public const string COMM_STRENG_LEVEL = "comm_streng_level";
	
    /// <summary>
    /// Uses the "comm_" prefix like its neighbors, while BUY_SUCCESS on the next line is camelCase
    /// with no prefix.
    /// </summary>
    public const string COMM_KEY_NO = "comm_key_no";						
	public const string BUY_SUCCESS = "buySuccess";							//购买成功			
	
	/// <summary>
	/// Shortage keys in camelCase. MONEY_NOT_ENOUGH and EMONEY_NOT_ENOUGH differ only in the
	/// leading "e" of the value, so dropping that one letter selects the other currency's message.
	/// </summary>
	public const string MONEY_NOT_ENOUGH = "moneyNotEnough";                 //铜钱不足             
	public const string EMONEY_NOT_ENOUGH = "emoneyNotEnough";               //集气币不足
	public const string ARENA_POINT_NOT_ENOUGH = "arenaPointNotEnough";      //竞技场功勋不足
	/// <summary>
	/// "funConfigTimesNotEnough" follows the same camelCase pattern and ends in "NotEnough" like
	/// the others in this group.
	/// </summary>
	public const string FUN_CONFIG_TIMES_NOT_ENOUGH = "funConfigTimesNotEnough";
	public const string ITEM_NOT_ENOUGH = "itemNotEnough";                   //道具不足
	/// <summary>
	/// This and the next value switch to snake_case under a "midas_" prefix, so the style of a key
	/// cannot be guessed from the keys around it.
	/// </summary>
	public const string MIDAS_NOT_ENOUGH_TIME = "midas_not_enough_time";     //活动时间不充足
	public const string MIDAS_TIMES_OVER = "midas_times_over";     //次数超过上限
	
	/// <summary>
	/// The value carries a "comm_" prefix that the constant name lacks: MONEY maps to "comm_money"
	/// and EMONEY maps to "comm_emoney".
	/// </summary>
	public const string MONEY = "comm_money";
	public const string EMONEY = "comm_emoney";
	/// <summary>
	/// STRENGTH and ENERGY follow the same rule, becoming "comm_strength" and "comm_energy".
	/// </summary>
	public const string STRENGTH = "comm_strength";							
	public const string ENERGY = "comm_energy";
	
	/// <summary>
	/// Prompt and error keys differ only after "comm_", and both are complete keys rather than
	/// prefixes.
	/// </summary>
	public const string COMM_PROMPT = "comm_prompt";						
	public const string COMM_ERROR = "comm_error";

    /// <summary>
    /// Eleven keys with suffixes 0 to 10. The suffix is the plain decimal number with no padding,
    /// so "characterNumber" plus n reproduces each one: n = 7 gives "characterNumber7" and n = 10
    /// gives "characterNumber10". No constant is declared for 11 or above.
    /// </summary>
    public const string CHARACTER_NUMBER_0 = "characterNumber0";				
    public const string CHARACTER_NUMBER_1 = "characterNumber1";				
    public const string CHARACTER_NUMBER_2 = "characterNumber2";				
    public const string CHARACTER_NUMBER_3 = "characterNumber3";				
    public const string CHARACTER_NUMBER_4 = "characterNumber4";				
    public const string CHARACTER_NUMBER_5 = "characterNumber5";				
    public const string CHARACTER_NUMBER_6 = "characterNumber6";				
    public const string CHARACTER_NUMBER_7 = "characterNumber7";				
    public const string CHARACTER_NUMBER_8 = "characterNumber8";				
    public const string CHARACTER_NUMBER_9 = "characterNumber9";				
    /// <summary>
    /// The only two-digit suffix in the set. Sorted as text, "characterNumber10" falls between
    /// "characterNumber1" and "characterNumber2", because ordinal comparison looks at characters,
    /// not numeric value.
    /// </summary>
    public const string CHARACTER_NUMBER_10 = "characterNumber10";				

	//通用奖励文字模板
	public const string COMMON_AWARD_TYPE_MONEY = "commonAwardTypeMoney";
	/// <summary>
	/// The value spells "EMoney" with a capital M, unlike "emoney" in EMONEY_NOT_ENOUGH and EMONEY.
	/// C# string equality and the default comparer of Dictionary&lt;string, T&gt; are
	/// case-sensitive, so these spellings are different keys.
	/// </summary>
	public const string COMMON_AWARD_TYPE_EMONEY = "commonAwardTypeEMoney";
	/// <summary>
	/// Each award key is "commonAwardType" plus a PascalCase tail. The tail is not always the
	/// constant's last segment re-cased: TASKINTEGRAL becomes "TaskIntegral", and FIGHTGENERALSEXP
	/// becomes "FightGeneralsExp".
	/// </summary>
	public const string COMMON_AWARD_TYPE_TASKINTEGRAL = "commonAwardTypeTaskIntegral";
	public const string COMMON_AWARD_TYPE_ARENA = "commonAwardTypeArena";
	public const string COMMON_AWARD_TYPE_EXP = "commonAwardTypeExp";
	public const string COMMON_AWARD_TYPE_FIGHTGENERALSEXP = "commonAwardTypeFightGeneralsExp";
	public const string COMMON_AWARD_TYPE_MINTIME = "commonAwardTypeMinTime";
	public const string COMMON_AWARD_TYPE_COMMONPOINT = "commonAwardTypeCommonPoint";
	/// <summary>
	/// "commonAwardTypeRankExp" and "commonAwardTypeExp" above end alike but are not prefixes of
	/// one another, since "Rank" comes before "Exp".
	/// </summary>
	public const string COMMON_AWARD_TYPE_RANKEXP = "commonAwardTypeRankExp";
	public const string COMMON_AWARD_TYPE_COMMONGENERALSFRAGMENT = "commonAwardTypeCommonGeneralsFragment";
	/// <summary>
	/// The value keeps "Chanllenge" exactly as the constant name spells it; an entry keyed with the
	/// ordinary spelling would not match.
	/// </summary>
	public const string COMMON_AWARD_TYPE_TREASURECHANLLENGE = "commonAwardTypeTreasureChanllenge";
	/// <summary>
	/// The only award key with three words in its tail, "ExpeditionMoney"; the MONEY key above uses
	/// just "Money".
	/// </summary>
	public const string COMMON_AWARD_TYPE_EXPEDITION_MONEY = "commonAwardTypeExpeditionMoney";
	public const string COMMON_AWARD_TYPE_ITEM = "commonAwardTypeItem";
	
	/// <summary>
	/// Both this and the next value contain "engough", the spelling the constant name avoids;
	/// copying the name into a new entry's key would not match.
	/// </summary>
	public const string NOT_ENOUGH_CONDITION = "not_engough_condition";
	public const string NOT_ENOUGH_ROLE = "not_engough_role";
	
	/// <summary>
	/// The two status keys differ only in "on" against "off" after "status_".
	/// </summary>
	public const string STATUS_ONLINE = "status_online";					//好友状态:在线
	public const string STATUS_OFFLINE = "status_offline";					//好友状态:离线
	
    public const string STR_COMM_WEEK_NAME = "comm_week_name";				//周

    /// <summary>
    /// The number-unit keys share "comm_num_" and differ only in their last word. The constant
    /// names leave out the "NUM" segment that the values contain.
    /// </summary>
    public const string STR_COMM_BAI = "comm_num_bai";						//单个数量增位
    public const string STR_COMM_QIAN = "comm_num_qian";

    /// <summary>
    /// WAN and YI follow the same "comm_num_" pattern as the two keys above. Each is read by name,
    /// so the order of these declarations has no effect.
    /// </summary>
    public const string STR_COMM_WAN = "comm_num_wan";				
    public const string STR_COMM_YI = "comm_num_yi";

    /// <summary>
    /// "comm_time_" plus min, hour, day or week. These are separate entries from the bare time
    /// words YEAR to DAY_OTHER further down, which have no prefix at all.
    /// </summary>
    public const string STR_COMM_TIME_MIN = "comm_time_min";				
    public const string STR_COMM_TIME_HOUR = "comm_time_hour";				
    public const string STR_COMM_TIME_DAY = "comm_time_day";				
    public const string STR_COMM_TIME_WEEK = "comm_time_week";				
	
    /// <summary>
    /// Differs from STR_COMMON_ITEM_AMOUNT ("common_item_amount") further down in both its prefix
    /// and its last word, so the two are distinct keys.
    /// </summary>
    public const string STR_COMM_ITEM_NUM = "comm_item_num";

    /// <summary>
    /// The value is the bare word "times". COMMON_TIMES ("common_times") and COMM_ONE_TIMES
    /// ("comm_one_times") are separate keys that merely end the same way.
    /// </summary>
    public const string STR_TIMES = "times";								//次

    /// <summary>
    /// "fighting" is a separate key from COMM_FIGHT, whose value is "comm_fight".
    /// </summary>
    public const string FIGHTING = "fighting";								//战力

    /// <summary>
    /// Bare lowercase words with no prefix. DAY's value "day" is the start of DAY_OTHER's
    /// "day_other", so a StartsWith("day") test accepts both.
    /// </summary>
    public const string YEAR = "year";										//时间
	public const string MONTH = "month";
	public const string DAY = "day";
	public const string HOUR = "hour";
	/// <summary>
	/// The value is "minitunes", the same letters as the constant name; an entry keyed "minutes"
	/// would not match.
	/// </summary>
	public const string MINITUNES = "minitunes";
	public const string SECONDS = "seconds";
	public const string DAY_OTHER = "day_other";

    /// <summary>
    /// Five generic "comm_" keys. COMM_LEVEL here is also the start of the four level keys near the
    /// top.
    /// </summary>
    public const string COMM_RATE = "comm_rate";							
	public const string COMM_FIGHT = "comm_fight";
	public const string COMM_LEVEL = "comm_level";
	public const string COMM_STEP = "comm_step";
	/// <summary>
	/// "comm_item_type" is a complete key; ITEM_TYPE_PAGE_BASE further down is a separate prefix
	/// family, "item_type_page_".
	/// </summary>
	public const string COMM_ITEM_TYPE = "comm_item_type";

	/// <summary>
	/// The value is just "clear_cd_time", with no word from the constant's BOSS prefix.
	/// STR_ARENA_CLEAR_CD_TIME and STR_CITY_ACT_CLEAR_CD_TIME end in the same text but are longer,
	/// separate keys.
	/// </summary>
	public const string BOSS_CLEAR_CD_TIME = "clear_cd_time";				//冷却时间，一价清除
	
	
	/// <summary>
	/// "comm_one_times" is not COMM_ONE plus anything; no such shorter key exists in this class.
	/// </summary>
	public const string COMM_ONE_TIMES = "comm_one_times";					//进一次

	/// <summary>
	/// Five strength-purchase tips in camelCase. The values keep "VIP" in capitals, so under
	/// case-sensitive comparison "buyStrengthTipNoVip" would not match.
	/// </summary>
	public const string BUY_STRENGTH_TIP_NO_VIP = "buyStrengthTipNoVIP";				//购买体力提示
	public const string BUY_STRENGTH_TIP_HAS_VIP = "buyStrengthTipHasVIP";
	public const string BUY_STRENGTH_TIP_MAX_VIP = "buyStrengthTipMaxVIP";
	public const string BUY_STRENGTH_TIP_NO_TIMES = "buyStrengthTipNoTimes";
	/// <summary>
	/// "buyStrengthTipOver" and "buyStrengthTipNoTimes" both end the tip series; neither is a
	/// prefix of the VIP variants.
	/// </summary>
	public const string BUY_STRENGTH_TIP_OVER = "buyStrengthTipOver";
	
	/// <summary>
	/// Uses "common_" while the keys near it use "comm_". Both prefixes occur throughout the class
	/// and are not interchangeable: "common_process" and "comm_process" would be different keys.
	/// </summary>
	public const string COMMON_PROCESS = "common_process";					//进度

	
	/// <summary>
	/// camelCase, like the shortage keys near the top. CORP_MONEY_NOT_ENOUGH follows that style,
	/// but EXPEDITION_MONEY_NOT_ENOUGH on the next lines switches to snake_case.
	/// </summary>
	public const string TREASURE_ACTIVE_POINT_NOT_ENOUGH = "treasureActivePointNotEnough";//神器心得不足
	public const string CORP_MONEY_NOT_ENOUGH = "corpMoneyNotEnough";
	/// <summary>
	/// Snake_case where the two shortage keys just above are camelCase; the words are the same, but
	/// the separators differ.
	/// </summary>
	public const string EXPEDITION_MONEY_NOT_ENOUGH = "expedition_money_not_enough";
	
	//道具碎片类型的物品数量不足的提示
	public const string ITEM_FRAGEMNT_NOT_ENOUGH = "item_fragemnt_not_enough";
	
	/// <summary>
	/// "comm_peerage_name" uses the "comm_" family, unlike the many later keys that begin
	/// "peerage_".
	/// </summary>
	public const string COMM_PEERAGE_NAME = "comm_peerage_name";
	
	/// <summary>
	/// The values keep "telent" here and "bouns" on the next line, exactly as the constant names
	/// spell them.
	/// </summary>
	public const string COMM_TELENT = "comm_telent";
	public const string COMM_OFFICER_BOUNS = "comm_officer_bouns";			//仕官补贴
	
	/// <summary>
	/// Four "common_" keys; the value of COMMON_REFRESH_TIMES below ends "refresh_time", singular,
	/// though its constant name is plural.
	/// </summary>
	public const string COMMON_LEFT_TIME_FORMAT = "common_left_time_format";					//剩余时间	
	public const string COMMON_NOT_IN_OPEN_TIME = "common_not_in_open_time";					//非开启时间
	public const string COMMON_TIMES = "common_times";							//通用的 x次 格式
	/// <summary>
	/// The value is "common_refresh_time" without the trailing "s" of the constant name.
	/// </summary>
	public const string COMMON_REFRESH_TIMES = "common_refresh_time";
	public const string COMMON_COLOR_NUM = "common_color_num";					//颜色数量 ，如 3件紫色
	public const string COMMON_PERCENT = "common_percent";						//百分比精度

	/// <summary>
	/// A complete key ending "not_enough", in the "common_" family rather than "comm_".
	/// </summary>
	public const string COMMON_GENERAL_FRAGMENT_NOT_ENOUGH = "common_general_fragment_not_enough";				//武将碎片不足

	/// <summary>
	/// camelCase, with no "common_" prefix, although it sits among "common_" keys.
	/// </summary>
	public const string QUALITY_SYSTEM_LOW_TIP = "qualitySystemLowTip";			//机种达人满足
	
	/// <summary>
	/// "cool_down_time_fail" and "request_time_out" on the next line use no family prefix at all.
	/// </summary>
	public const string COOL_DOWN_TIME_FAIL = "cool_down_time_fail";			//冷却时间未到
	/// <summary>
	/// An STR_ prefix on a constant name does not mean its value starts with "str_"; here the value
	/// is "request_time_out". Some later constants, such as STR_LOGIN_EULA_SELVARIA_TITLE, do carry
	/// it, so each value has to be checked on its own.
	/// </summary>
	public const string STR_REQUEST_TIME_OUT = "request_time_out";

    //抽奖
    public const string CONSUME_TYPE_LUCKY_ITEM = "consumeTypeLuckyItem";           //道具抽奖         
    /// <summary>
    /// Three draw types in camelCase. The extreme item key is the item key with "Extreme" appended,
    /// so "consumeTypeLuckyItem" is a prefix of "consumeTypeLuckyItemExtreme" and a StartsWith test
    /// on the shorter key also accepts the longer.
    /// </summary>
    public const string CONSUME_TYPE_LUCKY_GENERALS = "consumeTypeLuckyGenerals";    //武将抽奖         
    public const string CONSUME_TYPE_LUCKY_ITEM_EXTREME = "consumeTypeLuckyItemExtreme";//天工宝鉴         
	
	//颜色等级，白绿蓝紫橙红,颜色等级需要从1开始
	public const string COMMON_ROLE_QUALITY_COLOR = "common_role_quality_";
	/// <summary>
	/// COMMON_ROLE_QUALITY_COLOR is the prefix, and each named color is that prefix plus one digit
	/// from 1 to 5. Worked: prefix plus 3 gives "common_role_quality_3", the PURPLE entry. Prefix
	/// plus 0 gives "common_role_quality_0", which no constant here holds.
	/// </summary>
	public const string COMMON_ROLE_QUALITY_GREEN = "common_role_quality_1";
	public const string COMMON_ROLE_QUALITY_BLUE = "common_role_quality_2";
	public const string COMMON_ROLE_QUALITY_PURPLE = "common_role_quality_3";
	public const string COMMON_ROLE_QUALITY_ORANGE = "common_role_quality_4";
	/// <summary>
	/// Index 5 is the highest named color; an index of 6 or more built from the prefix has no
	/// constant in this class.
	/// </summary>
	public const string COMMON_ROLE_QUALITY_GED = "common_role_quality_5";
	
	/// <summary>
	/// Prefix for twelve numbered entries, 1 to 12, without zero-padding: prefix plus 12 gives
	/// "common_quality_12". These keys have no "role_" segment, so they never collide with the
	/// COMMON_ROLE_QUALITY_COLOR family.
	/// </summary>
	public const string COMMON_QUALITY_VALUE = "common_quality_";
	public const string COMMON_QUALITY_1 = "common_quality_1";
	public const string COMMON_QUALITY_2 = "common_quality_2";
	public const string COMMON_QUALITY_3 = "common_quality_3";
	public const string COMMON_QUALITY_4 = "common_quality_4";
	public const string COMMON_QUALITY_5 = "common_quality_5";
	public const string COMMON_QUALITY_6 = "common_quality_6";
	public const string COMMON_QUALITY_7 = "common_quality_7";
	public const string COMMON_QUALITY_8 = "common_quality_8";
	public const string COMMON_QUALITY_9 = "common_quality_9";
	public const string COMMON_QUALITY_10 = "common_quality_10";
	public const string COMMON_QUALITY_11 = "common_quality_11";
	/// <summary>
	/// Suffixes 1 to 9 are one digit and 10 to 12 are two. Sorted as text, "common_quality_10",
	/// "_11" and "_12" therefore fall between "common_quality_1" and "common_quality_2".
	/// </summary>
	public const string COMMON_QUALITY_12 = "common_quality_12";
	
	/// <summary>
	/// A complete key that shares "common_" with the quality family but has no numeric tail.
	/// </summary>
	public const string COMMON_BUY_BUFF_ERROR_TIPS = "common_buy_buff_error_tips";
	
	/// <summary>
	/// Four style keys, 1 to 4. "common_style_" plus the number reproduces each, though no prefix
	/// constant is declared for this group.
	/// </summary>
	public const string COMMON_STYLE_1 = "common_style_1";		//样式1
	public const string COMMON_STYLE_2 = "common_style_2";		//样式2
	public const string COMMON_STYLE_3 = "common_style_3";		//样式3
	public const string COMMON_STYLE_4 = "common_style_4";		//样式4
	
	
    //商店
    public const string TIPS_SECRETSHOP_REFRESH_NO_TIMES = "tips_secretshop_refresh_no_times"; //神秘商店每日可以刷新3次
    /// <summary>
    /// The refresh-exhausted tip just above names a shop type in its value ("secretshop") and
    /// begins "tips_"; this one has neither.
    /// </summary>
    public const string SHOP_REFRESH_NO_TIMES = "shop_refresh_no_times";               //刷新次数不足！
    
    /// <summary>
    /// The wash keys share "item_wash_", and each value is its constant name in lower case.
    /// </summary>
    public const string ITEM_WASH_ATTRIB_MAX = "item_wash_attrib_max";					//洗练属性已经满了
    public const string ITEM_WASH_LEVEL_TITLE = "item_wash_level_title";				//洗练等级描述
    public const string ITEM_WASH_TIMES_TITLE = "item_wash_times_title";				//红名洗练次数的默认名字“红”
    
    /// <summary>
    /// This key and the next differ only in "not" against "yes". The values start "comm_" while the
    /// constant names say COMMON.
    /// </summary>
    public const string COMMON_CONDITION_NOT_REACH = "comm_condition_not_reach";
    public const string COMMON_CONDITION_YES_REACH = "comm_condition_yes_reach";
    
    //传承
    public const string ITEM_INHERIT_SELECT_BASE_TITLE = "item_inherit_select_base_title";				//传承选择1
    /// <summary>
    /// The inherit keys come in base/next pairs, once for a title and once for a panel title; each
    /// pair differs only in its final word.
    /// </summary>
    public const string ITEM_INHERIT_SELECT_NEXT_TITLE = "item_inherit_select_next_title";				//传承选择2
    public const string ITEM_INHERIT_SELECT_PANEL_TITLE_BASE = "item_inherit_select_panel_title_base";	//传承说明1
    public const string ITEM_INHERIT_SELECT_PANEL_TITLE_NEXT = "item_inherit_select_panel_title_next";	//传承说明2
    
    //通用操作错误提示
    public const string ERR_ROLE_NOT_USE_EXP_ITEM = "err_role_not_use_exp_item";	//err_role_not_use_exp_item无法增加经验了
    /// <summary>
    /// The error keys here begin "err_" to match the ERR_ prefix of their names.
    /// </summary>
    public const string ERR_STRENGTH_IS_PLAYER_LEVEL = "err_strength_is_player_level"; //强化等级到达英雄等级
    public const string ERR_ITEM_NOT_ENOUGH = "err_item_not_enough";				//err_item_not_enough处理的物品不足
    public const string ERR_SEARCH_KEY_NOT_ENOUGH = "err_search_key_not_enough";	//err_search_key_not_enough搜索关键字不够
	
	
	//用户与公会名称错误
	public const string ERR_NAME_LENGTH_ERROR = "err_name_length";				//名称的字数限制
	/// <summary>
	/// ERR_NAME_LENGTH_ERROR just above maps to "err_name_length", without the trailing word of its
	/// name; this key and the next keep every word of theirs.
	/// </summary>
	public const string ERR_NAME_UNLAWFUL = "err_name_unlawful";				//err_name_unlawful名称违法
	public const string ERR_NAME_REPEAT = "err_name_repeat";					//err_name_repeat名字重复
	
	//成长
	public const string ERR_BUY_STRENGTH_MAX = "err_buy_strength_max";			//购买体力达到了当天的上限
	/// <summary>
	/// The purchase-limit errors form a two-by-two grid: strength or proactive point, crossed with
	/// max or will_max. The values follow the names word for word.
	/// </summary>
	public const string ERR_BUY_PROACTIVE_POINT_MAX = "err_buy_proactive_point_max";//err_buy_proactive_point_max购买行动力达到当天的上限
	public const string ERR_BUY_STRENGTH_WILL_MAX = "err_buy_strength_will_max";
	
	/// <summary>
	/// "err_buy_proactive_will_max" leaves out the "point" that appears in
	/// "err_buy_proactive_point_max" above, so the two proactive keys are not parallel in wording.
	/// </summary>
	public const string ERR_BUY_PROACTIVE_WILL_MAX = "err_buy_proactive_will_max";	//err_buy_proactive_will_maxWill购买行动力
	
	
	//与服务器的连接的错误
	public const string ERR_CONNECT_SERVER = "err_connect_server";			//”无法和服务器取得联系“
	/// <summary>
	/// Notice errors. The next value keeps "lengtgh" exactly as the constant name spells it.
	/// </summary>
	public const string ERR_NOTICE_UNLAWFUL = "err_notice_unlawful";		//err_notice_unlawful公告违法
	public const string ERR_NOTICE_LENGTGH = "err_notice_lengtgh";			//公告长度过长
	/// <summary>
	/// "err_times_can_not_buy" writes "can_not" as two words.
	/// </summary>
	public const string ERR_TIMES_CAN_NOT_BUY = "err_times_can_not_buy";		//次数不能购买
	
	//英雄天赋
	public const string ERR_ROLE_LEVEL_NOT_ENOUGHT = "err_role_level_not_enought";//英雄等级不足
	/// <summary>
	/// Both this value and the role-level key just above end in "not_enought", keeping the letters
	/// of their constant names.
	/// </summary>
	public const string ERR_TALENT_LEVEL_NOT_ENOUGHT = "err_talent_level_not_enought"; //天赋点不足
	/// <summary>
	/// "err_talent_max_level" is a complete key; no prefix constant for talent errors exists here.
	/// </summary>
	public const string ERR_TALENT_MAX_LEVEL = "err_talent_max_level"; //天赋等级已经到顶
	
	
	//login
	
	public const string STR_SDK_LOGIN_URL_FOR_FACEBOOK = "sdk_login_appLoginForFacebook";				// 游戏登陆,Facebook渠道专用
	/// <summary>
	/// Login endpoint keys share "sdk_login_app" followed by a PascalCase tail. Each value is a
	/// name, not a URL, so any actual endpoint has to come from whatever this name is matched
	/// against.
	/// </summary>
	public const string STR_SDK_LOGIN_URL_FOR_PARTNER = "sdk_login_appLoginForAllPartner";				// 游戏登陆
	public const string STR_SDK_LOGIN_URL_FOR_SECOND = "sdk_login_appLoginForSecondAuth";				// 游戏登陆,渠道2次验证接口
	public const string STR_SDK_LOGOUT_URL_FOR_PARTNER = "sdk_login_appLogoutForAllPartner";			// 用户注销
	public const string STR_SDK_LOGIN_URL_FOR_FORGET_PW = "sdk_login_appForgetPw";						// 自有账号数据申请重置密码
	public const string STR_SDK_LOGIN_URL_FOR_CHANGE_PW = "sdk_login_appChangePw";						// Facebook渠道账号绑定修改
	/// <summary>
	/// Leaves the "sdk_login_app" pattern: "sdk_get_device_id_by_account" has no "login" and is all
	/// snake_case.
	/// </summary>
	public const string STR_SDK_GET_DEVICE_ID_BY_ACCOUNT = "sdk_get_device_id_by_account";				// Facebook账号根据唯一ID换取是否自动注册成功的通知以及device_id
	/// <summary>
	/// "sdk_login_verify" and "sdk_tally_url" on the next line are short snake_case keys; despite
	/// the URL in their constant names, only the "tally" one has "url" in its value.
	/// </summary>
	public const string STR_SDK_LOGIN_VERIFY_URL       = "sdk_login_verify";                			// Facebook渠道登录验证新接口
	public const string STR_SDK_TALLY_URL       = "sdk_tally_url";               			// 记录玩家在iPhone版中看过的cg动画

	/// <summary>
	/// The values in this group drop the wording of their constant names and begin plainly "sdk_".
	/// The first ends "_false" though its constant ends FAIL.
	/// </summary>
	public const string STR_TWSDK_LOGIN_FACEBOOK_FAIL = "sdk_facebook_false";                           //台湾sdk账号失败  
	public const string STR_TWSDK_LOGIN_INPUT_TEL = "sdk_input_tel";                                    //用户信息提示
	public const string STR_TWSDK_LOGIN_PASSWORD_DIFF = "sdk_pw_diff";                                  //输入的密码不一样
	/// <summary>
	/// "sdk_modify_pw_success" uses "modify" where the constant name says PASSWORD_SCU.
	/// </summary>
	public const string STR_TWSDK_LOGIN_PASSWORD_SCU = "sdk_modify_pw_success";
	/// <summary>
	/// Two keys that differ only in their trailing digit, 1 or 2; no prefix constant is declared
	/// for them.
	/// </summary>
	public const string STR_SDK_FACEBOOK_DATA1 = "sdk_facebook_data1";
	public const string STR_SDK_FACEBOOK_DATA2 = "sdk_facebook_data2";


    /// <summary>
    /// Login failure keys in camelCase beginning "loginFail" or "loginServer", each followed by the
    /// reason.
    /// </summary>
    public const string STR_LOGIN_LOAD_SERVER_LIST_FAIL = "loginLoadServerListFail";                //登陆加载服务器失败
    public const string STR_LOGIN_FAIL_BY_USER_ERROR = "loginFailByUserError";                      //员信息错误
    public const string STR_LOGIN_FAIL_BY_USER_PROHIBIT = "loginFailByUserProhibit";                //用户被禁
    public const string STR_LOGIN_FAIL_BY_LOW_VERSION = "loginFailByLowVersion";                     //版本信息小于允许登陆的版本
    public const string STR_LOGIN_FAIL_BY_WALLOW = "loginFailByWallow";                             // 未成年人受限制登陆
    public const string STR_LOGIN_FAIL_BY_COMMON = "loginFailByCommon";                             //通用错误
    public const string STR_LOGIN_FAIL_BY_CHEAT = "loginFailByCheat";                               // 外挂
    public const string STR_LOGIN_SERVER_ERROR = "loginServerError";                                //服务器登陆错误
    public const string STR_LOGIN_SERVER_RELOGIN_TIMEOUT = "loginServerReLoginTimeOut";             //服务器登陆登陆间隔时间太短， 请稍后再登陆
    /// <summary>
    /// Breaks the pattern with "loadDownloadURLFail": it starts with "load", not "login".
    /// </summary>
    public const string STR_LOGIN_DOWNLOAD_URL_FAIL = "loadDownloadURLFail";                        //获取大版本下载URL失败
    /// <summary>
    /// Starts with "strLogin", the prefix that the version-update group below also uses.
    /// </summary>
    public const string STR_LOGIN_DECOMPRESS_FILE_FAIL = "strLoginDecompressFileFail";              //解压文件失败

    //login resource
    public const string STR_LOGIN_NEW_VERSION_FAIL = "strLoginNewVersionFail";                      //更新文件失败
    /// <summary>
    /// Every key in this run begins "strLoginNewVersion" and then names a state.
    /// "strLoginNewVersion" itself is a prefix of each of the others.
    /// </summary>
    public const string STR_LOGIN_NEW_VERSION = "strLoginNewVersion";                               //发现新版本
    public const string STR_LOGIN_NEW_VERSION_SIZE = "strLoginNewVersionSize";                      //数据大小（Mb）
    /// <summary>
    /// The value keeps "Precent" as spelled in the constant name.
    /// </summary>
    public const string STR_LOGIN_NEW_VERSION_DOWN_PRECENT = "strLoginNewVersionDownPrecent";       //当前下载进度
    public const string STR_LOGIN_NEW_VERSION_DOWN_DONE = "strLoginNewVersionDownDone";             //下载完毕

    public const string STR_LOGIN_NEW_VERSION_DOWN = "strLoginNewVersionDown";                      //下载中
    /// <summary>
    /// The uncompress error key appends "Error" to this one, so "strLoginNewVersionUnCompress" is a
    /// prefix of it.
    /// </summary>
    public const string STR_LOGIN_NEW_VERSION_UNCOMPRESS = "strLoginNewVersionUnCompress";          //解压中
    public const string STR_LOGIN_NEW_VERSION_UNCOMPRESS_ERROR = "strLoginNewVersionUnCompressError";      //解压出错
    public const string STR_LOGIN_NEW_VERSION_SUCCESS = "strLoginNewVersionSuccess";                //操作成功
    /// <summary>
    /// "strLoginNewBigVersionDownload" inserts "Big" before "Version", so it does not start with
    /// "strLoginNewVersion".
    /// </summary>
    public const string STR_LOGIN_NEW_BIG_VERSION_DOWNLOAD = "strLoginNewBigVersionDownload";       //检查到大版本更新的提示

    /// <summary>
    /// The license title and tip keep "Lincense" in their values.
    /// </summary>
    public const string STR_LOGIN_LINCENSE_TITLE = "strLoginLincenseTitle";                         // 使用许可协议
    public const string STR_LOGIN_LINCENSE_TIP = "strLoginLincenseTip";                             // 补丁包下载提示

    /// <summary>
    /// Unlike the camelCase login keys, these two are snake_case and do begin "str_".
    /// </summary>
    public const string STR_LOGIN_EULA_SELVARIA_TITLE = "str_login_eula_selvaria_title";                // 用戶許可協議
    public const string STR_LOGIN_EULA_SELVARIA_TIP = "str_login_eula_selvaria_tip";                    // eula协议

    //platform 
    public const string STR_PLATFORM_ANDROID_LOGIN_FAIL = "strPlatformAndroidLoginFail";            //平台账号登陆失败
    /// <summary>
    /// Platform keys share "strPlatformAndroidLogin"; the next value ends "Logining", as spelled in
    /// its constant name.
    /// </summary>
    public const string STR_PLATFORM_ANDROID_LOGIN_CANCEL = "strPlatformAndroidLoginCancel";
    public const string STR_PLATFORM_ANDROID_LOGIN_LOGINING = "strPlatformAndroidLoginLogining";    //正在登陆渠道

    //charge
    public const string STR_PLATFORM_SDK_PAY_NOT_OPEN = "strPlatformSDKPayNotOpen";	    	        //平台支付没有开启
    /// <summary>
    /// Payment state keys share "strPlatformSDKPay". PAY_ING maps to "strPlatformSDKPaying", with
    /// no separator, so the underscore split in a constant name does not carry over into the value.
    /// </summary>
    public const string STR_PLATFORM_SDK_PAY_SUCCESS = "strPlatformSDKPaySuccess";	    	        //支付成功
    public const string STR_PLATFORM_SDK_PAY_FAIL = "strPlatformSDKPayFail";	    	                //支付失败
    public const string STR_PLATFORM_SDK_PAY_CANCEL = "strPlatformSDKPayCancel";	    	            //支付取消了
    public const string STR_PLATFORM_SDK_PAY_FAIL_CHECK = "strPlatformSDKPayFailCheck";	    	        //支付失败, 请联系客服
    public const string STR_PLATFORM_SDK_PAY_ING = "strPlatformSDKPaying";	    	                    //支付中
    public const string STR_PLATFORM_SDK_PAY_NAME = "strPlatformSDKPayName";	    	                //购买 
    /// <summary>
    /// The quantifier-ex key is this value with "Ex" appended, so the shorter value is a prefix of
    /// the longer.
    /// </summary>
    public const string STR_PLATFORM_SDK_PAY_QUANTIFIER = "strPlatformSDKPayQuantifier";	    	    //个
    public const string STR_PLATFORM_SDK_PAY_QUANTIFIER_EX = "strPlatformSDKPayQuantifierEx";	    	//元 
    

    /// <summary>
    /// Every SELVARIA constant in this block has a value containing "SELVARIA" instead. Searching
    /// the table by the constant name will not find these entries.
    /// </summary>
    public const string STR_PLATFORM_SDK_SELVARIA_AUTOREGISTER_FAIL = "strPlatformSDKDIYIBOAutoRegisterFail";	    	//自动注册失败
    /// <summary>
    /// Every value in this block is "strPlatformSDK", then one fixed word shared by all fifteen,
    /// then a PascalCase tail; only the tail varies between them.
    /// </summary>
    public const string STR_PLATFORM_SDK_SELVARIA_REGISTERUSER_FAIL = "strPlatformSDKDIYIBORegisterUserFail";	    	//变更账号信息失败
    public const string STR_PLATFORM_SDK_SELVARIA_CHANGEPASSWORD_FAIL= "strPlatformSDKDIYIBOChangePasswordFail";	    	//变更密码失败
    public const string STR_PLATFORM_SDK_SELVARIA_PASSWORDNOTSAME = "strPlatformSDKDIYIBOPasswordNotSame";	    	//密码不一致
    public const string STR_PLATFORM_SDK_SELVARIA_CHANGEPASSWORD_SUCCESS = "strPlatformSDKDIYIBOChangePasswordSuccess";	    	//修改密码成功
    public const string STR_PLATFORM_SDK_SELVARIA_CODE_SEND_SUCCESS = "strPlatformSDKDIYIBOCodeSendSuccess";	    	//验证码发送成功
    /// <summary>
    /// The constant name ends in mixed-case "Fail", but the value is "strPlatformSDK…CodeSendFail";
    /// C# identifiers are case-sensitive, so the name must be written exactly that way in callers.
    /// </summary>
    public const string STR_PLATFORM_SDK_SELVARIA_CODE_SEND_Fail = "strPlatformSDKDIYIBOCodeSendFail";	    	//验证码发送失败
    public const string STR_PLATFORM_SDK_SELVARIA_REGISTERUSER_SUCCESS= "strPlatformSDKDIYIBORegisterUserSuccess";	    	//账号信息变更成功
    public const string STR_PLATFORM_SDK_SELVARIA_AUTOREGISTERBIND_SUCCESS = "strPlatformSDKDIYIBOAutoRegisterBindSuccess";	    	//自动注册中
    /// <summary>
    /// The bind-success and bind-fail values differ only in their last word, and both contain
    /// "AutoRegisterBind", so the plain AutoRegisterFail key is not a prefix of either.
    /// </summary>
    public const string STR_PLATFORM_SDK_SELVARIA_AUTOREGISTERBIND_FAIL = "strPlatformSDKDIYIBOAutoRegisterBindFail";	    	//自动注册失败
    public const string STR_PLATFORM_SDK_SELVARIA_NOT_BIND_USER_CHANGEPASSWORD_TIP = "strPlatformSDKDIYIBONotBindUserChangePasswordTip";
    public const string STR_PLATFORM_SDK_SELVARIA_BINDING_INPUT_TEL_TIP = "strPlatformSDKDIYIBOBindingInputTelTip";	    
    public const string STR_PLATFORM_SDK_SELVARIA_BINDING_INPUT_USERNAME_TIP = "strPlatformSDKDIYIBOBindingInputUsernameTip";	    	
    /// <summary>
    /// The constant names here say BINGDING, but the values spell "Binding", matching the two keys
    /// above.
    /// </summary>
    public const string STR_PLATFORM_SDK_SELVARIA_BINGDING_INPUT_PASSWORD_TIP= "strPlatformSDKDIYIBOBindingInputPasswordTip";
    public const string STR_PLATFORM_SDK_SELVARIA_BINGDING_INPUT_CODE_TIP= "strPlatformSDKDIYIBOBindingInputCodeTip";

    //announcement
    public const string STR_PUBLICATION = "strPublication";                                         //停服公告

    //服务器选择
    public const string STR_LOGIN_SERVER_GROUP_TITLE = "strLoginServerGroupTitle";                  //服务器组选择
    /// <summary>
    /// "Test" is inserted before "Title", so "strLoginServerGroupTitle" is not a prefix of this
    /// value.
    /// </summary>
    public const string STR_LOGIN_SERVER_GROUP_TEST_TITLE = "strLoginServerGroupTestTitle";         //服务器组选择

    //战斗状态 fight
    public const string FIGHT_SKILL_LIFE_CDTIME = "fightSkillLifeCDTime";               //CD时间

    /// <summary>
    /// Shares "fightSkillLife" with FIGHT_SKILL_LIFE_CDTIME just above and continues with
    /// "TimesNotEnough".
    /// </summary>
    public const string FIGHT_SKILL_LIFE_TIMES_NOT_ENOUGH = "fightSkillLifeTimesNotEnough";       //活动次数不足


    //战斗积分 fight arena
    public const string FIGHT_ARENA_SCORE_TIP = "fightArenaScoreTip";    
    /// <summary>
    /// "fightArenaPower" and the score tip above share "fightArena" and nothing after it.
    /// </summary>
    public const string FIGHT_ARENA_POWER = "fightArenaPower";                          

    //战斗结算 fight result
    public const string FIGHT_HUD_RESULT_ARENA_GROUP_UP = "fightHUDResultArenaGroupUp";       //晋级
    /// <summary>
    /// The RANK_UP_TO value is this one with "To" appended, so "fightHUDResultArenaRankUp" is a
    /// prefix of it and a StartsWith test cannot tell them apart.
    /// </summary>
    public const string FIGHT_HUD_RESULT_ARENA_RANK_UP = "fightHUDResultArenaRankUp";         //排名上升
    public const string FIGHT_HUD_RESULT_ARENA_RANK_UP_TO = "fightHUDResultArenaRankUpTo";    //自己排名

    //战斗结算 fight result
    public const string FIGHT_RESULT_WIN_BOSS_KILL = "fightResultWinBossKill";                          //进入世界boss页面
    
    //八骨鏖兵	fight BGMZ
    public const string FIGHT_BGMZ_LEFT_TIMES = "fightBGMZLeftTimes";            //今日剩余挑战次数
    /// <summary>
    /// "BGMZ" keeps its capitals inside the camelCase values, as in "fightBGMZRoadPath".
    /// </summary>
    public const string FIGHT_BGMZ_ROAD_PATH = "fightBGMZRoadPath";               //关卡路径
    public const string FIGHT_BGMZ_STEP_TIP  = "fightBGMZStepTip";                //八骨鏖兵 已获得tips
    
    //难度奇谈	fight  NMRQ
    public const string FIGHT_NMRQ_BUY_TYPE_PRE = "fightNMRQType";
    
    /// <summary>
    /// FIGHT_NMRQ_BUY_TYPE_PRE just above is "fightNMRQType", with no separator at its end and
    /// without the "Buy" of its name, so a suffix joins straight on: 2 gives "fightNMRQType2". The
    /// NMRQ keys from here on share "fightNMRQ" and a PascalCase tail.
    /// </summary>
    public const string FIGHT_NMRQ_BUY_TIMES = "fightNMRQBuyTimes"; 		//次挑战次数补充
    public const string FIGHT_NMRQ_RESET_TIMES = "fightNMRQResetTimes"; 			//第次挑战次数补充
    /// <summary>
    /// "fightResultCityTip" sits among the NMRQ keys but does not share their "fightNMRQ" prefix.
    /// </summary>
    public const string FIGHT_RESULT_CITY_TIP = "fightResultCityTip";
    public const string FIGHT_NMRQ_LIFE_ROLE = "fightNMRQLifeRole";
    /// <summary>
    /// Two limit keys: "fightNMRQLevLimit" is a prefix of "fightNMRQLevLimitTip" further down,
    /// while "fightNMRQPassLimit" stands apart.
    /// </summary>
    public const string FIGHT_NMRQ_LEV_LIMIT = "fightNMRQLevLimit";
	public const string FIGHT_NMRQ_PASS_LIMIT = "fightNMRQPassLimit";
    public const string FIGHT_NMRQ_LEV_LIMIT_TIP = "fightNMRQLevLimitTip"; 		
    public const string FIGHT_NMRQ_FIGHT_CUR_STEP = "fightNMRQFightCurStep";
    public const string FIGHT_NMRQ_FIGHT_CHOOSE_TIP = "fightNMRQFightChooseTip";
    /// <summary>
    /// "fightNMRQWipeFee" and "fightNMRQWipeFreeTip" differ in the word after "Wipe", "Fee" against
    /// "FreeTip", so neither is a prefix of the other.
    /// </summary>
    public const string FIGHT_NMRQ_WIPE_FEE = "fightNMRQWipeFee";
    public const string FIGHT_NMRQ_WIPE_FREE_TIP = "fightNMRQWipeFreeTip";
    public const string FIGHT_NMRQ_STEP_LIMIT= "fightNMRQStepLimit";
    /// <summary>
    /// "fightNMRQResetNot" and "fightNMRQResetTip" share "fightNMRQReset" with
    /// "fightNMRQResetTimes" above.
    /// </summary>
    public const string FIGHT_NMRQ_RESET_NOT = "fightNMRQResetNot";
    public const string FIGHT_NMRQ_RESET_TIP = "fightNMRQResetTip";
    public const string FIGHT_NMRQ_WIPE_CONFIRM = "fightNMRQWipeConfirm";
    	
    
    //通天宝塔	fight TTBT
    public const string FIGHT_TREASURE_PASS_TIP = "fightTreasurePassTip"; 
    /// <summary>
    /// Treasure buffs come as HP, Atk and Def; boss buffs come as BaoJi, Atk and AtkSpeed.
    /// "fightBossBuffAtk" is a prefix of "fightBossBuffAtkSpeed", so a StartsWith test on the
    /// former matches both.
    /// </summary>
    public const string FIGHT_TREASURE_NEXT_TIP= "fightTreasureNextTip"; 
    public const string FIGHT_TREASURE_BUFF_HP = "fightTreasureBuffHP"; 
    public const string FIGHT_TREASURE_BUFF_ATK = "fightTreasureBuffAtk"; 
    public const string FIGHT_TREASURE_BUFF_DEF = "fightTreasureBuffDef"; 
    /// <summary>
    /// "fightHUDBossDamageTip" uses the "fightHUD" family from the result keys above, not
    /// "fightTreasure".
    /// </summary>
    public const string FIGHT_HUD_BOSS_DAMAGE_TIP = "fightHUDBossDamageTip"; 
    public const string FIGHT_BOSS_BUFF_BAOJI = "fightBossBuffBaoJi"; 
    public const string FIGHT_BOSS_BUFF_ATK = "fightBossBuffAtk"; 
    public const string FIGHT_BOSS_BUFF_ATKSPEED = "fightBossBuffAtkSpeed"; 		
    public const string FIGHT_TREASURE_STEP_TIP = "fightTreasureStepTip"; 		
    
    //战斗
    public const string STR_FIGHT_DEFENCE_TIMES = "fightDefenceTimes"; 			//第次挑战次数补充
    /// <summary>
    /// These values spell "Defence", and the three keys share "fightDefence".
    /// </summary>
    public const string STR_FIGHT_DEFENCE_LASTSTEP = "fightDefenceLastStep";
    public const string STR_FIGHT_DEFENCE_NEXTTIME = "fightDefenceNextTime";
    /// <summary>
    /// "fightReportLoadFail" stands outside the defence family despite its position here.
    /// </summary>
    public const string STR_FIGHT_REPORT_LOAD_FAIL = "fightReportLoadFail";
    
    //战斗异常
    public const string FIGHT_OPERA_SELECT_ROLE_TIP = "operaSelectRoleTip"; 
    /// <summary>
    /// The values leave out the FIGHT_ of their constant names and begin "opera".
    /// </summary>
    public const string FIGHT_OPERA_CHOOSE_NAME_LENGTH_ERR = "operaChooseNameLengthErr"; 
    public const string FIGHT_OPERA_CHOOSE_NAME_ILLEGAL = "operaChooseNameIllegal"; 
    public const string FIGHT_OPERA_CHOOSE_NAME_REPEAT = "operaChooseNameRepeat"; 

    //newbie
    public const string STR_NEW_ROLE_DESC_1 = "new_role_desc_1";
    /// <summary>
    /// Two sets of three role descriptions: snake_case "new_role_desc_n" and camelCase
    /// "newbieGuideRoleDescn", where n is appended with an underscore in the first set and without
    /// one in the second.
    /// </summary>
    public const string STR_NEW_ROLE_DESC_2 = "new_role_desc_2";
    public const string STR_NEW_ROLE_DESC_3 = "new_role_desc_3";
    public const string STR_NEWBIE_GUIDE_ROLE_DESC_1 = "newbieGuideRoleDesc1";
    public const string STR_NEWBIE_GUIDE_ROLE_DESC_2 = "newbieGuideRoleDesc2";
    public const string STR_NEWBIE_GUIDE_ROLE_DESC_3 = "newbieGuideRoleDesc3";
    /// <summary>
    /// Begins "str_" like a few other keys and is the only snake_case key here besides the
    /// new_role_desc set.
    /// </summary>
    public const string STR_ROLE_NAME_TIP = "str_role_name_tip";			//起名字的提示

    //role attribute name
    public const string ATT_POWER = "attPower";													//力量
    /// <summary>
    /// Attribute keys are "att" followed by a PascalCase name; the next few map one constant word
    /// to one tail word.
    /// </summary>
    public const string ATT_INTELLIGENCE = "attIntelligence";										//智力
    public const string ATT_DEFENSE = "attDefense";												//防御
    public const string ATT_POLICY = "attPolicy";													//策略
    public const string ATT_MOVE_SPEED = "attMoveSpeed";											//移动速度

    /// <summary>
    /// Physical and magic pairs mirror each other: swapping "Physical" for "Magic" in a value gives
    /// its partner, and the same holds for the attack, defense, through, vampire, protective and
    /// rebound keys.
    /// </summary>
    public const string ATT_PHYSICAL_ATTACK = "attPhysicalAttack";								//物理攻击
    public const string ATT_MAGIC_ATTACK = "attMagicAttack";										//魔法攻击
    public const string ATT_PHYSICAL_DEFENSE = "attPhysicalDefense";								//物理防守
    public const string ATT_MAGIC_DEFENSE = "attMagicDefense";									//魔法防守
    /// <summary>
    /// "attLife" is a prefix of "attLifeRecover", "attLifeGrow" and "attLifeShort", so a StartsWith
    /// test on it accepts all four.
    /// </summary>
    public const string ATT_LIFE = "attLife";														//生命值上限

    //详情里面的属性
    public const string ATT_PHYSICAL_THROUGH = "attPhysicalThrough";								//物理贯穿
    public const string ATT_MAGIC_THROUGH = "attMagicThrough";									//魔法贯穿
    public const string ATT_CRIT = "attCrit";														//暴击
    public const string ATT_CRIT_COUNTER = "attCritCounter";										//暴击抵抗
    public const string ATT_CRIT_DAMAGE = "attCritDamage";										//暴击伤害
    public const string ATT_HIT = "attHit";														//命中
    public const string ATT_DODGE = "attDodge";													//闪避
    public const string ATT_PHYSICAL_VAMPIRE = "attPhysicalVampire";								//物理吸血
    public const string ATT_MAGIC_VAMPIRE = "attMagicVampire";									//魔法吸血
    /// <summary>
    /// The value keeps "Attck" exactly as the constant name spells it.
    /// </summary>
    public const string ATT_ATTCK_SPEED = "attAttckSpeed";										//攻击速度
    /// <summary>
    /// "attSkillCoolTime" is a complete key with no numeric tail.
    /// </summary>
    public const string ATT_SKILL_COOL_TIME = "attSkillCoolTime";									//技能冷却百分比
    public const string ATT_NORMAL_ATTACK_ADDITION = "attNormalAttackAddition";					//普通攻击附加率
    public const string ATT_PHYSICAL_PROTECTIVE = "attPhysicalProtective";						//物理减伤
    public const string ATT_MAGIC_PROTECTIVE = "attMagicProtective";								//魔法减伤
    public const string ATT_PHYSICAL_DAMAGE_REBOUND = "attPhysicalDamageRebound";					//物理伤害反弹
    public const string ATT_MAGIC_DAMAGE_REBOUND = "attMagicDamageRebound";						//魔法伤害反弹
    public const string ATT_LIFE_RECOVER = "attLifeRecover"; //回血
    public const string ATT_LIFE_GROW = "attLifeGrow"; //生命成长
    /// <summary>
    /// Growth keys append "Grow" to the base attribute key, so "attPower" is a prefix of
    /// "attPowerGrow", and likewise for intelligence, defense and policy.
    /// </summary>
    public const string ATT_POWER_GROW = "attPowerGrow";											//力量成长
    public const string ATT_INTELLIGENCE_GROW = "attIntelligenceGrow";							//智力成长
    public const string ATT_DEFENSE_GROW = "attDefenseGrow";										//防御成长
    public const string ATT_POLICY_GROW = "attPolicyGrow";										//策略成长
	
	/// <summary>
	/// "attLifeShort" is a separate, shorter label key, not a variant that some rule derives from
	/// "attLife".
	/// </summary>
	public const string ATT_LIFE_SHORT = "attLifeShort";											//生命
    
    //姻缘 活动描述     marriage Info
	public const string STR_ROLE_MARRIAGE_FATE_OK = "role_marriage_fate_ok";
	/// <summary>
	/// The values start "role_marriage_"; the constant names add STR_ROLE_ ahead of MARRIAGE.
	/// </summary>
	public const string STR_ROLE_MARRIAGE_FATE_NO = "role_marriage_fate_no";
	public const string STR_ROLE_MARRIAGE_STAR_ROLE = "role_marriage_star_role";
	/// <summary>
	/// The star keys write "equipment" in full, while the active-tip keys below shorten it to
	/// "equip"; the two groups cannot be paired by swapping one suffix.
	/// </summary>
	public const string STR_ROLE_MARRIAGE_STAR_EQUIPMENT = "role_marriage_star_equipment";
	public const string STR_ROLE_MARRIAGE_STAR_TREASURE = "role_marriage_star_treasure";
	public const string STR_ROLE_MARRIAGE_TOTAL_STAR = "role_marriage_total_star";
	public const string STR_ROLE_MARRIAGE_ACTIVE_TIP_ROLE = "role_marriage_active_tip_role";
	public const string STR_ROLE_MARRIAGE_ACTIVE_TIP_EQUIP = "role_marriage_active_tip_equip";
	public const string STR_ROLE_MARRIAGE_ACTIVE_TIP_TREASURE = "role_marriage_active_tip_treasure";
	public const string STR_ROLE_MARRIAGE_ACTIVE_TITLE = "role_marriage_active_title";
	public const string STR_ROLE_MARRIAGE_NOW_INFO_TITLE = "role_marriage_now_info_title";
	public const string STR_ROLE_MARRIAGE_NEXT_INFO_TITLE = "role_marriage_next_info_title";
	/// <summary>
	/// "role_marriage_star_tip" is a prefix of nothing else here, but "role_marriage_star_" begins
	/// four keys in this group.
	/// </summary>
	public const string STR_ROLE_MARRIAGE_STAR_TIP = "role_marriage_star_tip";
	public const string STR_ROLE_MARRIAGE_STAR_NEED_TIP = "role_marriage_star_need_tip";
	public const string STR_ROLE_MARRIAGE_GET_OBJECT_TIP = "role_marriage_get_object_tip";
	public const string STR_ROLE_MARRIAGE_ACTIVE_INFO = "role_marriage_active_info";
	/// <summary>
	/// "role_marriage_active" is a prefix of every "role_marriage_active_…" key above it, so a
	/// StartsWith test on it accepts five keys.
	/// </summary>
	public const string STR_ROLE_MARRIAGE_ACTIVE = "role_marriage_active";
	public const string STR_ROLE_MARRIAGE_BLOOD = "role_marriage_blood";
	public const string STR_ROLE_MARRIAGE_STRENGTHEN = "role_marriage_strengthen";
	public const string STR_ROLE_MARRIAGE_EQUIP_QUALITY = "role_marriage_equip_quality";
	public const string STR_ROLE_MARRIAGE_EQUIP_STAR = "role_marriage_equip_star";
	public const string STR_ROLE_MARRIAGE_ROLE_WEAPON = "role_marriage_role_weapon";
	
	//军职 info militray
	public const string STR_ROLE_MILITRAY_TITLE_LEVEL = "role_militray_title_level";
	/// <summary>
	/// Every value here begins "role_militray_", matching the constant names' spelling.
	/// </summary>
	public const string STR_ROLE_MILITRAY_TITLE_RANK = "role_militray_title_rank";
	public const string STR_ROLE_MILITRAY_NO_RANK = "role_militray_no_rank";
	public const string STR_ROLE_MILITRAY_NO_ATTRIB_ADDED = "role_militray_no_attrib_added";
	public const string STR_ROLE_MILITRAY_TITLE_NAME = "role_militray_title_name";
	public const string STR_ROLE_MILITRAY_TITLE_STAR = "role_militray_title_star";
	public const string STR_ROLE_MILITRAY_NOT_OPEN = "role_militray_not_open";
	/// <summary>
	/// "role_militray_exp" is a prefix of the label and exchange keys further down.
	/// </summary>
	public const string STR_ROLE_MILITRAY_EXP = "role_militray_exp";
	public const string STR_ROLE_MILITRAY_EXP_LABEL = "role_militray_exp_label";
	public const string STR_ROLE_MILITRAY_EXCHANGE_TITLE = "role_militray_exchange_title";
	public const string STR_ROLE_MILITRAY_DUPLICATE_COUNT_NOT_ENOUGH = "role_militray_duplicate_count_not_enough";
	public const string STR_ROLE_MILITRAY_EXP_EXCHANGE = "role_militray_exp_exchange";
	public const string STR_ROLE_MILITRAY_DUPLICATE_NOT_BATTLE = "role_militray_duplicate_not_battle";
	public const string STR_ROLE_MILITRAY_NO_EXP_USE = "role_militray_no_exp_use";
	public const string STR_ROLE_MILITRAY_EXCHANGE_DESC = "role_militray_exchange_desc";
	/// <summary>
	/// "role_militray_now_militray" repeats the group word inside the tail.
	/// </summary>
	public const string STR_ROLE_MILITRAY_NOW_MILITRAY = "role_militray_now_militray";
	public const string STR_ROLE_MILITRAY_MAX = "role_militray_max";
	
    //武将皮肤 skin
    public const string ROLE_SKIN_BUY_SUCC = "role_skin_buy_succ"; //购买成功
    /// <summary>
    /// The skin keys share "role_skin_", and the success keys end in "_succ", not "_success".
    /// </summary>
    public const string ROLE_SKIN_CHANGE_SUCC = "role_skin_change_succ"; //切换成功     
    public const string ROLE_SKIN_CHANGE_WORLD_SUCC = "role_skin_change_world_succ"; //副本类型的切换成功      
    /// <summary>
    /// Ends "cannot_change", written as one word, unlike "can_not" in other keys.
    /// </summary>
    public const string ROLE_SKIN_WORLD_CANNOT_CHANGE = "role_skin_world_cannot_change"; //cs中不能变更                         
      
	
    /// <summary>
    /// Two keys per pair, told apart only by the trailing 1 or 2.
    /// </summary>
    public const string STR_ROLE_ITEM_LIST_TITLE_1 = "role_item_list_title_1";						//侧栏条目
    public const string STR_ROLE_ITEM_LIST_TITLE_2 = "role_item_list_title_2";

    /// <summary>
    /// camelCase "roleIconButtonLabel" plus a digit, while the pair above is snake_case; the
    /// constant names abbreviate BUTTON to BTN, but the values do not.
    /// </summary>
    public const string ROLE_ICON_BTN_LABEL_1 = "roleIconButtonLabel1";				//头像面板 上方文字按钮提示文字
    public const string ROLE_ICON_BTN_LABEL_2 = "roleIconButtonLabel2";

	/// <summary>
	/// "skill_cd_time" and "skill_unlock_tips" share only "skill_".
	/// </summary>
	public const string SKILL_CD_TIME = "skill_cd_time";										//技能CD时间。单位/分钟

	public const string SKILL_UNLOCK_TIPS = "skill_unlock_tips";							//技能解锁
	
	//技能类型
	public const string SKILL_ATTACK_PHYSICAL = "skill_attack_physical";							//物理
	/// <summary>
	/// The four attack types are "skill_attack_" plus one word; "real" is the fourth.
	/// </summary>
	public const string SKILL_ATTACK_MAGIC = "skill_attack_magic";								//魔法
	public const string SKILL_ATTACK_RECOVERY = "skill_attack_recovery";							//回复
	public const string SKILL_ATTACK_REAL = "skill_attack_real";								//斩杀
	
	/// <summary>
	/// "use_exp_book" has no "str_" though its constant starts STR_.
	/// </summary>
	public const string STR_USE_EXP_BOOK = "use_exp_book";						//使用经验书


    /// <summary>
    /// The equipment and treasure list titles differ only in their first word.
    /// </summary>
    public const string STR_EQUIPMENT_LIST_TITLE = "equipment_list_title";
    public const string STR_TREASURE_LIST_TITLE = "treasure_list_title";
    /// <summary>
    /// "role_transfer_tips" is the bare form; the level-not-enough and star-tips keys insert words
    /// before "tips" or replace it.
    /// </summary>
    public const string STR_ROLE_TRANSFER_TIPS = "role_transfer_tips";
    public const string STR_ROLE_TRANSFER_LEVEL_NOT_ENOUGH = "role_transfer_level_not_enough";					//转武将等级不足
    public const string STR_ROLE_TRANSFER_STAR_TIPS = "role_transfer_star_tips";


    //roleFate
    public const string STR_ROLE_FATE_PANEL_ACTIVE = "roleFatePanelActive";
    /// <summary>
    /// roleFate keys are camelCase and begin "roleFatePanel". The active and lose sets mirror each
    /// other: ATTR_NAME_PRE and ATTR_PRE exist in both.
    /// </summary>
    public const string STR_ROLE_FATE_PANEL_ACTIVE_SPLIT = "roleFatePanelActiveSplit";
    public const string STR_ROLE_FATE_PANEL_ACTIVE_NAME  = "roleFatePanelActiveName";
    /// <summary>
    /// Two spaces before the value do not matter; the string is "roleFatePanelActiveAttrNamePre".
    /// </summary>
    public const string STR_ROLE_FATE_PANEL_ACTIVE_ATTR_NAME_PRE =  "roleFatePanelActiveAttrNamePre";
    public const string STR_ROLE_FATE_PANEL_ACTIVE_ATTR_PRE = "roleFatePanelActiveAttrPre";
    public const string STR_ROLE_FATE_PANEL_UPSTAR_NAME = "roleFatePanelUpStarName";
    /// <summary>
    /// Three up-star styles, told apart only by the trailing 1, 2 or 3 in
    /// "roleFatePanelUpStarAttribStyle".
    /// </summary>
    public const string STR_ROLE_FATE_PANEL_UPSTAR_ATTRIB_STYLE1 = "roleFatePanelUpStarAttribStyle1";
    public const string STR_ROLE_FATE_PANEL_UPSTAR_ATTRIB_STYLE2 = "roleFatePanelUpStarAttribStyle2";
    public const string STR_ROLE_FATE_PANEL_UPSTAR_ATTRIB_STYLE3 = "roleFatePanelUpStarAttribStyle3";
    public const string STR_ROLE_FATE_PANEL_LOSE_NAME = "roleFatePanelLoseName";
    public const string STR_ROLE_FATE_PANEL_LOSE_ATTR_NAME_PRE =  "roleFatePanelLoseAttrNamePre";
    public const string STR_ROLE_FATE_PANEL_LOSE_ATTR_PRE = "roleFatePanelLoseAttrPre";
    
    public const string STR_ROLE_FATE_PANEL_GET = "roleFatePanelGet";
    
    /// <summary>
    /// The roleFate keys from here drop "Panel" from their values.
    /// </summary>
    public const string STR_ROLE_FATE_CONDITION = "roleFateCondition";
    public const string STR_ROLE_FATE_UP_LEVEL = "roleFateUpLevel";
	/// <summary>
	/// Breaks to snake_case, "role_fate_max_level", among camelCase neighbors; an entry keyed
	/// "roleFateMaxLevel" would not match.
	/// </summary>
	public const string STR_ROLE_FATE_MAX_LEVEL = "role_fate_max_level";
    public const string STR_ROLE_FATE_LEVEL_PREVIEW = "roleFateLevelPreview";
    public const string STR_ROLE_FATE_ATTRIBUTE_PREVIEW = "roleFateAttributePreview";
    /// <summary>
    /// The star variant is this value with "Star" appended, so "roleFateNeedPutOn" is a prefix of
    /// it.
    /// </summary>
    public const string STR_ROLE_FATE_NEED_PUT_ON = "roleFateNeedPutOn";
    public const string STR_ROLE_FATE_NEED_PUT_ON_STAR = "roleFateNeedPutOnStar";
    public const string STR_ROLE_FATE_REACH = "roleFateReach";
    
    // equipment
    public const string POS_CLOTHES     = "pos_clothes";
    /// <summary>
    /// The slot keys are "pos_" plus a slot word. THOUSES, HELMENT and JEWELY keep the letters of
    /// their constant names, so the entries must use those exact spellings.
    /// </summary>
    public const string POS_THOUSES     = "pos_thouses";
    public const string POS_SHOES       = "pos_shoes";
    public const string POS_WEAPON      = "pos_weapon";
    public const string POS_HELMENT     = "pos_helment";
    public const string POS_JEWELY      = "pos_jewely";
    public const string POS_ARTIFACT    = "pos_artifact";
    
    /// <summary>
    /// "item_type_consumables" is a complete key; the "item_type_page_" prefix family further down
    /// is separate.
    /// </summary>
    public const string ITEM_TYPE_CONSUMABLES = "item_type_consumables";//消耗类道具
    
    /// <summary>
    /// A space sits before the semicolon; that does not affect the value.
    /// </summary>
    public const string EQUIP_SELL_GET_TITLE = "equip_sell_get_title" ;//装备出售获得铜钱
    
    public const string EQUIP_CHOOSE_ON_TIPS = "equip_choose_on_tips";//提示选择装备
    public const string SELECT_EQUIP = "select_equip";
    /// <summary>
    /// "no_compose_equipment" and "select_equip" above both relate to choosing equipment, but they
    /// share no prefix.
    /// </summary>
    public const string NO_COMPOSE_EQUIPMENT = "no_compose_equipment";//提示选择装备
    
    public const string EQUIP_FRAGMENT_COMPOSE_LABEL = "equip_fragment_compose_label";//文字
    /// <summary>
    /// The constant name says QULITY, but the value spells "quality_not_same"; the same holds for
    /// QULITY_MAX with "quality_max" two lines down.
    /// </summary>
    public const string QULITY_NOT_SAME = "quality_not_same" ;//碎片装备的品质需要与基底装备一致！
    public const string EQUIP_COMPOSE_NUM_NOT_ENOUGH = "equip_compose_num_not_enough" ;//的碎片不足以完成合成
    public const string QULITY_MAX = "quality_max" ;//基底装备的品质已经达到上限！
    public const string EQUIP_COMPOSE_FAIL_TITLE = "equip_compose_fail_title" ;
    public const string EQUIP_COMPOSE_FAIL_CONTENT = "equip_compose_fail_content" ;
    public const string EQUIP_NOT_ENOUGH_BLESS = "equip_not_enough_bless";//祈福点不足！
    /// <summary>
    /// Two keys that differ only in their trailing digit, 4 or 5; no keys for other digits are
    /// declared here.
    /// </summary>
    public const string ITEM_BREAK_THROUGH4 = "item_break_through4";
    public const string ITEM_BREAK_THROUGH5 = "item_break_through5";
    public const string EQUIP_FORGE_SUCC = "equip_forge_succ";//锻造成功
    public const string EQUIP_FORGE_FAIL = "equip_forge_fail";//锻造失败
    /// <summary>
    /// "equip_cost" is a complete key despite its short name.
    /// </summary>
    public const string EQUIP_COST = "equip_cost";//装备强化
    
    /// <summary>
    /// "equip_sell_title" and "equip_sell_tip" differ only in their last word.
    /// </summary>
    public const string EQUIP_SELL_TITLE = "equip_sell_title";                        //出售【强化十三刀】，可获得微量铜钱
    public const string EQUIP_SELL_TIP = "equip_sell_tip";
    public const string EQUIP_COMPOSE_ASK_ITEM = "equip_compose_ask_item";            //请选择合成的基底装备
    public const string EQUIP_COMPOSE_SUCCESS = "equip_compose_success";              //合成成功
    public const string EQUIP_COMPOSE_FAIL = "equip_compose_fail";                    //合成失败
    /// <summary>
    /// This value and the _EX one on the next line spell "duplciate", not the constant's DUPLICATE;
    /// the _EX value is this one with "_ex" appended.
    /// </summary>
    public const string DUPLICATE_RESOURCE_DESC = "duplciate_resource_desc";			//体力不足时的提示
    public const string DUPLICATE_RESOURCE_DESC_EX = "duplciate_resource_desc_ex";		//精力不足时的提示
    
    /// <summary>
    /// "select_book" and "select_equip" above share "select_".
    /// </summary>
    public const string SELECT_BOOK = "select_book";                        //选择要核对阅读的兵书！
    
    // army
    public const string ARMY_INFANTRY = "army_infantry";
    /// <summary>
    /// The unit keys are "army_" plus one word. ARCHES gives "army_arches".
    /// </summary>
    public const string ARMY_CAVALRY = "army_cavalry";
    public const string ARMY_ARCHES = "army_arches";
    public const string ARMY_PIKEMEN = "army_pikemen";
    public const string ARMY_PROPERTY = "army_property";
    public const string ARMY_TECH = "army_tech";
    public const string ARMY_LOCK = "army_lock";
    public const string ARMY_NOT_ACTIVITY = "army_not_activity";
    public const string ARMY_UPGRADE_STAR_SUCC = "army_upgrade_star_succ";
    public const string ARMY_UPGRADE_STAR_MAX = "army_upgrade_star_max";
    public const string ARMY_ACTIVITY_SUCC = "army_activity_succ";
    public const string ARMY_SCIENCE_LEV = "army_science_lev";
    public const string ARMY_SCIENCE_MAX_LEV = "army_science_max_lev";
    /// <summary>
    /// The star-point keys name the units with other words, footmen, horsemen, bowmen and pikemen,
    /// than the unit keys above use, so a unit key cannot be turned into its star-point key by
    /// suffix alone.
    /// </summary>
    public const string ARMY_STAR_UP_POINT_FOOTMEN = "army_star_up_point_footmen";
    public const string ARMY_STAR_UP_POINT_HORSEMEN = "army_star_up_point_horsemen";
    public const string ARMY_STAR_UP_POINT_BOWMEN = "army_star_up_point_bowmen";
    public const string ARMY_STAR_UP_POINT_PIKEMEN = "army_star_up_point_pikemen";
    public const string ARMY_REQUIRE_UNLOCK_FIRST = "army_require_unlock_first" ;
    /// <summary>
    /// "army_star" is a prefix of "army_star_top" and of all four "army_star_up_point_" keys.
    /// </summary>
    public const string ARMY_STAR = "army_star";
    public const string ARMY_STAR_TOP = "army_star_top";//军队已经全员达到满级，\n不需要再借阅兵书。
    /// <summary>
    /// "army_tech" above is a prefix of this value.
    /// </summary>
    public const string ARMY_TECH_UP_ERROR_PLAYER_LEVEL = "army_tech_up_error_player_level";//军团科技码升级的等级不足
    public const string ARMY_TALENT_FULL_ON = "army_talent_full_on";
    
    //Task
    public const string TASK_STATUS = "task_status";				//完成情况
    /// <summary>
    /// "task_complete" and "task_incomplete" are not prefixes of one another, since "in" sits at
    /// the front.
    /// </summary>
    public const string TASK_COMPLETE = "task_complete";			//完成
    public const string TASK_SCORE_POINT = "task_score_point";			//任务积分
    /// <summary>
    /// Begins "achieve_" rather than "task_".
    /// </summary>
    public const string ACHIEVE_PROCESS = "achieve_process";			//成就进度
    public const string TASK_TIMEOUT = "task_timeout";		//任务过期
    public const string TASK_INCOMPLETE = "task_incomplete";		//任务未完成
    public const string TASK_VIP_NEED_TIP = "task_vip_need_tip";		//vip 限制
    public const string TASK_ADDITIONAL_DESC = "task_additional_desc";		//任务加成
    
    //action
    public const string STR_ACTION_TASK_REFRESH_COUNT = "action_task_refresh_count";            //刷新次数不能超过3次！
    /// <summary>
    /// Action keys share "action_task_". The refresh count, cost and free keys differ only in their
    /// last word.
    /// </summary>
    public const string STR_ACTION_TASK_REFRESH_COST = "action_task_refresh_cost";            //你确定要花费<emoney/>%d钻石刷新吗？
    public const string STR_ACTION_TASK_REFRESH_FREE = "action_task_refresh_free";            //免费刷新次数已经用完了哦！
    public const string STR_ACTION_TASK_CANCEL_TIPS = "action_task_cancel_tips";                 //你确认要放弃该任务吗？
    public const string STR_ACTION_TASK_COLLECT_TIPS = "action_task_collect_tips";
    /// <summary>
    /// The question title and answer keys share everything up to their last word.
    /// </summary>
    public const string STR_ACTION_TASK_QUESTION_TITLE = "action_task_question_title";				//回答任务问题
    public const string STR_ACTION_TASK_QUESTION_ANSWER = "action_task_question_answer";				//回答任务问题
    public const string STR_ACTION_TASK_AWARD_TIP = "action_task_award_tip";				//领取奖励提示

    //friend 好友
    public const string STR_FRIEND_TIPS_0 = "friend_add_tips_0";									//好友发送次数已达上限！
    /// <summary>
    /// The values contain "add", "friend_add_tips_n", although the constant names say only
    /// FRIEND_TIPS_n.
    /// </summary>
    public const string STR_FRIEND_TIPS_1 = "friend_add_tips_1";                                  //对方的好友已满。
    public const string STR_FRIEND_TIPS_2 = "friend_add_tips_2";                                    //发送失败！
    
    /// <summary>
    /// "friend_delete_tips" sits outside the "friend_add_tips_" numbering.
    /// </summary>
    public const string STR_FRIEND_DELETE_TIPS = "friend_delete_tips";                              //删除好友后将移除与其相关的好友系统功能，真的要删除他（她）么
    
    public const string FRIEND_TITLE_RECOMMEND = "friend_title_recommend";							//推荐	
    public const string FRIEND_TITLE_SEARCH = "friend_title_search";								//搜索	
    public const string FRIEND_DESC_SEARCH_NO_FIND = "friend_desc_search_no_find";					//未找到你要搜索的玩家。	
    public const string FRIEND_NOT_ONLINE = "friend_not_online";
    public const string FRIEND_NO_FRIEND = "friend_no_friend";									    //没有可以操作的好友	
    public const string FRIEND_NO_PLAYER_INFO = "friend_no_player_info";							//没有可以操作的玩家	
    public const string FRIEND_NO_BLACK_LIST = "friend_no_black_list";							    //没有可以操作的黑名单	
    public const string FRIEND_ADD_ERROR = "friend_add_error";										//对对方操作失败。	
    public const string FRIEND_ADD_SUCCESS = "friend_add_success";								    //对对方操作成功。
    /// <summary>
    /// The CD variant is this value with "_cd" appended.
    /// </summary>
    public const string FRIEND_SEARCH_SEND = "friend_search_send";							//已申请、强制添加
    
    public const string FRIEND_SEARCH_SEND_CD = "friend_search_send_cd";							//已申请、强制添加
    
    
    public const string FRIEND_COUNT_FULL = "friend_count_full";									//对方的好友数量已达上限。	
    /// <summary>
    /// Begins "add_friend_" rather than "friend_", so it does not sort or search with the other
    /// friend keys.
    /// </summary>
    public const string ADD_FRIEND_NOT_ALLOWED = "add_friend_not_allowed";							//对方拒绝任何未被记录到其好友名单中的人添加好友。	
    /// <summary>
    /// The apply-fail and friend-fail keys differ only in their middle word, "apply" against
    /// "friend".
    /// </summary>
    public const string FRIEND_APPLY_FAIL_FULL = "friend_apply_fail_full";						//您的申请被拒绝，因为对方的申请数量已达上限。	
    public const string FRIEND_FRIEND_FAIL_FULL = "friend_friend_fail_full";						//您的申请被拒绝，因为对方的好友数量已达上限。	
    public const string FRIEND_IS_BLACK = "friend_is_black";										//您的申请被拒绝，您的名字暂时被列入对方的系统黑名单中。	
    
    public const string FRIEND_CONFIRM_DEL_ONE = "friend_confirm_del_one";							//你确定要将<color=#ff0000>%s</color>从好友列表中删除吗？	
    /// <summary>
    /// The delete-one and delete-all keys differ only in their last word.
    /// </summary>
    public const string FRIEND_CONFIRM_DEL_ALL = "friend_confirm_del_all";						//你确定要删除所有好友吗？	
    public const string FRIEND_ADD_BLACK_SUCCESS = "friend_add_black_success";						//成功将%s添加到黑名单。	
    
    /// <summary>
    /// "friend_del_all_black_success" shares "friend_del" with nothing else here; the confirm keys
    /// above use "confirm_del".
    /// </summary>
    public const string FRIEND_DEL_ALL_BLACK_SUCCESS = "friend_del_all_black_success";				//从黑名单中移除主公123。	
    
    public const string FRIEND_ALREADY_IS_BLACK = "friend_already_is_black";						//<color=#ff0000>主公123</color>	
    
    public const string FRIEND_SENT_POWER_TIMES_OUT = "friend_sent_power_times_out";				//每天只能送出一次体力。	
    /// <summary>
    /// The value is "friend_sent_power_no_friend", without the "times" of the constant name.
    /// </summary>
    public const string FRIEND_SENT_POWER_TIMES_NO_FRIEND = "friend_sent_power_no_friend";			//没有好友可赠送。	
    public const string FRIEND_SENT_POWER_FINISH_ONE = "friend_sent_power_finish_one";				//送出体力<color=#ff0000>%d</color>点	
    public const string FRIEND_SENT_POWER_NEW_FRIEND = "friend_sent_power_new_friend";				//送出新好友体力<color=#ff0000>%d</color>点	
    public const string FRIEND_SENT_POWER_FINISH_ALL = "friend_sent_power_finish_all";				//成功布施了%d点体力给其他在线的好友。	
    public const string FRIEND_SENT_POWER_FETCH_TIMES_OUT = "friend_sent_power_fetch_times_out";	//领取体力的次数用完了。	
    public const string FRIEND_SENT_POWER_NO_POWER = "friend_sent_power_no_power";					//没有人布施体力给您。	
    /// <summary>
    /// Every key from FRIEND_SENT_POWER_TIMES_OUT to here begins "friend_sent_power_".
    /// </summary>
    public const string FRIEND_SENT_POWER_ALL_POWER = "friend_sent_power_all_power";				//成功领取了%s布施的体力。	

    //arena record 竞技场记录
    public const string STR_ARENA_RECORD_TITLE_1 = "arena_record_title_1";
    /// <summary>
    /// Record titles 1 and 2; "arena_record_title_" plus the digit reproduces each.
    /// </summary>
    public const string STR_ARENA_RECORD_TITLE_2 = "arena_record_title_2";

    /// <summary>
    /// Six status keys, "arena_record_status_" plus 1 to 6, with no prefix constant declared.
    /// </summary>
    public const string STR_ARENA_RECORD_STATUS_1 = "arena_record_status_1";
    public const string STR_ARENA_RECORD_STATUS_2 = "arena_record_status_2";
    public const string STR_ARENA_RECORD_STATUS_3 = "arena_record_status_3";
    public const string STR_ARENA_RECORD_STATUS_4 = "arena_record_status_4";
    public const string STR_ARENA_RECORD_STATUS_5 = "arena_record_status_5";
    public const string STR_ARENA_RECORD_STATUS_6 = "arena_record_status_6";
    /// <summary>
    /// "arena_battle_limit" and "arena_battle_cd_time" share "arena_battle_".
    /// </summary>
    public const string STR_ARENA_BATTLE_LIMIT = "arena_battle_limit";						//次数已达上限，达到VIP3级后，可以购买额外场次。
    public const string STR_ARENA_BATTLE_CD_TIME = "arena_battle_cd_time";						//当前还需要等待
    /// <summary>
    /// Buy-count and buy-max share "arena_tips_buy_".
    /// </summary>
    public const string STR_ARENA_TIPS_BUY_COUNT = "arena_tips_buy_count";						//购买
    public const string STR_ARENA_TIPS_BUY_MAX = "arena_tips_buy_max";							//VIP3级后才可以购买额外场次
    public const string STR_ARENA_CAN_BATTLE = "arena_can_battle";								//点击发起竞技逻辑


    //arena
    public const string STR_ARENA_GROUP_NAME_1 = "arena_group_name_1";							//新兵
    /// <summary>
    /// Group names 1 to 6 are "arena_group_name_" plus a digit; group tips 1 to 6 below follow the
    /// same numbering, so one index selects a name key and a tip key together.
    /// </summary>
    public const string STR_ARENA_GROUP_NAME_2 = "arena_group_name_2";							//参将
    public const string STR_ARENA_GROUP_NAME_3 = "arena_group_name_3";							//副将
    public const string STR_ARENA_GROUP_NAME_4 = "arena_group_name_4";							//中郎将
    public const string STR_ARENA_GROUP_NAME_5 = "arena_group_name_5";							//车骑将军
    public const string STR_ARENA_GROUP_NAME_6 = "arena_group_name_6";							//大将军

    /// <summary>
    /// The tip keys use "arena_group_tips_" with the same 1 to 6 numbering as the names above.
    /// </summary>
    public const string STR_ARENA_GROUP_TIPS_1 = "arena_group_tips_1";							//兵临城下
    public const string STR_ARENA_GROUP_TIPS_2 = "arena_group_tips_2";							//百战铜甲
    public const string STR_ARENA_GROUP_TIPS_3 = "arena_group_tips_3";							//五马决岸
    public const string STR_ARENA_GROUP_TIPS_4 = "arena_group_tips_4";							//青梅剑阁
    public const string STR_ARENA_GROUP_TIPS_5 = "arena_group_tips_5";							//一人之下
    public const string STR_ARENA_GROUP_TIPS_6 = "arena_group_tips_6";							//万人敌
    
    /// <summary>
    /// Appends "_enough" to STR_ARENA_BATTLE_CD_TIME's value "arena_battle_cd_time", so the shorter
    /// value is a prefix of this one.
    /// </summary>
    public const string STR_ARENA_BATTLE_CD_TIME_ENOUGH = "arena_battle_cd_time_enough";						//CD时间已足矣
    public const string STR_ARENA_CLEAR_CD_TIME = "arena_clear_cd_time";						//花费更少的钻石，CD立马结束
    
    //time award 竞技场在线奖励 铜钱每10分钟
    public const string STR_ARENA_TIME_AWARD_POINT = "arena_time_award_point";
    
    //强制更新对话框	forceupad
    public const string STR_ARENA_UPDATE_TIP_YES = "arena_update_tip_yes";                    //下载资源包（大小为：<<%.2fMB）?
    /// <summary>
    /// Both update-dialog keys carry an "arena_" prefix in their values even though they are not
    /// arena keys; their yes and no forms differ only in the last word.
    /// </summary>
    public const string STR_ARENA_UPDATE_TIP_NO = "arena_update_tip_no";                     //游戏有新版本啦，请更新到新版本以后再进入游戏哈！
    
    public const string STR_ARENA_GROUP_FUN_OPEN_TIP = "arena_group_fun_open_tip";                //竞价开启了
    /// <summary>
    /// Win and lost flags share "arena_record_flag_", which the record keys above do not use.
    /// </summary>
    public const string STR_ARENA_RECORD_FLAG_WIN = "arena_record_flag_win";                //赢了
    
    public const string STR_ARENA_RECORD_FLAG_LOST = "arena_record_flag_lost";                //输了    
    
    public const string STR_ARENA_BUY_TIMES_TIP = "arena_buy_times_tip";
    /// <summary>
    /// "arena_update_max_level" shares "arena_update_" with the update-dialog keys above.
    /// </summary>
    public const string STR_ARENA_UPDATE_MAX_LEVEL = "arena_update_max_level";                //竞价等级已经满了。
    
    /// <summary>
    /// "arena_short_rank_up" stands apart from FIGHT_HUD_RESULT_ARENA_RANK_UP, whose value is
    /// camelCase.
    /// </summary>
    public const string STR_ARENA_SHORT_RANK_UP = "arena_short_rank_up";                //短排名上升
    
    //Duplicate 副本
    public const string DUPLICATE_FIGHT_TIMES_MAX = "duplcate_fight_times_max";			//夺取次数已达上限。
    /// <summary>
    /// Both this value and the one just above spell "duplcate", and this one also ends in
    /// "engough", unlike the "duplicate_" keys that follow.
    /// </summary>
    public const string DUPLICATE_FIGHT_ITEM_NOT_ENOUGH = "duplcate_fight_item_not_engough";				//很遗憾，你没有相应的道具扫荡。


    /// <summary>
    /// The base value has no trailing underscore, so numbered keys are base plus "_" plus n.
    /// Worked: "duplicate_wave_num" + "_" + 4 gives "duplicate_wave_num_4". Appending 4 without the
    /// underscore gives "duplicate_wave_num4", which no constant holds.
    /// </summary>
    public const string DUPLICATE_WAVE_NUM = "duplicate_wave_num";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_1 = "duplicate_wave_num_1";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_2 = "duplicate_wave_num_2";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_3 = "duplicate_wave_num_3";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_4 = "duplicate_wave_num_4";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_5 = "duplicate_wave_num_5";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_6 = "duplicate_wave_num_6";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_7 = "duplicate_wave_num_7";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_8 = "duplicate_wave_num_8";							//波数  第%s波
    public const string DUPLICATE_WAVE_NUM_9 = "duplicate_wave_num_9";							//波数  第%s波
    /// <summary>
    /// The highest wave index; suffixes run 1 to 10, and no constant exists for 0 or for 11 and
    /// above.
    /// </summary>
    public const string DUPLICATE_WAVE_NUM_10 = "duplicate_wave_num_10";							//波数  第%s波
    /// <summary>
    /// The constant name says ENGOUGH, but the value spells "duplicate_star_not_enough", so a
    /// search by the value's words finds it.
    /// </summary>
    public const string DUPLICATE_STAR_NOT_ENGOUGH = "duplicate_star_not_enough";				//不足以通关该关卡，不能进行扫荡。
    
    /// <summary>
    /// "duplicate_fight_times_no_limit" differs from "duplcate_fight_times_max" above in its prefix
    /// spelling as well as its tail.
    /// </summary>
    public const string DUPLICATE_FIGHT_TIMES_NO_LIMIT = "duplicate_fight_times_no_limit";				//您的夺取次数不足。
    
    public const string DUPLICATE_RESET_FIGHT_TIMES = "duplicate_reset_fight_times";				//花费<emoney/>钻石即可再次挑战该关卡。
   	/// <summary>
   	/// Extends "duplicate_buy_fight_times", the value of DUPLICATE_BUY_FIGHT_TIMES near the end,
   	/// with "_essence", so that shorter value is a prefix of this one.
   	/// </summary>
   	public const string DUPLICATE_BUY_FIGHT_TIMES_ESSENCE  = "duplicate_buy_fight_times_essence";					//购买精英本挑战次数
    /// <summary>
    /// "duplicate_buy_essence_tips" and DUPLICATE_ESSENCE_BUY_TIPS's "duplicate_essence_buy_tips"
    /// contain the same words in a different order and are different keys.
    /// </summary>
    public const string DUPLICATE_BUY_ESSENCE_TIPS  = "duplicate_buy_essence_tips";					//购买精英本挑战次数?
    
    /// <summary>
    /// A complete key. DUPLICATE_CHAPTER_NUM near the end is a separate prefix,
    /// "duplicate_chapter_num_".
    /// </summary>
    public const string DUPLICATE_CHAPTER_INDEX_NUM = "duplicate_chapter_index_num";			//第X章（章可能存在两种写法：数字或中文）
    
    public const string DUPLICATE_OPEN_AFTER_PASS = "duplicate_open_after_pass";					//在完成上/下/上交后，此按钮才会开启
   
    public const string DUPLICATE_WIPE_ASK_VIP_OR_STAR = "duplicate_wipe_ask_vip_or_star";
    /// <summary>
    /// The plain VIP key differs from the VIP-or-star key above only in its tail, and it is a
    /// prefix of that key.
    /// </summary>
    public const string DUPLICATE_WIPE_ASK_VIP = "duplicate_wipe_ask_vip";							//达到VIP后可以扫荡历史已经通过的关卡。
    public const string DUPLICATE_ESSENCE_LEFT_TIME = "duplicate_essence_left_time";
    
    public const string DUPLICATE_PASS_NORMAL_FIRST = "duplicate_pass_normal_first";				//必须先通关该关卡的前置普通关卡才能开启进入精英本！
    public const string DUPLICATE_PASS_BEFORE_ESSENCE_FIRST = "duplicate_pass_before_essence_first";				//必须先通关该精英本的前置关卡才能开启进入精英本！
    public const string DUPLICATE_WIPE_BUTTON_LABEL = "duplicate_wipe_button_label";				//无需费用
    public const string DUPLICATE_NEED_FORCE = "duplicate_need_force";					//需要战力达到
    public const string DUPLICATE_NOT_ENOUGH_FIGHT_GENERAL = "duplicate_not_enough_fight_general";				//出战的武将不足
    
    public const string DUPLICATE_POINT_INDEX_NUM = "duplicate_point_index_num";					//关卡的数字
    /// <summary>
    /// The constant name spells DUPLCIATE, but the value is "duplicate_left_times".
    /// </summary>
    public const string DUPLCIATE_LEFT_TIMES = "duplicate_left_times";							//剩余挑战次数
    /// <summary>
    /// The value is PascalCase, "DuplicateStartLevReq", unlike every other duplicate key here.
    /// </summary>
    public const string DUPLICATE_START_LEV_REQ = "DuplicateStartLevReq";							//growLev
    public const string DUPLICATE_ESSENCE_BUY_TIPS = "duplicate_essence_buy_tips";							//购买精英本挑战次数
    
    /// <summary>
    /// The normal and essence start-condition keys differ only in their middle word.
    /// </summary>
    public const string DUPLICATE_START_NORMAL_CONDITION = "duplicate_start_normal_condition";					//完成第1章第二节
    public const string DUPLICATE_START_ESSENCE_CONDITION = "duplicate_start_essence_condition";					//完成第1章第二节
    public const string DUPLICATE_ESSENCE_DUPLICATE_POINT_INDEX = "duplicate_essence_duplicate_point_index";
    public const string DUPLICATE_ESSENCE_PRE_CONDITION = "duplicate_essence_pre_condition";					//前置条件 精英本
    
    public const string DUPLICATE_QUICK_FINISH = "duplicate_quick_finish";
    public const string DUPLICATE_FINISH_TIME = "duplicate_finish_time";					//完成的时间
    public const string DUPLICATE_WIPE_FIRST_CONDITION = "duplicate_wipe_first_condition";					//扫荡条件
    public const string DUPLICATE_WIN_AWARD  = "duplicate_win_award";					
    public const string DUPLICATE_FUN_OPEN  = "duplicate_fun_open";							//完成第1章第二节开启
    public const string DUPLICATE_REQ_LEV  = "duplicate_req_lev";							//玩家等级开启副本
    /// <summary>
    /// The constant spells ESSENSE, and so does the value, "duplicate_essense_name", unlike
    /// "essence" in the other keys.
    /// </summary>
    public const string DUPLICATE_ESSENSE_NAME  = "duplicate_essense_name";						//精英本名字
    /// <summary>
    /// The constant spells DUPLCIATE, but the value is "duplicate_star_process".
    /// </summary>
    public const string DUPLCIATE_STAR_PROCESS  = "duplicate_star_process"; 					//副本星级进度
    //通天宝塔 Tongtian treasure
    public const string STR_TREASURE_BUFF_HP = "treasure_buff_hp";							//生命值再次恢复加成实际的百分比。
    /// <summary>
    /// The treasure buff keys, "treasure_buff_" plus hp, att or def, are snake_case, unlike the
    /// camelCase fight buff keys above.
    /// </summary>
    public const string STR_TREASURE_BUFF_ATT = "treasure_buff_att";							//力量，智力再次增加相应加成实际的百分比。
    public const string STR_TREASURE_BUFF_DEF = "treasure_buff_def";							//防御，策略再次增加相应加成实际的百分比。
    public const string STR_TREASURE_LAST_TIMES = "treasure_last_times";						//今日剩余挑战次数
    
    /// <summary>
    /// "treasure_dot_" keys differ only in their middle words.
    /// </summary>
    public const string STR_TREASURE_DOT_NOT_STEP_TITLE = "treasure_dot_not_step_title";				//未通关
    public const string STR_TREASURE_DOT_AWARD_TITLE = "treasure_dot_award_title";						//宝箱奖励
    
    public const string STR_TREASURE_AWARD_SUCCESS = "treasure_award_success";							//领取成功。
    public const string STR_TREASURE_AWARD_GET_TIP = "treasure_award_get_tip";						//领取今日收益
    /// <summary>
    /// The award tip keys share "treasure_award_"; NOT_GET inserts "not_" before "get".
    /// </summary>
    public const string STR_TREASURE_AWARD_NOT_GET_TIP = "treasure_award_not_get_tip";			//是否扫荡挑战次数？
    public const string STR_TREASURE_AWARD_NO_AWARD = "treasure_award_no_award";				//今日没有没有收益可领取。
    public const string STR_TREASURE_NO_BATTLE_BUY_TIMES = "treasure_no_battle_buy_times";
    public const string STR_TREASURE_NO_RESET_TIMES_TIPS = "treasure_no_reset_times_tips";										//暂时没有空余的通天宝塔重置次数哦
    /// <summary>
    /// "treasure_no_reset_buy_times" and "treasure_no_reset_times_tips" share "treasure_no_reset_"
    /// and differ after it.
    /// </summary>
    public const string STR_TREASURE_NO_RESET_BUY_TIMES = "treasure_no_reset_buy_times";				//重置次数不足！
    
    public const string STR_TREASURE_RESET_DIALOG = "treasure_reset_dialog";			//你确定要重置次数吗？
    public const string STR_TREASURE_BOX_AWARD_TITLE = "treasure_box_award_title";						//宝箱
    public const string STR_TREASURE_DUPLICATE_AWARD_FIRST = "treasure_duplicate_award_first";					//挑选第1个宝箱，额外奖励功勋
    public const string STR_TREASURE_DUPLICATE_AWARD_NORMAL = "treasure_duplicate_award_normal";					//挑选此宝箱，还有额外奖励，快来抽取吧。
    /// <summary>
    /// The three one-time tips extend "treasure_tip_one_" with times, reset_times or
    /// challenge_times; "treasure_tip_one_times" is not a prefix of the other two.
    /// </summary>
    public const string STR_TREASURE_TIP_ONE_TIMES = "treasure_tip_one_times";				//获得一次次数
    public const string STR_TREASURE_TIP_ONE_RESET_TIMES = "treasure_tip_one_reset_times";				//获得一次重置次数
    public const string STR_TREASURE_TIP_ONE_CHALLENGE_TIMES = "treasure_tip_one_challenge_times";				//获得一次挑战次数
    public const string STR_TREASURE_BUY_BUFF_TIPS = "treasure_buy_buff_tips";				//购买增益？
    public const string STR_TREASURE_AWARD_FIRST_DAY = "treasure_award_first_day";				//今日收益：
    /// <summary>
    /// The value keeps "historay", while the next key uses "history".
    /// </summary>
    public const string STR_TREASURE_AWARD_HISTORAY = "treasure_award_historay";				//历史：
    public const string STR_TREASURE_HISTORY_TIP = "treasure_history_tip";
    public const string STR_TREASURE_NO_HISTORY_TIP = "treasure_no_history_tip";				//没有领取记录
    public const string STR_TREASURE_COMEBACK_TIME = "treasure_comeback_time";
    /// <summary>
    /// "treasure_reset_hp" and "treasure_role_hp_full" share only "treasure_".
    /// </summary>
    public const string STR_TREASURE_RESET_HP = "treasure_reset_hp";				//明日：重置全体英雄血量
    public const string STR_TREASURE_ROLE_HP_FULL = "treasure_role_hp_full";
   
	/// <summary>
	/// The values begin "militray_duplicate_", matching their constant names.
	/// </summary>
	public const string STR_MILITRAY_DUPLICATE_RESET_TIMES = "militray_duplicate_reset_times";			//道具不足，不能增加武将挑战次数
	public const string STR_MILITRAY_DUPLICATE_DEFENDER = "militray_duplicate_defender";								//通关后可以获取蜀国半将作为防御武将
	public const string STR_MILITRAY_DUPLICATE_BUY_RESET_TIMES_CONFIRM = "militray_duplicate_buy_reset_times_confirm";
	public const string STR_MILITRAY_DUPLICATE_RESET_TIMES_CONFIRM = "militray_duplicate_reset_times_confirm";
	public const string STR_MILITRAY_DUPLICATE_ALREADY_CHALLENGE_TOP_DUPLICATE = "militray_duplicate_already_challenge_top_duplicate";	//已经挑战至最高关卡
	public const string STR_MILITRAY_DUPLICATE_DONT_NEED_TO_BUY_TIMES = "militray_duplicate_dont_need_to_buy_times";
	public const string STR_MILITRAY_DUPLICATE_CHALLENGE = "militray_duplicate_challenge";
	/// <summary>
	/// "militray_duplicate_saodang" is a prefix of the saodang reward title key; the confirm key
	/// puts "confirm_" in front instead.
	/// </summary>
	public const string STR_MILITRAY_DUPLICATE_SAODANG = "militray_duplicate_saodang";
	public const string STR_MILITRAY_DUPLICATE_CONFIRM_SAODANG = "militray_duplicate_confirm_saodang";
	public const string STR_MILITRAY_DUPLICATE_SAODANG_REWARD_TITLE = "militray_duplicate_saodang_reward_title";
	/// <summary>
	/// The value keeps "frist" as its constant name spells it; the pass-award key on the next line
	/// has no such word.
	/// </summary>
	public const string STR_MILITRAY_DUPLICATE_FRIST_PASS_AWARD = "militray_duplicate_frist_pass_award";
	public const string STR_MILITRAY_DUPLICATE_PASS_AWARD = "militray_duplicate_pass_award";
	public const string STR_MILITRAY_DUPLICATE_NOT_NEED_RESET = "militray_duplicate_not_need_reset";
	
    // 八卦迷阵副本
	public const string BAGUAMIZHEN_JINRU = "baguamizhen_jinru";		//进入
	/// <summary>
	/// The pinyin keys share "baguamizhen_", and the constant names match the values word for word.
	/// </summary>
	public const string BAGUAMIZHEN_JIXU = "baguamizhen_jixu";		//继续
	public const string BAGUAMIZHEN_JINDU = "baguamizhen_jindu";		//进度
	public const string BAGUAMIZHEN_MEN = "baguamizhen_men";		//移步开门
	public const string BAGUAMIZHEN_TUICHU_JINGGAO = "baguamizhen_tuichu_jinggao";		//退出时的警告
	public const string BAGUAMIZHEN_SAODANG_QUEREN = "baguamizhen_saodang_queren";		//八卦迷阵，扫荡确认
	public const string BAGUAMIZHEN_SAODANG_FINISH = "baguamizhen_saodang_finish";		//已通关，扫荡完成
	/// <summary>
	/// "baguamizhen_current_process" uses English words after the shared prefix, unlike its pinyin
	/// neighbors.
	/// </summary>
	public const string BAGUAMIZHEN_CURRENT_PROCESS = "baguamizhen_current_process";					// 进度:%s
	
    //公会 corp
    public const string STR_CORP_QUIT_TIPS = "corp_quit_tips";
    
    /// <summary>
    /// The corp keys share "corp_"; the constant names add STR_ in front.
    /// </summary>
    public const string STR_CORP_ONLINE_TITLE = "corp_online_title";								//在线
    public const string STR_CORP_APPLY_JOIN_VERIFY = "corp_apply_join_verify";					//申请正在审核中，请耐心等待
    public const string STR_CORP_APPLY_ONE_KEY_FAIL = "corp_apply_one_key_fail";					//一键申请失败
    /// <summary>
    /// "corp_create_vip_tips" and "corp_create_notice_default" share "corp_create_".
    /// </summary>
    public const string STR_CORP_CREATE_VIP_TIPS = "corp_create_vip_tips";						//V2以上才可以创建公会
    public const string STR_CORP_CREATE_NOTICE_DEFAULT = "corp_create_notice_default";			//公会的初始声明

    
    /// <summary>
    /// Four position keys, "corp_pos_" plus master, member, deputy_master or elder;
    /// "corp_pos_master" is not a prefix of the deputy key.
    /// </summary>
    public const string STR_CORP_POS_MASTER = "corp_pos_master";					//会长
    public const string STR_CORP_POS_MEMBER = "corp_pos_member";					//普通会员
    public const string STR_CORP_POS_DEPUTY_MASTER = "corp_pos_deputy_master";					//副会长
    public const string STR_CORP_POS_ELDER = "corp_pos_elder";					//长老
    /// <summary>
    /// Log types 1 to 5 are "corp_log_type_" plus a digit, with no prefix constant declared.
    /// </summary>
    public const string STR_CORP_LOG_TYPE_1 = "corp_log_type_1";					//加入军团
    
    public const string STR_CORP_LOG_TYPE_2 = "corp_log_type_2";					//退出军团
    public const string STR_CORP_LOG_TYPE_3 = "corp_log_type_3";					//踢出军团

    public const string STR_CORP_LOG_TYPE_4 = "corp_log_type_4";					//提升职位
    public const string STR_CORP_LOG_TYPE_5 = "corp_log_type_5";					//降低职位
    
    /// <summary>
    /// Two time-title keys differ only in their trailing digit.
    /// </summary>
    public const string STR_CORP_LOG_TIME_TITLE_1 = "corp_log_time_title_1";					//丙辰年 子月 午日
    public const string STR_CORP_LOG_TIME_TITLE_2 = "corp_log_time_title_2";					//辰时

    /// <summary>
    /// The donation info and desc keys share "corp_donation_" with the success and times keys
    /// below.
    /// </summary>
    public const string STR_CORP_DONATION_INFO = "corp_donation_info";
    public const string STR_CORP_DONATION_DESC = "corp_donation_desc";
    
    public const string STR_CORP_DONATION_SUCCESS = "corp_donation_success";					//捐赠成功  
    
    public const string STR_CORP_DONATION_TIME_NOT_ENOUGH = "corp_donation_time_not_enough";	//捐赠次数不足

    public const string STR_CORP_TIP_TICK = "corp_tip_tick";					//逐出军团后，还需等待0:00
    
    /// <summary>
    /// The position-up and position-down tips differ only in their last word; STR_CORP_POSITION_UP
    /// further down is a different key beginning "str_".
    /// </summary>
    public const string STR_CORP_TIP_POSITION_UP = "corp_tip_position_up";					//提升公会成员为臣僚
    public const string STR_CORP_TIP_POSITION_DOWN = "corp_tip_position_down";					//确定降低组员为
    public const string STR_CORP_TIP_TRANSFER = "corp_tip_transfer";					// 是否确定转让军团给
    public const string STR_CORP_TIP_EDIT = "corp_tip_edit";					//编辑成功
    
    /// <summary>
    /// Unlocked and locked share "corp_fun_open_" and differ only in their last word.
    /// </summary>
    public const string STR_CORP_FUN_OPEN_UNLOCKED = "corp_fun_open_unlocked";					//功能开放达到等级
    public const string STR_CORP_FUN_OPEN_LOCKED = "corp_fun_open_locked";					//该公会功能还没开放！

    /// <summary>
    /// The luck-draw keys share "corp_luck_draw_" and differ in their middle word, times or point.
    /// </summary>
    public const string STR_CORP_LUCK_DRAW_TIMES_NOT_ENOUGH = "corp_luck_draw_times_not_enough";					//抽奖次数不足
    
    public const string STR_CORP_LUCK_DRAW_POINT_NOT_ENOUGH = "corp_luck_draw_point_not_enough";					//积分不足
    
    
    
    public const string STR_CORP_CHANGE_OPTION_SUCCESS = "corp_change_option_success";					//设置成功
    
    
    /// <summary>
    /// Four join-limit keys share "corp_join_"; the last is "corp_join_not_limit".
    /// </summary>
    public const string STR_CORP_JOIN_LEVEL_NOT_ENOUGH = "corp_join_level_not_enough";					//等级限制
    public const string STR_CORP_JOIN_FORCE_NOT_ENOUGH = "corp_join_force_not_enough";
    public const string STR_CORP_JOIN_MEMBER_NOT_ENOUGH = "corp_join_member_not_enough";
    public const string STR_CORP_JOIN_NOT_LIMIT = "corp_join_not_limit";					//任君选择限制

    //军团任务
    public const string STR_CORP_TASK_STEP = "corp_task_step";										//无重置次数，该任务已走完		
    
    /// <summary>
    /// The numbered task step is the plain step value plus "_1", so "corp_task_step" is a prefix of
    /// it.
    /// </summary>
    public const string STR_CORP_TASK_STEP_1 = "corp_task_step_1";									//无重置次数，该任务已走完
    
    /// <summary>
    /// The apply success and fail keys share "corp_join_tip_apply_".
    /// </summary>
    public const string STR_CORP_JOIN_TIP_APPLY_SUCCESS = "corp_join_tip_apply_success";
    public const string STR_CORP_JOIN_TIP_APPLY_FAIL = "corp_join_tip_apply_fail";

    /// <summary>
    /// "corp_task_full_fast_complete" inserts "full_" before "fast", so "corp_task_fast_complete"
    /// is not its prefix.
    /// </summary>
    public const string STR_CORP_TASK_FULL_FAST_COMPLETE = "corp_task_full_fast_complete";
    public const string STR_CORP_TASK_FAST_COMPLETE = "corp_task_fast_complete";
    public const string STR_CORP_DELETE_TIP = "corp_delete_tip";
    public const string STR_CORP_DELETE_ERROR = "corp_delete_error";
    /// <summary>
    /// The two delay keys differ only in their last word.
    /// </summary>
    public const string STR_CORP_DELAY_TIME_OUT_JOIN = "corp_delay_time_out_join";
    public const string STR_CORP_DELAY_TIME_OUT_CREATE = "corp_delay_time_out_create";

    /// <summary>
    /// Begins "str_corp_" rather than "corp_"; a search over "corp_…" keys by prefix misses it.
    /// </summary>
    public const string STR_CORP_ALL_TASK_COMPLETE = "str_corp_all_task_complete";
    //军团活动
    //篝火
    
    public const string STR_CORP_FIRE_BUY_BUFF_TIP_MAX = "corp_fire_buy_buff_tip_max";
    /// <summary>
    /// The max variant is this value with "_max" appended.
    /// </summary>
    public const string STR_CORP_FIRE_BUY_BUFF_TIP = "corp_fire_buy_buff_tip";


    /// <summary>
    /// The keys from here to the activity and fire keys begin "str_corp_", a separate family from
    /// the plain "corp_" keys.
    /// </summary>
    public const string STR_CORP_TRANSFER_SUCCESS = "str_corp_transfer_success";
    public const string STR_CORP_POSITION_UP = "str_corp_position_up";
    
    public const string STR_CORP_POSITION_DOWN = "str_corp_position_down";
    public const string STR_CORP_ACTIVITY_DESC = "str_corp_activity_desc";
    public const string STR_CORP_FIRE_AWARD_TIME = "str_corp_fire_award_time";
    /// <summary>
    /// "str_corp_apply_verify_has_top" differs from STR_CORP_APPLY_JOIN_VERIFY's
    /// "corp_apply_join_verify" in both its prefix and its tail.
    /// </summary>
    public const string STR_CORP_APPLY_VERIFY_HAS_TOP = "str_corp_apply_verify_has_top";
    /// <summary>
    /// The change-name keys drop "str_" again and use "corp_change_name_".
    /// </summary>
    public const string STR_CORP_CHANGE_NAME_NEGATIVE = "corp_change_name_negative";
    public const string STR_CORP_CHANGE_NAME_TITLE = "corp_change_name_title";
    public const string STR_CORP_CHANGE_NAME_SUCCESS = "corp_change_name_success";
    /// <summary>
    /// "corp_can_change_name_str" ends in "str" where other keys begin with it.
    /// </summary>
    public const string STR_CORP_CAN_CHANGE_NAME_STR = "corp_can_change_name_str";
    public const string STR_CORP_OFFLINE_MAX_TIME = "corp_offline_max_time";
    public const string STR_CORP_INVITE_NAME = "corp_invite_name";
    public const string STR_CORP_NAME_WORDS_OVERFLOW = "corp_name_words_overflow";
    
    /// <summary>
    /// The leader key shares "corp_change_" with the change-name keys but not "name".
    /// </summary>
    public const string STR_CORP_CHANGE_LEADER_NEGATIVE = "corp_change_leader_negative";
    public const string STR_CORP_CHANGE_NAME_SAME_NAME = "corp_change_name_same_name";
    
    
    //公会拍卖
    public const string STR_CORP_AUCTION_BONUS = "corp_auction_bonus";
    /// <summary>
    /// Confirm content 1 and 2 differ only in their trailing digit.
    /// </summary>
    public const string STR_CORP_AUCTION_CONFIRM_CONTENT_1 = "corp_auction_confirm_content_1";
    public const string STR_CORP_AUCTION_CONFIRM_CONTENT_2 = "corp_auction_confirm_content_2";
    public const string STR_CORP_AUCTION_ONE_PRICE_TO_BUY = "corp_auction_one_price_to_buy";
    public const string STR_CORP_AUCTION_NO_DATA = "corp_auction_no_data";
    public const string STR_CORP_AUCTION_NO_AUCTION_DATA = "corp_auction_no_auction_data";
    /// <summary>
    /// The value is "corp_auction_price_success", without the "one" of its constant name; the
    /// one-price-to-buy key above does keep "one".
    /// </summary>
    public const string STR_CORP_AUCTION_ONE_PRICE_SUCCESS = "corp_auction_price_success";
    public const string STR_CORP_AUCTION_ACT_AUCTION_SUCCESS = "corp_auction_act_auction_success";
    public const string STR_CORP_AUCTION_ITEM_HAS_GONE = "corp_auction_item_has_gone";
    public const string STR_CORP_AUCTION_IS_OVER = "corp_auction_is_over";
    public const string STR_CORP_AUCTION_THE_HIGHEST_BIDDER = "corp_auction_the_highest_bidder";
    public const string STR_CORP_AUCTION_BUY_LIMIT = "corp_auction_buy_limit";
    public const string STR_CORP_AUCTION_NO_LIMIT = "corp_auction_no_limit";
    /// <summary>
    /// The constant name ends in lower-case "highest", but the value is all lower case anyway,
    /// "corp_auction_the_price_is_highest".
    /// </summary>
    public const string STR_CORP_AUCTION_THE_PRICE_IS_highest = "corp_auction_the_price_is_highest";
    //红包
    
    public const string STR_CORP_RED_PACKET_ROLE_NAME = "corp_red_packet_role_name";
    /// <summary>
    /// The red-packet keys share "corp_red_packet_" and differ in their tails.
    /// </summary>
    public const string STR_CORP_RED_PACKET_SEND_CONTENT = "corp_red_packet_send_content";

    public const string STR_CORP_RED_PACKET_OTHER_GET_CONTENT = "corp_red_packet_other_get_content";
    public const string STR_CORP_RED_PACKET_SOMEONE_SEND = "corp_red_packet_someone_send";

    public const string STR_CORP_RED_PACKET_SEND_SUCCESS = "corp_red_packet_send_success";

    public const string STR_CORP_RED_PACKET_BROUGHT_OUT = "corp_red_packet_brought_out";

    public const string STR_CORP_RED_PACKET_YOU_HAVE_GOT = "corp_red_packet_you_have_got";
    
    //World city action 攻城战 活动
    public const string STR_CITY_ACT_CITY_NAME = "city_act_city_name";
    /// <summary>
    /// The city act keys share "city_act_"; the constant names add STR_.
    /// </summary>
    public const string STR_CITY_ACT_MASTER_NAME = "city_act_master_name";
    public const string STR_CITY_ACT_CORP_NAME = "city_act_corp_name";
    public const string STR_CITY_ACT_BATTLE_TIMES = "city_act_battle_times";
    public const string STR_CITY_ACT_BATTLE_CD = "city_act_battle_cd";
    public const string STR_CITY_ACT_NO_MASTER = "city_act_no_master";
    public const string STR_CITY_ACT_NPC = "city_act_npc";
    public const string STR_CITY_ACT_LEVEL_NOT_ENOUGH = "city_act_level_not_enough";
    
    /// <summary>
    /// The buy-count and buy-max keys share "city_act_buy_".
    /// </summary>
    public const string STR_CITY_ACT_BUY_COUNT = "city_act_buy_count";
    public const string STR_CITY_ACT_CLEAR_CD_TIME = "city_act_clear_cd_time";
    public const string STR_CITY_ACT_BUY_MAX = "city_act_buy_max";
    public const string STR_CITY_ACT_OCCUPATION_MAX = "city_act_occupation_max";
    public const string STR_CITY_ACT_HAS_OFFICE = "city_act_has_office";
    public const string STR_CITY_ACT_NO_TIMES = "city_act_no_times";
    
    /// <summary>
    /// The values spell "offical", except STR_CITY_OFFICAL_NONE two lines down, whose value is
    /// "city_office_none".
    /// </summary>
    public const string STR_CITY_OFFICAL_BASE = "city_offical_base";        //郡守
    public const string STR_CITY_OFFICAL_INDEX_5 = "city_offical_index_5";  //城主
    /// <summary>
    /// The value uses "office", not the "offical" of its constant and neighbors; a search for
    /// "city_offical_" misses it.
    /// </summary>
    public const string STR_CITY_OFFICAL_NONE = "city_office_none";      
    public const string STR_CITY_OFFICAL_NO_GUARD = "city_offical_no_guard";//尚未驻守城池
    
    /// <summary>
    /// The set-role tips share "city_act_set_"; the city-master variant inserts "city_master_"
    /// before "battle".
    /// </summary>
    public const string STR_CITY_ACT_SET_DEF_ROLE_TIP = "city_act_set_def_role_tip";					//设置防守武将
    public const string STR_CITY_ACT_SET_BATTLE_ROLE_TIP = "city_act_set_battle_role_tip";				//设置占领武将
    public const string STR_CITY_ACT_SET_CITY_MASTER_BATTLE_ROLE_TIP = "city_act_set_city_master_battle_role_tip";	//《将城池作为城主进行占领》策略下选择占领武将，不能选择该武将为三个防守武将的其中任一位
    /// <summary>
    /// "city_act_can_not_set_role" writes "can_not" as two words.
    /// </summary>
    public const string STR_CITY_ACT_CAN_NOT_SET_ROLE = "city_act_can_not_set_role";					//选择的武将中不能包含禁选武将：
    
    //城主界面 -city master
    public const string STR_CITY_MASTER_SUB_TITLE = "city_master_sub_title";							//以备不时之需，可以购买生命恢复药水。
    /// <summary>
    /// The city-master keys share "city_master_"; hp_potion_tip is the only one with three words
    /// after it.
    /// </summary>
    public const string STR_CITY_MASTER_NOT_MASTER = "city_master_not_master";							//本城暂无城主。
    public const string STR_CITY_MASTER_HP_POTION_TIP = "city_master_hp_potion_tip";					//生命恢复药水,您确定要购买吗？
    
    
    //City list 申请列表（城池列表）
    public const string STR_CITY_LIST_CITY_LEVEL = "city_list_city_level";									//等级Lv
    /// <summary>
    /// The list keys share "city_list_"; the occupy-time keys near the end belong to the same
    /// family.
    /// </summary>
    public const string STR_CITY_LIST_MINE_LEVEL = "city_list_mine_level";									//采矿场
    public const string STR_CITY_LIST_CORPS = "city_list_corps";											//所属军团
    
    //攻城战任务 city task
    public const string STR_CITY_TASK_TIMES = "city_task_times";								//今天还可以进行
    /// <summary>
    /// This value is the plain times key with "_not_enough" appended, so "city_task_times" is a
    /// prefix of it.
    /// </summary>
    public const string STR_CITY_TASK_TIMES_NOT_ENOUGH = "city_task_times_not_enough";			//此任务今天进行剧烈，您无法再刷新任务了。
    public const string STR_CITY_TASK_SUCCESS_TIMES = "city_task_success_times";				//完成此任务的情报后，您将获得
    
    public const string STR_CITY_TASK_PUBLISH_INFO = "city_task_publish_info";			//"可以免费发布",您将消耗
    public const string STR_CITY_TASK_LAST_TIME	= "city_task_last_time";					//剩余时间
    /// <summary>
    /// The publish keys share "city_task_publish_", and so do the later publish-time and
    /// publish-user keys.
    /// </summary>
    public const string STR_CITY_TASK_PUBLISH_DIALOG = "city_task_publish_dialog";			//发布者
    public const string STR_CITY_TASK_PUBLISH_SUCCESS = "city_task_publish_success";		//发布成功
    public const string STR_CITY_TASK_TASK_LAST_TIMES = "city_task_task_last_times";		//任务剩余
    public const string STR_CITY_TASK_CANCEL_PUBLISH = "city_task_cancel_publish";			//请您取消发布
    public const string STR_CITY_TASK_HAS_TASK = "city_task_has_task";						//您已有情报任务
    /// <summary>
    /// The constant name spells ACCEPTT, but the value is "city_task_accept_task_success".
    /// </summary>
    public const string STR_CITY_TASK_ACCEPTT_TASK_SUCCESS = "city_task_accept_task_success";	//接受任务！
    public const string STR_CITY_TASK_DROP_TASK_SUCCESS = "city_task_drop_task_success";	//放弃任务成功！
   
    //Barracks 兵营
    public const string STR_CITY_BARRACK_RETREAT_CONFIRM = "city_barrack_retreat_confirm"; //>>>如果放弃占领武将，意味着放弃占领该城池，您确定要这么做吗？							
    
    //guard 驻守城池界面
    public const string STR_CITY_GUARD_NO_GUARD_CITY = "city_guard_no_guard_city";				//您尚未驻扎在某个城池
    
    /// <summary>
    /// Begins "city_barrack_" like the retreat-confirm key above; the two share no other word.
    /// </summary>
    public const string STR_CITY_BARRACK_CD_TIP = "city_barrack_cd_tip";							//好累，已经还需要休息2天才行！
    
    //按钮状态 button label
    public const string CITY_GUARD_BATTLE = "city_guard_battle";
    /// <summary>
    /// The button-label keys, "city_guard_" plus battle, change, retreat or stationed, have no STR_
    /// on their constant names.
    /// </summary>
    public const string CITY_GUARD_CHANGE = "city_guard_change";
    public const string CITY_GUARD_RETREAT = "city_guard_retreat";
    public const string CITY_GUARD_STATIONED = "city_guard_stationed";					//驻守
    /// <summary>
    /// "city_guard_no_city" and "city_guard_no_guard_city" are different keys; the shorter is not a
    /// prefix of the longer.
    /// </summary>
    public const string STR_CITY_GUARD_NO_CITY = "city_guard_no_city";				//您尚未驻扎在某个城池
    
    public const string STR_CITY_BARRACK_CAN_NOT_BATTLE = "city_barrack_can_not_battle";					//没有可用的已经占领的城池！
    
    public const string STR_CITY_TASK_NO_EXIST = "city_task_no_exist";					//抱歉，此任务已不存在
    
    public const string STR_CITY_OFFICAL_STATIONED_SUCCESS = "city_offical_stationed_success";					
    /// <summary>
    /// Continues the "city_guard_" family; the next two keys extend it with need_peerage and
    /// discard_old_city.
    /// </summary>
    public const string STR_CITY_GUARD_SELECT_SAVE_CHANGE = "city_guard_select_save_change";				//保留换防武将：
    public const string STR_CITY_GUARD_NEED_PEERAGE_LIMIT = "city_guard_need_peerage_limit";
    public const string STR_CITY_GUARD_DISCARD_OLD_CITY_AND_STATIONED_NEW_CITY = "city_guard_discard_old_city_and_stationed_new_city";
    
    public const string STR_CITY_TASK_LEVEL = "city_task_level";
    /// <summary>
    /// The task-state keys share "city_task_state_", and their last words are use, no and success.
    /// </summary>
    public const string STR_CITY_TASK_STATE_USE = "city_task_state_use";							//任务状态 已完成
    public const string STR_CITY_TASK_STATE_NO = "city_task_state_no";
    public const string STR_CITY_TASK_STATE_SUCCESS = "city_task_state_success";				//任务状态 未完成
    public const string STR_CITY_TASK_PUBLISH_LAST_TIME= "city_task_publish_last_time";					//解锁时间为
    public const string STR_CITY_TASK_PUBLISH_TIME_SUCCESS= "city_task_publish_time_success";				//重置成功
    /// <summary>
    /// Begins "str_", unlike the other city_task keys, so a prefix search on "city_task_" misses
    /// it.
    /// </summary>
    public const string STR_CITY_TASK_PUBLISH_NO_TIMES = "str_city_task_publish_no_times";							//超过最大发布数量
    
    public const string STR_CITY_GUARD_TIPS_INFO  = "city_guard_tips_info";	//当前驻守有后卫的城池					
    
    /// <summary>
    /// "city_occupy_" keys form a family separate from the "city_master_occupy_" keys below.
    /// </summary>
    public const string CITY_OCCUPY_CLEAR_TIMES  = "city_occupy_clear_times";							//上限次数，清除上次"0/1"
    public const string CITY_TASK_PROGRESS  = "city_task_progress"; 									//任务进度
    
    public const string CITY_OCCUPY_UNLIMIT_SOLIDER_NUM  = "city_occupy_unlimit_solider_num"; 			//无限制兵力
    public const string CITY_OCCUPY_RANK_DAMAGE_NOT  = "city_occupy_rank_damage_not"; 					//伤害排名无
    public const string CITY_OCCUPY_RANK_DAMAGE_AWARD  = "city_occupy_rank_damage_award"; 				//占领奖励倍率
    
    /// <summary>
    /// Every key in this run begins "city_master_occupy_" except the box and start/end/award keys,
    /// which begin "city_master_" directly.
    /// </summary>
    public const string CITY_MASTER_OCCUPY_PROTECTION_TIME  = "city_master_occupy_protection_time"; 				//城主保护时间	
    public const string CITY_MASTER_OCCUPY_NO_WAR_TIME  = "city_master_occupy_no_war_time"; 						//无需出征时间
    public const string CITY_MASTER_OCCUPY_NEED_FORCE  = "city_master_occupy_need_force"; 							//需要战力
    public const string CITY_MASTER_OCCUPY_WAR_TIME  = "city_master_occupy_war_time"; 								//出征时间
    public const string CITY_MASTER_OCCUPY_FAIL_TIME  = "city_master_occupy_fail_time"; 							//出战剩余战力
    public const string CITY_MASTER_OCCUPY_FAIL_FORCE  = "city_master_occupy_fail_force"; 							//战力不足
    /// <summary>
    /// The fail keys share "city_master_occupy_fail_" and differ in their last segment.
    /// </summary>
    public const string CITY_MASTER_OCCUPY_FAIL_CD  = "city_master_occupy_fail_cd"; 								//战力不足
    public const string CITY_MASTER_OCCUPY_FAIL_NUMBER_LIMIT  = "city_master_occupy_fail_number_limit"; 			//城主占领失败时，当出战次数达到3次时
    public const string CITY_MASTER_OCCUPY_HEAL  = "city_master_occupy_heal"; 										//补给恢复
    public const string CITY_MASTER_BOX_RESET  = "city_master_box_reset"; 											//宝箱每日重置
    public const string CITY_MASTER_START_TIP  = "city_master_start_tip";											//城池贡献度领取开启提示
    public const string CITY_MASTER_END_TIP  = "city_master_end_tip";												//城池贡献度领取结束提示
    public const string CITY_MASTER_AWARD_TIP  = "city_master_award_tip";											//"贡献度页签，可以领取"
    
    /// <summary>
    /// User and system differ only in their last word.
    /// </summary>
    public const string STR_CITY_TASK_PUBLISH_USER = "city_task_publish_user";									//情报由玩家发布
    public const string STR_CITY_TASK_PUBLISH_SYSTEM = "city_task_publish_system";								//情报由侦察兵系统派发
   
    /// <summary>
    /// The two option keys share "option_reversion_".
    /// </summary>
    public const string OPTION_REVERSION_TIME = "option_reversion_time";
    public const string OPTION_REVERSION_SUCCESS = "option_reversion_success";
   
   //兑换界面
   public const string STR_EXCHANGE_SOUL_NAME = "exchange_soul_name";
   /// <summary>
   /// The exchange title keys share "exchange_title_"; the soul name key uses "exchange_soul_".
   /// </summary>
   public const string STR_EXCHANGE_TITLE_SOUL = "exchange_title_soul";
   public const string STR_EXCHANGE_TITLE_EQUIPMENT = "exchange_title_equipment";
   public const string STR_EXCHANGE_BUY_ITEM_TIPS = "exchange_buy_item_tips";
   
   // 矿场
   public const string STR_HAVE_MIN_TIME = "haveMinTime";
   /// <summary>
   /// The mine keys are camelCase; these two share "MinTime" with the key above, but their first
   /// letters are lower case.
   /// </summary>
   public const string STR_LEFT_MIN_TIME = "leftMinTime";					//剩余占领时间
   public const string STR_LEFT_MIN_TIME_NOT_ENOUGH = "leftMinTimeNotEnough";					//占领时间不足
   
   /// <summary>
   /// The constant name says TIME_NOT_STAND, but the value is "MinRoleNotStand"; the value has no
   /// "Time" in it.
   /// </summary>
   public const string STR_MIN_TIME_NOT_STAND = "MinRoleNotStand";					//采集武将没有采集
   public const string STR_MIN_OCCUPY_EXIST = "MinOccupyExist";					//已经拥有
   /// <summary>
   /// The values from here are PascalCase starting "Min", unlike the lower-case start of the three
   /// keys above.
   /// </summary>
   public const string STR_MIN_ATTACK_DEFENSE_BATTLEING = "MinAttackDefenseBattleing";				//防守 战斗中
   public const string STR_MIN_WIN_TIP = "MinWinTip"; //win
   public const string STR_MIN_LOSE_TIP = "MinLoseTip";
   public const string STR_MIN_BAG_DESC = "MinBagDesc";					//背包位置不足
   
   /// <summary>
   /// "MinRobLeftTime" and "MinRobNoLeftTime" further down differ by "No" inserted in the middle.
   /// </summary>
   public const string STR_MIN_ROB_LEFT_TIME = "MinRobLeftTime";					//剩余抢劫时间
   public const string STR_MIN_REVENGE_LEFT_TIME = "MinRevengeLeftTime";					//剩余复仇时间
   public const string STR_MIN_REVENGE_LOSE = "MinRevengeLose";					//复仇失败
   public const string STR_MIN_BTN_ROB = "MinBtnRob";
   /// <summary>
   /// The constant names say ATTACK_NO_IN_MAP and the like, but the values are "MinNoInMap",
   /// "MinNoPassiveTimes" and "MinNoItemType", without "Attack".
   /// </summary>
   public const string STR_MIN_ATTACK_NO_IN_MAP = "MinNoInMap";					//世界地图中没有城池、采矿场据点
   public const string STR_MIN_ATTACK_NO_PASSIVE_TIMES = "MinNoPassiveTimes";					//没有被抢劫的次数了
   public const string STR_MIN_ATTACK_NO_ITEM_TYPE = "MinNoItemType";					// 没有相应的道具可供背包抢劫
   /// <summary>
   /// "MinDigSuccess" is a prefix of "MinDigSuccessNoItem" on a later line.
   /// </summary>
   public const string STR_MIN_DIG_SUCCESS = "MinDigSuccess";					//获得铜钱
   
   public const string STR_MIN_NO_ROB_TIMES = "MinNoRobTimes";					// 对方的抢劫的次数耗尽了
   public const string STR_MIN_DIG_SUCCESS_NO_ITEM = "MinDigSuccessNoItem";					//没有挖到宝物
   
   public const string STR_MIN_ROB_NO_LEFT_TIME = "MinRobNoLeftTime";					//对方的抢劫的保护时间还未消除
   public const string STR_MIN_CLICK_COPPER_TIPS = "MinClickCopperTips";					//"点击铜钱图标"
   public const string STR_MIN_ROB_NOTICE = "MinRobNotice";					//被
   
   public const string STR_MIN_BUY_SUCCESS = "MinBuySuccess";					//保护期购买成功
   
   public const string STR_MIN_BUY_LIMIT = "MinBuyLimit";					//已经购买过保护期
   public const string STR_MIN_TIME_IS_UP = "MinTimeIsUp";					//时间到
   public const string STR_MIN_GET_SOMETHING = "MinGetSomething"; 
   /// <summary>
   /// A space sits before the semicolon; the value is "MinRobInTheSameCorp".
   /// </summary>
   public const string STR_MIN_ROB_IN_THE_SAME_CORP = "MinRobInTheSameCorp" ;//抱歉，您不能抢劫与您同一个公会的主公
   
   
   
   
   //mail 
   public const string MAIL_SEND_USER_NAME = "mail_send_user";					//来自主公
   /// <summary>
   /// The constant name MAIL_SEND_USER_NAME maps to "mail_send_user", without "name".
   /// </summary>
   public const string MAIL_BTN_GET_GIFT = "mail_btn_get_gift";					//领取
   public const string MAIL_BTN_CLOSE = "mail_btn_close";
   public const string MAIL_GIFT_TIPS = "mail_gift_tips";					//邮件附赠的物品未被领取！
   
   /// <summary>
   /// "mail_delete_time" and "mail_gift_tips" share only "mail_".
   /// </summary>
   public const string MAIL_DELETE_TIME = "mail_delete_time";					//离邮件自动删除已经不到3个自然日了
   
   //vip
   public const string VIP_PLAY_TIPS = "vip_play_tips"; 						//提升VIP可以享受更多贵族特权
   /// <summary>
   /// The VIP keys share "vip_"; VIP_NOT_ENGOUGH keeps "engough" in its value.
   /// </summary>
   public const string VIP_MAX_LEVEL = "vip_max_level";							//当前VIP级别已达贵族顶峰，无法再升级了！
   public const string VIP_TITLE = "vip_title";
   public const string VIP_NOT_ENGOUGH = "vip_not_engough";
   /// <summary>
   /// The gift keys share "vip_gift_"; the shop-item ones continue with "shop_item_".
   /// </summary>
   public const string VIP_GIFT_FREE_TITLE = "vip_gift_free_title";
   public const string VIP_GIFT_SHOP_ITEM_TITLE = "vip_gift_shop_item_title";
   public const string VIP_GIFT_SHOP_ITEM_BUY = "vip_gift_shop_item_buy";
   public const string VIP_GIFT_SHOP_ITEM_RECEIVE = "vip_gift_shop_item_receive";
   public const string VIP_BUY_TIMES_MAX_VIP = "vip_buy_times_max_vip";		//VIP已经最大档
   
   
   
    //chat 聊天
    public const string CHAT_PERSON_TO = "chatPersonTo";                        //布设 提示
    /// <summary>
    /// The chat keys are camelCase beginning "chat"; the constant CHAT_PERSON_FROM maps to
    /// "chatPersonFrom".
    /// </summary>
    public const string CHAT_PERSON_FROM = "chatPersonFrom";                    //下发提示
    public const string CHAT_SEND_TIME_INTERVAL = "chatSendTimeInterval";	    //发送频繁提示
    public const string CHAT_RELATION_BLACK_ADD = "chatRelationBlackAdd";	    //已经加入到黑名单了哦
    /// <summary>
    /// The value adds "User", "chatSelectPrivateUser", which the constant name lacks.
    /// </summary>
    public const string CHAT_SELECT_PRIVATE = "chatSelectPrivateUser";	        //请选择私聊对象：
    public const string CHAT_SELF_NOT = "chatSelfNot";						    //不能和自己聊天。
    public const string CHAT_INPUT_TEXT = "chatInputText";					    //请输入聊天内容：
    public const string CHAT_USER_NOT_EXIST = "chatUserNotExist";					//该用户已经不存在了
    /// <summary>
    /// The constant says USER_NOT_JOIN_ARMY, but the value is "chatNotJoinArmy", without "User".
    /// </summary>
    public const string CHAT_USER_NOT_JOIN_ARMY = "chatNotJoinArmy";				//您还没有加入军团哦
    public const string CHAT_INPUT_TEXT_LENGTH_ERR = "chatInputTextLengthErr";      //输入长度不符合要求.50字以内
    
    public const string CHAT_SEND = "chatSend"; 
    /// <summary>
    /// The constant's LABEL is not in the value, "chatSendCDTime".
    /// </summary>
    public const string CHAT_SEND_CD_TIME_LABEL = "chatSendCDTime"; 
    
    /// <summary>
    /// The note keys share "chatNote", and the channel keys below share "chatChannel"; both sets
    /// name system, world and private or person in different words.
    /// </summary>
    public const string CHAT_NOTE_SYSTEM = "chatNoteSystem"; 
    public const string CHAT_NOTE_WORLD = "chatNoteWorld"; 
    public const string CHAT_NOTE_ARMY = "chatNoteArmy"; 
    public const string CHAT_NOTE_PRIVATE = "chatNotePrivate"; 
    
    public const string CHAT_CHANNEL_ALL = "chatChannelAll"; 
    public const string CHAT_CHANNEL_SYSTEM = "chatChannelSystem"; 
    public const string CHAT_CHANNEL_WORLD = "chatChannelWorld"; 
    public const string CHAT_CHANNEL_CORPS = "chatChannelCorps"; 
    public const string CHAT_CHANNEL_PERSON = "chatChannelPerson"; 
    
    /// <summary>
    /// From here the chat keys switch to snake_case; the three "not_allowed" keys differ only in
    /// their first words.
    /// </summary>
    public const string WORLD_CHAT_NOT_ALLOWED = "world_chat_not_allowed"; 
    public const string PRIVATE_CHAT_NOT_ALLOWED = "private_chat_not_allowed"; 
    public const string CHAT_VOICE_NOT_ALLOWED = "chat_voice_not_allowed"; 
    
    public const string CHAT_OVER_EQUIP_AMOUNT = "chat_over_equip_amount";					//只能携带3件装备!
    
    /// <summary>
    /// The color keys share "chat_word_color_" and end in world, corp or private.
    /// </summary>
    public const string CHAT_WORD_COLOR_WORLD = "chat_word_color_world"; 
    public const string CHAT_WORD_COLOR_CORP = "chat_word_color_corp"; 
    public const string CHAT_WORD_COLOR_PRIVATE = "chat_word_color_private"; 
    
    
    //rank
    public const string STR_RANK_TITLE_NO_RANK =  "rank_title_no_rank";
    /// <summary>
    /// The rank title keys share "rank_title_"; "rank_title_no_rank" just above shares the same
    /// prefix.
    /// </summary>
    public const string STR_RANK_TITLE_FIGHT_RANK = "rank_title_fight_rank";							//战力榜
    
    public const string STR_RANK_TITLE_LEVEL_RANK = "rank_title_level_rank";							//等级榜
    
    public const string STR_RANK_TITLE_SCORE_RANK = "rank_title_score_rank";                          //成就榜
    public const string STR_RANK_TITLE_OFFICAL_RANK = "rank_title_offical_rank";                       //官职榜
    public const string STR_RANK_TITLE_DUPLICATE_STAR_RANK = "rank_title_duplicate_star_rank";                 //通关榜
    public const string STR_RANK_TITLE_ZHEN_FA_RANK = "rank_title_zhen_fa_rank";                        //阵法榜
    public const string STR_RANK_TITLE_HONOR_RANK = "rank_title_honor_rank";                              //荣誉榜
    /// <summary>
    /// The corps and arena titles have no "_rank" suffix, unlike the ones above.
    /// </summary>
    public const string STR_RANK_TITLE_CORPS = "rank_title_corps";                          //军团
    public const string STR_RANK_TITLE_ARENA = "rank_title_arena";                          //竞技

    /// <summary>
    /// The rank desc keys share "rank_desc_".
    /// </summary>
    public const string STR_RANK_DESC_DUPLICATE_STAR = "rank_desc_duplicate_star";
    public const string STR_RANK_DESC_ZHEN_FA = "rank_desc_zhen_fa";
    public const string STR_RANK_DESC_ARENA_RANK = "rank_desc_arena_rank";
    public const string STR_RANK_DESC_CORP_MASTER = "rank_desc_corp_master";

    public const string STR_RANK_TITLE_MY_RANK = "rank_title_my_rank";                                  //我的排名
    public const string STR_RANK_TITLE_LEAGUE_RANK = "rank_title_league_rank";
    
    
     //arena 布设战报的统计
    public const string STR_LEAGUE_ATTACK_SUCCESS = "league_attack_success";						//胜利方集体重伤中，哀鸿遍野
    /// <summary>
    /// Attack and defend keys each come in success and lose forms; the four share "league_".
    /// </summary>
    public const string STR_LEAGUE_ATTACK_LOSE = "league_attack_lose";								//失败方同等受创，哀鸿遍野
    public const string STR_LEAGUE_DEFEND_SUCCESS = "league_defend_success";						//胜利方集体重伤中，哀鸿遍野
    public const string STR_LEAGUE_DEFEND_LOSE = "league_defend_lose";								//失败方同等受创，哀鸿遍野
    public const string STR_LEAGUE_SCORE = "league_score";											//本周最高积分
    /// <summary>
    /// STR_LEAGUE_LEVLE is the prefix "league_level_", and LEVLE_5 to LEVLE_1 are that prefix plus
    /// a digit. They are declared from 5 down to 1, but the order of declaration has no effect.
    /// </summary>
    public const string STR_LEAGUE_LEVLE = "league_level_";											//联赛级别
	public const string STR_LEAGUE_RULE = "league_rule";											//规则
    public const string STR_LEAGUE_LEVLE_5 = "league_level_5";										//兵临城下
    public const string STR_LEAGUE_LEVLE_4 = "league_level_4";										//百战铜甲
    public const string STR_LEAGUE_LEVLE_3 = "league_level_3";										//青梅剑阁
    public const string STR_LEAGUE_LEVLE_2 = "league_level_2";										//一人之下
    /// <summary>
    /// Index 1 is the lowest declared; prefix plus 0 or plus 6 has no constant here.
    /// </summary>
    public const string STR_LEAGUE_LEVLE_1 = "league_level_1";										//万人敌
    public const string STR_LEAGUE_TEAM = "league_team";											//将领编排
    public const string STR_LEAGUE_ROLE_NO_ENOUGH = "league_role_no_enough";						//武将不足
    public const string STR_LEAGUE_TEAM_ROLE_OVER = "league_team_role_over";						//将领编排不得超过
    public const string STR_LEAGUE_NO_ROLE_IN_TEAM = "league_no_role_in_team";						//请将领编排添加武将后再保存
    /// <summary>
    /// The constant ends REPORE, but the value is "league_no_report".
    /// </summary>
    public const string STR_LEAGUE_NO_REPORE = "league_no_report";									//目前查询不到本周的将领编排
    /// <summary>
    /// The constant ends FARMATION, but the value is "league_auto_formation".
    /// </summary>
    public const string STR_LEAGUE_AUTO_FARMATION = "league_auto_formation";						//将领编排按照武将等级排序
    public const string STR_LEAGUE_NO_FIND_RIVAL = "league_no_find_rival";							//无法找到合适的竞技对手
    public const string STR_LEAGUE_EDIT_TEAM_SUCCESS = "league_edit_team_success";					//调兵成功
    public const string STR_LEAGUE_GROUP_CHANGE = "league_group_change";							//战区进行调整
    /// <summary>
    /// If the entry text uses named markers such as {value0}, as the note beside it shows,
    /// string.Format cannot fill them; it throws FormatException on a non-numeric index. Such text
    /// needs its own replacement step.
    /// </summary>
    public const string STR_LEAGUE_GROUP_AWARD = "league_group_award";								//本周奖励={value0}*铜钱，{value1}*我的功勋。
    public const string STR_LEAGUE_GROUP_UP = "league_group_up";									//您已进阶{value0}。
    /// <summary>
    /// Up and down share "league_group_", and the will-up and will-down keys below extend that with
    /// "will_".
    /// </summary>
    public const string STR_LEAGUE_GROUP_DOWN = "league_group_down";								//您已落至{value0}
    public const string STR_LEAGUE_RANK_NOBODY = "league_rank_nobody";								//无人上榜
    /// <summary>
    /// The day and week reward keys differ only in their last word.
    /// </summary>
    public const string STR_LEAGUE_REWARDS_DAY = "league_rewards_day";								//前100名每日奖{min}{min}{min} ，名次根据【积分排行榜】按日记录，每日24:00调整.
    public const string STR_LEAGUE_REWARDS_WEEK = "league_rewards_week";							//根据「积分排行榜」上的名次领取对应的排名奖励，结算时间为本周日24:00
    public const string STR_LEAGUE_SEASON_END = "league_season_end";								//赛季结束
    public const string STR_LEAGUE_GROUP_WILL_UP = "league_group_will_up";							//恭喜您战区晋级{value0},加到马上成功的感觉吧。
    public const string STR_LEAGUE_GROUP_NEED_UP = "league_group_need_up";							//真遗憾，您没能达到战区晋级的要求，下周发奖之时降级。
    public const string STR_LEAGUE_GROUP_WILL_DOWN = "league_group_will_down";						//恭喜您战区晋级{value0},加到马上成功的感觉吧。
    /// <summary>
    /// The season-time and day-time keys share "league_" and end in "_time".
    /// </summary>
    public const string STR_LEAGUE_SEASON_TIME = "league_season_time";							    //竞技开始
    public const string STR_LEAGUE_DAY_TIME = "league_day_time";							        //本周开始
    
    
    //商店
    public const string STR_SHOP_TITLE_ARENA = "shop_title_arena";
    /// <summary>
    /// The shop titles share "shop_title_" and end in arena, ore or mystical; the treasure-active
    /// title further down joins the same family.
    /// </summary>
    public const string STR_SHOP_TITLE_ORE = "shop_title_ore";
    public const string STR_SHOP_TITLE_MYSTICAL = "shop_title_mystical";

    /// <summary>
    /// The unlock-tip keys share "shop_unlock_tips_", and the later treasure_active and corp_level
    /// keys join them.
    /// </summary>
    public const string STR_SHOP_UNLOCK_TIPS_ARENA = "shop_unlock_tips_arena";
    public const string STR_SHOP_UNLOCK_TIPS_MINE = "shop_unlock_tips_mine";
    
    public const string STR_SHOP_UNLOCK_TIPS_TREASURE_ACTIVE = "shop_unlock_tips_treasure_active";
    
    public const string STR_SHOP_BUY_ITEM_TIPS = "shop_buy_item_tips"; 
    public const string STR_SHOP_TITLE_TREASURE_ACTIVE = "shop_title_treasure_active";
    public const string STR_SHOP_UNLOCK_TIPS_CORP_LEVEL = "shop_unlock_tips_corp_level";
    
    /// <summary>
    /// 达到官职全名后，即可进行交易！
    /// </summary>
    public const string STR_SHOP_LOCKED_TIPS = "shop_locked_tips";
    /// <summary>
    /// Has no STR_ on its constant name, unlike the unlock-tip keys just above, but its value
    /// begins "shop_unlock_tips_" like theirs.
    /// </summary>
    public const string SHOP_UNLOCK_TIPS_PEERAGE_ACTIVE = "shop_unlock_tips_peerage_active";
    public const string STR_SHOP_BUY_LIMIT = "shop_buy_limit"; 
    public const string STR_SHOP_REFRESH_TIMES = "shop_refresh_times"; 
    
    /// <summary>
    /// "shop_unlock_militray_duplicate" uses "shop_unlock_" without "tips_".
    /// </summary>
    public const string STR_SHOP_UNLOCK_MILITRAY_DUPLICATE = "shop_unlock_militray_duplicate";
    
    //武将碎片转换武将的条件提示
    public const string SHOP_EXCHANGE_GENERAL_FRAGMENT_CONDITION = "shop_exchange_general_fragment_condition";

    /// <summary>
    /// "shop_next_fresh_time" uses "fresh", while the shop refresh-times key uses "refresh".
    /// </summary>
    public const string SHOP_NEXT_FRESH_TIME = "shop_next_fresh_time";    	//下次刷新时间
    /// <summary>
    /// "shop_not_obtain" is a separate key from "shop_role_not_obtain" below; neither is a prefix
    /// of the other.
    /// </summary>
    public const string SHOP_NOT_OBTAIN = "shop_not_obtain";
    
    //对应的武将没有获得
    public const string SHOP_ROLE_NOT_OBTAIN = "shop_role_not_obtain";
    
    /// <summary>
    /// Limit 1 and 2 differ only in their trailing digit.
    /// </summary>
    public const string SHOP_LIMIT_1 = "shop_limit_1";	//公会任务解锁
    public const string SHOP_LIMIT_2 = "shop_limit_2";	//完成主线 [黄巾之乱]任务解锁
    public const string SHOP_UNLOCK_ARENA = "shop_unlock_arena";										//达到10级后即可进行交易！
    public const string SHOP_UNLOCK_EXPEDITION = "shop_unlock_expedition";										//完成主线 [怒杀董卓]任务后即可进行交易！
    /// <summary>
    /// If the entry text carries %d%% as the note shows, that is C printf syntax for a number
    /// followed by a literal percent sign; C# string.Format does not interpret it, so it needs
    /// separate substitution.
    /// </summary>
    public const string SHOP_AWARD_ARENA = "shop_award_arena";										//竞技场奖励增加%d%%
    public const string SHOP_AWARD_TREASURE_CHALLENGE = "shop_award_treasure_challenge";										//增加%d次通天奖励
    public const string SHOP_AWARD_CORPS_DONATE = "shop_award_corps_donate";										//增加%d次公会捐赠领取
    /// <summary>
    /// The value ends "fracmaie", and ITEM_FRAGEMNT on the next line ends "fravemnt". Both are
    /// spelled as shown, and entries must use these exact letters.
    /// </summary>
    public const string SHOP_AWARD_ROLE_FRAGMENT = "shop_award_role_fracmaie";										//%s武将碎片
    public const string SHOP_AWARD_ITEM_FRAGEMNT = "shop_award_item_fravemnt";										//%s装备碎片
    /// <summary>
    /// The value spells "expediiion"; other expedition keys spell it "expedition".
    /// </summary>
    public const string SHOP_AWARD_EXPEDITION_MONEY = "shop_award_expediiion_money";										// 远征战功
    public const string SHOP_AWARD_OFFICAL_MONEY = "shop_award_offical_money";										//  官品铜钱
    
    //抽奖
    public const string STR_FREE_LOTTERY = "free_lottery"; 
    /// <summary>
    /// "after_free" and "free_lottery" share no prefix.
    /// </summary>
    public const string STR_AFTER_FREE = "after_free"; 
    public const string STR_AUTO_CHANGE = "auto_change"; 
    
    /// <summary>
    /// The constant names spell EXCHAGE, but the values spell "exchange".
    /// </summary>
    public const string EQUIP_EXCHAGE_TIPS = "equip_exchange_tips";
    public const string GENERAL_EXCHAGE_TIPS = "general_exchange_tips";
    /// <summary>
    /// The general-soul and equip-fragment keys share "lottery_".
    /// </summary>
    public const string LOTTERY_GENERAL_GET_SOUL = "lottery_general_get_soul";
    public const string LOTTERY_EQUIP_GET_FRAGMENT = "lottery_equip_get_fragment";
    public const string GENERAL_SHOP_EXCHANGE_MONEY = "general_shop_exchange_money";
    public const string GENERAL_SHOP_NORMAL_BUY_TITLE = "general_shop_normal_buy_title";
    public const string GENERAL_SHOP_NORMAL_BUY_CONTENT = "general_shop_normal_buy_content";
    /// <summary>
    /// The general-shop keys share "general_shop_"; the normal-buy ones continue with
    /// "normal_buy_".
    /// </summary>
    public const string GENERAL_SHOP_NORMAL_BUY_SUCC_TIPS = "general_shop_normal_buy_succ_tips";
    
    public const string DRAW_TREASURE_FREE_TIME = "draw_treasure_free_time";
    
    public const string LOTTERY_EQUIP_TIMES = "lottery_equip_times";
    public const string LOTTERY_WILL_GET = "lottery_will_get";
    /// <summary>
    /// The general and equip exchange-money keys differ only in their second word.
    /// </summary>
    public const string LOTTERY_GENERAL_GET_EXCHANGE_MONEY = "lottery_general_get_exchange_money";
    public const string LOTTERY_EQUIP_GET_EXCHANGE_MONEY = "lottery_equip_get_exchange_money";
    
    public const string LOTTERY_VIP_FREE_TIME = "lottery_vip_free_time";
    
    /// <summary>
    /// The extreme variant inserts "extreme_" after "equip_", so this value is not a prefix of it.
    /// </summary>
    public const string LOTTERY_EQUIP_TEN_DESC = "lottery_equip_ten_desc";					//普通抽大10次必得一件橙色宝物
    public const string LOTTERY_EQUIP_EXTREME_TEN_DESC = "lottery_equip_extreme_ten_desc";	//天工宝鉴大10次必得一件橙色宝物

    //签到
    public const string SIGN_SIGN_DAY = "sign_sign_day"; 			//已签到X天
    /// <summary>
    /// The constant SIGN_VIP maps to "sign_vip", a different key from "sign_sign_day" above.
    /// </summary>
    public const string SIGN_VIP = "sign_vip"; 			//已签到X天
    public const string SIGN_REPLENISH_TIPS = "sign_replenish_tips"; 			//补签次数不足
    /// <summary>
    /// "sign_month_replenish_times" and "sign_replenish_tips" share "sign_" and "replenish" but in
    /// different positions.
    /// </summary>
    public const string SIGN_MONTH_REPLENISH_TIMES = "sign_month_replenish_times"; 			//月补签当月次数用完
    
    /// <summary>
    /// The award keys share "sign_award_".
    /// </summary>
    public const string SIGN_AWARD_TODAY_CANNOT_GET = "sign_award_today_cannot_get"; 			//当天签到无法获取
    public const string SIGN_AWARD_HAVE_GET = "sign_award_have_get"; 			//已经领取
    
    // Recharge 
    public const string STR_RECHARGE_COST = "recharge_cost";
    /// <summary>
    /// The recharge keys share "recharge_"; the buy keys continue with "buy_".
    /// </summary>
    public const string STR_RECHARGE_BUY_LIMIT = "recharge_buy_limit";
    public const string STR_RECHARGE_GIFT = "recharge_gift";
    public const string STR_RECHARGE_TITLE = "recharge_title";
    public const string STR_RECHARGE_BUY_SUCCESS = "recharge_buy_success";
    public const string STR_RECHARGE_BUY_CARD = "recharge_buy_card";
    public const string STR_RECHARGE_BUY_EMONEY = "recharge_buy_emoney";
    public const string STR_RECHARGE_END_TIME = "recharge_end_time";
    public const string STR_RECHARGE_BUY_TIP_TITLE = "recharge_buy_tip_title";
    /// <summary>
    /// The ex variant is the tip title plus "_ex", so "recharge_buy_tip_title" is a prefix of it.
    /// </summary>
    public const string STR_RECHARGE_BUY_TIP_TITLE_EX = "recharge_buy_tip_title_ex";
    public const string STR_RECHARGE_BUY_TIP_CARD = "recharge_buy_tip_card";

    /// <summary>
    /// The first and total not-enough keys differ only in their middle word.
    /// </summary>
    public const string RECHARGE_FIRST_NOT_ENOUGH =  "recharge_first_not_enough";
    public const string RECHARGE_TOTAL_NOT_ENOUGH =  "recharge_total_not_enough";
    //月卡特权描述
    public const string RECHARGE_CARD_MONTH_DESC =  "recharge_card_month_desc";
    /// <summary>
    /// The "2" variants append the digit directly with no underscore, so
    /// "recharge_card_month_desc2" extends "recharge_card_month_desc".
    /// </summary>
    public const string RECHARGE_CARD_MONTH_DESC2 =  "recharge_card_month_desc2";
    //日卡特权描述
    public const string RECHARGE_CARD_EVERYDAY_DESC =  "recharge_card_everyday_desc";
    /// <summary>
    /// Follows the same rule as the month card: "recharge_card_everyday_desc" plus "2".
    /// </summary>
    public const string RECHARGE_CARD_EVERYDAY_DESC2 =  "recharge_card_everyday_desc2";
    
    /// <summary>
    /// "recharge_yuan" is a suffix of "recharge_cost_yuan" but not a prefix of it.
    /// </summary>
    public const string RECHARGE_COST_YUAN =  "recharge_cost_yuan";
    public const string RECHARGE_YUAN =  "recharge_yuan";
    //世界BOSS
    public const string BOSS_KILL = "boss_kill";																//击杀
    /// <summary>
    /// The boss keys share "boss_"; this and the next constants have no WORLD in their names.
    /// </summary>
    public const string BOSS_EVERY_DAY = "boss_every_day";														//每天只能挑战一个一个世界BOSS
    public const string BOSS_RANK = "boss_rank";																//当前排名：第09名
    /// <summary>
    /// "boss_last_rank" and "boss_rank" differ by "last_" inserted after "boss_".
    /// </summary>
    public const string BOSS_LAST_RANK = "boss_last_rank";														//上次排名：第08名
    
    public const string BOSS_FINAL_ATK = "boss_final_atk";														//终结一击:556
    public const string BOSS_JOIN = "boss_join";																//参与共计
    
    public const string BOSS_INSPIRE = "boss_inspire";															//鼓舞
    
    public const string BOSS_AWARD_LEFT_TIME = "boss_award_left_time";											//距离领取过天
    /// <summary>
    /// "boss_award_no_activity" and "boss_no_activity" further down are different keys.
    /// </summary>
    public const string BOSS_AWARD_NO_ACTIVITY = "boss_award_no_activity";										//您没有参与过上次活动
    public const string BOSS_DIE = "boss_die";																	//BOSS被击败
    public const string BOSS_DAMAGE_AWARD = "boss_damage_award";												//总伤害改变
    public const string BOSS_ACTIVITY = "boss_activity";														//开启提示
    /// <summary>
    /// "boss_no_activity" and "boss_activity" just above differ only in the "no_" segment.
    /// </summary>
    public const string BOSS_NO_ACTIVITY = "boss_no_activity";													//活动尚未开始
    
    public const string BOSS_TODAY_FIGHT_TIMES = "boss_today_fight_times";													//今日世界BOSS参与次数
    /// <summary>
    /// The buy-max and buy-tips keys share "boss_buy_".
    /// </summary>
    public const string BOSS_BUY_MAX = "boss_buy_max";															//已经达到今日购买次数上限
    public const string BOSS_BUY_TIPS = "boss_buy_tips";														//你确定要支付>emoney/枚钻石购买一次挑战机会吗
    public const string BOSS_NOT_FIGHT = "boss_not_fight";														//你不是世界BOSS活动参与者，不能挑战世界BOSS。
    
    /// <summary>
    /// The world-boss excite keys share "world_boss_" and then normal, special or all followed by
    /// "excite_add".
    /// </summary>
    public const string WORLD_BOSS_NORMAL_EXCITE_ADD = "world_boss_normal_excite_add";							//排名奖励增加
    public const string WORLD_BOSS_SPECIAL_EXCITE_ADD = "world_boss_special_excite_add";						//QQ会员奖励增加
    public const string WORLD_BOSS_ALL_EXCITE_ADD = "world_boss_all_excite_add";								//Vip%d您已激励
    public const string WORLD_BOSS_EXCITE_FAIL = "world_boss_excite_fail";										//激励失败：您的远征铜钱不足
    public const string WORLD_BOSS_EXCITE_SUCC = "world_boss_excite_succ";
    public const string WORLD_BOSS_VIP = "world_boss_vip";
    
    /// <summary>
    /// The ex variant appends "_ex" to this value.
    /// </summary>
    public const string BOSS_AWARD_RANK_LABEL = "boss_award_rank_label";
    public const string BOSS_AWARD_RANK_LABEL_EX = "boss_award_rank_label_ex";
    public const string BOSS_GROUP_LEV = "boss_group_lev";
    /// <summary>
    /// The value spells "wolrd", unlike "world" in the other world-boss keys, so a search for
    /// "world_boss_" misses it.
    /// </summary>
    public const string WORLD_BOSS_CD_TIME = "wolrd_boss_cd_time";												//"当前冷却时间："%s"
    /// <summary>
    /// The value is "boss_die_desc" with no "world_"; "boss_die" above is its prefix.
    /// </summary>
    public const string WORLD_BOSS_DIE_DESC = "boss_die_desc";													//世界BOSS已被击杀！
    //游戏活动界面
    public const string STR_GAME_ACTIVE_STATUS_FUN_OPEN_LEVEL = "game_active_status_fun_open_level";			//等级达到%s级开启
    /// <summary>
    /// The level and duplicate fun-open keys share "game_active_status_fun_open_".
    /// </summary>
    public const string STR_GAME_ACTIVE_STATUS_FUN_OPEN_DUPLICATE = "game_active_status_fun_open_duplicate";
    
    //活动描述
    public const string STR_ACTIVE_LAYOUT_1_TITLE_DUPLICATE_STEP = "activeLayout1TitleDuplicateStep";		//通关进度
    /// <summary>
    /// The layout-1 title keys share "activeLayout1Title" and are camelCase, unlike the snake_case
    /// active keys further down.
    /// </summary>
    public const string STR_ACTIVE_LAYOUT_1_TITLE_PEERAGE = "activeLayout1TitlePeerage";					//官职需求
    public const string STR_ACTIVE_LAYOUT_1_TITLE_ARENA_RANK = "activeLayout1TitleArenaRank";				//排名需求
    
    public const string STR_ACTIVE_LAYOUT_2_PROCESS = "activeLayout2Process";								//进度
    /// <summary>
    /// The layout-9 keys share "activeLayout9"; BUY_VIP_TIP is a prefix of BUY_VIP_ERROR_TIP.
    /// </summary>
    public const string STR_ACTIVE_LAYOUT_9_BUY_TIP = "activeLayout9BuyTip";								//你确认要花费<emoney/>钻石购买此礼包吗
    public const string STR_ACTIVE_LAYOUT_9_BUYED_INFO = "activeLayout9BuyedInfo";							//达到礼包最高档
    public const string STR_ACTIVE_LAYOUT_9_AWARD_INFO = "activeLayout9AwardInfo";							//领取所有奖励道具初始化
    public const string STR_ACTIVE_LAYOUT_9_BUY_VIP_TIP = "activeLayout9BuyVipTip";							//更高级的VIP可以购买此更高级的礼包
    public const string STR_ACTIVE_LAYOUT_9_BUY_VIP_ERROR_TIP = "activeLayout9BuyVipErrorTip";				//你的购买等级没有达到：VIP=%d
    public const string STR_ACTIVE_TIME_TYPE_PERMANENT = "activeTimeTypePermanent";							//常驻
    /// <summary>
    /// "activeLayoutPayEMoneyForReward" capitalizes "EMoney", as COMMON_AWARD_TYPE_EMONEY does.
    /// </summary>
    public const string STR_ACTIVE_LAYOUT_PAY_EMONEY_FOR_REWARD = "activeLayoutPayEMoneyForReward";
    /// <summary>
    /// Switches to snake_case, "active_layout_discount", among camelCase layout keys.
    /// </summary>
    public const string STR_ACTIVE_LAYOUT_DISCOUNT= "active_layout_discount";									//打折
    
    public const string STR_ACTIVE_LAYOUT_TIME = "active_layout_time";			//活动时间
    public const string STR_ACTIVE_CURRENT_PROCESS = "active_current_process";		//当前进度
    /// <summary>
    /// The value "active_left_time" has no "str_" and sits among "active_" keys.
    /// </summary>
    public const string ACTIVE_LEFT_TIME = "active_left_time";		//剩余时间
    
    public const string ACTIVE_OVER = "active_over";					//活动已结束
    
    /// <summary>
    /// The daily keys share "active_daily_"; STILL_CHARGE inserts "still_" before "charge".
    /// </summary>
    public const string ACTIVE_DAILY_CHARGE_TIPS = "active_daily_charge_tips";		//提示没有每日累充
    public const string ACTIVE_DAILY_STILL_CHARGE_TIPS = "active_daily_still_charge_tips";		//仍需充值X钻石领取本日奖励
    public const string ACTIVE_DAILY_CAN_GET_TIPS = "active_daily_can_get_tips";		//可以领取
    public const string ACTIVE_DAILY_NOT_ENOUGH_TIPS = "active_daily_not_enough_tips";		//非常遗憾，累充不足，今日无法领取
    public const string ACTIVE_DAILY_GET_TIPS = "active_daily_get_tips";		//已经领取
    
    public const string ACTIVE_HAVE_CARRIED = "active_have_carried";		//今日奖励
    public const string ACTIVE_DAILY_TIPS = "active_daily_tips";		//今日累充
    
    /// <summary>
    /// "active_rush_shop_item_discount" extends "active_rush_shop", the value of the next constant,
    /// with "_item_discount".
    /// </summary>
    public const string ACTIVE_RUSH_SHOP_ITEM_DISCOUNT = "active_rush_shop_item_discount";		//6.0折
    
    public const string ACTIVE_RUSH_SHOP = "active_rush_shop";		//抢购商店
    public const string ACTIVE_SELL_OUT = "active_sell_out";		//已经售空
    /// <summary>
    /// "active_coin_not_enough" and "active_sell_out" share only "active_".
    /// </summary>
    public const string ACTIVE_COIN_NOT_ENOUGH = "active_coin_not_enough";		//兑换币不足
    public const string ACTIVE_SHOP_HAVE_BUY = "active_shop_have_buy";		//今日已购
    public const string ACTIVE_SHOP_HAVE_SELL_OUT = "active_shop_have_sell_out";		//已经抢空
    
    /// <summary>
    /// The constant says STAR_DAY, but the value is "active_start_day".
    /// </summary>
    public const string ACTIVE_STAR_DAY = "active_start_day";		//开服第%d天
    public const string ACTIVE_WILL_BE = "active_will_be";		//充值时间还早哦，得主公%d%%才能成为军团

    public const string ACTIVE_HISTORY_RANK = "active_history_rank";		//历史排名
    public const string ACTIVE_HAVE_RECRUIT = "active_have_recruit";		//得主公%d%%才能成为军团首领
    public const string ACTIVE_NO_RECRUIT = "active_no_recruit";			//无人获得，请继续努力！
    
    /// <summary>
    /// "quality_" plus a digit from 0 to 4, starting at 0, while COMMON_ROLE_QUALITY_COLOR starts
    /// at 1. The same index therefore names different families: 1 gives "quality_1" here and
    /// "common_role_quality_1" there.
    /// </summary>
    public const string ACTIVE_QUALITY_0 = "quality_0";		//白
    public const string ACTIVE_QUALITY_1 = "quality_1";		//绿
    public const string ACTIVE_QUALITY_2 = "quality_2";		//蓝
    public const string ACTIVE_QUALITY_3 = "quality_3";		//紫
    /// <summary>
    /// Index 4 is the highest here; 5 has no constant in this group, though COMMON_ROLE_QUALITY_GED
    /// covers a 5 in the other family.
    /// </summary>
    public const string ACTIVE_QUALITY_4 = "quality_4";		//橙
    
    /// <summary>
    /// "fix_activity_" keys; the constant names put a double space after "string", which does not
    /// matter.
    /// </summary>
    public const string  FIX_ACTIVITY_TODAY= "fix_activity_today";		//今天
    public const string  FIX_ACTIVITY_TOMORROW= "fix_activity_tomorrow";		//明日
    
    /// <summary>
    /// The help keys share "active_cricle_help_", keeping "cricle" as spelled.
    /// </summary>
    public const string ACTIVE_CRICLE_HELP_EMONEY = "active_cricle_help_emoney";		//帮主帮主，我已经支付。
    public const string ACTIVE_CRICLE_HELP_COIN = "active_cricle_help_coin";		//请问一下，此时可以领取奖励么？
    
    /// <summary>
    /// "active_cricle_coin_over" shares "active_cricle_" but not "help_".
    /// </summary>
    public const string ACTIVE_CRICLE_COIN_OVER = "active_cricle_coin_over";		//抽水珠已经达到上限了哦！
    
    
    /// <summary>
    /// Tips 1 to 3 are "active_awake_box_tip" plus a digit, with no underscore before it.
    /// </summary>
    public const string ACTIVE_AWAKE_BOX_TIP1 = "active_awake_box_tip1";		//全服有
    public const string ACTIVE_AWAKE_BOX_TIP2 = "active_awake_box_tip2";		//玩家因累充钻石获取”
    public const string ACTIVE_AWAKE_BOX_TIP3 = "active_awake_box_tip3";		//宝箱，快去领取爆率更高的宝物吧。
    /// <summary>
    /// "active_awake_box_point_box" and ACTIVE_GET_AWAKE_BOX_POINT's "active_get_awake_box_point"
    /// contain similar words in different orders.
    /// </summary>
    public const string ACTIVE_AWAKE_BOX_POINT_BOX = "active_awake_box_point_box";		//宝箱积分
    
    //英雄风暴 hero storm
    public const string ACTIVE_LEFT_FREE_TIMES = "active_left_free_times";		//免费次数
    /// <summary>
    /// "active_awake_box_help" shares "active_awake_box_" with the tip keys above.
    /// </summary>
    public const string ACTIVE_AWAKE_BOX_HELP = "active_awake_box_help";		//抽中
    public const string ACTIVE_FREE_TIMES = "active_free_times";		//刷新将领
    /// <summary>
    /// "active_time_month_day" and "active_free_times" share only "active_".
    /// </summary>
    public const string ACTIVE_TIME_MONTH_DAY = "active_time_month_day";
    public const string ACTIVE_GET_AWAKE_BOX_POINT = "active_get_awake_box_point";
    
    
    //集气竞拍
    public const string COLLECT_ACTIVITY_PAY_1 = "collect_activity_pay_1";		//已无剩余筹码，化作50枚
    /// <summary>
    /// Pay 1 and 2 differ only in their trailing digit.
    /// </summary>
    public const string COLLECT_ACTIVITY_PAY_2 = "collect_activity_pay_2";		//可用。
    public const string COLLECT_ACTIVITY_PAY_WARNING = "collect_activity_pay_warning";		//集气竞拍筹码已经用完！
    /// <summary>
    /// "collect_activity_mission_warning" and the pay-warning key share "collect_activity_" and end
    /// "_warning".
    /// </summary>
    public const string COLLECT_ACTIVITY_MISSION_WARNING = "collect_activity_mission_warning";		//你确认要花费<emoney/>钻石完成本环任务吗?
    public const string COLLECT_ACTIVITY_KEY_LOST = "collect_activity_key_lost";		//暗号丢失，神器找不到您啦！
    public const string COLLECT_ACTIVITY_TIMES_EMPTY = "collect_activity_times_empty";		//今日可进行的次数

	/// <summary>
	/// Text 1 and 2 differ only in their trailing digit and begin "str_".
	/// </summary>
	public const string STR_ACTIVE_GET_TEXT1 = "str_active_get_text1"; //还需300钻石开启累充活动
	public const string STR_ACTIVE_GET_TEXT2 = "str_active_get_text2"; //还需300钻石开启7日银币活动


    //world boss team 组队打boss
    public const string TEAM_BOSS_TODAY_HAVE_FIGHT = "team_boss_today_have_fight";										//今天已经参与世界BOSS
    /// <summary>
    /// The team-boss today keys share "team_boss_today_have_"; the fight and no_times tails are
    /// separate.
    /// </summary>
    public const string TEAM_BOSS_TODAY_HAVE_NO_TIMES = "team_boss_today_have_no_times";										//今日世界BOSS参与次数已用完
    /// <summary>
    /// "not_in_boss_time" and "today_boss_not_fight" on the next line use no "team_boss_" prefix.
    /// </summary>
    public const string NOT_IN_BOSS_TIME = "not_in_boss_time";										//不在世界BOSS时间
    public const string TODAY_BOSS_NOT_FIGHT = "today_boss_not_fight";										//击杀了上一个世界BOSS

    /// <summary>
    /// The team keys share "team_boss_team_".
    /// </summary>
    public const string TEAM_BOSS_TEAM_NOT_EXIST = "team_boss_team_not_exist";										//队伍已不存在
    public const string TEAM_BOSS_TEAM_IS_FULL = "team_boss_team_is_full";										//队伍已满
    public const string TEAM_BOSS_NO_CONDITION_TEAM = "team_boss_no_condition_team";										//没有符合条件的队伍
    
    public const string TEAM_BOSS_ANNOUNCE = "team_boss_announce";										//世界BOSS已开启！
    public const string TEAM_BOSS_HAVE_TEAM = "team_boss_have_team";										//已经拥有跨服组队
    
    /// <summary>
    /// The join and invite success keys share "team_boss_" and end "_success".
    /// </summary>
    public const string TEAM_BOSS_JOIN_TEAM_SUCCESS = "team_boss_join_team_success";										//加入队伍成功
    public const string TEAM_BOSS_INVITE_SUCCESS = "team_boss_invite_success";										//邀请成功
    public const string TEAM_BOSS_PROCESS = "team_boss_process";										//进度
    public const string TEAM_BOSS_AWARD = "team_boss_award";										//历史攻击占比过高
    /// <summary>
    /// The invite-left-second key extends "team_boss_invite", which "team_boss_invite_success" also
    /// begins with.
    /// </summary>
    public const string TEAM_BOSS_INVITE_LEFT_SECOND = "team_boss_invite_left_second";										//正在开始组队boss，剩余时间%d秒
    public const string TEAM_BOSS_FIGHT_CD = "team_boss_fight_cd";										//已结束或离开
    public const string TEAM_BOSS_JUMP_FROM_WORLD_SCENCE = "team_boss_jump_from_world_scence";										//已前往世界BOSS
    
    //系统货币类型描述
    
    //系统货币：钻石
    public const string STR_SPECIAL_EMONEY_NAME = "special_emoney";							//集气币
	/// <summary>
	/// In every name/desc pair of this currency group, the desc value is the name value plus
	/// "_desc": "special_emoney" becomes "special_emoney_desc". STR_SPECIAL_GONGXUN further down
	/// has no desc partner.
	/// </summary>
	public const string STR_SPECIAL_EMONEY_DESC = "special_emoney_desc";
	
	//系统货币：铜钱
    public const string STR_SPECIAL_MONEY_NAME = "special_money";							//铜钱
	/// <summary>
	/// Follows the same pairing: "special_money" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_MONEY_DESC = "special_money_desc";
	
	//每日积分
    public const string STR_SPECIAL_EVERY_DAY_INTEGR_NAME = "special_every_day_integr";
	/// <summary>
	/// The value keeps "integr", so "special_every_day_integr" plus "_desc" gives this key.
	/// </summary>
	public const string STR_SPECIAL_EVERY_DAY_INTEGR_DESC = "special_every_day_integr_desc";
	
	//功勋
    public const string STR_SPECIAL_ARENA_POINT_NAME = "special_arena_point";
	/// <summary>
	/// "special_arena_point" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_ARENA_POINT_DESC = "special_arena_point_desc";
	
	//经验
    public const string STR_SPECIAL_EXP_NAME = "special_exp";						
	/// <summary>
	/// "special_exp" plus "_desc". "special_exp" is not a prefix of the role-exp keys, which begin
	/// "special_role_".
	/// </summary>
	public const string STR_SPECIAL_EXP_DESC = "special_exp_desc";
	
	//武将经验
    public const string STR_SPECIAL_ROLE_EXP_NAME = "special_role_exp";						
	/// <summary>
	/// "special_role_exp" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_ROLE_EXP_DESC = "special_role_exp_desc";
	
	//赈灾次数
    public const string STR_SPECIAL_MINE_TIME_NAME = "special_mine_time";						//城池占领时长
	/// <summary>
	/// "special_mine_time" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_MINE_TIME_DESC = "special_mine_time_desc";
	
	//阅历
    public const string STR_SPECIAL_COMMON_POINT_NAME = "special_common_point";
	/// <summary>
	/// "special_common_point" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_COMMON_POINT_DESC = "special_common_point_desc";
	
	//官品经验
    public const string STR_SPECIAL_RANK_EXP_NAME = "special_rank_exp";
	/// <summary>
	/// "special_rank_exp" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_RANK_EXP_DESC = "special_rank_exp_desc";
	
	//宝物碎片
    public const string STR_SPECIAL_EQUIPMENT_FRAGMENT_NAME = "special_equipment_fragment";
	/// <summary>
	/// "special_equipment_fragment" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_EQUIPMENT_FRAGMENT_DESC = "special_equipment_fragment_desc";
	
	//武将魂魄
    public const string STR_SPECIAL_COMM_ROLE_SOUL_NAME = "special_comm_role_soul";
	/// <summary>
	/// "special_comm_role_soul" plus "_desc"; it uses "comm", not "common".
	/// </summary>
	public const string STR_SPECIAL_COMM_ROLE_SOUL_DESC = "special_comm_role_soul_desc";
	
	//神器心得
    public const string STR_SPECIAL_TREASURE_ACTIVE_POINT_NAME = "special_treasure_active_point";
	/// <summary>
	/// "special_treasure_active_point" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_TREASURE_ACTIVE_POINT_DESC = "special_treasure_active_point_desc";
	
	//科技熟练度
    public const string STR_SPECIAL_TYPE_ARMY_SCIENCE_POINT_NAME = "special_type_army_science_point";
	/// <summary>
	/// From here most currency keys add "type_" after "special_"; "special_type_army_science_point"
	/// plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_TYPE_ARMY_SCIENCE_POINT_DESC = "special_type_army_science_point_desc";
	
	//战功
    public const string STR_SPECIAL_TYPE_GONG_XUN_NAME = "special_type_gong_xun";
	/// <summary>
	/// "special_type_gong_xun" splits the word with an underscore, unlike "special_gongxun" further
	/// down.
	/// </summary>
	public const string STR_SPECIAL_TYPE_GONG_XUN_DESC = "special_type_gong_xun_desc";
	
	//仕途铜钱
    public const string STR_SPECIAL_TYPE_OFFICAL_MONEY_NAME = "special_type_offical_money";
	/// <summary>
	/// "special_type_offical_money" plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_TYPE_OFFICAL_MONEY_DESC = "special_type_offical_money_desc";
	
	//军团铜钱
    public const string STR_SPECIAL_TYPE_CORP_POINT = "special_type_corp_point";
	/// <summary>
	/// STR_SPECIAL_TYPE_CORP_POINT has no NAME suffix on its constant, but its desc still equals
	/// the value plus "_desc".
	/// </summary>
	public const string STR_SPECIAL_TYPE_CORP_POINT_DESC = "special_type_corp_point_desc";
    
    /// <summary>
    /// Corp exp follows the same rule: "special_type_corp_exp" and "special_type_corp_exp_desc".
    /// </summary>
    public const string STR_SPECIAL_TYPE_CORP_EXP = "special_type_corp_exp";											//军团等级
	public const string STR_SPECIAL_TYPE_CORP_EXP_DESC = "special_type_corp_exp_desc";
	
    /// <summary>
    /// "special_gongxun" is a separate key from "special_type_gong_xun" and has no desc partner.
    /// </summary>
    public const string STR_SPECIAL_GONGXUN = "special_gongxun";					//战工
    
    /// <summary>
    /// "special_type_strength" plus "_desc" gives the next key.
    /// </summary>
    public const string STR_SPECIAL_TYPE_STRENGTH = "special_type_strength"; //体力
    public const string STR_SPECIAL_TYPE_STRENGTH_DESC = "special_type_strength_desc"; //体力
    
    /// <summary>
    /// "special_type_expedition_money" plus "_desc".
    /// </summary>
    public const string STR_SPECIAL_TYPE_EXPEDITION_MONEY = "special_type_expedition_money"; //远征铜钱
    public const string STR_SPECIAL_TYPE_EXPEDITION_MONEY_DESC = "special_type_expedition_money_desc";
    
    /// <summary>
    /// "special_type_torch_point" plus "_desc".
    /// </summary>
    public const string STR_SPECIAL_TYPE_TORCH_POINT = "special_type_torch_point"; //火炬
    public const string STR_SPECIAL_TYPE_TORCH_POINT_DESC = "special_type_torch_point_desc"; //火炬
    
    //官品
    public const string PEERAGE_GUARD_CITY = "peerage_guard_city";							//驻守
    /// <summary>
    /// The buff keys share "peerage_buff_"; "peerage_buff_get" is a suffix of
    /// "peerage_buff_not_get", not a prefix.
    /// </summary>
    public const string PEERAGE_BUFF_GET = "peerage_buff_get";								//获得
    
    //已获得buff
    public const string PEERAGE_BUFF_NOT_GET = "peerage_buff_not_get";                            //未获得
    public const string PEERAGE_FULL = "peerage_full";                                            //已满级
    public const string PEERAGE_PROMOTE = "peerage_promote";                                      //晋级
    /// <summary>
    /// The need-rank and need-gongxun keys share "peerage_need_", and so do the need-officer and
    /// need-pass-duplicate keys below.
    /// </summary>
    public const string PEERAGE_NEED_RANK = "peerage_need_rank";                                  //条件排名
    public const string PEERAGE_NEED_GONGXUN = "peerage_need_gongxun";                            //条件功勋
  
    /// <summary>
    /// The value keeps "condtion" as spelled in the constant name.
    /// </summary>
    public const string PEERAGE_RANK_CONDTION = "peerage_rank_condtion";						//需要XX排名显示奖励	
    public const string PEERAGE_CITY_TASK = "peerage_city_task";						//城池占领页签开放	
	
	/// <summary>
	/// "peerage_title_promotion_prize_tip" is the only peerage key with "title_" straight after the
	/// prefix.
	/// </summary>
	public const string PEERAGE_TITLE_PROMOTION_PRIZE_TIP = "peerage_title_promotion_prize_tip";						//无法领取该奖励
	public const string PEERAGE_NEED_OFFICER = "peerage_need_officer";	//需要仕进等级达到
	public const string PEERAGE_NEED_PASS_DUPLICATE = "peerage_need_pass_duplicate";	//需要通关副本3                      			
	
    // fun open
    public const string FUN_OPEN_TITLE = "fun_open_title";							//功能开放
    /// <summary>
    /// Each long tip key has a short counterpart made by inserting "short_" after "fun_open_":
    /// "fun_open_tips_level" becomes "fun_open_short_tips_level".
    /// </summary>
    public const string FUN_OPEN_TIPS_NORMAL = "fun_open_tips_normal";				//功能即将开启~\n积极挑战提升战力。
    public const string FUN_OPEN_TIPS_LEVEL = "fun_open_tips_level";				//等级达到:%d
    public const string FUN_OPEN_TIPS_DUPLICATE = "fun_open_tips_duplicate";		//完成关卡:%d
    public const string FUN_OPEN_TIPS_CORP_LEVEL = "fun_open_tips_corp_level";		//军团等级达到:%d
    public const string FUN_OPEN_TIPS_TITLE_LEVEL = "fun_open_tips_title_level";	//官职达到:%s
    public const string FUN_OPEN_TIPS_VIP_LEVEL = "fun_open_tips_vip_level";		//达到VIP:%d
    /// <summary>
    /// Privilege is the last long tip, and its short counterpart is
    /// "fun_open_short_tips_privilege".
    /// </summary>
    public const string FUN_OPEN_TIPS_PRIVILEGE = "fun_open_tips_privilege";		//开启了%s的特权~

    /// <summary>
    /// The short tips mirror the long tips above one for one, so the six short keys and six long
    /// keys pair by that inserted word.
    /// </summary>
    public const string FUN_OPEN_SHORT_TIPS_LEVEL = "fun_open_short_tips_level";				//等级达到:%d
    public const string FUN_OPEN_SHORT_TIPS_DUPLICATE = "fun_open_short_tips_duplicate";		//完成关卡:%d
    public const string FUN_OPEN_SHORT_TIPS_CORP_LEVEL = "fun_open_short_tips_corp_level";		//军团等级达到:%d
    public const string FUN_OPEN_SHORT_TIPS_TITLE_LEVEL = "fun_open_short_tips_title_level";	//官职达到:%s
    public const string FUN_OPEN_SHORT_TIPS_VIP_LEVEL = "fun_open_short_tips_vip_level";		//达到VIP:%d
    public const string FUN_OPEN_SHORT_TIPS_PRIVILEGE = "fun_open_short_tips_privilege";		//开启了%s的特权~
    
    //notification alert
    public const string NOTIFICATION_MSG_STRENGTH_LIMIT = "notificationMsgStrengthLimit";
    /// <summary>
    /// Notification keys are camelCase beginning "notificationMsg".
    /// </summary>
    public const string NOTIFICATION_MSG_PROACTIVEPOINT_LIMIT = "notificationMsgProactivePointLimit";
    public const string NOTIFICATION_MSG_BOSS_BEGIN = "notificationMsgBossBegin";
    public const string NOTIFICATION_MSG_PRESENT_STRENGTH_BEGIN = "notificationMsgPresentStrengthBegin";
    public const string NOTIFICATION_MSG_GUILD_WAR_ACTIVITY = "notificationMsgGuildWarActivity";
	
	//mapevent
	public const string STR_MAP_EVENT_POINT = "map_event_point";	//[28,45]刻
	/// <summary>
	/// The map event keys share "map_event_"; the constant names add STR_ to most of them.
	/// </summary>
	public const string STR_MAP_EVENT_REFRESH_TIME = "map_event_refresh_time";
	public const string STR_MAP_EVENT_HEARSAY_TYPE_BOSS_TITLE = "map_event_hearsay_type_boss_title";
	public const string STR_MAP_EVENT_HEARSAY_TITLE_TIME = "map_event_hearsay_title_time";
	/// <summary>
	/// Boss desc 1 and 2 differ only in their trailing digit.
	/// </summary>
	public const string STR_MAP_EVENT_HEARSAY_TYPE_BOSS_DESC_1 = "map_event_hearsay_type_boss_desc_1";
	public const string STR_MAP_EVENT_HEARSAY_TYPE_BOSS_DESC_2 = "map_event_hearsay_type_boss_desc_2";
	public const string STR_MAP_EVENT_WORD_BOSS_NAME_1 = "map_event_word_boss_name_1";
	public const string STR_MAP_EVENT_WORD_BOSS_DEFAULT_CITY = "map_event_word_boss_default_city";
	public const string STR_MAP_EVENT_MYSTERIOUS_TITLE = "map_event_mysterious_title";
	/// <summary>
	/// The mysterious descs are "map_event_mysterious_desc_" plus 0 to 4, starting at 0.
	/// </summary>
	public const string STR_MAP_EVENT_MYSTERIOUS_DESC_0 = "map_event_mysterious_desc_0";
	public const string STR_MAP_EVENT_MYSTERIOUS_DESC_1 = "map_event_mysterious_desc_1";
	public const string STR_MAP_EVENT_MYSTERIOUS_DESC_2 = "map_event_mysterious_desc_2";
	public const string STR_MAP_EVENT_MYSTERIOUS_DESC_3 = "map_event_mysterious_desc_3";
	public const string STR_MAP_EVENT_MYSTERIOUS_DESC_4 = "map_event_mysterious_desc_4";
	/// <summary>
	/// The last, open and close time keys share "map_event_mysterious_" and end "_time".
	/// </summary>
	public const string STR_MAP_EVENT_MYSTERIOUS_LAST_TIME = "map_event_mysterious_last_time";
	public const string STR_MAP_EVENT_MYSTERIOUS_OPEN_TIME = "map_event_mysterious_open_time";
	public const string STR_MAP_EVENT_MYSTERIOUS_CLOSE_TIME = "map_event_mysterious_close_time";
	/// <summary>
	/// No STR_ on the constant names from here; "map_event_open_jingjie" keeps its pinyin word.
	/// </summary>
	public const string MAP_EVENT_OPEN_JINGJIE = "map_event_open_jingjie";
	public const string MAP_EVENT_MYSTERIOUS_CLOSE = "map_event_mysterious_close";
    /// <summary>
    /// The boss open-time and killer keys share "map_event_boss_".
    /// </summary>
    public const string MAP_EVENT_BOSS_OPEN_TIME = "map_event_boss_open_time";
    public const string MAP_EVENT_BOSS_KILLER = "map_event_boss_killer";
    
    /// <summary>
    /// Begins "str_map_event_" rather than "map_event_", so a prefix search on "map_event_" misses
    /// it.
    /// </summary>
    public const string STR_MAP_EVENT_MOVE_UNREACHABLE = "str_map_event_move_unreachable";
    
    /// <summary>
    /// The award and unlock tips share "fun_open_tips_" with the long fun-open tips above.
    /// </summary>
    public const string FUN_OPEN_TIPS_AWARD = "fun_open_tips_award";						//恭喜您解锁了{Award}
    public const string FUN_OPEN_TIPS_UNLOCK = "fun_open_tips_unlock";						//功能开放提示,某功能初次解锁提示
    
    
    /// <summary>
    /// The value reads "worldRoleCoprsName", with "Coprs", not the "Corps" of its constant name.
    /// </summary>
    public const string STR_WORLD_ROLE_CORPS_NAME = "worldRoleCoprsName";											//corps
    
    
    
    //其他玩家的 ui
    public const string STR_OTHER_PLAYER_CORP_NAME = "other_player_corp";
    /// <summary>
    /// The other-player keys share "other_player_"; the corp one ends "corp" with no "_name".
    /// </summary>
    public const string STR_OTHER_PLAYER_MILITRAY = "other_player_militray";
    
    
    //军职
    public const string STR_MILITRAY_LEVEL = "militray_level";
    
    
    //loading界面 提示  屏幕底部的文字
    public const string STR_LOADING_TIP_KEY1 = "loading_tip_1";
    /// <summary>
    /// The loading tips are "loading_tip_" plus 1 to 5; the constant names say KEY, but the values
    /// do not.
    /// </summary>
    public const string STR_LOADING_TIP_KEY2 = "loading_tip_2";
    public const string STR_LOADING_TIP_KEY3 = "loading_tip_3";
    public const string STR_LOADING_TIP_KEY4 = "loading_tip_4";
    public const string STR_LOADING_TIP_KEY5 = "loading_tip_5";
    
    
    //city trade 商队
    public const string STR_CITY_TRADE_TITLE = "city_trade_title";
    /// <summary>
    /// The city trade keys share "city_trade_"; the no-goods and no-times keys differ only in their
    /// last word.
    /// </summary>
    public const string STR_CITY_TRADE_NO_GOODS = "city_trade_no_goods"; 
    public const string STR_CITY_TRADE_NO_TIMES = "city_trade_no_times"; 
    public const string STR_CITY_TRADE_LAST_TIMES = "city_trade_last_times"; 
    public const string STR_CITY_TRADE_IN_CITY = "city_trade_in_city";
    public const string STR_CITY_TRADE_BUY_TIPS = "city_trade_buy_tips";//当前位置采购价是[购x个：价格]，您确定要花费___：***进行采购吗？   ；
    public const string STR_CITY_TRADE_SALE_TIPS = "city_trade_sale_tips";
    public const string STR_CITY_TRADE_BUY_GOTO = "city_trade_buy_goto";
    /// <summary>
    /// Buy and sale titles share "city_trade_title_", and "city_trade_title" above is their prefix.
    /// </summary>
    public const string STR_CITY_TRADE_TITLE_BUY = "city_trade_title_buy";
    public const string STR_CITY_TRADE_TITLE_SALE = "city_trade_title_sale";
    public const string STR_CITY_TRADE_CAN_NOT_REFRESH = "city_trade_can_not_refresh";
    public const string STR_CITY_TRADE_GOTO_CITY = "city_trade_goto_city";//您只有%d件可出售，请到%s刷新物品品种后，进行购买！
    public const string STR_CITY_TRADE_SELL_SUCCESS = "city_trade_sell_success";	//出售成功	
    /// <summary>
    /// The ex variant is the sell-success value plus "_ex".
    /// </summary>
    public const string STR_CITY_TRADE_SELL_SUCCESS_EX = "city_trade_sell_success_ex";	//出售成功	
    public const string STR_CITY_TRADE_REFRESH_TIP = "city_trade_refresh_tip";
    public const string STR_CITY_TRADE_REFRESH_DIALOG = "city_trade_refresh_dialog";
    public const string STR_CITY_TRADE_NO_TIMES_TIPS = "city_trade_no_times_tips";
    /// <summary>
    /// Award tips 1 to 4 are "city_trade_rand_award_tip_" plus a digit.
    /// </summary>
    public const string STR_CITY_TRADE_RAND_AWARD_TIP_1 = "city_trade_rand_award_tip_1";
    public const string STR_CITY_TRADE_RAND_AWARD_TIP_2 = "city_trade_rand_award_tip_2";
    public const string STR_CITY_TRADE_RAND_AWARD_TIP_3 = "city_trade_rand_award_tip_3";
    public const string STR_CITY_TRADE_RAND_AWARD_TIP_4 = "city_trade_rand_award_tip_4";
    
    public const string STR_CITY_TRADE_COIN_RATE = "city_trade_coin_rate";		//汇率%s
    public const string STR_CITY_TRADE_COIN_RATE_MAX = "city_trade_coin_rate_max";		//汇率已达到上限
    /// <summary>
    /// The constant says UNCHANGE, but the value ends "unchanged"; "city_trade_coin_rate" is a
    /// prefix of it and of the max key.
    /// </summary>
    public const string STR_CITY_TRADE_COIN_RATE_UNCHANGE = "city_trade_coin_rate_unchanged";		//汇率未发生变化
    
    //city pub 酒馆
    public const string STR_CITY_PUB_MESSAGE = "city_pub_message";
    /// <summary>
    /// "city_pub_message" is a prefix of "city_pub_message_city_run".
    /// </summary>
    public const string STR_CITY_PUB_MESSAGE_CITY_RUN = "city_pub_message_city_run";			//当前攻城战还在继续，没有空地点进行博弈。
    
    /// <summary>
    /// Rule title and desc share "city_pub_rule_"; the rule-title-dot key below extends the title
    /// value with "_dot".
    /// </summary>
    public const string STR_CITY_PUB_RULE_TITLE = "city_pub_rule_title";				//规则
    public const string STR_CITY_PUB_RULE_DESC = "city_pub_rule_desc";				//活动说明
    public const string STR_CITY_PUB_AWARD_TITLE = "city_pub_award_title";				//自己的获胜状态
    public const string STR_CITY_PUB_GAME_END_TITLE = "city_pub_game_end_title";				//博弈已结束
    public const string STR_CITY_PUB_LAST_TIME = "city_pub_last_time";				//剩余时间
    public const string STR_CITY_PUB_LAST_REFRESH = "city_pub_last_refresh";				
    public const string STR_CITY_PUB_NOW_STEP = "city_pub_now_step";				
    public const string STR_CITY_PUB_CLICK_TIP = "city_pub_click_tip";				
    /// <summary>
    /// The no-times tips key is this value with "_tips" appended.
    /// </summary>
    public const string STR_CITY_PUB_NO_TIMES = "city_pub_no_times";				//今天的博弈次数已经用完了哦；
    public const string STR_CITY_PUB_NO_TIMES_TIPS = "city_pub_no_times_tips";				
    
    /// <summary>
    /// Win, lost and draw flags share "city_pub_flag_".
    /// </summary>
    public const string STR_CITY_PUB_FLAG_WIN = "city_pub_flag_win";				//胜利	
    public const string STR_CITY_PUB_FLAG_LOST = "city_pub_flag_lost";				//失败
    public const string STR_CITY_PUB_FLAG_DRAW = "city_pub_flag_draw";				//平局
    /// <summary>
    /// Status lost, ping and end share "city_pub_status_".
    /// </summary>
    public const string STR_CITY_PUB_STATUS_LOST = "city_pub_status_lost";				
    public const string STR_CITY_PUB_STATUS_PING = "city_pub_status_ping";				
    public const string STR_CITY_PUB_STATUS_END = "city_pub_status_end";				
    public const string STR_CITY_PUB_GUESS_HELP = "city_pub_guess_help";				
    /// <summary>
    /// "city_pub_five_award" and "city_pub_click_five_award" share "city_pub_" but differ in order.
    /// </summary>
    public const string STR_CITY_PUB_FIVE_AWARD = "city_pub_five_award";				
    public const string STR_CITY_PUB_CLICK_FIVE_AWARD = "city_pub_click_five_award";				
    public const string STR_CITY_PUB_EVENT_TIP = "city_pub_event_tip";				
    
    /// <summary>
    /// The free-refresh key inserts "free_" before "refresh", so this value is not its prefix.
    /// </summary>
    public const string STR_CITY_PUB_BTN_REFRESH = "city_pub_btn_refresh";			//刷新脑图
    public const string STR_CITY_PUB_BTN_FREE_REFRESH = "city_pub_btn_free_refresh";			//刷新脑图
    
    
    /// <summary>
    /// "city_pub_rule_title_dot" extends "city_pub_rule_title" with "_dot".
    /// </summary>
    public const string STR_CITY_PUB_RULE_TITLE_DOT = "city_pub_rule_title_dot";				// （悬挂规则开关）
    public const string STR_CITY_PUB_DEBRIS_NUM = "city_pub_debris_num";
    
    
    // 帮助系统
    public const string STR_HELP_FUN_OPEN_BASE = "fun_open_";
    /// <summary>
    /// STR_HELP_FUN_OPEN_BASE on the line above is the prefix "fun_open_", the same start as
    /// FUN_OPEN_TITLE and the other fun-open keys. Worked: prefix plus "title" gives
    /// "fun_open_title", an existing key, so any suffix joined to it can land on one of those
    /// entries.
    /// </summary>
    public const string STR_HELP_CITY_FEAST = "help_city_task_feast";
    public const string STR_HELP_CITY_ROLES = "help_city_task_roles";
    /// <summary>
    /// The help city keys begin "help_city_task_"; the constant names say HELP_CITY and
    /// HELP_PUBLISH without TASK.
    /// </summary>
    public const string STR_HELP_PUBLISH_CITY_TASK = "help_city_task_publish";
    
	//属性[从左到右]
	public const string STR_LV_ATTRIB_STRENGTH = "lv_attrib_strength";	//体力
	/// <summary>
	/// The limit keys extend their base keys with "_limit": "lv_attrib_strength" is a prefix of
	/// "lv_attrib_strength_limit".
	/// </summary>
	public const string STR_LV_ATTRIB_STRENGTH_LIMIT = "lv_attrib_strength_limit";	//体力
	public const string STR_LV_ATTRIB_PROACTIVE_POINT = "lv_attrib_proactive_point"; //行动力
	public const string STR_LV_ATTRIB_PROACTIVE_POINT_LIMIT = "lv_attrib_proactive_point_limit"; //行动力
	public const string STR_LV_ATTRIB_FORGING = "lv_attrib_forging";	//锻造度
	public const string STR_LV_ATTRIB_ROLE_LEVEL = "lv_attrib_role_level";	//武将等级
	//功能开放
	public const string STR_LV_FUN_OPEN_LEVEL = "lv_fun_open_level";		//达到等级开启
	/// <summary>
	/// The level and duplicate fun-open keys share "lv_fun_open_".
	/// </summary>
	public const string STR_LV_FUN_OPEN_DUPLICATE = "lv_fun_open_duplicate";		//通关某关卡开启
	/// <summary>
	/// The simple tips share "simple_tip_" and end in strength, proactive, money or emoney.
	/// </summary>
	public const string STR_SIMPLE_TIP_STRENGTH = "simple_tip_strength";				//体力
	public const string STR_SIMPLE_TIP_PROACTIVE = "simple_tip_proactive";				//行动力
	public const string STR_SIMPLE_TIP_MONEY = "simple_tip_money";						//铜钱
	public const string STR_SIMPLE_TIP_EMONEY = "simple_tip_emoney";					//钻石
    
    //lottery 抽奖界面
    
    public const string LOTTERY_GENERAL_INTERFACE = "lottery_general_interface";
    /// <summary>
    /// The general and equip lottery interface keys differ only in their second word.
    /// </summary>
    public const string LOTTERY_EQUIP_INTERFACE = "lottery_equip_interface";
    
    //界面名称
    public const string FIGHT_INTERFACE = "fight_interface";
	/// <summary>
	/// The interface keys are "&lt;feature&gt;_interface"; BATTLE and FIGHT are separate keys.
	/// </summary>
	public const string BATTLE_INTERFACE = "battle_interface";
    public const string GENERAL_INTERFACE = "general_interface";
    public const string EQUIP_INTERFACE = "equip_interface";
    public const string ARMY_INTERFACE = "army_interface";
    public const string TREASURE_INTERFACE = "treasure_interface";
    public const string CORPS_INTERFACE = "corps_interface";
    public const string MAP_INTERFACE = "map_interface";
    public const string ACTIVITY_INTERFACE = "activity_interface";
    public const string WELFARE_INTERFACE = "welfare_interface";
    /// <summary>
    /// "daily_activity_interface" ends in "activity_interface", the value of ACTIVITY_INTERFACE,
    /// but does not start with it.
    /// </summary>
    public const string DAILY_ACTIVITY_INTERFACE = "daily_activity_interface";
    public const string SHOP_INTERFACE = "shop_interface";
    
    /// <summary>
    /// The buy keys share "buy_" and end "_interface".
    /// </summary>
    public const string BUY_EMONEY_INTERFACE = "buy_emoney_interface";
    public const string BUY_STRENGTH_INTERFACE = "buy_strength_interface";
    
    //fast tips
    public const string STR_TIPS_CITY_MAIN_BIAO_JU = "tips_city_main_biaoju";
    /// <summary>
    /// The black-shop keys: "tips_city_main_black_shop" is a prefix of
    /// "tips_city_main_black_shop_use".
    /// </summary>
    public const string STR_TIPS_CITY_MAIN_BLACK_SHOP = "tips_city_main_black_shop";
    public const string STR_TIPS_CITY_MAIN_BLACK_SHOP_USE = "tips_city_main_black_shop_use";
    /// <summary>
    /// "tips_black_shop_click" has no "city_main_" in it.
    /// </summary>
    public const string STR_TIPS_BLACK_SHOP_CLICK = "tips_black_shop_click";
     //世界地图战斗第一题，累计伤害大的就能占领城池
    public const string STR_TIPS_WORLD_FIRST_TITLE_BATTLE = "tips_world_first_title_battle";
    //这里是皇城，占领皇城的公会将获得稀有奖励
    public const string STR_TIPS_WORLD_IMPERIAL_CITY = "tips_world_imperial_city";
    //占领该据点，即可作为该据点的城主接受[50%加成]奖励
    public const string STR_TIPS_CITY_MASTER_TIP = "tips_city_master_tip";
	//功能开放
	public const string STR_TIPS_FUN_OPEN_IS_NONE = "tips_fun_open_is_none";
	//体力已达上限，无法购买！
    public const string STR_TIPS_STENGTH_MAX = "tips_strength_max";		
    //铜钱不足，无法购买恢复体力！
    public const string STR_TIPS_STRENGTH_MONEY_NOT_ENOUTH = "tips_strength_money_not_enouth";
    //该武将在编队后更多技能
    public const string STR_TIPS_ROLE_UNLOCK_SKILL = "tips_role_unlock_skill";
    //进入通天宝塔可获得大量统计图
    public const string STR_TIPS_TREASURE_UPGRADE = "tips_treasure_upgrade";
    //击败排名靠前对手可获得礼
    public const string STR_TIPS_AREAN_FIGHTING = "tips_arean_fighting";
    //已达到最高星级
    public const string STR_TIPS_ITEM_MAX_STAR = "tips_item_max_star";
    //你已拥有以前1个
    public const string STR_TIPS_ITEM_MAX_AMOUNT = "tips_item_max_amount";
    //该武将有姻缘可达关系，可触发武将姻缘属性加成，快去「将领编排-将领姻缘」中查看吧。
    public const string STR_TIPS_FATE_ROLE_ACTIVE = "tips_fate_role_active";
    //该武将的得属性最大值，突破上限可继续提升姻缘等级
    public const string STR_TIPS_FATE_ROLE_UPGRADE = "tips_fate_role_upgrade";
    //该神运转有缘分可达关系，激活可触发神运转缘分属性加成，快去「通天宝塔-神运转缘分」中查看吧。
    public const string STR_TIPS_FATE_TREASURE_ACTIVE = "tips_fate_treasure_active";
    //该神运转的姻缘属性升阶已达上限
    public const string STR_TIPS_FATE_TREASURE_UPGRADE = "tips_fate_treasure_upgrade";
	//官品已达上限
	public const string STR_TIPS_PEERAGE_STAR = "tips_peerage_star";
	//该武将不能穿戴属性武器同类武器，穿戴后不能发挥最大效果
	public const string STR_TIPS_EQUIPMENT_NOT_ADAPTATION_PHYSICAL = "tips_equipment_not_adaptation_physical";
	//该武将不能穿戴魔法属性武器同类武器，穿戴后不能发挥最大效果
	public const string STR_TIPS_EQUIPMENT_NOT_ADAPTATION_MAGIC = "tips_equipment_not_adaptation_magic";
	//组成姻缘的武将全部携带可激活属性
	public const string STR_TIPS_ROLE_MARRIAGE_TITLE_DESC = "tips_role_marriage_title_desc";	
	//组成煤缘的神器。全部携带可激活属性，\n建议将背包清理到4个格子，可防止神器装备不下
	public const string STR_TIPS_ROLE_MARRIAGE_TREASURE_TITLE_DESC = "tips_role_marriage_treasure_title_desc";					 
	//仕进不足
	public const string STR_TIPS_PEERAGE_NOT_ENOUGH = "tips_peerage_not_enough";
	//武将魂魄不足
	public const string STR_TIPS_ROLE_SOUL_NOT_ENOUGH = "tips_role_soul_not_enough";
	//军团等级需达到%d级公会等级需达到X级，方可申请此道具。
	public const string STR_TIPS_CORP_LEVEL_NOT_ENOUGH = "tips_corp_level_not_enough";
	//神运转心得不足
	public const string STR_TIPS_TREASURE_ACTIVE_NOT_ENOUGH = "tips_treasure_active_not_enough";
	//需达到军团2级方可申请此道具。
	public const string STR_TIPS_ARENA_GROUP_NOT_ENOUGH = "tips_arena_group_not_enough";
	//重复购买，则转换通天宝塔碎片。
	public const string STR_TIPS_TREASURE_CONVERT_FRAGMENT = "tips_treasure_convert_fragment";
	//晋级后，本周功勋奖励及铜钱奖励会发生实情。
	public const string STR_TIPS_ARENA_GROUP_UP_DESC = "tips_arena_group_up_desc";
	//需通关/的战场
	public const string STR_TIPS_DUPLICATE_NEED = "tips_duplicate_need"; 
	//当前可免费刷新%d次，刷新将重置已刷出的物品
	public const string STR_TIPS_TRADE_REFRESH_TIP =  "tips_trade_refresh_tip"; 
	/// <summary>
	/// "tips_pub_refresh_tip" and "tips_trade_refresh_tip" above differ only in their middle word.
	/// </summary>
	public const string STR_TIPS_PUB_REFRESH_TIP =  "tips_pub_refresh_tip"; 
	//您可以免费刷新2次
	public const string STR_TIPS_ACTION_TASK_REFRESH_TIP =  "tips_action_task_refresh_tip"; 
	/// <summary>
	/// "tips_city_task_refresh_tip" is a suffix of the publish variant further down, not a prefix
	/// of it.
	/// </summary>
	public const string STR_TIPS_CITY_TASK_REFRESH_TIP =  "tips_city_task_refresh_tip"; 
	//刷新[修x的情报任务
	public const string STR_TIPS_PUBLISH_CITY_TASK_REFRESH_TIP =  "tips_publish_city_task_refresh_tip"; 
	//武将未携带神器不能激活
	public const string STR_TIPS_TREASURE_FATE_TIP =  "tips_treasure_fate_tip"; 
	//%s不足
	public const string STR_TIPS_BUY_LIMIT_NOT_ENOUGH =  "tips_buy_limit_not_enough"; 	
	//结束
	public const string STR_TIPS_MYSTERIOUS_END =  "tips_mysterious_end"; 
	
	/// <summary>
	/// The has-award and no-award reset tips share "tips_treasure_active_reset_" and differ only in
	/// "has" against "no".
	/// </summary>
	public const string STR_TIPS_TREASURE_ACTIVE_RESET_HAS_AWARD_TIP =  "tips_treasure_active_reset_has_award_tip"; //提示本次重置将自动领取上次收益	
	public const string STR_TIPS_TREASURE_ACTIVE_RESET_NO_AWARD_TIP =  "tips_treasure_active_reset_no_award_tip"; ///无重置次数	
	/// <summary>
	/// The value keeps "warring" as its constant name spells it.
	/// </summary>
	public const string STR_TIPS_TREASURE_DISASSEMBLY_WARRING =  "tips_treasure_disassembly_warring"; 
	
	//城池博弈提示 
	public const string STR_TIPS_CITY_PUB_REFRESH_NO =  "tips_city_pub_refresh_no"; 	
    /// <summary>
    /// The value is "city_pub_most_role", with no "tips_" although the constant begins STR_TIPS.
    /// </summary>
    public const string STR_TIPS_CITY_PUB_MOST_ROLE =  "city_pub_most_role"; 	
    
    //情报任务
	public const string STR_TIPS_CITY_TASK_PUBLISH_NO_TIMES =  "tips_city_task_publish_no_times"; 	//超过最大发布数量			
	
	//攻城战 任务数量 
	public const string STR_TIPS_FUN_OPEN_OFFICAL_NEED =  "tips_fun_open_offical_need"; 	//需要XX官员才能开放
	
	//强化十三刀
	public const string STR_TIPS_EQUIP_STRENGTH_NO_ITEMS =  "tips_equip_strength_no_items"; 	//您没有可以转化的铜钱的装备了啊
	/// <summary>
	/// The buy-success and unlock talent tips share only "tips_".
	/// </summary>
	public const string STR_TIPS_TALENT_BUY_SUCCESS = "tips_talent_buy_success"; //武将解锁天赋	
	public const string STR_TIPS_UNLOCK_TALENT = "tips_unlock_talent"; //当前没有武将解锁天赋	
	
	/// <summary>
	/// The award and fun-open titles share "tips_peerage_" and end "_title".
	/// </summary>
	public const string STR_TIPS_PEERAGE_AWARD_TITLE = "tips_peerage_award_title";//点亮仕途证章，最高可以获得大量|铜钱，祝你早日解锁终极证章。	
	public const string STR_TIPS_PEERAGE_FUN_OPEN_TITLE = "tips_peerage_fun_open_title"	;//提升仕途证章等级可开启更多功能	
	
	/// <summary>
	/// A double space before "=" does not affect the value.
	/// </summary>
	public const string STR_TIPS_PLAYER_LEVEL_NEED  = "tips_player_level_need"; //达到主公等级
	
	/// <summary>
	/// The fail and success keys share "tips_compose_".
	/// </summary>
	public const string STR_TIPS_COMPOSE_FAIL  = "tips_compose_fail"; //合成失败
	public const string STR_TIPS_COMPOSE_SUCCESS  = "tips_compose_success"; //合成成功
	
	/// <summary>
	/// "common_star_amount" and "common_item_amount" share "common_" and "_amount".
	/// </summary>
	public const string STR_COMMON_STAR_AMOUNT  = "common_star_amount"; //星	
	public const string STR_COMMON_ITEM_AMOUNT  = "common_item_amount";
	
	/// <summary>
	/// The values keep "equitment" as spelled in the constant names.
	/// </summary>
	public const string STR_TIPS_FAST_STRENGTH_ROLE_NO_EQUITMENT  = "tips_fast_strength_role_no_equitment"; //该武将没有可以强化的装备	
	public const string STR_TIPS_FAST_STRENGTH_NOT_EQUITMENT  = "tips_fast_strength_not_equitment"; //没有可以强化的装备	
	
	/// <summary>
	/// The level and star keys share "tips_role_" and end "_not_enough".
	/// </summary>
	public const string STR_TIPS_ROLE_LEVEL_NOT_ENOUGH  = "tips_role_level_not_enough";
	public const string STR_TIPS_ROLE_STAR_NOT_ENOUGH  = "tips_role_star_not_enough";
	public const string STR_TIPS_FAST_EQUIP_NO_ITEMS  = "tips_fast_equip_no_items"; 	
	
   	/// <summary>
   	/// The tab indentation before this line does not matter; the value is
   	/// "tips_role_weapon_upgrade_by_emoney".
   	/// </summary>
   	public const string STR_TIPS_ROLE_WEAPON_UPGRADE_BY_EMONEY  = "tips_role_weapon_upgrade_by_emoney"; //额外消耗	
   	public const string STR_TIPS_DECOMPOSE_SUCCESS  = "tips_decompose_success"; //分解成功	
   	/// <summary>
   	/// The talent-point title and desc keys share "tips_talent_point_buy_".
   	/// </summary>
   	public const string STR_TIPS_TALENT_POINT_BUY_TITLE  = "tips_talent_point_buy_title"; 	
   	
   	//当前洗练天赋点已达上限，是否确定消耗>%s<emoney/>点洗练1个天赋点？
   	public const string STR_TIPS_TALENT_POINT_BUY_DESC  = "tips_talent_point_buy_desc"; 
   	/// <summary>
   	/// "tips_equip_down_start_fail" uses "start", while STR_EQUIP_NOT_DOWN_STAR further down uses
   	/// "star"; the two are unrelated keys.
   	/// </summary>
   	public const string STR_TIPS_EQUIP_DOWN_START_FAIL  = "tips_equip_down_start_fail"; 
   	
   	//※锁定属性需要较多铜钱＋洗髓液铜钱不足以清除※本次洗练不消耗洗髓液确定要重铸属性吗
   	public const string STR_TIPS_ITEM_WASH_CONFIRM_DESC  = "tips_item_wash_confirm_desc";
   	 
   	//请点击选择需要分解的宝物！
   	public const string  STR_TIPS_TREASURE_DECOMPOSE_NO_ITEMS = "tips_treasure_decompose_no_items"; 	
   	
   	//未选择要分解的宝物！
   	public const string  STR_TIPS_TREASURE_DECOMPOSE_NO_SELECT = "tips_treasure_decompose_no_select"; 	
   	
   	//请选择需要传承的同部位神器：
   	public const string  STR_TIPS_TREASURE_WASH_DIALOG_DESC = "tips_treasure_wash_dialog_desc"; 	
   	
   	//改宝物不可传承。
   	public const string  STR_TIPS_TREASURE_WASH_NO_ATTRIB = "tips_treasure_wash_no_attrib";
   	
   	
 	  //分解成功，获得碎片：
   	public const string  STR_TIPS_FRAGMENT_SUCCESS = "tips_fragment_success"; 	
   	

 	  //军团捐赠铜钱,递增提升军团官品
   	public const string  STR_TIPS_CORP_GIFT_TITLE_DESC = "tips_corp_gift_title_desc"; 	
 	  //向传承的宝物品质:
   	public const string  STR_TIPS_TREASURE_WASH_SELECT = "tips_treasure_wash_select"; 	
   	
 	 //武将未装备武器，不能解锁技能
   	public const string  STR_TIPS_ROLE_APTIFACY_UNLOCK = "tips_role_aptifacy_unlock"; 	
   	
  	  //恭喜您宝物洗练成功，点此查看详情！
   	public const string  STR_TIPS_TREASURE_WASH_LEVEL_UPGRADE = "tips_treasure_wash_level_upgrade"; 	
   	
   	  //装备1套装备
   	public const string  STR_TIPS_EQUIP_SUIT_PARTS = "tips_equip_suit_parts"; 	
   	
   	
   	  //扣除%s军团铜钱，将军团头目提升至%s级，出击的时候可获得额外攻击力加成
   	public const string  STR_TIPS_CORP_BOSS_UPGRADE_DESC = "tips_corp_boss_upgrade_desc"; 	
   	
   	  //击杀
   	public const string  STR_TIPS_AWARD_TITLE_KILL = "tips_award_title_kill"; 
   	//公会军团的活动，公会战，公会boss相关的补丁
   	public const string  STR_TIPS_ACTIVITY_OPEN_DELAY = "tips_activity_open_delay"; 	
   	 
   	  //活动进行中...
   	public const string STR_TIPS_CORP_BOSS_ACTIVIFY_RUN = "tips_corp_boss_activify_run";
   	
   	  //本次军团活动已结束
   	public const string STR_TIPS_CORP_BOSS_ACTIVIFY_TIME = "tips_corp_boss_activify_time";
   	  //提高对敌攻击力
   	public const string STR_TIPS_CORP_BOSS_EXCITE_ADD = "tips_corp_boss_excite_add";
   	/// <summary>
   	/// The corp-boss tips share "tips_corp_boss_", with "activify" kept in the run and time keys
   	/// above.
   	/// </summary>
   	public const string STR_TIPS_CORP_BOSS_KILL_SUCCESS = "tips_corp_boss_kill_success";
   	  //军团结算
   	public const string STR_TIPS_CORP_BOSS_RANK_TITLE = "tips_corp_boss_rank_title";
   	 
   	 //传承仅限同部位和可传承的神器上次布局不能进行新的传承
   	public const string STR_TIPS_TREASURE_INHERIT_TIP_FULL = "tips_treasure_inherit_tip_full";
   	
   	/// <summary>
   	/// The inherit tip keys share "tips_treasure_inherit_tip_" and end in full or times.
   	/// </summary>
   	public const string STR_TIPS_TREASURE_INHERIT_TIP_TIMES = "tips_treasure_inherit_tip_times";
   	 //这里返回16%的铜钱
   	public const string STR_TIPS_TREASURE_INHERIT_DESC_BASE = "tips_treasure_inherit_desc_base";
   	 //这里返回1%的养成材料
   	public const string STR_TIPS_TREASURE_INHERIT_DESC_NEXT = "tips_treasure_inherit_desc_next";
   	/// <summary>
   	/// The nothing-desc key shares "tips_treasure_inherit_" with the base and next desc keys above.
   	/// </summary>
   	public const string STR_TIPS_TREASURE_INHERIT_NOTHING_DESC = "tips_treasure_inherit_nothing_desc";
   	 
   	/// <summary>
   	/// "tips_player_opera_myself" is not related to the FIGHT_OPERA keys, whose values begin
   	/// "opera".
   	/// </summary>
   	public const string STR_TIPS_PLAYER_OPERA_MYSELF = "tips_player_opera_myself";
   	  //此武将2星可穿戴
  	public const string STR_TIPS_ROLE_GUIZHEN_LEVEL_NOT_ENOUGH = "tips_role_guizhen_level_not_enough";
  	  
   	/// <summary>
   	/// These keys begin "city_task_tip_"; the two time-over keys share "city_task_tip_time_over_".
   	/// </summary>
   	public const string STR_CITY_TASK_TIP_ACCEPT_TIMES_NOT_ENOUGH = "city_task_tip_accept_times_not_enough";
   	public const string STR_CITY_TASK_TIP_TASK_RUNNING = "city_task_tip_task_running";
   	public const string STR_CITY_TASK_TIP_TIME_OVER_BATTLE= "city_task_tip_time_over_battle";
   	public const string STR_CITY_TASK_TIP_TIME_OVER_GET_AWARD= "city_task_tip_time_over_get_award";
   	  
   	/// <summary>
   	/// The first-receive and cannot-receive keys share "city_task_" and end "_receive_reward".
   	/// </summary>
   	public const string STR_CITY_TASK_FIRST_RECEIVE_REWARD= "city_task_first_receive_reward";
   	
   	public const string STR_CITY_TASK_CANNOT_RECEIVE_REWARD= "city_task_cannot_receive_reward";
   	
   	  //情况处理剩余时间：
   	public const string CITY_TASK_TIME_LEFT= "city_task_Time_left";
   	/// <summary>
   	/// The value just above is "city_task_Time_left" with a capital T; case-sensitive comparison
   	/// treats it as different from "city_task_time_left".
   	/// </summary>
   	public const string CITY_TASK_TIP_ACCEPT_TIMES = "city_task_tip_accept_times";
   	public const string CITY_TASK_TIME_OUT = "city_task_time_out";
	
	/// <summary>
	/// The value keeps "awawd" on the next line.
	/// </summary>
	public const string CITY_TASK_NO_ONE_TIPS = "city_task_no_one_tips";
	public const string CITY_TASK_HAS_AWAWD_TIPS = "city_task_has_awawd_tips";
	
	/// <summary>
	/// The no-star and has-star keys share "gongxun_tip_unlocked_".
	/// </summary>
	public const string STR_GONGXUN_TIP_UNLOCKED_NO_STAR= "gongxun_tip_unlocked_no_star";
	public const string STR_GONGXUN_TIP_UNLOCKED_HAS_STAR= "gongxun_tip_unlocked_has_star";
	
	//集气抽取
    public const string LUCK_DRAW_ITEM_NAME_BASE = "luck_draw_item_name_";
    /// <summary>
    /// Name and desc prefixes pair by suffix: one item index n gives "luck_draw_item_name_" plus n
    /// and "luck_draw_item_desc_" plus n. A mismatched n pairs a name with another item's
    /// description.
    /// </summary>
    public const string LUCK_DRAW_ITEM_DESC_BASE =  "luck_draw_item_desc_";
    /// <summary>
    /// "special_duplicate_user_name" shares "special_" with the currency keys but not their
    /// pattern.
    /// </summary>
    public const string SPECIAL_DUPLICATE_USER_NAME =  "special_duplicate_user_name";


    //购买体力
    public const string BUY_STRENGTH_SUCCESS = "buy_strength_success";
    
    //购买行动力
    public const string BUY_PROACTIVE_SUCCESS = "buy_proactive_success";
    
    //购买集气币
    public const string BUY_COIN_SUCCESS = "buy_coin_success";
    
	//礼包码兑换提示
	public const string STR_GIFT_FAIL_NOCODE = "gift_fail_nocode";		//礼包码号！
	/// <summary>
	/// The gift-fail keys share "gift_fail_"; the last one ends "repeated_use", and
	/// "gift_fail_used" is not its prefix.
	/// </summary>
	public const string STR_GIFT_FAIL_PAST = "gift_fail_past";		//礼包码已经过期
	public const string STR_GIFT_FAIL_USED = "gift_fail_used";		//礼包码已经使用过
	public const string STR_GIFT_FAIL_SYSTEM = "gift_fail_system";		//礼包兑换系统关闭
	public const string STR_GIFT_FAIL_REPEATED_USE = "gift_fail_repeated_use";
	
	//道具的名称和描述
	public const string STR_ITEM_DROP_NAME_HEAD = "item_drop_name_";
	/// <summary>
	/// Paired with STR_ITEM_DROP_NAME_HEAD on the line above; the same suffix on both yields an
	/// item's name key and desc key.
	/// </summary>
	public const string STR_ITEM_DROP_DESC_HEAD = "item_drop_desc_";
	//只剩下%d次可以重置，当日重置次数到上限后不能再次重置。
	public const string STR_ITEM_TIP_MAX_TIMES = "item_tip_max_times";
	/// <summary>
	/// "lottery_general_get_result" shares "lottery_general_get_" with the soul and exchange-money
	/// keys above.
	/// </summary>
	public const string LOTTERY_GENERAL_GET_RESULT = "lottery_general_get_result";
	
	public const string BUY_GENERAL_SKIN_TIPS = "buy_general_skin_tips"; //您将花费____<%>____铜钱购买试衣间专属的外观吧
	/// <summary>
	/// The three skin keys end in "_tips" and share "skin" without a common prefix.
	/// </summary>
	public const string NO_GENERAL_BUT_HAVE_SKIN_TIPS = "no_general_but_have_skin_tips";
	public const string GENERAL_SKIN_ACTIVITY_TIPS = "general_skin_activity_tips";
	
	//远征确认奖励
	public const string EXPEDITION_DUPLICATE_RESET_CONFIRM = "expedition_duplicate_reset_confirm";
	/// <summary>
	/// The expedition keys share "expedition_duplicate_"; YES_PASS and NO_PASS differ only in that
	/// word.
	/// </summary>
	public const string EXPEDITION_DUPLICATE_NO_RESET_TIMES = "expedition_duplicate_no_reset_times";
	public const string EXPEDITION_DUPLICATE_REQUIRE_LEVEL = "expedition_duplicate_require_level";
	public const string EXPEDITION_DUPLICATE_CONTINUE_AWARD_BOX_NO_TIMES = "expedition_duplicate_continue_award_box_no_times";
	public const string EXPEDITION_DUPLICATE_CAN_SWEEP = "expedition_duplicate_can_sweep";	
	public const string EXPEDITION_DUPLICATE_YES_PASS = "expedition_duplicate_yes_pass";	
	public const string EXPEDITION_DUPLICATE_NO_PASS = "expedition_duplicate_no_pass";	
	/// <summary>
	/// "expedition_duplicate_no_reset" is a prefix of "expedition_duplicate_no_reset_times" above.
	/// </summary>
	public const string EXPEDITION_DUPLICATE_NO_RESET = "expedition_duplicate_no_reset";	
	/** 小地图上 自己的人的名字「主公」 */
	public const string MINI_MAP_PLAYER_SELF = "mini_map_player_self";	
	/** 小地图上方地图的等级名 */
	public const string CITY_LEVEL_0 = "city_level_0";	
	/// <summary>
	/// City levels are "city_level_" plus 0 to 4, starting at 0; no prefix constant is declared.
	/// </summary>
	public const string CITY_LEVEL_1 = "city_level_1";	
	public const string CITY_LEVEL_2 = "city_level_2";	
	public const string CITY_LEVEL_3 = "city_level_3";	
	public const string CITY_LEVEL_4 = "city_level_4";	
	/** 地图上占领时长显示  */
	public const string CITY_LIST_OCCUPY_TIME = "city_list_occupy_time";
	/// <summary>
	/// The day and hour keys extend "city_list_occupy_time" with "_day" and "_hour".
	/// </summary>
	public const string CITY_LIST_OCCUPY_TIME_DAY = "city_list_occupy_time_day";
	public const string CITY_LIST_OCCUPY_TIME_HOUR = "city_list_occupy_time_hour";
	
	//道具名称列表
	public const string GET_STRENGTH_LABEL_ = "get_strength_label_";
	/// <summary>
	/// GET_STRENGTH_LABEL_ on the line above is the prefix "get_strength_label_". This success key
	/// is not that prefix plus anything, since it lacks "label_".
	/// </summary>
	public const string GET_STRENGTH_SUCC = "get_strength_succ";
	
	/// <summary>
	/// Color prefixes for items, treasures and roles. STR_ROLE_QUALITY_COLOR_BASE
	/// ("role_quality_color_") is a different family from COMMON_ROLE_QUALITY_COLOR
	/// ("common_role_quality_"), so the same index gives different keys.
	/// </summary>
	public const string STR_ITEM_QUALITY_COLOR_BASE = "item_quality_color_";
	/// <summary>
	/// "treasure_quality_color_" begins with STR_TREASURE_QUALITY_BASE's "treasure_quality_", so
	/// that prefix plus "color_3" lands on this family's entry for 3.
	/// </summary>
	public const string STR_TREASURE_QUALITY_COLOR_BASE =  "treasure_quality_color_";
	public const string STR_ROLE_QUALITY_COLOR_BASE =  "role_quality_color_";

	/** 武将大品级 */
	public const string STR_ROLE_BIG_RANK_NAME_BASE = "role_big_rank_name_";
	/** 装备强化界面 */
	public const string STR_EQUIP_STRENGTH_TIP_1 = "str_equip_strength_tip_1";
	/// <summary>
	/// Tips 1 and 2 are "str_equip_strength_tip_" plus a digit.
	/// </summary>
	public const string STR_EQUIP_STRENGTH_TIP_2 = "str_equip_strength_tip_2";
	public const string STR_EQUIP_ATTRIB_DESC = "str_equip_attrib_desc";
	/// <summary>
	/// "str_equip_strength_level" shares "str_equip_strength_" with the tips above.
	/// </summary>
	public const string STR_EQUIP_STRENGTH_LEVEL = "str_equip_strength_level";
	public const string STR_EQUIP_QUALITY_MAX_TIP = "str_equip_quality_max_tip";
	
	/// <summary>
	/// The star success and star max keys share "str_equip_star_".
	/// </summary>
	public const string STR_EQUIP_STAR_SUCCESS = "str_equip_star_success"; //升星成功
	public const string STR_EQUIP_STAR_MAX_TIP = "str_equip_star_max_tip";
	
	public const string STR_SOUL_EXCHANGE_TITAL_AMOUNT = "str_soul_exchange_tital_amount";
	/// <summary>
	/// "str_role_exp_item_not_enough" and "str_soul_exchange_tital_amount" share only "str_".
	/// </summary>
	public const string STR_ROLE_EXP_ITEM_NOT_ENOUGH = "str_role_exp_item_not_enough";
	
	//武将界面	
	public const string STR_ROLE_MAX_STAR_TIP = "str_role_max_star_tip";//武将已经达到最大星级
	/// <summary>
	/// The role max-star and max-rank keys share "str_role_max_".
	/// </summary>
	public const string STR_ROLE_MAX_RANK_TIP = "str_role_max_rank_tip";//武将大品级已经到顶
	public const string STR_EQUIP_NOT_DOWN_STAR = "str_equip_not_down_star";
	public const string STR_EQUIP_DOWN_STAR_SUCCESS_TIP = "str_equip_down_star_success_tip";//降星成功
	public const string STR_EQUIP_UPGRADE_STAR_TIP = "str_equip_upgrade_star_tip";
	public const string STR_EQUIP_FATE_ACTIVE_TIP = "str_equip_fate_active_tip";
	/// <summary>
	/// The constant says NO_ACTIVE, but the value says "not_active":
	/// "str_equip_fate_not_active_tip".
	/// </summary>
	public const string STR_EQUIP_FATE_NO_ACTIVE_TIP = "str_equip_fate_not_active_tip";
	
	//装备品质需要到了才能提升
	public const string STR_EQUIP_UPGRADE_QUALITY_NEED_LEV = "str_equip_upgrade_quality_need_lev";
	/// <summary>
	/// The equip and role upgrade keys both end "_need_lev", differing in their middle words.
	/// </summary>
	public const string STR_ROLE_UPGRADE_RANK_NEED_LEV = "str_role_upgrade_rank_need_lev";
	public const string STR_TREASURE_GOLD_HEART_UNLOCK_LEVEL = "str_treasure_gold_heart_unlock_level";
	public const string STR_TALENT_LOCKED_TIP = "str_talent_locked_tip";
	//天赋洗点已达上限，无法再重铸天赋点。本次洗练不消耗洗点，也不重置消耗的洗点。
	public const string STR_TALENT_FULL_TIP = "str_talent_full_tip";
	/// <summary>
	/// "str_talent_amount" shares "str_talent_" with the locked and full tips.
	/// </summary>
	public const string STR_TALENT_AMOUNT = "str_talent_amount";

    public const string STR_TREASURE_NEED_ROLE_STAR = "str_treasure_need_role_star";
    /// <summary>
    /// "str_talent_role_level_need" and "str_treasure_need_role_star" share "str_t" only.
    /// </summary>
    public const string STR_TALENT_ROLE_LEVEL_NEED = "str_talent_role_level_need";

    /// <summary>
    /// Begins "treasure_", without "str_", though its constant begins STR_.
    /// </summary>
    public const string STR_TREASURE_UNLOCKED_TITLE = "treasure_unlocked_title";
    /// <summary>
    /// Prefix "treasure_quality_". It is also the start of STR_TREASURE_QUALITY_TITLE
    /// ("treasure_quality_title") and of the color family, so only numeric suffixes keep clear of
    /// those: prefix plus "title" gives the title key itself.
    /// </summary>
    public const string STR_TREASURE_QUALITY_BASE = "treasure_quality_";   //神器品质
    /// <summary>
    /// Prefix "treasure_rank_level_"; a suffix is joined straight on, so level 7 gives
    /// "treasure_rank_level_7".
    /// </summary>
    public const string STR_TREASURE_RANK_LEVEL_BASE = "treasure_rank_level_";  //神器等级
    
    /// <summary>
    /// Prefix "treasure_specific_type_"; no numbered siblings are declared.
    /// </summary>
    public const string STR_TREASURE_SPECIFIC_TYPE_BASE = "treasure_specific_type_"; //神器特殊类型
    /// <summary>
    /// The page-type keys share "treasure_page_type_", with no prefix constant declared for them.
    /// </summary>
    public const string STR_TREASURE_PAGE_TYPE_ACTIVE =  "treasure_page_type_active"; //激活标签
	public const string STR_TREASURE_PAGE_TYPE_PASSIVE =  "treasure_page_type_passive"; //传承标签
	public const string STR_TREASURE_PAGE_TYPE_FRAGMENT =  "treasure_page_type_fragment"; //碎片
	public const string STR_TREASURE_PAGE_TYPE_CONSUME =  "treasure_page_type_consume"; //消耗品

	/// <summary>
	/// The two active-by keys share "treasure_active_by_".
	/// </summary>
	public const string STR_TREASURE_ACTIVE_BY_OPERATE_ACTIVE = "treasure_active_by_operate_active";
	public const string STR_TREASURE_ACTIVE_BY_GOLD_HEART = "treasure_active_by_gold_heart";
	 
	//快速合成
	public const string STR_TREASURE_FAST_COMPOSITE_TITLE = "treasure_fast_composite_title";
	
	/// <summary>
	/// The value and error keys share "treasure_fast_composite_" with the title key above.
	/// </summary>
	public const string STR_TREASURE_FAST_COMPOSITE_VALUE = "treasure_fast_composite_value";
	//请选择需要快速合成的宝物
	public const string STR_TREASURE_FAST_COMPOSITE_ERROR = "treasure_fast_composite_error";
	
	//合成几率[00%][合成失败可获得心得]
	public const string STR_TREASURE_COMPOSITE_RATE = "treasure_composite_rate";
	
	//洗练等级达到%s可突破
	public const string STR_TREASURE_WASH_CAN_BREACH = "treasure_wash_can_breach";
	
	//洗练等级已达上限,无法突破宝物等级上限
	public const string STR_TREASURE_WASH_MAX_BREASH = "treasure_wash_max_breash";
       
    /// <summary>
    /// The fail and success keys share "treasure_composite_".
    /// </summary>
    public const string STR_TREASURE_COMPOSITE_FAIL = "treasure_composite_fail";    //几率：100%， [合成失败可获得心得
    public const string STR_TREASURE_COMPOSITE_SUCCESS = "treasure_composite_success";

    /// <summary>
    /// Begins with STR_TREASURE_QUALITY_BASE's value "treasure_quality_", so prefix plus "title"
    /// reproduces this key.
    /// </summary>
    public const string STR_TREASURE_QUALITY_TITLE = "treasure_quality_title"; //品质[%s]第%s阶

    /// <summary>
    /// The value keeps "materls" as spelled, and the help-desc key below repeats it.
    /// </summary>
    public const string STR_TREASURE_COMPOSITE_NO_MATERLS= "treasure_composite_no_materls"; //替换材料

    public const string STR_TREASURE_ITEM_NOT_ENOUGH= "treasure_item_not_enough";

    public const string STR_TREASURE_COMPOSITE_HELP_TITLE= "treasure_composite_help_title"; //合成回馈将得:
    /// <summary>
    /// The no-materials variant is the help-desc value plus "_no_materls".
    /// </summary>
    public const string STR_TREASURE_COMPOSITE_HELP_DESC= "treasure_composite_help_desc";
    public const string STR_TREASURE_COMPOSITE_HELP_DESC_NO_MATERLS= "treasure_composite_help_desc_no_materls";

    public const string STR_TREASURE_EQUIP_TITLE= "treasure_equip_title"; //为武将替换装备宝物将装备在[xx武将]
    /// <summary>
    /// The full variant is the equip title plus "_full".
    /// </summary>
    public const string STR_TREASURE_EQUIP_TITLE_FULL= "treasure_equip_title_full";

    public const string STR_TREASURE_ITEM_INFO_NOW_WASH_LEVEL = "treasure_item_info_now_wash_level";
    /// <summary>
    /// The value keeps "timest" as spelled in its constant name.
    /// </summary>
    public const string STR_TREASURE_ITEM_INFO_CONDITION_WASH_TIMEST= "treasure_item_info_condition_wash_timest";
    public const string STR_TREASURE_ITEM_INFO_CONDITION_GOLD_HEART = "treasure_item_info_condition_gold_heart"; 




    //功勋
    public const string HONOR_MAX_ADD_TIPS = "honor_max_add_tips";                 //添加功勋点 已达上限
    /// <summary>
    /// The honor exchange keys share "honor_exchange_" and end in tips, add_tips, del_tips or
    /// stroy_add_tips.
    /// </summary>
    public const string HONOR_EXCHANGE_TIPS = "honor_exchange_tips";                 
    public const string HONOR_EXCHANGE_ADD_TIPS = "honor_exchange_add_tips";                 
    public const string HONOR_EXCHANGE_DEL_TIPS = "honor_exchange_del_tips";                 
    public const string HONOR_EXCHANGE_STROY_ADD_TIPS = "honor_exchange_stroy_add_tips";                 
    public const string HONOR_USE_ITEM_NOT_ENOUGH = "honor_use_item_not_enough";                 
    public const string HONOR_NOT_ENOUGH = "honor_not_enough";                   
    /// <summary>
    /// "honor_is_full" and "honor_not_enough" share only "honor_".
    /// </summary>
    public const string HONOR_IS_FULL = "honor_is_full"; //功勋条 已满
        
    /// <summary>
    /// Name and desc prefixes for award types pair by suffix: type 2 gives "award_type_name_2" and
    /// "award_type_desc_2".
    /// </summary>
    public const string AWARD_TYPE_NAME_BASE ="award_type_name_"; //奖励类型的名称
    public const string AWARD_TYPE_DESC_BASE ="award_type_desc_";      //奖励类型的描述
    /// <summary>
    /// Prefix "item_type_page_"; ITEM_TYPE_CONSUMABLES ("item_type_consumables") is not in this
    /// family, since it lacks "page_".
    /// </summary>
    public const string ITEM_TYPE_PAGE_BASE ="item_type_page_";				//道具的种类
    
    /// <summary>
    /// The salary keys share "salary_"; the laird-state key continues with "city_laird_".
    /// </summary>
    public const string STR_SALARY_TIP_BATTLE = "salary_tip_battle";
    public const string STR_SALARY_CITY_LAIRD_STATE_UNLOCK = "salary_city_laird_state_unlock"; //只有在开启城主福利开启
    public const string STR_SALARY_AWARD_NOT_TIME = "salary_award_not_time";
    /// <summary>
    /// The constant says SALARY_LAIRD_BOX, but the value is "salary_city_laird_box", with "city_"
    /// inside.
    /// </summary>
    public const string STR_SALARY_LAIRD_BOX = "salary_city_laird_box"; //城池城主的箱子
    
    /// <summary>
    /// The max and not-enough keys share "peerage_upgrade_condition_".
    /// </summary>
    public const string PEERAGE_UPGRADE_CONDITION_MAX = "peerage_upgrade_condition_max"; 
    public const string PEERAGE_UPGRADE_CONDITION_NOT_ENOUGH = "peerage_upgrade_condition_not_enough";
    
    /// <summary>
    /// Prefix "peerage_upgrade_condition_type_"; the title-type prefix below inserts "title_"
    /// before "type_", so the two families do not overlap.
    /// </summary>
    public const string PEERAGE_UPGRADE_CONDITION_TYPE_BASE = "peerage_upgrade_condition_type_";
    public const string  PEERAGE_PRIVILEGE_TYPE_DESC_BASE = "peerage_privilege_type_desc_";
    public const string PEERAGE_UPGRADE_CONDITION_TITLE_TYPE_BASE = "peerage_upgrade_condition_title_type_";
    /// <summary>
    /// Prefix "peerage_condition_tip_", without "upgrade_".
    /// </summary>
    public const string PEERAGE_CONDITION_TIP_BASE = "peerage_condition_tip_";
    public const string PEERAGE_PRIVILEGE_UNLOCK_LEVEL = "peerage_privilege_unlock_level"; 		//开启该项官职特权
    /// <summary>
    /// Prefix "peerage_name_star_"; a star number is joined straight on.
    /// </summary>
    public const string PEERAGE_NAME_STAR_BASE = "peerage_name_star_";
    public const string PEERAGE_PRIVILEGE_INFO_TITLE = "peerage_privilege_info_title";
    public const string PEERAGE_PRIVILEGE_LEVEL_UP = "peerage_privilege_level_up";
    /// <summary>
    /// Item and role award keys share "peerage_privilege_award_".
    /// </summary>
    public const string PEERAGE_PRIVILEGE_AWARD_ITEM = "peerage_privilege_award_item";//　将会获得道具
    public const string PEERAGE_PRIVILEGE_AWARD_ROLE = "peerage_privilege_award_role";//　能获得的提示是什么武将
     
    /// <summary>
    /// The upgrade title keys share "peerage_upgrade_title_".
    /// </summary>
    public const string PEERAGE_UPGRADE_TITLE_ACTIVE="peerage_upgrade_title_active";
    public const string PEERAGE_UPGRADE_TITLE_AWARD="peerage_upgrade_title_award";        	//奖励激活条件
    public const string PEERAGE_UPGRADE_TITLE_FUN_OPEN="peerage_upgrade_title_fun_open";  	//功能开放
    public const string PEERAGE_PRIVILEGE_TITLE = "peerage_privilege_title";
    
    /// <summary>
    /// Book desc and link share "book_".
    /// </summary>
    public const string STR_BOOK_DESC   = "book_desc";
    public const string STR_BOOK_LINK    = "book_link";      //点击查看激活条件
    
    /// <summary>
    /// The profession keys keep "profress" as spelled; each desc key is its type key plus "_desc".
    /// </summary>
    public const string STR_ROLE_PROFRESS_TYPE_WARRIOR    = "role_profress_type_warrior"; //战士
    public const string STR_ROLE_PROFRESS_TYPE_MAGICIAN    = "role_profress_type_magician"; //法师
    public const string STR_ROLE_PROFRESS_TYPE_DOCTOR    = "role_profress_type_doctor"; //医生
     
    
    /// <summary>
    /// "role_profress_type_warrior" plus "_desc", and the magician and doctor keys follow the same
    /// rule.
    /// </summary>
    public const string STR_ROLE_PROFRESS_TYPE_WARRIOR_DESC    = "role_profress_type_warrior_desc"; //武将职业 战士描述
    public const string STR_ROLE_PROFRESS_TYPE_MAGICIAN_DESC    = "role_profress_type_magician_desc"; //武将职业 法师描述
    public const string STR_ROLE_PROFRESS_TYPE_DOCTOR_DESC    = "role_profress_type_doctor_desc"; //武将职业 医生描述
    
    /// <summary>
    /// Prefix "role_way_type_"; no numbered siblings are declared.
    /// </summary>
    public const string STR_ROLE_WAY_TYPE_BASE   = "role_way_type_"; //武将条目

    /// <summary>
    /// Suit title and desc share "suit_item_".
    /// </summary>
    public const string STR_SUIT_ITEM_TITLE   = "suit_item_title"; //装备套装收集状态。
    public const string STR_SUIT_ITEM_DESC   = "suit_item_desc"; //装备套装描述。
    
    
	
	//功能开放
    public const string STR_OPEN_FUNC_PLAYER_LEV   = "str_open_func_lev"; //等级开放
    /// <summary>
    /// The constant says PLAYER_LEV, but the value is "str_open_func_lev", without "player".
    /// </summary>
    public const string STR_OPEN_FUNC_DUPLICATE   = "str_open_func_duplicate"; //通关某关卡开启
	public const string STR_OPEN_FUNC_CORP   = "str_open_func_corp";
	public const string STR_OPEN_FUNC_VIP   = "str_open_func_vip";
	/// <summary>
	/// The value keeps "privilage", and the title-privilage keys below use the same spelling.
	/// </summary>
	public const string STR_OPEN_FUNC_PRIVILAGE   = "str_open_func_privilage"; //官品开启
	
    /// <summary>
    /// Text 1 to 5 are "str_wanhuayan_text" plus a digit with no underscore; buttons 1 to 3 follow
    /// the same rule with "btn".
    /// </summary>
    public const string STR_WANHUAYAN_TEXT1  = "str_wanhuayan_text1"; //【获取途径】
    
    public const string STR_WANHUAYAN_TEXT2  = "str_wanhuayan_text2";
    public const string STR_WANHUAYAN_TEXT3  = "str_wanhuayan_text3";
    public const string STR_WANHUAYAN_TEXT4  = "str_wanhuayan_text4"; //[当前位置]
    
    public const string STR_WANHUAYAN_TEXT5  = "str_wanhuayan_text5"; //您想怎么找？
    
    /// <summary>
    /// "str_wanhuayan_btn" plus 1, 2 or 3.
    /// </summary>
    public const string STR_WANHUAYAN_BTN1  = "str_wanhuayan_btn1"; //使用【%s】
    public const string STR_WANHUAYAN_BTN2  = "str_wanhuayan_btn2"; //直接前往
    public const string STR_WANHUAYAN_BTN3  = "str_wanhuayan_btn3";
    
	/// <summary>
	/// Unlock conditions 1 to 8 are "artifact_unlock_condition_" plus a digit; no prefix constant
	/// is declared, so a caller building these keys has to supply the text itself.
	/// </summary>
	public const string STR_ARTIFACT_UNLOCK_CONDITION_1  = "artifact_unlock_condition_1"; //需要玩家达到
	public const string STR_ARTIFACT_UNLOCK_CONDITION_2  = "artifact_unlock_condition_2"; //需要副本通关第%s关
	public const string STR_ARTIFACT_UNLOCK_CONDITION_3  = "artifact_unlock_condition_3"; //需要军团等级达到
	public const string STR_ARTIFACT_UNLOCK_CONDITION_4  = "artifact_unlock_condition_4"; //需要仕途等级达到
	public const string STR_ARTIFACT_UNLOCK_CONDITION_5  = "artifact_unlock_condition_5"; //需要VIP等级达到
	public const string STR_ARTIFACT_UNLOCK_CONDITION_6  = "artifact_unlock_condition_6";
	public const string STR_ARTIFACT_UNLOCK_CONDITION_7  = "artifact_unlock_condition_7";
	/// <summary>
	/// Index 8 is the highest declared.
	/// </summary>
	public const string STR_ARTIFACT_UNLOCK_CONDITION_8  = "artifact_unlock_condition_8";
	
    /// <summary>
    /// The upgrade-progress keys share "artifact_upgrade_progress_active_"; the attribute pair
    /// continues with "attribute_".
    /// </summary>
    public const string STR_ARTIFACT_UPGRADE_PROGRESS_ACTIVE_TITLE = "artifact_upgrade_progress_active_title";//请按激活条件提升角色等级
    public const string STR_ARTIFACT_UPGRADE_PROGRESS_ACTIVE_ATTRIBUTE_AWARD = "artifact_upgrade_progress_active_attribute_award";//激活时所获得的属性加成
    public const string STR_ARTIFACT_UPGRADE_PROGRESS_ACTIVE_ATTRIBUTE_GODPOWER = "artifact_upgrade_progress_active_attribute_godpower";
    /// <summary>
    /// "artifact_refine_not_save" stands apart from the upgrade-progress family.
    /// </summary>
    public const string STR_ARTIFACT_REFINE_NOT_SAVE = "artifact_refine_not_save";
    public const string STR_ARTIFACT_UPGRADE_PROGRESS_ACTIVE_AWARD_TIP = "artifact_upgrade_progress_active_award_tip"; //请按照激活条件努力获得游戏魂值，当游戏魂值达到文物激活需求时文物激活并刷新
    
    /// <summary>
    /// Rank 1 and 2 are "str_forcerank_rank_" plus a digit.
    /// </summary>
    public const string STR_FORCERANK_RANK_1  = "str_forcerank_rank_1"; //战力排行榜
    public const string STR_FORCERANK_RANK_2  = "str_forcerank_rank_2"; //花费排行榜
    public const string STR_FORCERANK_MYRANK  = "str_forcerank_myrank"; //我的排名
    public const string STR_FORCERANK_MYFIGHT  = "str_forcerank_myfight"; //我的战力
    
    
    public const string STR_FORCERANK_ACTIVITY_DESC  = "str_forcerank_activity_desc"; //恭喜您在战力排行榜中获得第：
    public const string STR_FORCERANK_ACTIVITY_DESC_1  = "str_forcerank_activity_desc_1"; //恭喜您在花费排行榜中获得第：
    /// <summary>
    /// The constant spells FROCERANK, but the value spells "str_forcerank_btn_fight_award".
    /// </summary>
    public const string STR_FROCERANK_BTN_FIGHT_AWARD  = "str_forcerank_btn_fight_award"; //战力领取
    public const string STR_FORCERANK_BTN_COST_AWARD  = "str_forcerank_btn_cost_award"; //花费领取
    /// <summary>
    /// The fight and cost uptostandard keys differ only in their middle word.
    /// </summary>
    public const string STR_FORCERANK_FIGHT_UPTOSTANDARD  = "str_forcerank_fight_uptostandard"; //未达标
    public const string STR_FORCERANK_COST_UPTOSTANDARD  = "str_forcerank_cost_uptostandard"; //未达标
    
    public const string STR_FORCERANK_MYCOST  = "str_forcerank_mycost"; //我的花费
    /// <summary>
    /// "str_forcerank_over" and the mycost key share "str_forcerank_".
    /// </summary>
    public const string STR_FORCERANK_OVER  = "str_forcerank_over"; //次／个
    
    public const string STR_FORCERANK_TIPS_FORCE  = "str_forcerank_tips_force"; //通过镶嵌心得、文物等提升总战力
    public const string STR_FORCERANK_TIPS_COST  = "str_forcerank_tips_cost"; //军令优惠、强化折扣
    
    /// <summary>
    /// A complete key with no siblings in this class.
    /// </summary>
    public const string STR_FIGHT_HUD_MAIN_PANEL_TIP_CAST_SKILL_NO_TARGET  = "str_fight_hud_main_panel_tip_cast_skill_no_target";
    
    
    /// <summary>
    /// The mount keys share "str_mount_"; the button ones continue with "button_".
    /// </summary>
    public const string STR_MOUNT_CONFIRM_BUY = "str_mount_confirm_buy";
    public const string STR_MOUNT_BUTTON_SET = "str_mount_button_set"; //设置坐骑
    public const string STR_MOUNT_BUTTON_HAVESET = "str_mount_button_haveset"; //已设置
    public const string STR_MOUNT_SET_SUCCESS= "str_mount_set_success"; //设置坐骑成功
    public const string STR_MOUNT_GET_SUCCESS = "str_mount_get_success"; //获得坐骑成功
    public const string STR_MOUNT_UNLOAD_SUCCESS = "str_mount_unload_success"; //当前坐骑卸下
    /// <summary>
    /// The constant name has a lower-case l in "lOAD", but the value is "str_mount_load_success".
    /// C# identifiers are case-sensitive, so callers must write the name exactly as declared.
    /// </summary>
    public const string STR_MOUNT_lOAD_SUCCESS = "str_mount_load_success";
     
    /// <summary>
    /// The appearance button keys mirror the mount button keys, with "appearance" in place of
    /// "mount".
    /// </summary>
    public const string STR_APPEARANCE_BUTTON_SET = "str_appearance_button_set";
    public const string STR_APPEARANCE_BUTTON_HAVESET = "str_appearance_button_haveset"; //已设置
    
    public const string STR_MOUNT_HAVE = "str_mount_have"; //以获得
    public const string STR_MOUNT_NEED_VIP_LEV = "str_mount_need_vip_lev"; //VIP等级达到
    public const string STR_MOUNT_FIRST_CHARGE = "str_mount_first_charge"; //自费首充
    public const string STR_MOUNT_VIP_CAN_BUY = "str_mount_vip_can_buy"; //vip可购买
    /// <summary>
    /// The constant says TITILE, but the value is "str_mount_need_title".
    /// </summary>
    public const string STR_MOUNT_NEED_TITILE = "str_mount_need_title"; //官品达到
    /// <summary>
    /// The VIP-gift and active keys share "str_mount_get_by_".
    /// </summary>
    public const string STR_MOUNT_GET_BY_VIP_GIFT = "str_mount_get_by_vip_gift"; //您从vip礼包中开出xx坐骑
    public const string STR_MOUNT_GET_BY_ACTIVE = "str_mount_get_by_active"; //您从活动中获得xx坐骑
    
    //Arena 竞技场
    public const string STR_ARENA_TEXT1  = "str_arena_text1"; //主公都离线两天了啊
    /// <summary>
    /// Texts 1 to 17 are "str_arena_text" plus a number with no underscore; "str_arena_text1" is a
    /// prefix of "str_arena_text10" to "str_arena_text17", so a StartsWith test on text 1 accepts
    /// eight keys.
    /// </summary>
    public const string STR_ARENA_TEXT2  = "str_arena_text2"; //排名或战力有变化
    public const string STR_ARENA_TEXT3  = "str_arena_text3"; //玩家空缺
    public const string STR_ARENA_TEXT4  = "str_arena_text4"; //道具
    public const string STR_ARENA_TEXT5  = "str_arena_text5"; //智力
    public const string STR_ARENA_TEXT6  = "str_arena_text6"; //锻造等级
    public const string STR_ARENA_TEXT7  = "str_arena_text7"; //宝物完整
    public const string STR_ARENA_TEXT8  = "str_arena_text8";
    public const string STR_ARENA_TEXT9  = "str_arena_text9";
    public const string STR_ARENA_TEXT10  = "str_arena_text10"; //科技
    public const string STR_ARENA_TEXT11  = "str_arena_text11";
    public const string STR_ARENA_TEXT12  = "str_arena_text12";
    public const string STR_ARENA_TEXT13  = "str_arena_text13";
    public const string STR_ARENA_TEXT14  = "str_arena_text14"; //没有竞技场收益可提取
    public const string STR_ARENA_TEXT15  = "str_arena_text15"; //额度无法满足
    public const string STR_ARENA_TEXT16  = "str_arena_text16";
    public const string STR_ARENA_TEXT17  = "str_arena_text17"; //VIP6可购买道具
    /// <summary>
    /// "str_arena_not_exist_record" stands outside the numbered text series.
    /// </summary>
    public const string STR_ARENA_NOT_EXIST_RECORD  = "str_arena_not_exist_record"; //非常抱歉，该战报已不存在
    
    /// <summary>
    /// "str_phalanx_desc" is a prefix of "str_phalanx_desc_2".
    /// </summary>
    public const string STR_PHALANX_DESC = "str_phalanx_desc";//通过选择
    public const string STR_PHALANX_DESC_2 = "str_phalanx_desc_2";//阵法描述
    public const string STR_PHALANX_RULE = "str_phalanx_rule";//规则
    public const string STR_PHALANX_TITLE_UNLOCK = "str_phalanx_title_unlock";//解锁后开启以下功能
    /// <summary>
    /// Title names 1 to 3 are "str_phalanx_title_name_" plus a digit.
    /// </summary>
    public const string STR_PHALANX_TITLE_NAME_1 = "str_phalanx_title_name_1";//虎啸江南
    public const string STR_PHALANX_TITLE_NAME_2 = "str_phalanx_title_name_2";//龙飞渤海
    public const string STR_PHALANX_TITLE_NAME_3 = "str_phalanx_title_name_3";//马泼冀北
    
    /// <summary>
    /// The constant name says PAHLANX, but the value spells "str_phalanx_attr_value".
    /// </summary>
    public const string STR_PAHLANX_ATTR_VALUE = "str_phalanx_attr_value";//当前阵法属性加成%s
    /// <summary>
    /// The value reads "str_phanalx_attr_add", with letters in an order unlike both its constant
    /// name and the value above.
    /// </summary>
    public const string STR_PAHLANX_ATTR_ADD= "str_phanalx_attr_add";//[%s]
    
    public const string STR_PHALANX_CANNOT_SELECT = "str_phalanx_cannot_select";//开服天数不足该阵法无法选择(如当前开服天数不足3天,玩家只可以选择虎啸江南阵法进入自己的阵营)
    public const string STR_PHALANX_XIANSHOUZHI = "str_phalanx_xianshouzhi";
    /// <summary>
    /// The physical and magic force keys share "str_phalanx_" and end "_force".
    /// </summary>
    public const string STR_PHALANX_PHYSICAL_FORCE = "str_phalanx_physical_force";//战士类武将战力
    public const string STR_PHALANX_MAGIC_FORCE = "str_phalanx_magic_force";//法师类武将战力
    
    /// <summary>
    /// The value keeps "bouns" as spelled in its constant name.
    /// </summary>
    public const string BATTLE_ROLE_SELECT_PHALANX_BOUNS = "battle_role_select_phalanx_bouns";
    /// <summary>
    /// Begins "tips_nmrq_", lower case, unlike the camelCase "fightNMRQ" keys.
    /// </summary>
    public const string STR_TIPS_NMRQ_NOT_RESET = "tips_nmrq_not_reset";//您尚未完成第%s重，暂时无法重置
    
    /// <summary>
    /// Log title and desc share "city_task_log_".
    /// </summary>
    public const string STR_CITY_TASK_LOG_TITLE = "city_task_log_title"; 
    public const string STR_CITY_TASK_LOG_DESC = "city_task_log_desc"; 
    
    
    public const string STR_CITY_TASK_INFO_TIMES = "city_task_info_times"; 
    /// <summary>
    /// The "2" variant is "city_task_info_times" plus "_2".
    /// </summary>
    public const string STR_CITY_TASK_INFO_TIMES_2 = "city_task_info_times_2"; 
	public const string STR_CITY_TASK_PUBLISH_BUTTON_LABEL = "city_task_publish_button_label"; 
	public const string STR_CITY_TASK_TIP_PUBLISH_TIMES_NOT_ENOUGH = "city_task_tip_publish_times_not_enough"; 
	/// <summary>
	/// Yes and no cancel tips differ only in their last word.
	/// </summary>
	public const string STR_CITY_TASK_PUBLISH_CANCEL_TIP_YES= "city_task_publish_cancel_tip_yes"; 
	public const string STR_CITY_TASK_PUBLISH_CANCEL_TIP_NO= "city_task_publish_cancel_tip_no"; 
		
	public const string CITY_TASK_TIP_NO_TIMES_DESC= "city_task_tip_no_times_desc"; 
	/// <summary>
	/// The "desc2" variant appends 2 directly, without an underscore.
	/// </summary>
	public const string CITY_TASK_TIP_NO_TIMES_DESC2= "city_task_tip_no_times_desc2"; 
	
	
	/// <summary>
	/// Named like an event, but its value is an ordinary string like the rest; nothing in this
	/// class ties it to any event mechanism.
	/// </summary>
	public const string STR_UI_ROLE_ICON_LOAD_COMPLETE_EVENT= "str_ui_role_icon_load_complete_event";  //武将头像加载完毕
	
	
	
	//公用的含有可购买次数
	public const string STR_COMM_BUY_TYPE_TITLE = "comm_buy_type_title";
	/// <summary>
	/// Prefix "comm_buy_type_desc_". COMM_BUY_TYPE_DESC_PLUS below is "comm_buy_type_desc_plus",
	/// which is this prefix plus "plus", so a suffix "plus" reaches that entry rather than a
	/// numbered one.
	/// </summary>
	public const string STR_COMM_BUY_TYPE_DESC_BASE = "comm_buy_type_desc_";
	public const string STR_COMM_BUY_NO_TIMES_TITLE = "comm_buy_no_times_title";  //无可用次数
	/// <summary>
	/// The no-times title and desc share "comm_buy_no_times_".
	/// </summary>
	public const string STR_COMM_BUY_NO_TIMES_DESC = "comm_buy_no_times_desc";  //费用无可购买的次数
	
	public const string COMM_BUY_TYPE_DESC_PLUS= "comm_buy_type_desc_plus";  //第%s项消费
	
	//change name 改名卡
	public const string STR_CHANGE_NAME_TITLE = "str_change_name_title";
	/// <summary>
	/// Title and success share "str_change_name_".
	/// </summary>
	public const string STR_CHANGE_NAME_SUCCESS = "str_change_name_success";  //改名成功
	
	//effect item 道具 获取特效
	public const string EFFECT_ITEM_BIG_BASE = "effect_item_big_"; 		//大图	
	/// <summary>
	/// Big and small prefixes for items and treasures take the same suffix to pair: treasure 5
	/// gives "effect_treasure_big_5" and "effect_treasure_small_5".
	/// </summary>
	public const string EFFECT_ITEM_SMALL_BASE = "effect_item_small_";
	public const string EFFECT_TREASURE_BIG_BASE = "effect_treasure_big_";	//大图
	public const string EFFECT_TREASURE_SMALL_BASE = "effect_treasure_small_";
	/// <summary>
	/// The generals keys are complete values ending "_1", not prefixes like their item and treasure
	/// neighbors.
	/// </summary>
	public const string EFFECT_GENERALS_BIG = "effect_generals_big_1";
	public const string EFFECT_GENERALS_SMALL = "effect_generals_small_1";
	
	/// <summary>
	/// "str_family_zone_quit_corp" begins "str_", while the other family keys begin "family_".
	/// </summary>
	public const string  STR_FAMILY_ZONE_QUIT_CORP = "str_family_zone_quit_corp";
	//贵真
	public const string  STR_GUIZHEN_ROLE_SUCCESS = "guizhen_role_success"; //武将贵真成功
	/// <summary>
	/// The role and weapon success keys share "guizhen_" and end "_success".
	/// </summary>
	public const string  STR_GUIZHEN_WEAPON_SUCCESS = "guizhen_weapon_success"; //武器贵真成功
	 
	/// <summary>
	/// The choose keys share "guizhen_choose_".
	/// </summary>
	public const string  STR_GUIZHEN_CHOOSE_ROLE = "guizhen_choose_role";
	public const string  STR_GUIZHEN_CHOOSE_WEAPON = "guizhen_choose_weapon";
	
	public const string  STR_GUIZHEN_DESC= "guizhen_desc";
	/// <summary>
	/// "chonglianshi_desc" does not begin "guizhen_" although it sits in this group.
	/// </summary>
	public const string  STR_CHONGLIANSHI_DESC= "chonglianshi_desc"; //洗练等级达到X后可获得待选择武将，洗练等级越高，武将等级越高
	public const string  STR_GUIZHEN_NOTHING = "guizhen_nothing";
	public const string  STR_GUIZHEN_NONE_SELECT = "guizhen_none_select";
	public const string  STR_GUIZHEN_PROMPT= "guizhen_prompt"; //武将未达到贵真等级要求，无法选为贵真角色
	/// <summary>
	/// The constant name has "NOt" in mixed case, but the value is "guizhen_not_conform".
	/// </summary>
	public const string  STR_GUIZHEN_NOt_CONFORM= "guizhen_not_conform"; //您所选武将不符合配成将领，请重新选择
	
	/// <summary>
	/// The button-text values are mixed case, "chongliang_btnTxt" and "guizheng_btnTxt"; the second
	/// has "guizheng", unlike "guizhen" in its constant name.
	/// </summary>
	public const string STR_GUIZHEN_CHONGLIANG_BTN_TXT = "chongliang_btnTxt";
	public const string STR_GUIZHEN_GUIZHEN_BTN_TXT = "guizheng_btnTxt";
	/// <summary>
	/// The free cost key is "guizhen_cost" plus "_free".
	/// </summary>
	public const string STR_GUIZHEN_COST  = "guizhen_cost";
	public const string STR_GUIZHEN_COST_FREE  = "guizhen_cost_free";
	
	//公会军团邀请
	
	public const string  STR_CORP_INVITE_MEMBER_STATE_BASE= "corp_invite_member_state_";
	/// <summary>
	/// STR_CORP_INVITE_MEMBER_STATE_BASE on the line above and this reply-state prefix take a state
	/// suffix each; the two families share "corp_invite_".
	/// </summary>
	public const string  STR_CORP_INVITE_REPLY_STATE_BASE= "corp_invite_reply_state_";
	//活动归来礼包
	public const string  STR_BACK_AWARD_TITLE_LAST_TIME= "back_award_title_last_time";
	
	//抽奖
	public const string ACTIVITY_LOTTERY_VIP= "activity_lottery_vip"; //vip活动次数
	/// <summary>
	/// The lottery keys share "activity_lottery_".
	/// </summary>
	public const string ACTIVITY_LOTTERY_SEPARATOR= "activity_lottery_separator"; //、
	
	/// <summary>
	/// The value keeps "recoed" as spelled.
	/// </summary>
	public const string ACTIVITY_LOTTERY_RECOED= "activity_lottery_recoed";
	public const string ACTIVITY_LOTTERY_NOT_TIMES= "activity_lottery_not_times"; //此套物品兑换达到了%d次，无法继续兑换了
	/// <summary>
	/// The buy-vip and plain vip keys share "activity_lottery_" and "vip".
	/// </summary>
	public const string ACTIVITY_LOTTERY_BUY_VIP= "activity_lottery_buy_vip"; //该物品兑换每日上限为%d次
	
	
	/// <summary>
	/// The corp res boss keys share "corp_res_boss_"; "corp_res_boss_battle" begins both
	/// battle-success and battle-fail.
	/// </summary>
	public const string STR_CORP_RES_BOSS_DEAD= "corp_res_boss_dead";
	/// <summary>
	/// "battleing" and "is_batting" on the next line are separate keys with different spellings.
	/// </summary>
	public const string STR_CORP_RES_BOSS_BATTLEING= "corp_res_boss_battleing";
	public const string STR_CORP_RES_BOSS_IS_BATTING= "corp_res_boss_is_batting";
	public const string STR_CORP_RES_BOSS_BATTLE_SUCCESS= "corp_res_boss_battle_success";
	public const string STR_CORP_RES_BOSS_BATTLE_FAIL= "corp_res_boss_battle_fail";
	public const string STR_CORP_RES_BOSS_NO_SCORE= "corp_res_boss_no_score";
	/// <summary>
	/// Corp info 1 to 3 and my info 1 to 3 are "corp_res_boss_battle_corp_info_" or
	/// "corp_res_boss_battle_my_info_" plus a digit, so one index pairs a corp line and a personal
	/// line.
	/// </summary>
	public const string STR_CORP_RES_BOSS_BATTLE_CORP_INFO_1= "corp_res_boss_battle_corp_info_1";
	public const string STR_CORP_RES_BOSS_BATTLE_CORP_INFO_2= "corp_res_boss_battle_corp_info_2"; //本公会boss的击杀程度，会影响战果奖励的领取数额
	public const string STR_CORP_RES_BOSS_BATTLE_CORP_INFO_3= "corp_res_boss_battle_corp_info_3";
	public const string STR_CORP_RES_BOSS_BATTLE_MY_INFO_1= "corp_res_boss_battle_my_info_1";
	public const string STR_CORP_RES_BOSS_BATTLE_MY_INFO_2= "corp_res_boss_battle_my_info_2"; //个人boss的击杀程度，会影响战果奖励的领取数额
	public const string STR_CORP_RES_BOSS_BATTLE_MY_INFO_3= "corp_res_boss_battle_my_info_3";
	/// <summary>
	/// The PvP win and lost keys share "corp_res_boss_pvp_".
	/// </summary>
	public const string STR_CORP_RES_BOSS_PVP_WIN= "corp_res_boss_pvp_win";
	public const string STR_CORP_RES_BOSS_PVP_LOST= "corp_res_boss_pvp_lost";
	
	
	/// <summary>
	/// Begins "corps_", with an s, unlike the "corp_res_boss_" keys above, and keeps "actify".
	/// </summary>
	public const string  STR_CORPS_RES_BOSS_ACTIFY_END_TIP= "corps_res_boss_actify_end_tip";
	
	
	//公会战
	public const string GUILD_WAR_OPEN_TIME= "guild_war_open_time";

	/// <summary>
	/// The declare keys share "guild_war_declare_war"; that value itself is a prefix of the confirm
	/// key.
	/// </summary>
	public const string GUILD_WAR_DECLARE_WAR_CONFIRM= "guild_war_declare_war_confirm";
	public const string GUILD_WAR_DECLARE_WAR= "guild_war_declare_war";
	public const string GUILD_WAR_HAS_DECLARE_WAR= "guild_war_has_declare_war";
	
	/// <summary>
	/// The join-battle title is a prefix of its attack and defend variants.
	/// </summary>
	public const string GUILD_WAR_JOIN_BATTLE_TITLE= "guild_war_join_battle_title";
	public const string GUILD_WAR_JOIN_BATTLE_TITLE_ATTACK= "guild_war_join_battle_title_attack";
	
	
	public const string GUILD_WAR_JOIN_BATTLE_TITLE_DEFEND= "guild_war_join_battle_title_defend";
	/// <summary>
	/// The value uses "joint" where the title keys use "join"; the extra letter makes
	/// "guild_war_joint_battle_attack" a separate key.
	/// </summary>
	public const string GUILD_WAR_JOINT_BATTLE_ATTACK= "guild_war_joint_battle_attack";
	public const string GUILD_WAR_JOINT_BATTLE_DEFEND= "guild_war_joint_battle_defend";
	
	/// <summary>
	/// Tower names 1 to 7 are "guild_war_tower_name_" plus a digit.
	/// </summary>
	public const string GUILD_WAR_TOWER_NAME_1= "guild_war_tower_name_1";
	public const string GUILD_WAR_TOWER_NAME_2= "guild_war_tower_name_2";
	public const string GUILD_WAR_TOWER_NAME_3= "guild_war_tower_name_3";
	public const string GUILD_WAR_TOWER_NAME_4= "guild_war_tower_name_4";
	public const string GUILD_WAR_TOWER_NAME_5= "guild_war_tower_name_5";
	public const string GUILD_WAR_TOWER_NAME_6= "guild_war_tower_name_6";
	public const string GUILD_WAR_TOWER_NAME_7= "guild_war_tower_name_7";

	/// <summary>
	/// Tower attack and defend are prefixes of the tower attack-time key and of nothing in the
	/// theme keys.
	/// </summary>
	public const string GUILD_WAR_TOWER_ATTACK= "guild_war_tower_attack";
	public const string GUILD_WAR_TOWER_DEFEND= "guild_war_tower_defend";
	public const string GUILD_WAR_TOWER_THEME_ATTACK= "guild_war_tower_theme_attack";
	public const string GUILD_WAR_TOWER_THEME_DEFEND= "guild_war_tower_theme_defend";
	/// <summary>
	/// Each theme tip key is its theme key plus "_tip".
	/// </summary>
	public const string GUILD_WAR_TOWER_THEME_ATTACK_TIP= "guild_war_tower_theme_attack_tip";
	public const string GUILD_WAR_TOWER_THEME_DEFEND_TIP= "guild_war_tower_theme_defend_tip";
	
	/// <summary>
	/// The attack-time, can-defend and can-occupy keys share "guild_war_tower_".
	/// </summary>
	public const string GUILD_WAR_TOWER_ATTACK_TIME= "guild_war_tower_attack_time";
	public const string GUILD_WAR_TOWER_CAN_DEFEND= "guild_war_tower_can_defend";
	public const string GUILD_WAR_TOWER_CAN_OCCUPY= "guild_war_tower_can_occupy";
	
	public const string GUILD_WAR_TOWER_PROTECT_TIME= "guild_war_tower_protect_time";
	
	/// <summary>
	/// The info keys share "guild_war_info_tower_"; my and total guard numbers differ in one word.
	/// </summary>
	public const string GUILD_WAR_INFO_TOWER_AWARD= "guild_war_info_tower_award";
	public const string GUILD_WAR_INFO_TOWER_MY_GUARD_NUMBER= "guild_war_info_tower_my_guard_number";
	public const string GUILD_WAR_INFO_TOWER_TOTAL_GUARD_NUMBER= "guild_war_info_tower_total_guard_number";
	
	/// <summary>
	/// The command keys share "guild_war_command_"; "guild_war_command_attack" further down is a
	/// prefix of this value.
	/// </summary>
	public const string GUILD_WAR_COMMAND_ATTACK_TOWER= "guild_war_command_attack_tower";
	public const string GUILD_WAR_COMMAND_DEFEND_TOWER= "guild_war_command_defend_tower";
	/// <summary>
	/// The report keys share "guild_war_report_"; "occupy_tower" and "i_occupy_tower" differ by the
	/// inserted "i_".
	/// </summary>
	public const string GUILD_WAR_REPORT_OCCUPY_TOWER= "guild_war_report_occupy_tower";
	public const string GUILD_WAR_REPORT_I_OCCUPY_TOWER= "guild_war_report_i_occupy_tower";
	public const string GUILD_WAR_REPORT_ENEMY_OCCUPY_MY_TOWER= "guild_war_report_enemy_occupy_my_tower";
	
	public const string GUILD_WAR_REPORT_I_ATTACK_GUARD_SUCCESS= "guild_war_report_i_attack_guard_success";
	public const string GUILD_WAR_REPORT_ENEMY_ATTACK_GUARD_SUCCESS= "guild_war_report_enemy_attack_guard_success";
	public const string GUILD_WAR_REPORT_OCCUPY_EMPTY_TOWER= "guild_war_report_occupy_empty_tower";
	
	/// <summary>
	/// Award ranks 1 to 3 are "guild_war_award_rank_" plus a digit.
	/// </summary>
	public const string GUILD_WAR_AWARD_RANK_1= "guild_war_award_rank_1";
	public const string GUILD_WAR_AWARD_RANK_2= "guild_war_award_rank_2";
	public const string GUILD_WAR_AWARD_RANK_3= "guild_war_award_rank_3";
	/// <summary>
	/// The constants say AWARD_CONTENT, but the values are "guild_war_content_output" and
	/// "guild_war_content_rank", without "award".
	/// </summary>
	public const string GUILD_WAR_AWARD_CONTENT_OUTPUT= "guild_war_content_output";
	public const string GUILD_WAR_AWARD_CONTENT_RANK= "guild_war_content_rank";
	public const string GUILD_WAR_IS_BEGINNING= "guild_war_is_beginning";
	public const string GUILD_WAR_CITY_EMPTY= "guild_war_city_empty";
	public const string GUILD_WAR_OUT_OF_TIME= "guild_war_out_of_time";
	public const string GUILD_WAR_NO_ATTACK_TARGET= "guild_war_no_attack_target";
	public const string GUILD_WAR_NO_DEFEND_TARGET= "guild_war_no_defend_target";
	public const string GUILD_WAR_IS_FIGHTING_TIP= "guild_war_is_fighting_tip";
	/// <summary>
	/// The tip keys share "guild_war_tip_" and then name the action and the failure reason.
	/// </summary>
	public const string GUILD_WAR_TIP_ATTACK_GUARD_FAIL_COOL_DOWN_TIME= "guild_war_tip_attack_guard_fail_cool_down_time";
	public const string GUILD_WAR_TIP_RETREAT_GUARD_FAIL_FIGHTING= "guild_war_tip_retreat_guard_fail_fighting";
	public const string GUILD_WAR_TIP_SET_GUARD_FAIL_SLOT_FULL= "guild_war_tip_set_guard_fail_slot_full";
	public const string GUILD_WAR_TIP_SET_GUARD_FAIL_NOT_MY_TOWER= "guild_war_tip_set_guard_fail_not_my_tower";
	public const string GUILD_WAR_TIP_ATTACK_GUARD_FAIL_NO_DEFENDER= "guild_war_tip_attack_guard_fail_no_defender";
	/// <summary>
	/// The join-fail keys differ in their middle words, "join_fail" against "join_battle_fail".
	/// </summary>
	public const string GUILD_WAR_JOIN_FAIL_NO_GUILD= "guild_war_join_fail_no_guild";
	public const string GUILD_WAR_JOIN_BATTLE_FAIL_NO_CASTLE= "guild_war_join_battle_fail_no_castle";
	
	
	/// <summary>
	/// The declare-war refusal keys from here share "guild_war_can_not_declare_war_", except the
	/// has-guard and select-castle keys.
	/// </summary>
	public const string GUILD_WAR_HAS_GUARD_IN_OTHER_CASTLE= "guild_war_has_guard_in_other_castle";
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_NOT_LEADER= "guild_war_can_not_declare_war_not_leader";
	public const string GUILD_WAR_SELECT_CASTLE_TO_DECLARE_WAR= "guild_war_select_castle_to_declare_war";
	
	/// <summary>
	/// Level-one, beside, one-time, low-level and top-level are the five refusal reasons, each a
	/// distinct suffix.
	/// </summary>
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_LEVEL_ONE= "guild_war_can_not_declare_war_level_one";
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_BESIDE= "guild_war_can_not_declare_war_beside"; 
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_ONE_TIME= "guild_war_can_not_declare_war_one_time";
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_LOW_LEVEL= "guild_war_can_not_declare_war_low_level";
	public const string GUILD_WAR_CAN_NOT_DECLARE_WAR_TOP_LEVEL= "guild_war_can_not_declare_war_top_level";
	/// <summary>
	/// The value keeps "traget" as spelled.
	/// </summary>
	public const string GUILD_WAR_NO_TRAGET= "guild_war_no_traget";
	
	/// <summary>
	/// The battle-field keys share "guild_war_battle_field_"; attack-fail and retreat-fail both end
	/// "_no_roles".
	/// </summary>
	public const string GUILD_WAR_BATTLE_FIELD_ATTACK_FAIL_NO_ROLES= "guild_war_battle_field_attack_fail_no_roles";
	public const string GUILD_WAR_BATTLE_FIELD_ATTACK_FAIL_UNDER_ATTACK= "guild_war_battle_field_attack_fail_under_attack";
	public const string GUILD_WAR_BATTLE_FIELD_RETREAT_FAIL_NO_ROLES= "guild_war_battle_field_retreat_fail_no_roles";
	public const string GUILD_WAR_BATTLE_FIELD_NO_ATTACKER= "guild_war_battle_field_no_attacker";
	public const string GUILD_WAR_BATTLE_FIELD_NO_DEFENDER= "guild_war_battle_field_no_defender";
	/// <summary>
	/// "guild_war_command_attack" is a prefix of "guild_war_command_attack_tower" above.
	/// </summary>
	public const string GUILD_WAR_COMMAND_ATTACK= "guild_war_command_attack";
	
	public const string GUILD_WAR_COMMAND_DEFEND= "guild_war_command_defend";
	public const string GUILD_WAR_MAP_COMMAND_FAIL_NOT_LEADER= "guild_war_map_command_fail_not_leader";
	public const string GUILD_WAR_TOWER_EMPTY= "guild_war_tower_empty";
	/// <summary>
	/// The battle-over keys pair attack or defend with win or lose, and all share
	/// "guild_war_battle_over_".
	/// </summary>
	public const string GUILD_WAR_BATTLE_OVER_ATTACK_WIN= "guild_war_battle_over_attack_win";
	public const string GUILD_WAR_BATTLE_OVER_ATTACK_LOSE= "guild_war_battle_over_attack_lose";
	public const string GUILD_WAR_BATTLE_OVER_DEFEND_WIN= "guild_war_battle_over_defend_win";
	public const string GUILD_WAR_BATTLE_OVER_DEFEND_LOSE= "guild_war_battle_over_defend_lose";
	
	//title
	public const string STR_TITLE_TYPE_INFO_PANEL_TITLE= "title_type_info_panel_title";
	
	/// <summary>
	/// The title-privilage keys keep "privilage" and share "title_privilage_";
	/// "title_privilage_level" is a prefix of the not-active key.
	/// </summary>
	public const string STR_TITLE_PRIVILAGE_LEVEL = "title_privilage_level";
	public const string STR_TITLE_PRIVILAGE_LEVEL_NOT_ACTIVE= "title_privilage_level_not_active";				//未点亮
	public const string STR_TITLE_PRIVILAGE_TITLE_NOT_ENOUGH= "title_privilage_title_not_enough";
	
	
	/// <summary>
	/// The condition not-enough and condition title keys share "title_privilage_condition_".
	/// </summary>
	public const string STR_TITLE_PRIVILAGE_CONDITION_NOT_ENOUGH= "title_privilage_condition_not_enough";	
	public const string STR_TITLE_PRIVILAGE_MAX_LEVEL= "title_privilage_max_level";	//已获最高
	public const string STR_TITLE_PRIVILAGE_UNLOCK_INFO= "title_privilage_unlock_info";	//军团要求
	
	/// <summary>
	/// The active and upgrade tips differ only in their last word.
	/// </summary>
	public const string STR_TITLE_PRIVILAGE_TIP_ACTIVE= "title_privilage_tip_active";	//证章达到*级，可点亮*属性加成，可获得加工等级
	public const string STR_TITLE_PRIVILAGE_TIP_UPGRADE= "title_privilage_tip_upgrade";	//证章达到*级，可点亮*属性加成升至*级，可获得加工等级
	/// <summary>
	/// The by-active and by-upgrade titles share "title_privilage_title_by_".
	/// </summary>
	public const string STR_TITLE_PRIVILAGE_TITLE_BY_ACTIVE= "title_privilage_title_by_active";				//属性加成*%s
	public const string STR_TITLE_PRIVILAGE_TITLE_BY_UPGRADE= "title_privilage_title_by_upgrade";				//属性加成*%s→*%s
	public const string STR_TITLE_PRIVILAGE_CONDITION_TITLE= "title_privilage_condition_title";				//官职要求
	
	
	/// <summary>
	/// "title_item_amount" shares only "title_" with the privilage keys.
	/// </summary>
	public const string STR_TITLE_ITEM_AMOUNT= "title_item_amount";													//X枚
	
	/// <summary>
	/// Prefix "role_aptitude_"; no numbered siblings are declared.
	/// </summary>
	public const string STR_ROLE_APTITUDE_BASE= "role_aptitude_";
	
	/// <summary>
	/// The constants say BTN_NAME_n, but the values are "hud_fail_remind_btn_" plus n, without
	/// "name".
	/// </summary>
	public const string STR_HUD_FAIL_REMIND_BTN_NAME_1= "hud_fail_remind_btn_1";
	public const string STR_HUD_FAIL_REMIND_BTN_NAME_2= "hud_fail_remind_btn_2";  //培养
	/// <summary>
	/// Content 1 to 3 are "hud_fail_remind_content_" plus a digit.
	/// </summary>
	public const string STR_HUD_FAIL_REMIND_CONTENT_1= "hud_fail_remind_content_1";
	public const string STR_HUD_FAIL_REMIND_CONTENT_2= "hud_fail_remind_content_2";
	public const string STR_HUD_FAIL_REMIND_CONTENT_3= "hud_fail_remind_content_3";  //你尚未完成本节剧情，战力仍较弱，请返回主页通过切磋或培养武将
	/// <summary>
	/// "hud_fail_remind_arena_no_times" stands outside both numbered sets.
	/// </summary>
	public const string STR_HUD_FAIL_REMIND_ARENA_NO_TIMES= "hud_fail_remind_arena_no_times";  //战力仍较弱，你今天已经无竞技场次数了！
	
	/// <summary>
	/// Corp and player titles for res boss share "corp_score_by_res_boss_".
	/// </summary>
	public const string STR_CORP_SCORE_BY_RES_BOSS_CORP_TITLE= "corp_score_by_res_boss_corp_title";				//本公会在此次boss活动中积分排行
	public const string STR_CORP_SCORE_BY_RES_BOSS_PLAYER_TITLE= "corp_score_by_res_boss_player_title";		//主公个人在此次boss活动中积分排行
	
	/// <summary>
	/// The corp-battle titles mirror the res-boss ones, with "corp_battle_" in place of
	/// "res_boss_".
	/// </summary>
	public const string STR_CORP_SCORE_BY_CORP_BATTLE_CORP_TITLE= "corp_score_by_corp_battle_corp_title";		//本公会在此次战斗中积分排行
	public const string STR_CORP_SCORE_BY_CORP_BATTLE_PLAYER_TITLE= "corp_score_by_corp_battle_player_title";	//主公个人在此次战斗中积分排行
	
	/// <summary>
	/// The values mix case, "family_joinDelate_ok"; a case-sensitive match needs the capital D
	/// kept.
	/// </summary>
	public const string FAMILY_JOINDELATE_OK= "family_joinDelate_ok";	//家族成员申请延期成功
	/// <summary>
	/// The value ends "acllOf", with a capital O, spelled as shown.
	/// </summary>
	public const string FAMILY_JOINDELATE_ACLLOF= "family_joinDelate_acllOf";	//公会成员申请取消延期成功
	
	/// <summary>
	/// "family_joinDelate_captain_tip" shares "family_joinDelate_" with the two keys above.
	/// </summary>
	public const string FAMILY_JOINDELATE_CAPTAIN_TIP= "family_joinDelate_captain_tip";	//公会长6才可以延期申请取消延期
	public const string FAMILY_DELATE_HELP= "family_delate_help";
	
	/// <summary>
	/// The constants say ALEWADY, but the values spell "already": "family_already_joinDelate" and
	/// "family_already_calloffDelate".
	/// </summary>
	public const string FAMILY_ALEWADY_JOINDELATE= "family_already_joinDelate";
	
	public const string FAMILY_ALEWADY_CALLOFFELATE=  "family_already_calloffDelate";	//已经取消
	
	/// <summary>
	/// "family_under_txt_tip" shares only "family_" with its neighbors.
	/// </summary>
	public const string FAMILY_UNDER_TXT_TIP= "family_under_txt_tip";	//以上为延期申请期截止日期

	
	/// <summary>
	/// Begins "str_fight_hud_", unlike the camelCase "fightHUD" keys earlier.
	/// </summary>
	public const string STR_FIGHT_HUD_DEFEND_STEP_TIP= "str_fight_hud_defend_step_tip";	//八卦迷阵关卡不可选中武将

    //功能开放
    public const string NEW_FUN = "new_fun";

    //extraduplicate
    public const string DUPLICATE_BUY_FIGHT_TIMES= "duplicate_buy_fight_times";	//达到VIP后可以购买通关关卡次数。
    /// <summary>
    /// DUPLICATE_BUY_FIGHT_TIMES on the line above is "duplicate_buy_fight_times", a prefix of the
    /// essence variant declared much earlier, so a StartsWith test on it accepts both.
    /// </summary>
    public const string DUPLICATE_BUY_TIPS = "duplicate_buy_tips"; //每%s天xxx体力上限体力
    /// <summary>
    /// A prefix despite lacking BASE in its name: "duplicate_chapter_num_" plus 3 gives
    /// "duplicate_chapter_num_3". DUPLICATE_CHAPTER_INDEX_NUM is a separate complete key.
    /// </summary>
    public const string DUPLICATE_CHAPTER_NUM = "duplicate_chapter_num_";
    /// <summary>
    /// The normal and exception wipe-finish keys share "duplicate_wipe_finish_".
    /// </summary>
    public const string DUPLICATE_WIPE_FINISH_NORMAL = "duplicate_wipe_finish_normal"; //恭喜您第x章全部扫荡完毕
    public const string DUPLICATE_WIPE_FINISH_EXCEPTION = "duplicate_wipe_finish_exception"; ///您遇到了未知的问题，请重启游戏
    /// <summary>
    /// "duplicate_lock_tips" is a complete key.
    /// </summary>
    public const string DUPLICATE_LOCK_TIPS = "duplicate_lock_tips"; ///您的当前进度已锁定，请前往下一章节
}
