using Network;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arena state: the player's rank record and opponents, the battle records, the last fight's rank
/// change, and the arena requests (CMsgArenaRankOpt 1015) that fill it through NetworkMgr.
/// </summary>
public class CArenaData : Singleton<CArenaData>
{
    public stArenaRank rankData = new stArenaRank();
    public List<stArenaRankRecSub> recordList = new List<stArenaRankRecSub>();
    /// <summary>
    /// Key is the rank before the last fight and Value the rank after it.
    /// </summary>
    public KeyValuePair<int, int> rankPair = new KeyValuePair<int, int>(0, 0);
    /// <summary>
    /// Time of the last fight, used to look its replay up; 0 when there is none.
    /// </summary>
    public int nFightTime = 0;

    // Awards of the claimable point rows, shown together after a claim-all.
    private List<AwardInfo> m_awardItems = new List<AwardInfo>();

    /// <summary>
    /// Remaining challenges today: free plus bought minus used, never below 0.
    /// </summary>
    public int lastTimes
    {
        get
        {
            return CData.playerInfo.GetFunTimesByFunOpenID(CFunConfigConfig.FUN_CONFIG_TYPE_ARENA_BUY).lastTimes;
        }
    }

    /// <summary>
    /// Index of the player's own entry in the opponent list, -1 when absent.
    /// </summary>
    public int myIndexInList
    {
        get
        {
            for (int i = 0; i < rankData.playerList.Count; i++)
            {
                if (IsMyself(rankData.playerList[i].n64UserID))
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Price of a new set of opponents; 0 means free.
    /// </summary>
    public int RefreshCost
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Highest-rank rewards, unclaimed ones first, each group in config order.
    /// </summary>
    public List<CAwardUnitConfig> achievementAwardListForUI
    {
        get
        {
            return SortByReceived(CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_ACHIEVENTMENT), IsAchievementReceived);
        }
    }

    /// <summary>
    /// Daily point rewards, unclaimed ones first, each group in config order.
    /// </summary>
    public List<CAwardUnitConfig> pointAwardListForUI
    {
        get
        {
            return SortByReceived(CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_DAILY_SCORE_WIN), IsPointReceived);
        }
    }

    /// <summary>
    /// A highest-rank reward is reached (rank at or above data0) and not yet claimed.
    /// </summary>
    public bool CanAward
    {
        get
        {
            foreach (CAwardUnitConfig award in CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_ACHIEVENTMENT))
            {
                if (rankData.nHighestRank > 0 && rankData.nHighestRank <= award.data0 && !IsAchievementReceived(award.data1))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A daily point reward is reached (score at least data0) and not yet claimed.
    /// </summary>
    public bool HasNotReceivePointAward
    {
        get
        {
            foreach (CAwardUnitConfig award in CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_DAILY_SCORE_WIN))
            {
                if (rankData.nDailyScore >= award.data0 && !IsPointReceived(award.data1))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The arena badge: a challenge is possible now (times left and no cooldown), or a reward waits.
    /// </summary>
    public bool HasRedPoint
    {
        get
        {
            if (lastTimes > 0 && Utils.GetTimeDifference(rankData.nCDTime) <= 0)
            {
                return true;
            }
            return CanAward || HasNotReceivePointAward;
        }
    }

    public void Clear()
    {
        rankData = new stArenaRank();
        recordList.Clear();
        rankPair = new KeyValuePair<int, int>(0, 0);
        nFightTime = 0;
        m_awardItems.Clear();
    }

    #region 请求
    /// <summary>
    /// A fight also sends the saved arena lineup.
    /// </summary>
    public void SendArenaAsk(stArenaRankOpt.TYPE type, long n64UserID = 0, int nRank = 0, int nData = 0)
    {
        long[] generals = null;
        if (type == stArenaRankOpt.TYPE.ACT_TYPE_FIGHT)
        {
            generals = CData.role.nowSaveArenaRoleList;
        }
        CMsgArenaRankOpt msg = new CMsgArenaRankOpt();
        msg.Create((byte)type, n64UserID, nRank, nData, generals);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void BuyArenaTimeAsk()
    {
        SendArenaAsk(stArenaRankOpt.TYPE.ACT_TYPE_BUY);
    }

    public void ClearArenaCDTime()
    {
        // CD types are numbered as the CD config rows: the arena's is 900.
        List<int> lstCDType = new List<int>();
        lstCDType.Add(CConfigConfig.CONFIG_TYPE_CD_ARENA);
        CData.playerInfo.ClearCDAsk(lstCDType);
    }

    /// <summary>
    /// Asks for the arena red-dot values (cooldown, highest rank, claimed flags, daily score).
    /// </summary>
    public void QueryArenaRedPoint()
    {
        List<byte> list = new List<byte>();
        list.Add((byte)StRedDotInfo.TYPE.TYPE_ARENA_CD);
        list.Add((byte)StRedDotInfo.TYPE.TYPE_ARENA_HIGHEST_RANK);
        list.Add((byte)StRedDotInfo.TYPE.TYPE_ARENA_ACH_PRIZE_FLAG);
        list.Add((byte)StRedDotInfo.TYPE.TYPE_ARENA_DAILY_SCORE);
        list.Add((byte)StRedDotInfo.TYPE.TYPE_ARENA_DAILY_SCORE_PRIZE_FLAG);
        CMsgQueryRedDotInfo msg = new CMsgQueryRedDotInfo();
        msg.Create(list);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    #endregion

    #region 服务器回复
    public void UpdatePlayerArenaRankInfo(stArenaRank data)
    {
        if (data == null) return;
        rankData = data;
    }

    public void UpdateArenaRankRec(stArenaRankRec data)
    {
        if (data == null) return;
        recordList = data.recList;
    }

    public void RefreshArenaCompetitor(stRefreshArenaRank data)
    {
        if (data == null) return;
        rankData.playerList = data.playerList;
    }

    /// <summary>
    /// The rank after a won fight: the old rank becomes the pair's Key.
    /// </summary>
    public void UpdateArenaRank(stArenaRankOpt data)
    {
        if (data == null) return;
        rankPair = new KeyValuePair<int, int>(rankData.nRank, data.nRank);
        rankData.nRank = data.nRank;
        if (rankData.nHighestRank == 0 || data.nRank < rankData.nHighestRank)
        {
            rankData.nHighestRank = data.nRank;
        }
    }

    /// <summary>
    /// A lost fight keeps the rank.
    /// </summary>
    public void UpdateArenaRank()
    {
        rankPair = new KeyValuePair<int, int>(rankData.nRank, rankData.nRank);
    }

    /// <summary>
    /// The claimed highest-rank reward's bit (data1, sent as nData) is set.
    /// </summary>
    public void UpdateArenaAchPrizeRank(stArenaRankOpt data)
    {
        if (data == null) return;
        rankData.nAchPrizeRank |= (1 << data.nData);
    }

    /// <summary>
    /// One claim sets its bit; a claim-all marks every reached point reward.
    /// </summary>
    public void UpdateArenaDayilyPrizeRank(stArenaRankOpt data)
    {
        if (data == null) return;
        if (data.ucActType == (byte)stArenaRankOpt.TYPE.ACT_TYPE_DRAW_DAYILY_PRIZE_ONE_KEY)
        {
            foreach (CAwardUnitConfig award in CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_DAILY_SCORE_WIN))
            {
                if (rankData.nDailyScore >= award.data0)
                {
                    rankData.nDailyScorePrizeFlag |= (1 << award.data1);
                }
            }
        }
        else
        {
            rankData.nDailyScorePrizeFlag |= (1 << data.nData);
        }
    }

    public void UpdateCDTime(int nCDTime)
    {
        rankData.nCDTime = nCDTime;
    }

    public void ParseRedDotInfo(StRedDotInfo data)
    {
        if (data == null) return;
        foreach (StRedDotInfoSub sub in data.dataList)
        {
            switch ((StRedDotInfo.TYPE)sub.ucType)
            {
                case StRedDotInfo.TYPE.TYPE_ARENA_CD:
                    rankData.nCDTime = sub.nData;
                    break;
                case StRedDotInfo.TYPE.TYPE_ARENA_HIGHEST_RANK:
                    rankData.nHighestRank = sub.nData;
                    break;
                case StRedDotInfo.TYPE.TYPE_ARENA_ACH_PRIZE_FLAG:
                    rankData.nAchPrizeRank = sub.nData;
                    break;
                case StRedDotInfo.TYPE.TYPE_ARENA_DAILY_SCORE:
                    rankData.nDailyScore = sub.nData;
                    break;
                case StRedDotInfo.TYPE.TYPE_ARENA_DAILY_SCORE_PRIZE_FLAG:
                    rankData.nDailyScorePrizeFlag = sub.nData;
                    break;
            }
        }
    }
    #endregion

    #region 查询
    public bool IsMyself(long n64UserID)
    {
        return n64UserID == CData.playerInfo.nAccountID;
    }

    /// <summary>
    /// Opponents at or above the player's own rank; their faces load first.
    /// </summary>
    public bool IsPriority(int nRank)
    {
        return nRank <= rankData.nRank;
    }

    public bool IsAchievementReceived(int nID)
    {
        return ((rankData.nAchPrizeRank >> nID) & 0x1) == 1;
    }

    public bool IsPointReceived(int nID)
    {
        return ((rankData.nDailyScorePrizeFlag >> nID) & 0x1) == 1;
    }

    /// <summary>
    /// Key: the saved arena lineup's force; Value: the player's face.
    /// </summary>
    public KeyValuePair<int, int> GetMyTotalForceAndLookface()
    {
        int nForce = 0;
        foreach (long roleID in CData.role.nowSaveArenaRoleList)
        {
            if (roleID != 0)
            {
                nForce += CData.role.GetRoleForce(roleID, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
            }
        }
        return new KeyValuePair<int, int>(nForce, CData.playerInfo.nFace);
    }

    /// <summary>
    /// How long ago a record's fight was.
    /// </summary>
    public string GetRecordTime(int nTime)
    {
        return Utils.FormatPassTime(Utils.GetServerTimeStamp() - nTime);
    }

    /// <summary>
    /// All highest-rank rewards together.
    /// </summary>
    public List<AwardInfo> GetTotalAwards()
    {
        List<AwardInfo> total = new List<AwardInfo>();
        foreach (CAwardUnitConfig award in CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_ACHIEVENTMENT))
        {
            foreach (AwardInfo info in award.GetAwardList(false))
            {
                AwardInfo same = total.Find(a => a.awardTypeID == info.awardTypeID && a.awardParam == info.awardParam);
                if (same != null)
                {
                    same.awardValue += info.awardValue;
                }
                else
                {
                    total.Add(new AwardInfo(info.awardTypeID, info.awardValue, info.awardParam));
                }
            }
        }
        return total;
    }
    #endregion

    #region 一键领取奖励
    public void AddAwawdItem(List<AwardInfo> infos)
    {
        if (infos == null) return;
        m_awardItems.AddRange(infos);
    }

    public void ClearAwawdItem()
    {
        m_awardItems.Clear();
    }

    public void DisplayAwards()
    {
        if (m_awardItems.Count > 0)
        {
            CUIPanelContral.ShowAwardPanelByCustom(new List<AwardInfo>(m_awardItems));
        }
    }
    #endregion

    private static List<CAwardUnitConfig> SortByReceived(List<CAwardUnitConfig> awards, System.Func<int, bool> isReceived)
    {
        List<CAwardUnitConfig> result = new List<CAwardUnitConfig>();
        List<CAwardUnitConfig> received = new List<CAwardUnitConfig>();
        foreach (CAwardUnitConfig award in awards)
        {
            if (isReceived(award.data1))
            {
                received.Add(award);
            }
            else
            {
                result.Add(award);
            }
        }
        result.AddRange(received);
        return result;
    }
}
