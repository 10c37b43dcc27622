/*
 * Loads item_drop_index.csv into one CItemDropUnitConfig per item type ID and declares numeric
 * drop-source categories and sub-categories. GetItemDropConfig returns the row for an item type.
 * IsShowJumpButton decides from a drop type number whether a jump button applies.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemDropConfig : SingletonConfig<CItemDropConfig>, IConfigLoader
{
    public string strFileName = "item_drop_index.csv";
    /// <summary>
    /// Created in the constructor, so it is not null once an instance exists.
    /// </summary>
    private Dictionary<int, CItemDropUnitConfig> mapItemDrop = null;

    public CItemDropConfig()
    {
        mapItemDrop = new Dictionary<int, CItemDropUnitConfig>();
    }

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        CItemDropConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        // Cleared only after a successful open; rows with a repeated iItemTypeID overwrite earlier
        // ones.
        mapItemDrop.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CItemDropUnitConfig unit = new CItemDropUnitConfig();
            unit.Init(pair.Value);
            if (this.mapItemDrop.ContainsKey(unit.iItemTypeID))
            {
                this.mapItemDrop[unit.iItemTypeID] = unit;
            }
            else
            {
                this.mapItemDrop.Add(unit.iItemTypeID, unit);
            }
        }
    }

    /// <summary>
    /// Top-level drop-source numbers. No member is given 16, and the values from 201 on lie outside
    /// the range IsShowJumpButton accepts.
    /// </summary>
    public enum DROP_TYPE
    {
        LUCK_DRAW_ROLE = 1,         // 武将抽卡
        LUCK_DRAW_EQUIPMENT = 2,    // 装备抽卡
        CHALLENGE = 3,              // 闯荡
        DUPLICATE_NORMAL = 4,       // 普通副本
        DUPLICATE_ESSENCE = 5,      // 精英副本
        WORLD = 6,                  // 世界
        SHOP = 7,                   // 商店
        PAY = 8,                    // 充值
        GENERALS_LIST = 9,          // 武将列表
        GOLD_HEART = 10,            // 金心居
        TREASURE_LIST = 11,         // 宝物列表
        GIFT = 12,                  // 礼包
        OTHER = 13,                 // 其他
        OPERATE_ACTIVE = 14,        // 运营活动
        EQUIP_LIST = 15,            // 装备列表
        TEXT_NORMAL_DUPLICATE = 17, // 推荐普通副本
        TEXT_ESSANCE_DUPLICATE = 18,// 推荐精英副本
        GENERALS_VIEW = 201,        // 武将试玩
        PLAYER_RANK = 202,          // 玩家排行榜
        RANK_PANEL = 203,           // 排行榜面板
        BAG = 204,                  // 背包
        OTHER_PLAYER = 205,         // 其他玩家面板
        CORP = 206,                 // 组织
        EQUIP_FORGING = 207,        // 装备锻造
        ZHEN_FA = 208,              // 阵法试玩
        WORLD_MONSTER = 210,        // 世界打怪
    }

    public enum DROP_TYPE_SUB_CHALLENGE
    {
        HUD = 0,
        ARENA = 1,                  // 竞技场
        TREAM_DUPLICATE = 2,        // 流队副本
        BZMS = 3,                   // 八阵秘宝
        SINGLE_BOSS = 4,            // 单BOSS
        MILITRAY_DUPLICATE = 5,     // 军队副本
        EXPEDITION = 6,             // 远征
        TREASURE_ACTIVE = 7,        // 宝物送送送
        NMRQ = 8,
        BGMZ = 9,
        BUDOKAI = 10,
    }

    public enum DROP_TYPE_SUB_OTHER
    {
        STRENGTH_BUY = 1,           // 体力购买
        PROACTIVE_BUY = 2,          // 精力购买
        MONEY_BUY = 3,              // 金券购买
        CORP_BOSS = 4,
        CORP_GUILD_WAR = 5,         // 跨服联盟战
    }

    public enum DROP_TYPE_SUB_PAY
    {
        MAIN_HUD = 0,
        FIRST_PAY = 1,
        SERVER_DAY_LOGIN = 2,
        PAY_ACTIVE = 3,
        SIGN = 4,
        VIP_GIFT = 5,
        WANHUAYAN = 6,
    }

    public enum DROP_TYPE_SUB_RANK
    {
        FORCE = 1,
        LEVEL = 2,
        PEERAGE = 3,
        ARENA = 4,
    }

    /// <summary>
    /// Members after MAIN take consecutive values, so ARENA_SHOP is 1 and GENERAL_EXCHANGE is 18.
    /// Inserting a member shifts every later value.
    /// </summary>
    public enum DROP_TYPE_SUB_SHOP
    {
        MAIN = 0,
        ARENA_SHOP,
        REPAIR_SHOP,
        CORP_SHOP,
        EQUIP_SHOP,
        EXPEDITION_SHOP,
        PRESTIGE_SHOP_1,
        PRESTIGE_SHOP_2,
        PRESTIGE_SHOP_3,
        PRESTIGE_SHOP_4,
        PRESTIGE_SHOP_5,
        PRESTIGE_SHOP_6,
        VIP_SHOP,
        MYSTERY_SHOP,
        ROLE_FRAGMENT_SHOP,
        GOD_SOUL_SHOP,
        PEERAGE_SHOP,
        MILITRAY_DUPLICATE,
        GENERAL_EXCHANGE,
    }

    public enum DROP_TYPE_SUB_WORLD
    {
        HUD_MAIN = 0,           // 世界主HUD
        CITY_OCCUPY = 1,        // 城市占领
        CITY_PUB = 2,           // 城市酒馆
        WORLD_TASK = 3,         // 世界任务
        CITY_TASK = 4,          // 城市任务
        CITY_TRADE = 5,         // 城市交易
        MIN_MAP = 6,            // 小地图
        EVENT_LIST = 7,         // 事件列表
        WORLD_BOSS = 8,         // 世界BOSS
        MYSTERY_SHOP = 9,       // 神秘商人
        CITY_BARRACK = 10,      // 城市军营
        CITY_MAIN = 11,         // 城市主HUD
        CORP_RES_BOSS = 12,     // 联盟资源boss
    }

    /// <summary>
    /// Named zero for the sub-type; several sub-type enums also give 0 to a member, such as HUD,
    /// MAIN_HUD, MAIN and HUD_MAIN.
    /// </summary>
    public const int DROP_TYPE_SUB_NONE = 0;

    public bool IsShowJumpButton(int nDropType)
    {
        // True for 1 through 18 except 8. For example, 3 or 17 gives true, while 8, 0 or 201 gives
        // false. 16 falls inside the range although no DROP_TYPE member uses it.
        if ( nDropType >= 1 && nDropType <= 18 && nDropType != 8)//DROP_TYPE.PAY
            return true;
        else
            return false;
    }

    /// <summary>
    /// 取得掉落物配置
    /// </summary>
    /// <param name="iItemTypeID"></param>
    /// <returns></returns>
    public CItemDropUnitConfig GetItemDropConfig(int iItemTypeID)
    {
        // Null when the item type has no drop row.
        if (this.mapItemDrop.ContainsKey(iItemTypeID))
        {
            return this.mapItemDrop[iItemTypeID];
        }
        return null;
    }
}
