using System;

namespace Network
{
    /// <summary>
    /// Message identifiers sent to and read from the game server. Members without an initializer
    /// take the previous value plus one, so inserting, removing or reordering an entry shifts every
    /// later implicit value and breaks agreement with the server.
    /// </summary>
    enum MSGID_TYPE
    {
        /// <summary>
        /// MSG_BASE is 1000, so MSG_LOGIN is 1001 and MSG_PLAYER_MAP_OPT is 1009 (CMsgPlayerMapOpt
        /// sends 1009); the next explicit value, 1011, leaves 1010 unused.
        /// </summary>
        MSG_BASE = 1000,   //基础
        MSG_LOGIN, //登陆请求
        MSG_PLAYER_INFO, //玩家状态信息
        MSG_GENERALS_LIST, //玩家武将信息
        MSG_GENERALS_OPT, //玩家武将信息的延伸操作
        MSG_ITEM, //玩家背包物品
        MSG_ITEM_LIST_INFO, //玩家背包物品列表
        MSG_PLAYER_MOVE, //玩家移动
        MSG_MAP_PLAYER_LIST, //地图玩家信息
        MSG_PLAYER_MAP_OPT, //玩家地图操作信息
        /// <summary>
        /// Pinned to 1011, one past the implicit sequence (which ends at 1009); an entry added above
        /// takes 1010, and a second one would collide with this value.
        /// </summary>
        MSG_ACTION = 1011, //Action
        MSG_DUPLICATE_OPT,
        MSG_QUERY_DUPLICATE_STAR, //查询副本星级信息
        MSG_PLAYER_ATTRIB_CHANGE, //玩家属性变化
        MSG_ARENA_RANK_OPT, //竞技场
        MSG_ARENA_RANK, //竞技场排名列表
        MSG_ARENA_RANK_REC, //竞技场排名变化
        MSG_REFRESH_ARENA_RANK, //刷新竞技场排名
        MSG_USER_CD_TIME_OPT, //通用CD时间
        MSG_FUN_OPEN, //功能开启
        MSG_AWARD_PRIZE, //奖励道具信息

        /// <summary>
        /// The implicit count continues from MSG_AWARD_PRIZE at 1021, so this entry is 1022.
        /// </summary>
        MSG_BOSS_OPT, //世界BOSS
        MSG_BOSS_DAMAGE_LIST, //伤害列表
        MSG_BOSS_DETAIL_DAMAGE, //详细伤害列表
        MSG_DUPLICATE_TEAM_OPT, //组队系统
        MSG_ITEM_BATCH_OPT, //玩家道具批量操作
        MSG_AWARD_COMMON_PRIZE, //奖励通用道具
        MSG_QUERY_DUPLICATE_INVITATE, //查询副本邀请
        MSG_QUERY_DUPLICATE_TEAM_MEMBER, //查询副本队员数据
        MSG_QUERY_GENERALS_FORCE, //查询武将战力
        MSG_NEW_GUIDE_OPT, //新手引导
        MSG_NEW_GUIDE_PROCESS_OPT, //新手引导进度操作
        MSG_MAN_ZU_OPT, //满足需求
        MSG_BGMZ_OPT, //不满足需求
        //占城战
        MSG_OCCUPY_CITY_OPT, //城池战
        MSG_OCCUPY_CITY_GENERALS_OPT, //城池战副将操作
        MSG_CITY_LIST, //城池信息列表
        //世界BOSS
        MSG_WORLD_BOSS_OPT, //世界Boss
        MSG_WORLD_BOSS_DAMAGE_LIST, //世界Boss
        MSG_WORLD_BOSS_OVER_INFO, //世界Boss结束时的最高个人伤害与最终一击

        MSG_TITLE, //称号
        MSG_WORLD_PRIZE_OPT, //通天塔

        MSG_QUERY_LUCKY_DRAW_LOG, //查询抽卡记录

        MSG_GIFT_CODE, //礼包码

        MSG_TIP_STR_INFO, //文字提示协议

        MSG_TOP_PLAYER_SHOW, //登录页面显示

        MSG_MOUNT, //坐骑
        MSG_SET_CLIENT_OPT, //设置客户端配置
        MSG_CHANGE_NAME, //改名
        MSG_CITY_PLAYER_DAMAGE_LIST, //城池战个人伤害统计
        MSG_CITY_PREFECT_OPT, //城池战最后胜利者&最高连胜者
        MSG_REGISTER, //注册

        /// <summary>
        /// MSG_QUERY_GENERALS_LEFT_LIFE is 1054 (CMsgQueryGeneralsLeftLife sends 1054) and the
        /// explicit 1056 on MSG_CORPS_BOSS_OPT leaves 1055 unused; a second entry added here would
        /// create a duplicate value.
        /// </summary>
        MSG_QUERY_WORLD_BOSS_LAST_KILLER_INFO, //查询世界Boss最后一击
        MSG_QUERY_GENERALS_LEFT_LIFE, //查询剩余将领血量

        /// <summary>
        /// Explicit 1056 restarts the run; the entries after it count on up to
        /// MSG_CORPS_BATTLE_QUERY_ONCE at 1071 (CMsgCorpsBattleQueryOnce sends 0x042F).
        /// </summary>
        MSG_CORPS_BOSS_OPT = 1056, //工会Boss
        MSG_CORPS_BOSS_DAMAGE_LIST, //工会Boss
        MSG_CORPS_BOSS_OVER_INFO, //工会Boss结束时的最高个人伤害与最终一击

        MSG_QUERY_RED_DOT_INFO,             //查询红点信息
        MSG_QUERY_FRIEND_APPLY_LIST,        //查询好友申请列表

        MSG_CORPS_BATTLE,                   //工会战
        MSG_CORPS_CASTLES_LIST,             //工会战，城堡占领情况
        MSG_CORPS_BATTLE_TOWER_GUARD,       //工会战，箭塔守护者
        MSG_CORPS_BATTLE_GENERALS_OPT,      //工会战武将选择
        MSG_CORPS_BATTLE_SCORE_LIST,        //工会战积分排行
        MSG_CORPS_BATTLE_OVER,              //工会战结束
        MSG_CORPS_BATTLE_TOWER_OWNER_INFO,  //箭塔占领者信息
        MSG_CORPS_BATTLE_PLAYER_SCORE_LIST, //个人在工会中积分排行信息
        MSG_CORPS_BATTLE_REPORT,            //工会战战报

        MSG_RECHARGE_BUY_SUCCESS,           //购买礼包成功

        MSG_CORPS_BATTLE_QUERY_ONCE,       //请求工会战一次简要数据;主要用于开始时,初次拉取

        /// <summary>
        /// From here on, values are explicit and not contiguous; numbers such as 1453, 1455, 1456
        /// and 1467 are skipped, so a new entry must pick its number rather than rely on position.
        /// </summary>
        MSG_LUCKY_DRAW_OPT = 1401,  //抽卡系统
        MSG_STRENGTH_OPT = 1402,  //强化系统
        MSG_CHATSEND = 1403,  //聊天系统
        MSG_CHATBROADCAST = 1404,  //聊天系统
        MSG_GENERALS_ESTABLISH = 1405,  //布阵系统
        MSG_CHAPTER_REWARD = 1406,  //关卡开宝箱系统
        MSG_GENERALS_ATTRIBUTE = 1407,  //武将属性系统
        MSG_GENERALS_FRAGMENT_LIST_INFO = 1408,  //武将碎片系统
        MSG_ITEM_TYPE_COMPOSE = 1409,  //物品合成系统
        MSG_MAIL_OPT = 1410,  //邮件系统的请求应答
        MSG_MAIL_BRIEF_LIST = 1411,  //邮件列表的队列信息
        MSG_MAIL_INFO = 1412,  //邮件详细信息
        MSG_SIGNIN_DAYS = 1413,  //签到信息
        MSG_USER_RELATION_OPT = 1414,  //玩家关系操作
        MSG_QUERY_USER_RELATION = 1415,  //查询玩家关系
        MSG_QUERY_USER_INFO = 1416,  //查询玩家信息
        MSG_QUERY_RANK_REC = 1417,  //查看排行记录
        MSG_TASK_OPT = 1418,  //任务系统
        MSG_QUERY_SIGNIN_DAYS = 1419,  //查询签到天数信息
        MSG_TASK_LIST = 1420,  //任务系统列表头
        MSG_VIP_LEV_REWARD = 1421, //vip等级礼包
        MSG_QUERY_DISPLAY = 1422, //查询活动展示
        MSG_OTHER_GENERALS_INFO = 1423,  //查询他人阵型信息
        MSG_OTHER_PLAYER_INFO = 1424,  //查询他人个人信息
        MSG_TIP_INFO = 1425, //提示信息
        MSG_QUERY_ARMY_INFO = 1426,  //查询军团信息
        MSG_ARMY_OPT = 1427,  //军团操作
        MSG_QUERY_SHOP_ITEM = 1428,  //查询商城物品
        MSG_SHOP_ITEM_OPT = 1429,  //商城操作
        MSG_QUERY_MIN_INFO = 1430, //查询城内信息
        MSG_QUERY_MIN_ITEM = 1431, //查询城内资源
        MSG_MIN_OCCUPY = 1432, //占领城内资源
        MSG_QUERY_USER_RECHARGE = 1433, //查询玩家充值信息
        MSG_QUERY_ACTIVITY = 1434, //查询活动信息
        MSG_ACTIVITY_OPT = 1435, //活动操作
        MSG_QUERY_CORPS = 1436, //查询军团信息
        MSG_CORPS_OPT = 1437, //军团操作
        MSG_CORPS_APPLY_OPT = 1438, //军团申请操作
        MSG_QUERY_CORPS_MEMBER_DETAIL = 1439, //查询某个成员详细信息
        MSG_QUERY_GENERALS_ATTR = 1440, //查询阵型武将的属性
        MSG_QUERY_TREASURE_CHART_INFO = 1441, //查询寻宝排行榜信息
        MSG_QUERY_ARENA_KERNEL = 1442, //查询竞技场折损血值
        MSG_MAIL_SEND = 1443, //发送邮件
        MSG_QUERY_CITY_TASK = 1444, //查询功城令任务
        MSG_QUERY_CITY_TASK_PROCESS = 1445, //查询功城令任务进度
        MSG_QUERY_USER_TRADE_INFO = 1446, //查询玩家买卖信息
        MSG_USER_TRADE_OPT = 1447, //玩家买卖操作
        MSG_QUERY_DRUNKERY_INFO = 1448, //查询喝酒信息
        MSG_DRUNKERY_OPT = 1449, //喝酒操作
        MSG_TREASURE_CHALLENGE_OPT = 1450, //寻宝历练操作
        MSG_COMMON_FUNUSER = 1451, //前往其他功能模块之后返回的通用结构
        MSG_QUERY_ARMY_SCIENCE_INFO = 1452, //军团科技信息
        MSG_QUERY_USER_ACHIEVEMENT = 1454, //查询玩家成就
        MSG_QUERY_CHAPTER_INFO = 1457, //查询关卡信息
        MSG_MAIL_ONE_KEY_INFO = 1458, //一键获得邮件附件
        MSG_QUERY_CORPS_APPLY = 1459, //查询公会申请列表
        MSG_QUERY_CORPS_LOG = 1460, //查询公会日志
        MSG_QUERY_RECOMMEND = 1461, //（查询好友列表）
        MSG_QUERY_USER_BUY_ITEM = 1462, //查询玩家已购物品
        MSG_QUERY_GENERALS_ROLE_SKIN = 1463, //查询武将装备的皮肤
        MSG_QUERY_PHALANX = 1464, //查询武阵信息
        MSG_MYSTERY_SHOP_OPT = 1465, //神秘商店
        MSG_ITEM_TYPE_COMPOSE_FAIL = 1466, //物品合成突破失败掉落
        MSG_ITEM_WASH_OPT = 1468, //物品洗练操作
        MSG_QUERY_ACTIVE_START_TIME = 1469, //查询活动的开始时间
        MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO = 1470, //查询其他玩家的远征面板
        MSG_TREASURE_TYPE_COMPOSE = 1471, //寻宝升阶
        MSG_QUERY_PHALANX_FORCE = 1472, //查询武阵战力
        MSG_CORPS_FIRE_AWARD = 1474, //公会燃放奖励
        MSG_MIN_PLAYER_LIST = 1475, //查看城内玩家列表
        MSG_MIN_REVENGE_PLAYER_LIST = 1476, //查找可复仇玩家
        MSG_CORPS_INVITE_APPLY = 1478, //公会邀请与申请
        MSG_QUERY_USER_GET_BACK_AWARD = 1479, //查询玩家找回领取奖励列表
        MSG_USER_GET_BACK_AWARD_OPT = 1480, //玩家找回领取奖励
        MSG_CORPS_RESOURCE_OPT = 1481, //公会资源操作
        MSG_QUERY_USER_CORPS_RESOURCE = 1482, //查询玩家公会资源
        MSG_QUERY_CORPS_RESOURCE = 1483, //查询公会资源
        MSG_QUERY_USER_CORPS_RESOURCE_RANK = 1484, //查询玩家公会资源排行
        MSG_QUERY_CORPS_RESOURCE_RANK = 1485, //查询公会资源排行
        MSG_QUERY_CORPS_RESOURCE_CAN_FIGHT = 1486, //查询公会资源可挑战
        MSG_QUERY_CONFIG = 1487, //查询model_redis配置
        MSG_QUERY_TITLE_RIGHT_EXTENSION = 1488, //查询称号属性加成
        MSG_TITLE_RIGHT_EXTENSION_OPT = 1489, //称号属性加成操作
        MSG_QUERY_DRUNKERY_RANK = 1490, //查询聚贤堂排行榜
        /// <summary>
        /// The block jumps from 1490 to 1500.
        /// </summary>
        MSG_MONEY_BUY = 1500, //铜钱购买
        MSG_EMONEY_DRAW = 1501, //元宝抽奖
        MSG_HONOR = 1502, //荣誉系统,如际遇之战这种
        MSG_GOLDHEART = 1503, //系统订阅
        MSG_TALENT = 1504, //天赋系统
        MSG_QUERY_ARTIFACT = 1505, //查询法宝
        MSG_ARTIFACT_OPT = 1506, //法宝操作
        MSG_QUERY_NEW_SERVER_SHOP = 1507, //查询新服七天商城
        MSG_LEAGUE_ESTABLISH = 1508, //设置国家
        MSG_LEAGUE = 1509, //获取类似天梯的数据
        MSG_LEAGUE_RIVALS = 1510, //获取竞争对手
        MSG_LEAGUE_MATCH_RIVAL = 1511, //匹配对手
        MSG_LEAGUE_BATTLE_RESULT = 1512, //战斗结果
        MSG_LEAGUE_HISTORY_RESPONSE = 1513, //返回战报请求
        MSG_LEAGUE_BASE_INFO = 1514, //获取玩家4个基础属性
        MSG_ITEM_REAL = 1515, //实时物品信息，掉落物品包括元宝等实时显示的信息
        MSG_ITEM_REAL_RESPONSE = 1516, //实时物品信息，掉落物品包括元宝等实时显示的信息
        MSG_MONSTER_EVENT = 1517, //初始化野怪
        MSG_MONSTER_LST = 1518, //获取野怪列表
        MSG_FIGHT_WORLD_MONSTER = 1519, //攻击野怪
        MSG_ACTIVITY_LOTTERY = 1520, //活动抽奖请求
        MSG_ACTIVITY_LOTTERY_QUERY = 1521, //拉取抽奖信息
        MSG_RED_BAG = 1522, //发红包请求
        MSG_RED_BAG_MINE_RESPONSE = 1523, //个人红包信息,个人自己的发红包与抢红包,查询
        MSG_RED_BAG_CORPS_RESPONSE = 1524, //公会红包信息
        MSG_RED_BAG_SPLIT_LST = 1525, //发红包分配信息
        MSG_CORPS_AUCTION = 1526, //公会竞拍信息
        MSG_CORPS_AUCTION_ITEM_LST = 1527, //拉取竞拍物品列表
        MSG_CORPS_AUCTION_LOG_LST = 1528, //公会拍卖日志列表请求
        MSG_LAST_ARENA_FAIL = 1529, //上次竞技场失败信息
        MSG_CITY_BATTLE_NOTIFY = 1530, //收到当前是否占城状态

        /// <summary>
        /// Battle messages occupy the 2000 range; 2007 is skipped.
        /// </summary>
        MSG_BATTLE_BASE = 2000, //基础消息
        MSG_SINGLE_BATTLE_MSG = 2001, //单挑消息控制消息
        MSG_BATTLE_CHECK_MSG = 2002, //战斗结果验证消息
        MSG_BATTLE_NORMAL_ATTACK = 2003, //普通攻击结果同步消息
        MSG_BATTLE_SKILL_ATTACK = 2004, //技能攻击结果同步消息
        MSG_BATTLE_STATUS = 2005, //战斗发送Buff状态
        MSG_BATTLE_OTHER_OPT = 2006, //其他属性改变
        MSG_BATTLE_TIME_CHECK_MSG = 2008, //时间校验消息
        /// <summary>
        /// Set well apart from the rest of the battle range at 2100.
        /// </summary>
        MSG_BATTLE_CARRY = 2100, //用于携带PVE消息用,副本消息用
    }

    /// <summary>
    ///  网络连结状况
    /// </summary>
    public enum NET_STATUS
    {
        /// <summary>
        /// Connection states; the numbers are explicit, so reordering the members does not change
        /// their values.
        /// </summary>
        NOCNNT = 0,
        CONNETING = 1,
        CONNETDONE = 2,
        CONNTED = 3,
        DISCONNT = 4,
        CONNTFAIL = 5,
        CLOSING = 6,//正在关闭
    }

    /// <summary>
    /// 网络通信结果
    /// </summary>
    public enum NET_RESULT
    {
        /// <summary>
        /// TIMEOUT is 0, so a default or zero-initialized NET_RESULT reads as a timeout rather than
        /// as success.
        /// </summary>
        TIMEOUT = 0, //通信超时
        SUCC = 1, //通信成功
        FAILED = 2, //通信失败
        UNKNOW = 3, //未知的返回值
    }
}
