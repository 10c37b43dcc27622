/*
 * Caches leaderboard data per rank type and sends rank queries to the server. Each Query method
 * builds a CMsgQueryRankRec with one rank type narrowed to a byte and sends it through NetworkMgr.
 * AddRank stores one summary per type, merges each entry into that type's rank_map keyed by rank,
 * and stamps the sync time. IsNeedSync compares that stamp against a configured window so callers
 * can skip repeat queries. The getters return the cached entry for a type, or null when none is
 * cached.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class CRankData : Singleton<CRankData>
{
	/// <summary>
	/// Fallback freshness window in seconds, used by IsNeedSync when the configured save time is 0.
	/// </summary>
	const int MAX_SYNC_DELAY_SEC = 10;

	//类型 1：战力 2：关卡 3：声望 4：增益 5：扫荡星数 6: 竞技场 12:军团 13:经典阵法
    public const int RANK_TYPE_FORCE = 1;//战力1
    public const int RANK_TYPE_LEVEL = 2;//关卡2
    public const int RANK_TYPE_TREASURE_ACTIVE = 3;//声望3
    public const int RANK_TYPE_GONG_XUN = 4;//增益4
    public const int RANK_TYPE_DUPLICATE_STAR = 5;//扫荡5
    public const int RANK_TYPE_ARENA = 6;//竞技场6
    public const int RANK_TYPE_CORPS = 12;//军团12
    public const int RANK_TYPE_ZHEN_FA = 13;//经典阵法13
    public const int RANK_TYPE_HONOR_LAND = 14;//大地战荣耀排行榜
    public const int RANK_TYPE_HONOR_WATER = 15;//大水战荣耀排行榜
    public const int RANK_TYPE_HONOR_SEA = 16;//大海战荣耀排行榜
    public const int RANK_TYPE_HONOR_WINE = 17;//酒战水荣耀排行榜
    public const int RANK_TYPE_HONOR_MOUNTAIN = 18;//大山战荣耀排行榜
    public const int RANK_TYPE_HONOR_CLOUD = 19;//浮云战荣耀排行榜
    public const int RANK_TYPE_CORPS_FORCE = 20;//军团战力排行榜
    public const int RANK_TYPE_OPEN_SVR_EMONEY_SPEND = 21;//累计消费排行
    public const int RANK_TYPE_OPEN_SVR_GENERALS_FORCE = 22;//（新服七天活动）战力排行榜 = 武将排行榜
    public const int RANK_TYPE_LEAGUE_BRONZE = 23;//青铜联赛排行榜
    public const int RANK_TYPE_LEAGUE_SILVER = 24;//白银联赛排行榜
    public const int RANK_TYPE_LEAGUE_GOLD = 25;//黄金联赛排行榜
    public const int RANK_TYPE_LEAGUE_PLATINUM = 26;//铂金联赛排行榜
    public const int RANK_TYPE_LEAGUE_KING = 27;//王者联赛排行榜
    public const int RANK_TYPE_GENERAL_FORCE = 28;//战力3.0武将战力排行榜
    public const int RANK_TYPE_RANK_DUPLICATE = 29;//铜雀台
    public const int RANK_TYPE_ACTIVITY_SCORE = 30;//唤醒限时活动宝箱

    /// <summary>
    /// Rank type to cached summary. Only the first summary added for a type is stored, so later
    /// AddRank calls for that type reuse it and its summary fields keep their first values.
    /// </summary>
    Dictionary<int, CRankInfoUnitData> mapRankType = new Dictionary<int, CRankInfoUnitData>();

	public CRankData()
	{

	}

    /// <summary>
    /// After this, IsNeedSync returns true for every type and every getter returns null until
    /// AddRank runs again.
    /// </summary>
    public void Clear()
    {
        mapRankType.Clear();
    }

    public void QueryBattleRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        // Rank types are sent as a byte; all constants declared here are 30 or below, so the cast
        // keeps their value.
        msg.Create((byte)CRankData.RANK_TYPE_FORCE);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryLevelRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_LEVEL);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryTreasureActiveRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_TREASURE_ACTIVE);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryOfficalRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_GONG_XUN);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorLandRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_LAND);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorWaterRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_WATER);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorSeaRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_SEA);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorWineRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_WINE);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorMountainRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_MOUNTAIN);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryHonorCloudRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_HONOR_CLOUD);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryDuplicateStarRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_DUPLICATE_STAR);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryArenaRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_ARENA);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryCorpsRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
		msg.Create((byte)CRankData.RANK_TYPE_CORPS);
        NetworkMgr.singleton.SendMsg(msg);
    }

	public void QueryCorpsForceRank()
	{
		CMsgQueryRankRec msg = new CMsgQueryRankRec();
		msg.Create((byte)CRankData.RANK_TYPE_CORPS_FORCE);
		NetworkMgr.singleton.SendMsg(msg);
	}
		
    public void QueryRoleArrayRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_ZHEN_FA);
        NetworkMgr.singleton.SendMsg(msg);
    }

    public void QueryEmoneySpendRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_OPEN_SVR_EMONEY_SPEND);
        NetworkMgr.singleton.SendMsg(msg);
    }

	public void QueryBattleOpenSVRRank()
	{
		CMsgQueryRankRec msg = new CMsgQueryRankRec();
		msg.Create((byte)CRankData.RANK_TYPE_OPEN_SVR_GENERALS_FORCE);
		NetworkMgr.singleton.SendMsg(msg);
	}

    /// <summary>
    /// The caller supplies the type, e.g. RANK_TYPE_LEAGUE_GOLD (25). It is cast to byte, so a
    /// value above 255 would wrap before sending.
    /// </summary>
    public void QueryLeaugeRank(int type)
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)type);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryAwakeBoxRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_ACTIVITY_SCORE);
        NetworkMgr.singleton.SendMsg(msg);
    }
    public void QueryPartnerRank()
    {
        CMsgQueryRankRec msg = new CMsgQueryRankRec();
        msg.Create((byte)CRankData.RANK_TYPE_GENERAL_FORCE);
        NetworkMgr.singleton.SendMsg(msg);
    }
		
    /// <summary>
    /// Builds a summary from the received list, inserts it if the type is not cached yet, merges
    /// every entry into that type's rank_map, then records the server time as the last sync.
    /// </summary>
    public void AddRank(stRankList opt)
    {
        CRankInfoUnitData info = new CRankInfoUnitData();
        info.rankType = opt.ucRankType;
        info.typeValue = opt.typeValue;
		info.currentRank = opt.currentRank;
        info.nValue2 = opt.nValue2;
        info.oldRank = opt.oldRank;
        // An existing summary is kept rather than replaced, so the entries below land in the
        // earlier summary's rank_map.
        if (!mapRankType.ContainsKey(info.rankType))
        {
            mapRankType.Add(info.rankType, info);
        }
        // Entries are merged, not swapped: ranks present in an earlier list but absent from this
        // one stay in rank_map.
        for (int i = 0; i < opt.rankList.Count; ++i )
        {
            AddRankDetail(info.rankType, opt.rankList[i]);
        }

        // The key is always present by now because of the insert above, so the timestamp is always
        // written.
        if (mapRankType.ContainsKey(info.rankType))
        {
            mapRankType[info.rankType].nLastSyncTime = Utils.GetServerTimeStamp();
        }
    }

    /// <summary>
    /// Requires rank_type to be cached already, since the indexer below throws KeyNotFoundException
    /// otherwise; AddRank guarantees this, but direct callers must too.
    /// </summary>
    public void AddRankDetail(int rank_type,stRankInfo info)
    {
        CRankUnitData data = new CRankUnitData();
        data.nRank = info.nRank;
        data.nValue = info.nValue;
        data.nValue2 = info.nValue2;
        data.userID = info.userID;
        data.nUserLookface = info.nUserLookface;
        data.nUserLev = info.nUserLev;
        data.nCorpMemberAmount = info.nCorpMemberAmount;
        data.nCorpMemberLimit = info.nCorpMemberLimit;
        data.userName = info.userName;
        data.strCorpName = info.strCorpName;

        // Copies exactly three sub entries, so both the source and the target rank_list_sub_arr
        // must hold at least three elements or the index throws.
        for (int i = 0; i < 3; ++i)
        {
            CRankSubUnitData sub = new CRankSubUnitData();
            sub.n64GeneralsID = info.rank_list_sub_arr[i].n64GeneralsID;
            sub.nGeneralsType = info.rank_list_sub_arr[i].nGeneralsType;
            sub.nFace = info.rank_list_sub_arr[i].nFace;
            sub.nLevel = info.rank_list_sub_arr[i].nLevel;
            sub.nGeneralsRank = info.rank_list_sub_arr[i].nGeneralsRank;
            data.rank_list_sub_arr[i] = sub;
        }

        // An entry with a rank already cached overwrites it; e.g. a second list carrying rank 1
        // replaces the earlier rank 1 entry.
        if (mapRankType[rank_type].rank_map.ContainsKey(data.nRank))
        {
            mapRankType[rank_type].rank_map[data.nRank] = data;
        }
        else
        {
            mapRankType[rank_type].rank_map.Add(data.nRank, data);
        }

    }

    /// <summary>
    /// Returns null when no summary for the type has been received.
    /// </summary>
    public CRankInfoUnitData GetRankInfoByType(int nRankType)
    {
        if (mapRankType.ContainsKey(nRankType))
        {
            return mapRankType[nRankType];
        }
        return null;
    }

    //玩家等级排行
    public CRankInfoUnitData GetPlayerLevelRankInfoMap()
    {
        // The constant fits in a byte, so the implicit conversion compiles; the lookup widens it
        // back to the int key.
        byte btype = CRankData.RANK_TYPE_LEVEL;
        if (mapRankType.ContainsKey(btype))
        {
            return mapRankType[btype];
        }
        return null;
    }

    //藏宝排行
    public CRankInfoUnitData GetTreasureActiveRankInfoMap()
    {
        byte btype = CRankData.RANK_TYPE_TREASURE_ACTIVE;
        if (mapRankType.ContainsKey(btype))
        {
            return mapRankType[btype];
        }
        return null;
    }

    //官勋排行
    public CRankInfoUnitData GetOfficalRankInfoMap()
    {
        byte btype = CRankData.RANK_TYPE_GONG_XUN;
        if (mapRankType.ContainsKey(btype))
        {
            return mapRankType[btype];
        }
        return null;
    }

    
    /// <summary>
    /// Returns true when the type has never been loaded or its data is at least as old as the save
    /// window. With a window of 10 and a last sync at 1000, a server time of 1005 gives 5 &lt; 10
    /// and returns false, while 1010 gives 10 and returns true.
    /// </summary>
    public bool IsNeedSync(int nRankType)
    {
        if (mapRankType.ContainsKey(nRankType))
        {
            int nRankDataSaveTime = CConfig.Config.GetRankDataSaveTime();



            // A configured value of 0 means the 10-second default applies.
            if (nRankDataSaveTime == 0)
            {
                nRankDataSaveTime = MAX_SYNC_DELAY_SEC;
            }

            int nServerTime = Utils.GetServerTimeStamp();
            if (nServerTime - mapRankType[nRankType].nLastSyncTime < nRankDataSaveTime)
            {
                return false;
            }
        }
        return true;
    }
}
