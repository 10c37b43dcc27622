/*
 * Loads lucky_draw.csv into draw entries keyed by nID and offers several ways to choose among
 * them. Entries can be fetched by id, by type, as a random subset of a type, as weighted arena
 * rewards or as shuffled wheel lists. LoaderConfig hands strFileName to LoadConfigData, and
 * LoaderSuccess rebuilds mapConfig from the parsed rows. The TYPE values are what nLuckyDrawType
 * is compared with. Each selection method builds a fresh list per call, so callers can reorder or
 * trim a result without touching mapConfig, though the entries in it are the stored objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CLuckDrawConfig : SingletonConfig<CLuckDrawConfig>, IConfigLoader
{
    public enum DRAW_ID
    {
        ITEM_TYPE_OBJECT = 1,             //  1,道具
        ITEM_TYPE_GENERALS = 2,           //  2,武将
        ITEM_TYPE_FRAGMENT = 3,           //  3,祭魂     
        ITEM_TYPE_COMMON_FRAGMENT = 4,    //  4,普通碎片
    }

    public enum COST_TYPE
    {
        FREE_OR_UES_EMONEY = 0, //免费或消耗元宝
        USE_ITEM = 1,           //使用物品
    }

    public enum TYPE
    {
        LUCKY_DRAW_TYPE_ITEM_EMONEY_FREE = 1,                      //限时单抽免费(道具抽奖ui)
        LUCKY_DRAW_TYPE_ITEM_EMONEY_NORMAL = 2,                    //限时单抽消耗元宝(道具抽奖ui)
        LUCKY_DRAW_TYPE_ITEM_EMONEY_TEN = 3,                       //限时十连抽(道具抽奖ui)
        LUCKY_DRAW_TYPE_ITEM_EMONEY_TEN_ENSURE = 4,                //保底(道具抽奖ui)
        LUCKY_DRAW_TYPE_GENERAL_EMONEY_FREE = 5,                   //限时单抽元宝(武将抽奖ui)
        LUCKY_DRAW_TYPE_GENERAL_EMONEY_NORMAL = 6,                 //武将——消耗元宝1次(武将抽奖ui)
        LUCKY_DRAW_TYPE_GENERAL_EMONEY_TEN = 7,                    //十连抽(武将抽奖u1)
        LUCKY_DRAW_TYPE_GENERAL_EMONEY_TEN_ENSURE = 8,             //保底(武将抽奖ui)
        LUCKY_DRAW_TYPE_MIN1_KERNEL = 9,                           //获得战将碎片ui的核心库(战将武器)
        LUCKY_DRAW_TYPE_MIN1_NORMAL = 10,                          //获得战将碎片ui的武将库(战将武器)
        LUCKY_DRAW_TYPE_MIN2_KERNEL = 11,                          //获得战将碎片ui对应普通碎片的核心库(武将碎片)
        LUCKY_DRAW_TYPE_MIN2_NORMAL = 12,                          //获得战将碎片ui对应普通碎片的激出库(武将碎片)
        LUCKY_DRAW_TYPE_MIN3_KERNEL = 13,                          //获得战将碎片ui对应武将碎片的核心库(武将碎片)
        LUCKY_DRAW_TYPE_MIN3_NORMAL = 14,                          //获得战将碎片ui对应武将碎片的武将库(武将碎片)
        LUCKY_DRAW_TYPE_ARENA_WIN = 15,                            //竞技场胜利(竞技场胜利ui)
        LUCKY_DRAW_TYPE_DRUNKERY_GUESS = 16,                       //酒馆猜拳（猜拳ui）
        LUCKY_DRAW_TYPE_TREASURE_CHALLENGE = 17,                   //宝库挑战(大厅的金币挑战ui)
        LUCKY_DRAW_TYPE_NEW_PLAYER_GENERAL = 18,                   //新手200元宝领取（奖励ui）
        LUCKY_DRAW_TYPE_NEW_PLAYER_ITEM = 19,                      //新手免费抽奖道具
        LUCKY_DRAW_TYPE_CORPS = 20,                                //免费抽奖军团（奖励ui）
        LUCKY_DRAW_TYPE_ITEM_USE = 21,                             //使用礼包（道具使用马上获得ui）
        LUCKY_DRAW_TYPE_ARENA_FAIL = 22,                           //竞技场失败奖励
        LUCKY_DRAW_TYPE_EXPEDITION_BOX_1 = 29,                     //探险宝箱1
        LUCKY_DRAW_TYPE_EXPEDITION_BOX_2 = 30,                     //探险宝箱2
        LUCKY_DRAW_TYPE_EXPEDITION_BOX_3 = 31,                     //探险宝箱3
        LUCKY_DRAW_TYPE_DRUNKERY_GUESS_FIVE_WIN = 32,              //猜拳连赢五次
        LUCKY_DRAW_TYPE_EXPEDITION_BOX_CONTINUE = 33,              //探险宝箱连续抽取
        LUCKY_DRAW_TYPE_EXTREME_ITEM_EMONEY_NORMAL = 51,           //武将极品(道具抽奖ui)
        LUCKY_DRAW_TYPE_EXTREME_ITEM_EMONEY_TEN = 52,              //十连抽(道具抽奖ui)
        LUCKY_DRAW_TYPE_EXTREME_ITEM_EMONEY_TEN_ENSURE = 53,       //保底(道具抽奖ui)
        LUCKY_DRAW_TYPE_CIRCLE_EMONEY = 60,                        //活动轮盘转元宝邮件
        LUCKY_DRAW_TYPE_CIRCLE_TIMES = 61,                         //活动轮盘转次数
        LUCKY_DRAW_TYPE_ACTIVITY_SCORE = 62,                       //活动积分单抽
        LUCKY_DRAW_TYPE_ACTIVITY_SCORE_TEN = 63,                   //活动积分十连抽
        LUCKY_DRAW_TYPE_ACTIVITY_SCORE_TEN_ENSURE = 64,            //活动积分保底
        LUCKY_DRAW_TYPE_CIRCLE_EMONEY_1 = 67,                      //必得元宝转盘奖励
        LUCKY_DRAW_TYPE_CIRCLE_EMONEY_2 = 68,                      //必得元宝转盘奖励2
        LUCKY_DRAW_TYPE_CIRCLE_1 = 69,                             //必得铜钱转盘奖励
        LUCKY_DRAW_TYPE_CIRCLE_2 = 70,                             //必得铜钱转盘奖励2

        LUCKY_DRAW_TYPE_BGMZ_ITEM_BEGIN = 1001,                    //北固名帖物品范围
        LUCKY_DRAW_TYPE_BGMZ_ITEM_END = 2000,

        LUCKY_DRAW_TYPE_OPEN_BOX_ITEM_BEGIN = 2001,                //开宝箱物品范围
        LUCKY_DRAW_TYPE_OPEN_BOX_ITEM_END = 3000,

    }

    public string strFileName = "lucky_draw.csv";

    //配置数据
    private Dictionary<int, CLuckyDrawUnitConfig> mapConfig = new Dictionary<int, CLuckyDrawUnitConfig>();

    public CLuckDrawConfig()
    {
    }
    #region 接口实现

    public bool IsNeedConvertEncoding()
    {
        return (true);
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool ret = helper.open(buf);

        if (false == ret)
        {
            return;
        }

        // Cleared only after a successful parse, so a bad buffer leaves the previous entries in
        // place.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CLuckyDrawUnitConfig unitData = new CLuckyDrawUnitConfig();
            unitData.Init(item.Value);
            AppendLuckDrawData(unitData);
        }
    }

    #endregion

    #region 数据操作

    /// <summary>
    /// A later row whose nID is already present replaces the earlier one, keeping one entry per id.
    /// </summary>
    private void AppendLuckDrawData(CLuckyDrawUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            //没找到id
            mapConfig.Add(unit.nID, unit);
        }
    }

    //通过id获取乱序配置
    public CLuckyDrawUnitConfig GetLuckDrawByID(int id)
    {
        if (mapConfig.ContainsKey(id))
        {
            return mapConfig[id];
        }

        // Returns null for an unknown id.
        return null;
    }

    //通过Type获取乱序配置
    public List<CLuckyDrawUnitConfig> GetLuckDrawByType(int nType)
    {
        // The order follows the dictionary's enumeration; a type with no entries gives an empty
        // list, never null.
        List<CLuckyDrawUnitConfig> list = new List<CLuckyDrawUnitConfig>();
        foreach(var item in mapConfig)
        {
            if (item.Value != null && item.Value.nLuckyDrawType == nType)
                list.Add(item.Value);
        }

        return list;
    }

    //根据Type随机获取乱序配置
    public List<CLuckyDrawUnitConfig> GetRandomLuckDrawByType(int nType, int nAmount)
    {
        // Samples up to nAmount entries of the type without replacement, removing each pick from
        // the pool. Five candidates with nAmount 3 give 3 distinct entries; two candidates give
        // only 2; nAmount 0 or less gives an empty list.
        List<CLuckyDrawUnitConfig> lstType = new List<CLuckyDrawUnitConfig>();
        foreach (var item in mapConfig)
        {
            if (item.Value != null && item.Value.nLuckyDrawType == nType)
                lstType.Add(item.Value);
        }

        List<CLuckyDrawUnitConfig> lstResult = new List<CLuckyDrawUnitConfig>();
        for(int i = 0; i < nAmount; ++i)
        {
            if (lstType.Count <= 0)
                break;

            // The int overload of Random.Range excludes its upper bound, so nRand is always a
            // valid index into lstType.
            int nRand = UnityEngine.Random.Range(0, lstType.Count);
            if (nRand >= 0 && nRand < lstType.Count)
            {
                lstResult.Add(lstType[nRand]);
                lstType.RemoveAt(nRand);
            }
        }

        return lstResult;
    }

    //获取竞技场奖励
    public List<CLuckyDrawUnitConfig> GetArenaRandomLuckDraw(int nId, int userLevel)
    {
        List<CLuckyDrawUnitConfig> lstConfig = new List<CLuckyDrawUnitConfig>();
        // The entry for nId only supplies the draw type; that entry is itself excluded from the
        // candidates.
        CLuckyDrawUnitConfig config = this.GetLuckDrawByID(nId);
        if (config != null)
        {
            int nType = config.nLuckyDrawType;
            // Makes three weighted picks in turn. Each picked id goes into lstIds so the same
            // entry is not returned twice. Fewer than three come back when candidates run out, and
            // an unknown nId gives an empty list.
            int nAmount = 3;

            List<int> lstIds = new List<int>();
            for (int i = 0; i < nAmount; ++i)
            {
                CLuckyDrawUnitConfig singleConfig = GetSingleArenaRandomLuckyDraw(nId, userLevel, nType, lstIds);
                if (singleConfig != null)
                {
                    lstIds.Add(singleConfig.nID);
                    lstConfig.Add(singleConfig);
                }
            }
        }

        return lstConfig;
    }

    /// <summary>
    /// Candidates must share drawType, differ from nId, meet nBottomLevel (0 means no level floor)
    /// and be absent from lstLuckyDrawId; one is then chosen with a chance tied to its
    /// nPointsNumber.
    /// </summary>
    private CLuckyDrawUnitConfig GetSingleArenaRandomLuckyDraw(int nId, int userLevel, int drawType, List<int> lstLuckyDrawId)
    {
        CLuckyDrawUnitConfig value = null;
        List<CLuckyDrawUnitConfig> lstDrawType = new List<CLuckyDrawUnitConfig>();
        foreach (var item in mapConfig)
        {
            if (item.Key == nId)
                continue;

            if(item.Value != null && item.Value.nLuckyDrawType == drawType)     //符合条件——类型一样
            {
                if (item.Value.nBottomLevel != 0 && userLevel < item.Value.nBottomLevel) //符合条件2——等级符合
                    continue;

                if (lstLuckyDrawId.Contains(item.Key))  //符合条件3——还未抽过
                    continue;

                lstDrawType.Add(item.Value);
            }
        }

        // Sums the weights; when there are no candidates the walk below has nothing to visit and
        // the method returns null.
        int nTotalPoints = 0;
        for(int i = 0; i < lstDrawType.Count; ++i)
        {
            if (lstDrawType[i] == null)
                continue;

            nTotalPoints += lstDrawType[i].nPointsNumber;
        }

        // Rolls in [0, total) and then walks the candidates, subtracting each weight until the
        // roll fits. With weights 10 and 20 the total is 30; a roll of 15 exceeds 10 and drops to
        // 5, which fits within 20, so the second entry is picked.
        nTotalPoints = UnityEngine.Random.Range(0, nTotalPoints);  //获取随机点数
        for(int i = 0; i < lstDrawType.Count; ++i)
        {
            if (lstDrawType[i] == null)
                continue;

            if(nTotalPoints <= lstDrawType[i].nPointsNumber)
            {
                value = lstDrawType[i];  //返回这个值
                break;
            }
            else
            {
                nTotalPoints -= lstDrawType[i].nPointsNumber;   //减少点数
            }
        }

        return value;
    }

    /// <summary>
    /// Gathers the entries of types 67 and 68 and returns each once in random order by repeatedly
    /// moving a random element out of the pool.
    /// </summary>
    public List<CLuckyDrawUnitConfig> GetCricleEmoneyConfig()
    {
        List<CLuckyDrawUnitConfig> lstConfig = GetLuckDrawByType((int)TYPE.LUCKY_DRAW_TYPE_CIRCLE_EMONEY_1);
        lstConfig.AddRange(GetLuckDrawByType((int)TYPE.LUCKY_DRAW_TYPE_CIRCLE_EMONEY_2));

        List<CLuckyDrawUnitConfig> lstRet = new List<CLuckyDrawUnitConfig>();
        System.Random ran = new System.Random();
        while(lstConfig.Count > 0)
        {
            int index = ran.Next(0, lstConfig.Count);
            lstRet.Add(lstConfig[index]);
            lstConfig.Remove(lstConfig[index]);
        }

        return lstRet;
    }

    /// <summary>
    /// Uses the same shuffle as GetCricleEmoneyConfig, for types 69 and 70.
    /// </summary>
    public List<CLuckyDrawUnitConfig> GetCricleCoinConfig()
    {
        List<CLuckyDrawUnitConfig> lstConfig = GetLuckDrawByType((int)TYPE.LUCKY_DRAW_TYPE_CIRCLE_1);
        lstConfig.AddRange(GetLuckDrawByType((int)TYPE.LUCKY_DRAW_TYPE_CIRCLE_2));

        List<CLuckyDrawUnitConfig> lstRet = new List<CLuckyDrawUnitConfig>();
        System.Random ran = new System.Random();
        while(lstConfig.Count > 0)
        {
            int index = ran.Next(0, lstConfig.Count);
            lstRet.Add(lstConfig[index]);
            lstConfig.Remove(lstConfig[index]);
        }

        return lstRet;
    }

    #endregion
}
