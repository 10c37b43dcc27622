/*
 * Loads function-cost rows from a CSV buffer into a map keyed by nFunID. Rows are looked up by
 * that id or by a key built from a function id and a count. LoaderConfig passes the file name to
 * the inherited LoadConfigData, and LoaderSuccess parses a buffer and refills the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFunCostConfig : SingletonConfig<CFunCostConfig>, IConfigLoader
{
	public string strFileName = "fun_config_cost.csv";  

    /// <summary>
    /// This enum has the same members and values as CFunConfigConfig.FUN_COST_TYPE but is a
    /// separate type, so comparing a value of one with the other needs a cast.
    /// </summary>
    public enum FUN_COST_TYPE
    {
        //花费类型,配置表中必须与xls 对应
        FUN_COST_TYPE_EMONEY = 1,  //元宝
        FUN_COST_TYPE_MONEY = 2   //铜钱
    }
    /// <summary>
    /// This multiplier packs a count into the low three decimal digits of a lookup key.
    /// </summary>
    public const int FUN_CONFIG_COST_PLACE = 1000;
    public const int FUN_CONFIG_TYPE_PLAYER_COIN_BUY = 2007;      //购买铜钱
    public const int FUN_CONFIG_TYPE_EXPOLOR_TREASURE = 2016;     //转盘秘宝
    public const int FUN_CONFIG_TYPE_PLAYER_STRENGTH_BUY = 3001;  //购买体力
    public const int FUN_CONFIG_TYPE_ARENA_BUY = 3002;            //购买擂台
    public const int FUN_CONFIG_TYPE_PLAYER_PROACTIVE_BUY = 3003; //购买主动攻击次数
    public const int FUN_CONFIG_TYPE_NORMAL_DUPLICATE_BUY = 3004; //购买普通副本
    public const int FUN_CONFIG_TYPE_CITY_OCCUPY = 3005;          //购买城池驻守次数
    /// <summary>
    /// Fed to GetCountFunConfigUnit, six-digit ids such as this one become nine-digit keys: 300600
    /// × 1000 = 300600000, which is still within int range.
    /// </summary>
    public const int FUN_CONFIG_TYPE_USER_TRADE_BUY_TIMES = 300600;    //商队护送次数
    public const int FUN_CONFIG_TYPE_USER_DRUNKERY_TIMES = 300700;  //剿匪邀请次数
    public const int FUN_CONFIG_TYPE_MAN_ZU_BUY_TIMES = 3008;     //蛮族竞速次数
    public const int FUN_CONFIG_TYPE_TREASURE_ACTIVE_TIMES = 3009;//购买秘宝主动触发次数
    public const int FUN_CONFIG_TYPE_MILITRAY_DUPLICATE_BUY_TIMES = 3010;  //购买精英副本次数
    public const int FUN_CONFIG_TYPE_TREASURE_CHALLENGE_RESET_TIMES = 3011;  //秘宝重置次数
    public const int FUN_CONFIG_TYPE_USER_DRUNKERY_REFRESH_TIMES = 3012;  //酒馆操作次数
    public const int FUN_CONFIG_TYPE_BOSS_FIGHT_BUY_TIMES = 3013;  //boss战购买次数
    public const int FUN_CONFIG_TYPE_CITY_TASK_PUBLISH_REFRESH = 301400; //募兵令刷新时间
    public const int FUN_CONFIG_TYPE_CITY_TASK_ACCEPT_REFRESH = 301500; //领兵令刷新时间   
    public const int FUN_CONFIG_TYPE_BGMZ_FIGHT_BUY_TIMES = 3016; //八贵族购买次数
	public const int FUN_CONFIG_TYPE_CORPS_LUCKY_DRAW_TIMES = 3017;  //军团抽将购买次数
    public const int FUN_CONFIG_TYPE_CORPS_DONATION_TIMES = 3018; //军团捐献购买次数
    public const int TEAM_FIGHT_BUY_TIMES                 = 3019; // 铁马冰河首次开启次数
    public const int ESSENSE_DUPLICATE_BUY_TIMES          = 3020; // 藏经阁次数费用
    public const int MYSTERY_SHOP_REFRESH_TIMES           = 3021; // 神秘商店次数费用
    public const int ITEM_LUCKY_DRAW_TIMES                = 3022; //消耗物品减少次数

	private Dictionary<int, CFunCostUnitConfig> mapConfig = new Dictionary<int, CFunCostUnitConfig>();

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
		// A failed parse returns before Clear, so the earlier rows stay.
		if (!res)
		{
			return;
		}
		mapConfig.Clear();

		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csvLoader.mapData)
		{
			CFunCostUnitConfig unit = new CFunCostUnitConfig();
			unit.Init(item.Value);

            this.AppendFunConfigData(unit);
		}
	}

	public void AppendFunConfigData(CFunCostUnitConfig unit)
    {
        // Rows sharing an nFunID overwrite each other, and the one enumerated last is kept.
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
    public CFunCostUnitConfig GetFunConfigUnit(int nFunID)
    {
        // Returns null when no row has this id.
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
    /// <param name="nTime"></param>
    /// <returns></returns>
    public CFunCostUnitConfig GetCountFunConfigUnit(int nFunID, int nTime)
    {
        // Example: nFunID 3001 with nTime 3 gives key 3001003. A count of 1000 or more spills into
        // the next function's keys: 3001 with 1000 gives 3002000, the same key as 3002 with 0.
        int id = nFunID * FUN_CONFIG_COST_PLACE + nTime;
        return GetFunConfigUnit(id);
    }
}
