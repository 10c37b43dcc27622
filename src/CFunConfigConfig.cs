/*
 * Loads function-config rows from a CSV buffer into a map keyed by nFunID. Rows are looked up
 * either by that id directly or by a key built from a function id and a VIP level. The constants
 * below serve as ids for those lookups. LoaderSuccess must have filled the map before either
 * lookup finds anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFunConfigConfig : SingletonConfig<CFunConfigConfig>, IConfigLoader
{
    public string strFileName = "fun_config.csv";

    /// <summary>
    /// Values are set explicitly to 1 and 2, with no member equal to 0, so a default-initialised
    /// value of this enum matches neither member.
    /// </summary>
    public enum FUN_COST_TYPE
    {
        //花费类型,配置表中必须与xls 对应
        FUN_COST_TYPE_EMONEY = 1,  //元宝
        FUN_COST_TYPE_MONEY = 2   //铜钱
    }
    /// <summary>
    /// This multiplier packs a VIP level into the low two decimal digits of a lookup key.
    /// </summary>
    public const int FUN_CONFIG_VIP_PLACE = 100;
    public const int FUN_CONFIG_TYPE_PLAYER_COIN_BUY = 2007;      //购买铜钱
    public const int FUN_CONFIG_TYPE_BACKROOM_STONE = 2015;       //聚宝盆获取铜钱
    public const int FUN_CONFIG_TYPE_BACKROOM_COIN = 2016;       //聚宝盆获取银币
    public const int FUN_CONFIG_TYPE_BACKROOM_EXP = 2017;       //聚宝盆获取经验
    public const int FUN_CONFIG_TYPE_LEAGUE_BUY_TIME = 2018;       //每周三开赛之前购买比赛次数
    public const int FUN_CONFIG_BUY_TALENT = 2030; //潜龙池挑战次数收费
    public const int FUN_CONFIG_TYPE_PLAYER_STRENGTH_BUY = 3001;  //购买体力
    public const int FUN_CONFIG_TYPE_ARENA_BUY = 3002;            //购买擂台
    public const int FUN_CONFIG_TYPE_PLAYER_PROACTIVE_BUY = 3003; //购买主动攻击次数
    public const int FUN_CONFIG_TYPE_NORMAL_DUPLICATE_BUY = 3004; //购买普通副本
    public const int FUN_CONFIG_TYPE_CITY_OCCUPY = 3005;          //购买城池驻守次数
    public const int FUN_CONFIG_TYPE_MAN_ZU_BUY_TIMES = 3008;     //蛮族竞速次数
    public const int FUN_CONFIG_TYPE_TREASURE_ACTIVE_TIMES = 3009;//购买秘宝主动触发次数
    public const int FUN_CONFIG_TYPE_MILITRAY_DUPLICATE_BUY_TIMES = 3010;  //购买精英副本次数
    public const int FUN_CONFIG_TYPE_TREASURE_CHALLENGE_RESET_TIMES = 3011;  //秘宝重置次数
    public const int FUN_CONFIG_TYPE_USER_DRUNKERY_REFRESH_TIMES = 3012;  //酒馆操作次数
    public const int FUN_CONFIG_TYPE_BOSS_FIGHT_BUY_TIMES = 3013;  //boss战购买次数
    public const int FUN_CONFIG_TYPE_BGMZ_FIGHT_BUY_TIMES = 3016; //八贵族购买次数
    public const int FUN_CONFIG_TYPE_CORPS_LUCKY_DRAW_TIMES = 3017; //军团抽将购买次数
    public const int FUN_CONFIG_TYPE_CORPS_DONATION_TIMES = 3018; //军团捐献次数
	public const int TEAM_FIGHT_BUY_TIMES                 = 3019; // 铁马冰河购买次数
	public const int ESSENSE_DUPLICATE_BUY_TIMES          = 3020; // 藏经阁购买次数
    public const int MYSTERY_SHOP_REFRESH_TIMES           = 3021; // 神秘商店刷新购买次数
    public const int FUN_CONFIG_TYPE_EXPEDITION_BOX_CONTINUE_TIMES = 3023; //西征精灵宝箱重置次数
    public const int FUN_CONFIG_TYPE_OCCUPY_FIGHT_CD = 3024; //驻守冷却时间
    public const int FUN_CONFIG_TYPE_OCCUPY_CITY_BUY_LIFE_TIMES = 3026;         //购买城池驻守防守次数
    public const int ITEM_LUCKY_DRAW_FREE_TIMES_ADD                = 3102; // 消耗物品次数加成
    public const int GENERALS_LUCKY_DRAW_FREE_TIMES_ADD   = 3103;
    /// <summary>
    /// These values have six digits, unlike the four-digit ids above. Passed to GetVipFunConfigUnit
    /// they are multiplied by 100 again: 300600 becomes 30060000 plus the level.
    /// </summary>
    public const int FUN_CONFIG_TYPE_USER_TRADE_BUY_TIMES = 300600;    //商队护送次数
    public const int FUN_CONFIG_TYPE_USER_DRUNKERY_TIMES = 300700;  //剿匪邀请次数
    public const int FUN_CONFIG_TYPE_CITY_TASK_PUBLISH_REFRESH = 301400; //募兵令刷新时间
    public const int FUN_CONFIG_TYPE_CITY_TASK_ACCEPT_REFRESH = 301500; //领兵令刷新时间   

    public const int FUN_CONFIG_TYPE_ARENA_BUY_COST = 302500; //购买擂台次数特殊需求消耗 

    public const int FUN_CONFIG_TYPE_MIN_KEY_COPPER_TIMES = 3029;               //青铜宝箱次数
    public const int FUN_CONFIG_TYPE_MIN_KEY_SILVER_TIMES = 3030;               //白银宝箱次数
    public const int FUN_CONFIG_TYPE_MIN_KEY_GOLD_TIMES = 3031;                 //黄金宝箱次数
 
    private Dictionary<int, CFunConfigUnitConfig> mapConfig = new Dictionary<int, CFunConfigUnitConfig>();

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <returns></returns>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    /// <summary>
    /// IConfigLoader接口成员函数
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="buf"></param>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvLoader = new CSVFileHelper();
        bool res = csvLoader.open(buf);
        // A failed parse returns before Clear, so the previously loaded rows stay in place.
        if (!res)
        {
            return;
        }
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
        {
            CFunConfigUnitConfig unit = new CFunConfigUnitConfig();
            unit.Init(item.Value);

            this.AppendFunConfigData(unit);
        }
    }

    public void AppendFunConfigData(CFunConfigUnitConfig unit)
    {
        // A later row with the same nFunID replaces an earlier one.
        if (mapConfig.ContainsKey(unit.nFunID))
        {
            mapConfig[unit.nFunID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nFunID, unit);
        }
    }

    /// <summary>
    /// 功能配置，nFunID参考FUN_CONFIG_TYPE_XX
    /// </summary>
    /// <param name="nFunID"></param>
    /// <returns></returns>
    public CFunConfigUnitConfig GetFunConfigUnit(int nFunID)
    {
        // Returns null when no row has this id, including when nothing has been loaded yet.
        if (mapConfig.ContainsKey(nFunID))
        {
            return mapConfig[nFunID];
        }
        return null;
    }

    /// <summary>
    /// 功能配置
    /// </summary>
    /// <param name="nFunID"></param>
    /// <param name="nVip"></param>
    /// <returns></returns>
    public CFunConfigUnitConfig GetVipFunConfigUnit(int nFunID, int nVip)
    {
        // Example: nFunID 3001 with nVip 5 gives key 300105. Levels above 99 spill into the next
        // function's keys: 3001 with level 100 gives 300200, the same key as 3002 with level 0.
        int id = nFunID * FUN_CONFIG_VIP_PLACE + nVip;
        return GetFunConfigUnit(id);
    }
}
