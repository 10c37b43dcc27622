/// <summary>
/// Gives integer ids to the game's UI panels as compile-time constants, grouped loosely by numeric
/// range: 0 for no panel, the 1000s for main-city, fight, loading and early feature panels, 1500 to
/// 1636 for feature panels, 2000 and the 3000s for small sets, the 6000s for common dialogs and
/// later features, and 6200 upward for battlefield panels. The class holds no state and no methods;
/// callers pass or compare these values to pick a panel. Because every member is const, C# copies
/// each value into every assembly that references it at compile time, so renumbering requires
/// rebuilding those callers. No two constants share a value, so each id maps back to exactly one
/// name.
/// </summary>
public class CUIIDDefine
{
    //none ui
    public const int UI_NONE_ID = 0;

    //主城相关的UI ID
    public const int UI_MAIN_HUD_MAIN_PANEL_ID = 1000;
    /// <summary>
    /// The top bar and background ids follow 1000 directly, and the run continues without gaps up
    /// to loading at 1007; a new main-city panel has to take a number from 1008 to 1049 to stay
    /// clear of the 1050 avatar block.
    /// </summary>
    public const int UI_MAIN_HUD_MAIN_TOP_PANEL_ID = 1001;
    public const int UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID = 1002;

    //战斗时主HUD UI
    public const int UI_FIGHT_HUD_MAIN_PANEL_ID = 1003;   // 战斗主ui

	//小地图
	public const int UI_MIN_HUD_MAIN_PANEL_ID = 1004;

	//家族主ui
	public const int UI_FAMILY_HUD_MAIN_PANEL = 1005;

    //战场主ui
    public const int UI_GUILD_WAR_HUD_MAIN_PANEL = 1006;

    //loading
    public const int UI_COMMON_PANEL_LOADING_PANEL_ID = 1007;

    //玩家头像
    public const int UI_ROLE_AVATAR_PANEL_ID = 1050;
    /// <summary>
    /// Exit-game shares the 1050 block with the avatar panel; 1052 to 1099 are unused.
    /// </summary>
    public const int UI_EXIT_GAME_PANEL_ID = 1051;

    //副本关卡
    public const int UI_DUPLICATE_PANEL_ID = 1100;

    //武将列表
    public const int UI_ROLE_LIST_PANEL_ID = 1101;
    /// <summary>
    /// The ids 1101 to 1107 are consecutive, so a new panel in this group needs 1108 or 1109, which
    /// are unused.
    /// </summary>
    public const int UI_ROLE_INFO_PANEL_ID = 1102;
    public const int UI_LOTTERY_GENERAL_PANEL_ID = 1103;
    public const int UI_LOTTERY_EQUIP_PANEL_ID = 1104;
    public const int UI_SIGN_CONTINUE_DAYS_PANEL_ID = 1105;
    public const int UI_SIGN_MONTH_PANEL_ID = 1106;
    public const int UI_PLAYER_LEVEL_UP_PANEL_ID = 1107;

    // 装备
    public const int UI_EQUIP_PANEL_ID = 1110;

    //boss
    public const int UI_BOSS_PANEL_ID = 1112;

    /// <summary>
    /// The rank page takes 1113, right after the boss panel at 1112; 1111 is unused.
    /// </summary>
    public const int UI_BOSS_DAMAGE_RANK_PANEL_ID = 1113; //BOSS排行榜页面

    public const int UI_TEAM_BOSS_PANEL_ID = 1114;

    //签到
    public const int UI_SIGN_PANEL_ID = 1115;
    //世界BOSS
    public const int UI_WORLD_BOSS_PANEL_ID = 1116;
    //军团BOSS
    public const int UI_CORP_BOSS_PANEL_ID = 1117;
    /// <summary>
    /// The ids 1112 to 1128 run without gaps, so the next free id in this block is 1129.
    /// </summary>
    public const int UI_CONTINUE_LOGIN_PANEL_ID = 1118;
    public const int UI_FIRST_CHARGE_PANEL_ID = 1119;
    public const int UI_DUPLICATE_INFO_PANEL_ID = 1120;

    public const int UI_CHANGE_GENERAL_SKIN = 1121;
    public const int UI_GENERAL_SHOP_PANEL_ID = 1122;
    
    /// <summary>
    /// This name has no _ID suffix, yet it is an ordinary id in the same run as its neighbours; the
    /// suffix carries no meaning in this class.
    /// </summary>
    public const int UI_COMMON_NORMAL_BUY_PANEL = 1123;//打开购买面板

    public const int UI_HONOR_PANEL_ID = 1124;
    public const int UI_HONOR_BUY_PANEL_ID = 1125;


    public const int UI_BAG_PANEL_ID = 1126;
    public const int UI_SELL_PANEL_ID = 1127;

    public const int UI_LOTTERY_EQUIP_EXTREME_PANEL_ID = 1128;


    /// <summary>
    /// The 1500 block starts here; 1502, 1504, 1513, 1525, 1527, 1529, 1532, 1536, 1543, 1545,
    /// 1548, 1551 and 1569 are skipped and free.
    /// </summary>
    public const int UI_ROLE_SKILL_TIPS_PANEL = 1500; //武将技能

    // 玩家属性
    public const int UI_PLAYER_OPTION_PANEL = 1501; //玩家

    public const int UI_ROLE_UPDATE_STAR_PANEL = 1503; // 武将升星

    /// <summary>
    /// UI_EQUIP_STRENGTHEN_PANEL further down carries 1610 under the same label; the two values are
    /// not interchangeable, so code must use the constant the receiving panel expects.
    /// </summary>
    public const int UI_EQ_STRENGTH_PANEL = 1505; // 装备强化

    /// <summary>
    /// Likewise, UI_EQUIP_UPGRADE_STAR_PANEL holds 1611 under the same label, so the two
    /// star-upgrade ids differ.
    /// </summary>
    public const int UI_EQ_UPDATE_STAR_PANEL = 1506; // 装备升星

    public const int UI_MAIL_MAIN_PANEL = 1507;
	public const int UI_FRIEND_PANEL = 1508;
	public const int UI_RANK_PANEL = 1509;
	public const int UI_VIP_MAIN_PANEL = 1510; //  VIP
	public const int UI_DAY_TASK_PANEL = 1511; //  DAY TASK
	public const int UI_OTHER_PALYER_PANEL = 1512; //其他玩家  
    public const int UI_COMM_AWARD_PANEL = 1514; //通用奖励界面
    public const int UI_ITEM_INFO_PANEL = 1515; //道具详情
    public const int UI_BOX_AWARD_PANEL = 1516; // 宝箱看详情
    public const int UI_ROLE_MARRIAGE_PANEL = 1517;
    public const int UI_ROLE_MILITRAY_PANEL = 1518;

    public const int UI_ARENA_PANEL = 1519;//竞技场界面

    public const int UI_SHOP_MAIN_PANEL = 1520; // 商店
    public const int UI_COMM_TEXT_TIPS_PANEL = 1521; // 提示框
    public const int UI_ACTION_TASK_PANEL = 1522;//支线任务
    public const int UI_PROACTIVE_BUY_PANEL_ID = 1523;//主动购买
    public const int UI_ACTION_TASK_TALK_PANEL = 1524; //对话

    public const int UI_ACTION_TASK_COLLECT_PANEL = 1526; //采集面板1526

    public const int UI_MYSTERIOUS_STORE_PANEL = 1528; //神秘商店面板

    public const int UI_GAME_ACTIVE_PANEL = 1530; //游戏活动面板

    public const int UI_OPERATE_ACTIVE_PANEL = 1531; //运营活动面板


    public const int UI_CORP_MAIN_PANEL = 1533; //军团主界面
    public const int UI_ROLE_TRANSFER_PANEL = 1534; //武将传承面板
    public const int UI_ROLE_TRANSFER_SUCCESS_PANEL = 1535; //武将传承成功面板

    public const int UI_MILITRAY_DUPLICATE_MAIN_PANEL = 1537;
    public const int UI_ROLE_VIEW_PANEL_ID = 1538;
    public const int UI_MILITRAY_EXP_EXCHANGE_PANEL = 1539;
    public const int UI_FUN_OPEN_PANEL = 1540;
    public const int UI_MAP_EVENT_TIP_PANEL = 1541;

    public const int UI_MAP_RUMOUR_PANEL = 1542;

    public const int UI_CITY_MAIN_PANEL = 1544;
    public const int UI_BATTLE_ROLE_SELECT_PANEL = 1546; //战斗出战武将选择
    public const int UI_BIG_MAP_PANEL = 1547;

    public const int UI_CITY_TASK_PUBLISH_PANEL = 1549; //发布任务面板

    public const int UI_ACTION_TASK_QUESTION_PANEL = 1550; //任务1问答

    public const int UI_CITY_TRADE_PANEL = 1552; //城池通商面板
    public const int UI_ARTIFACT_PANEL = 1553;//神兵面板

    public const int UI_NMRQ_ACTIVE_PANEL = 1554; //南蛮入侵面板
    public const int UI_CITY_PUB_PANEL = 1555; //城池酒馆面板
    public const int UI_TREASURE_ACTIVE_PANEL = 1556; //世界藏宝图面板
    public const int UI_CORP_JOIN_PANEL = 1557; //军团加入面板
    public const int UI_CORP_CREATE_PANEL = 1558; //军团创建面板

    /// <summary>
    /// Buying has several separate ids: 1123, 1559, 1573, 1625 and 6109. Choosing the wrong one
    /// selects a different panel.
    /// </summary>
    public const int UI_COMMON_BUY_TIMES_PANEL = 1559; //公共购买面板
    public const int UI_COMMON_SIMPLE_TIP_PANEL = 1560; //通用提示
    public const int UI_COMMON_HELP_PANEL = 1561; //通用帮助
    public const int UI_COMMON_CLEAR_CD_TIME_PANEL = 1562; //通用清理
	public const int UI_COMMON_FIGHT_TIP_PANEL = 1563; //通用提示战力
	public const int UI_COMMON_COST_PANEL = 1564;
	public const int UI_COMMON_FORCE_PANEL = 1565; // 通用总战力面板
	public const int UI_RECHANGE_PANEL = 1566;
	public const int UI_PAY_PANEL = 1567;
	public const int UI_CORP_SUB_DONATION_PANEL = 1568; //起兵镇压

	public const int UI_CORP_SUB_HISTORY_INFO_PANEL = 1570; //战况战报

	public const int UI_CORP_SUB_MANAGE_PANEL = 1571; //管理界面

	public const int UI_ROLE_BIOGRAPHY_PANEL = 1572;// 武将

	public const int UI_COMMON_MULTIPLE_BUY_PANEL = 1573; //多个物品购买界面
	public const int UI_COMMON_TALK_DIALOG_PANEL = 1574;//普通talk界面

    public const int UI_COMMON_ITEM_EXCHANGE_PANEL = 1575; //材料兑换1575

    //封邑
    public const int UI_TREASURE_MAIN_PANEL_ID = 1600; //界面主页面
    /// <summary>
    /// Unused numbers in the 1600 block are 1603, 1604, 1606, 1617 to 1619, 1624 and 1629.
    /// </summary>
    public const int UI_TREASURE_ITEM_INFO_PANEL_ID = 1601; //领地详情页面
    public const int UI_TALENT_POINT_BUY_PANEL = 1602; //天赋提示

    //爵位市场
    public const int UI_PEERAGE_PANEL = 1605;

    public const int UI_FORCE_RANK_ACTIVE_PANEL = 1607;  //势力战

    public const int UI_PEERAGE_UPGRADE_PANEL = 1608; //爵位升级弹出界面

    public const int UI_PEERAGE_PRIVILEGE_TIP_PANEL = 1609;//特权提示界面

    /// <summary>
    /// The equipment operations 1610 to 1614 are consecutive, so adding one more here means moving
    /// past 1614, and 1615 is already the peerage privilege panel.
    /// </summary>
    public const int UI_EQUIP_STRENGTHEN_PANEL = 1610; //装备强化
    public const int UI_EQUIP_UPGRADE_STAR_PANEL = 1611; //装备升星
    public const int UI_EQUIP_UPGRADE_QUALITY_PANEL = 1612; //装备进阶
    public const int UI_EQUIP_EXP_ITEM_SELECT_PANEL = 1613; //装备经验道具选择
    public const int UI_EQUIP_DOWN_STAR_PANEL = 1614; //装备降星
    public const int UI_PEERAGE_ACTIVE_PRIVILEGE_PANEL = 1615; //爵位激活特权界面

    public const int UI_TREASURE_WASH_TIP_CONFIRM_PANEL = 1616;

    public const int UI_ROLE_UPGRADE_STAR_SUCCESS_PANEL = 1620;//武将升星成功界面
    public const int UI_ROLE_UPGRADE_RANK_SUCCESS_PANEL = 1621;//武将进阶成功界面
    public const int UI_ROLE_PROFRESS_TYPE_PANEL = 1622;//武将进阶属性展示界面
    public const int UI_ROLE_FRAGMENT_EXCHANGE_PANEL = 1623;//武将碎片合成界面
    public const int UI_COMMON_BUY_PANEL = 1625;//通用购买界面

    public const int UI_WORLD_MONSTER_MAP = 1626; //世界野怪地图

    public const int UI_CORP_INVITE_pANEL = 1627;//成员邀请界面
    public const int UI_CORP_RES_BOSS_PANEL = 1628;//资源BOSS界面

    public const int UI_TITLE_MAIN_PANEL = 1630;
    public const int UI_TITLE_RESULE_PANEL = 1631;
    public const int UI_TITLE_PRIVILAGE_PANEL = 1632;
    public const int UI_TITLE_TYPE_INFO_PANEL = 1633;

    public const int UI_FUN_OPEN_DESC_PANEL = 1634; //功能说明

    public const int UI_CORP_BATTLE_SCORE_RANK_PANEL = 1635; //军团战排行界面

	/// <summary>
	/// This id shares its label with UI_FUN_OPEN_DESC_PANEL at 1634 but is a distinct value.
	/// </summary>
	public const int UI_PRIVILEGE_DESC_PANEL = 1636; //功能说明

	//军营
	public const int UI_CITY_BARRACK_PANEL = 2000; // 军营界面

	//武道会
	public const int UI_COIN_BUY_PANEL = 3002; //铜钱购买
	/// <summary>
	/// The section label above names only one panel, but the whole run from 3002 to 3018 sits in
	/// this block; 3000, 3001, 3003, 3005 and 3016 are unused.
	/// </summary>
	public const int UI_GROW_UP_ROAD_PANEL = 3004; //成长之路
	public const int UI_SALARY_PANEL = 3006; // 官员俸禄界面
	public const int UI_MARTIALARTS_PANEL = 3007; // 武道会
	public const int UI_MARTIALARTS_TEAM_PANEL = 3008; // 跨服战队界面
	public const int UI_MARTIALARTS_RECORD_PANEL = 3009; // 历史记录界面
	public const int UI_MARTIALARTS_AWARD_PANLE = 3010; //跨服战队屯出令界面
	public const int UI_MARTIALARTS_RULE_PANEL = 3011; //跨服战队规则界面
	public const int UI_PREVIER_AWARD_PANEL = 3012; //开服福利领取界面
	public const int UI_SEVEN_DAY_CARNIVAL = 3013;  //七日狂欢界面
	public const int UI_LARID_BOX_AWARD_PANEL = 3014; //石榴盒奖品界面
	public const int UI_LARID_BOX_PANEL = 3015; //石榴盒界面


	public const int UI_LUCK_DRAW_CRICLE = 3017; //幸运转盘界面
	public const int UI_AWAKE_BOX_PANEL = 3018; //武魂领取界面

	/// <summary>
	/// The 6000 block leaves 6003, 6007, 6009, 6010, 6012, 6014, 6015, 6018, 6021, 6022, 6027, 6028
	/// and 6035 unused.
	/// </summary>
	public const int UI_COMMON_CONFIRM_ITEM_PANEL_ID = 6000;
	public const int UI_COMMON_CONFIRM_PANEL_ID = 6001;
	public const int UI_CHAT_PANEL = 6002;
	public const int UI_COMMON_TIP_PANEL_ID = 6004;
	public const int UI_STRENGTH_BUY_PANEL_ID = 6005; //购买体力页面
	public const int UI_RECONNECTSERVER_PANEL_ID = 6006; //网络连接界面
	public const int UI_ROLE_FATE_PANEL_ID = 6008;//缘分界面
	public const int UI_FIGHT_PAUSE_PANEL_ID = 6011;
	public const int UI_DRAMA_DIALOG_PANEL_ID = 6013;
	public const int UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID = 6016;
	public const int UI_NEWBIE_GUIDE_PANEL_ID = 6017;
	/// <summary>
	/// The name's spelling must be kept exactly as written wherever it is referenced, since callers
	/// bind to the identifier.
	/// </summary>
	public const int UI_FGIHT_RESULT_PANEL_ID = 6019;
	public const int UI_RED_CLOUD_MOUTAIN_PANEL = 6020;
	public const int UI_FIGHT_REPORT_PANEL_ID = 6023;
	public const int UI_TREASURE_INFO_TIP_PANEL_ID = 6024;
	public const int UI_PLAYER_OPERA_PANEL_ID = 6025;
	public const int UI_FIGHT_DRAMA_PANEL = 6026;
	public const int UI_APPEARANCE_AND_MOUNT_PANEL = 6029;
	public const int UI_PHALANX_PANEL = 6030;
	public const int UI_MOUNT_BUY_PANEL = 6031;

	//擂台赛
	public const int UI_BGMZ_ACTIVE_PANEL_ID = 6032;
	public const int UI_BGMZ_INFO_TIP_PANEL_ID = 6033;
	public const int UI_BGMZ_CHOOSE_PANEL_ID = 6034;
	public const int UI_CITY_MASTER_BATTLE_RANK_PANEL = 6036;
	public const int UI_CITY_MASTER_GOLD_TIP_PANEL = 6037;

	/// <summary>
	/// The 6100 block leaves 6103, 6107, 6108 and 6117 to 6119 unused, and 6120 is its highest
	/// value.
	/// </summary>
	public const int UI_VIP_LEVEL_UP_PANEL = 6100;
    public const int UI_BIG_WORLD_PANEL = 6101;
    public const int UI_PLAYER_CHANGE_NAME = 6102;

    public const int UI_MIN_BAG_PANEL = 6104;

    public const int UI_MIN_REVENGE_PANEL = 6105; //复仇面板
    public const int UI_MIN_ROB_PANEL = 6106; //抢夺面板

    public const int UI_COMMON_MIN_PICK_BUY_PANEL = 6109; //打野购买面板

	public const int UI_FAMILY_SUB_BUY_FIRE_BUFF_PANEL = 6110;
	public const int UI_CORP_CHOOSE_NAME_PANEL = 6111; // 军团选择名字面板

	public const int UI_GUIZHEN_PANEL = 6112;

    //军团拍卖
    public const int UI_CORP_AUCTION_RECORD_PANEL = 6113;//军团拍卖记录面板
    /// <summary>
    /// Despite the UI_COMMON_ prefix, this id sits inside the corps auction run from 6113 to 6116.
    /// </summary>
    public const int UI_COMMON_CORP_AUCTION_CONFIRM_PANEL = 6114;//拍卖确认界面
    public const int UI_CORP_SUB_RED_PACKET_SEND_PANEL = 6115;//红包面板
    public const int UI_CORP_SUB_RED_PACKET_VIEW_PANEL = 6116;//红包查看面板

    public const int UI_LOTTERY_MONEY_PANEL = 6120; //6120




	// 战场
	public const int UI_GUILD_WAR_PANEL = 6200; // 战场地图
    /// <summary>
    /// Battlefield ids run without gaps from 6200 to 6212, so the next free one is 6213.
    /// </summary>
    public const int UI_GUILD_WAR_SUB_TOWER_PANEL = 6201; //雷达
	public const int UI_GUILD_WAR_SUB_ARMY_PANEL = 6202; //主帐

    public const int UI_GUILD_WAR_SUB_GUARD_PANEL = 6203;//防御界面

    public const int UI_GUILD_WAR_SUB_MAP_PANEL = 6204; //地图

    public const int UI_GUILD_WAR_SUB_BATTLE_OVER_PANEL = 6205; //战场胜利界面

    public const int UI_GUILD_WAR_SUB_BATTLE_INFO_PANEL = 6206; //战场军团情况

    public const int UI_GUILD_WAR_SUB_SCOREBOARD_PANEL = 6207; //战场伤害统计

	/// <summary>
	/// This report id belongs to the battlefield run even though its name lacks the GUILD_WAR
	/// prefix, and it is separate from UI_FIGHT_REPORT_PANEL_ID at 6023.
	/// </summary>
	public const int UI_BATTLEREPORT_MIAN_PANLE = 6208; // 战场战报

    public const int UI_GUILD_WAR_AWARD_PANEL = 6209; // 战场结算

    /// <summary>
    /// This battlefield guide id is separate from UI_NEWBIE_GUIDE_PANEL_ID at 6017, so the two
    /// guides are selected by different values.
    /// </summary>
    public const int UI_GUILD_WAR_NEW_BIE = 6210; // 新手引导

    public const int UI_GUILD_WAR_SUB_COMMAND_PANEL = 6211; // 战场指挥界面

    public const int UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL = 6212; // 战场中军帐出征界面

}
