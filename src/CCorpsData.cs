/*
 * Keeps the client's copy of corps state and sends the matching requests through NetworkMgr; each
 * reply handler (the Append, Update and Add methods) turns a server struct into local unit-data
 * objects that UI code reads back through getters. Replies come later than requests, so several
 * requests empty a cache first and leave the refill to the reply handler. Paged replies are staged
 * or appended until an end flag arrives, and many handlers then dispatch a string event on
 * EventDispatcher.GameWorld. Every own-corps lookup goes through corpsMap with
 * CData.playerInfo.nCorpsID, so those methods return defaults until that corps has been received.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Network;

/// <summary>
/// One shared instance through Singleton&lt;CCorpsData&gt;, so every cache below is shared by all
/// callers and lasts until Clear or ClearCorpData removes it.
/// </summary>
public class CCorpsData : Singleton<CCorpsData>
{
    /// <summary>
    /// Values of CCorpsMemberUnitData.nPosition; IsCanDelate tests TYPE_CORPS_MASTER and
    /// GetMyCorpMasterCount tests TYPE_CORPS_DEPUTY_MASTER.
    /// </summary>
    public const int TYPE_CORPS_MASTER = 1;     //军团长
    public const int TYPE_CORPS_DEPUTY_MASTER = 2;  //副军团长
    public const int TYPE_CORPS_NORMAL = 3;     //普通成员
    public const int TYPE_CORPS_ELDER = 4;      //长老
    /// <summary>
    /// Compared with CCorpsMemberUnitData.nJoinDelate by GetJoinDelateList and GetMyIsCoinDelate.
    /// </summary>
    public const int TYPE_JOINDELATE = 1;       //入会审批
    public const int JOIN_TYPE_CAN = 1;         //可以加入
    public const int JOIN_TYPE_APPLY = 2;         //申请加入
    /// <summary>
    /// Sent in the corps-ID slot of the donation request by DonateMoney and DonateEMoney.
    /// </summary>
    public const int DONATION_MONEY = 1;        //捐献金币
    public const int DONATION_EMONEY = 2;       //捐献元宝

    /// <summary>
    /// Cached corps keyed by corps ID, filled by AppendCorpsData and AppendCorpsMemberDetals, and
    /// emptied by QueryCorps and SearchCorps before each new listing.
    /// </summary>
    private Dictionary<long, CCorpsUnitData> corpsMap = new Dictionary<long, CCorpsUnitData>();
    /// <summary>
    /// Taken from stCorps.nLeaveCorpsTime on every AppendCorpsData call.
    /// </summary>
    public int nCorpQuitTime = 0;  //军团退出时间
    public int nDelateEndTime = 0; //申请结束时间
    /// <summary>
    /// No method of this class assigns it; IsCanDelate treats any nonzero value as allowed.
    /// </summary>
    public int nDelateAllow = 0;   //申请状态

    /// <summary>
    /// Applications keyed by applicant user ID, not corps ID; QueryCorpApplyDetail empties it
    /// before asking for a new set.
    /// </summary>
    private Dictionary<long, CCorpsApplyDetailUnitData> corpsApplyDetails = new Dictionary<long, CCorpsApplyDetailUnitData>();
    /// <summary>
    /// GetSortLogs reads corpsLogs only; incoming pages collect in tmpLogs and reach corpsLogs only
    /// when UpdateCorpLogs copies them over.
    /// </summary>
    private List<CCorpsLogUnitData> corpsLogs = new List<CCorpsLogUnitData>();
    private List<CCorpsLogUnitData> tmpLogs = new List<CCorpsLogUnitData>();
    private List<CCorpInviteInfoData> m_lstCorpInviteInfo = new List<CCorpInviteInfoData>();    //军团邀请信息
    /// <summary>
    /// Members of the player's own corps waiting for join approval, rebuilt by GetJoinDelateList.
    /// </summary>
    private List<CCorpsMemberUnitData> joinDelates = new List<CCorpsMemberUnitData>();

    #region 军团资源战与全军团boss相关
    /// <summary>
    /// Set from three numeric fields of the boss info reply in UpdateCorpResBossInfo.
    /// </summary>
    private Vector3 m_corpResBossPos = Vector3.zero; //boss位置
    private List<CUserCorpsResourceUnitData> m_lstUserCorpsResource = new List<CUserCorpsResourceUnitData>();   //个人的军团资源战动态
    private List<CCorpsResourceUnitData> m_lstCorpsResource = new List<CCorpsResourceUnitData>();               //军团的军团资源战动态
    private List<CCorpsResourceCanFightUnitData> m_lstCorpsResourceCanFight = new List<CCorpsResourceCanFightUnitData>();               //可战斗列表
    private Dictionary<int, CUserCorpsResourceRankUnitData> m_disUserCorpsResourceRank = new Dictionary<int, CUserCorpsResourceRankUnitData>();    //个人军团资源战排名
    private Dictionary<int, CCorpsResourceRankUnitData> m_disCorpsResourceRank = new Dictionary<int, CCorpsResourceRankUnitData>();     //军团的军团资源战排名
    /// <summary>
    /// Staging maps for paged rank replies, keyed by rank so a repeated rank overwrites, and copied
    /// into the display maps only when the end flag arrives.
    /// </summary>
    private Dictionary<int, CUserCorpsResourceRankUnitData> tmpUserCorpsRank = new Dictionary<int, CUserCorpsResourceRankUnitData>();
    private Dictionary<int, CCorpsResourceRankUnitData> tmpCorpsRank = new Dictionary<int, CCorpsResourceRankUnitData>();
    private int m_nCorpResBossMaxLife = 0;  //全军团boss的最大生命
    private int m_nCorpResBossCurrentLife = 0;  //全军团boss当前生命
    private int m_nCorpResBossDuplicateID = 0;  //全军团boss副本id
    /// <summary>
    /// Only UpdateCorpResBossHP and SetCorpResBossDie write it; 1 lets the start event fire and 2
    /// counts as dead.
    /// </summary>
    private long m_nCorpResBossStatus = 0;  //全军团boss状态
    private int m_nCorpResBossInspire = 0; //全军团boss本地显示鼓舞等级
    //军团资源战
    private int m_nCorpResBossMyRank = 0;  //本人军团资源战排名
    private int m_nCorpResBossMyScore = 0; //本人军团资源战积分
    private int m_nCorpResBossMyCorpRank = 0;  //本人军团团军资源战排名
    private int m_nCorpResBossMyCorpScore = 0; //本人军团团军资源战积分
    //军团boss战斗的cd时间
    private int m_nCorpResBossBattleBossCDTime = 0;
    private int m_nCorpResBossBattleUserCDTime = 0;

    #endregion

    #region 拍卖数据
    /// <summary>
    /// Overwritten by the bonus carried in each auction item page.
    /// </summary>
    public int nAuctionBonus;
    private List<CCorpAuctionItem> lstAuctionItems = new List<CCorpAuctionItem>();
    /// <summary>
    /// True means the next item page starts a new batch and clears lstAuctionItems first; it starts
    /// true, so the first page replaces the list.
    /// </summary>
    private bool bAuctionClearLst = true;
    private List<CCorpAuctionLogUnitData> lstAuctionLog = new List<CCorpAuctionLogUnitData>();
    private bool bAuctionLogClearLst = true;
    public CCorpAuctionItem selectAuctionData = new CCorpAuctionItem();
    #endregion

    #region 红包数据
    private List<CRedPacketUnitData> lstMyRedPacket = new List<CRedPacketUnitData>();
    private List<CRedPacketUnitData> lstCorpRedPacket = new List<CRedPacketUnitData>();
    /// <summary>
    /// Both start false, so the first page ever received appends; after a page with ucEnd 1 they
    /// turn true and the next page clears first.
    /// </summary>
    private bool bClearMyRedPacket = false;
    private bool bClearCorpRedPacket = false;
    /// <summary>
    /// Null until the first split reply; each AddSplitRedPacket call replaces it with a new object.
    /// </summary>
    public CRedPacketSplitData redPacketSplitInfo = null;
    private bool bClearRedPacketSplitInfo = false;
    public CRedPacketUnitData selectPacketData = null;  //抢红包界面需要的红包数据
    public bool bRedPacketFromChat = false; //当前是否是从聊天界面打开的红包
    public long nRedPacketID = 0;   //聊天界面的特定红包ID
    /// <summary>
    /// IDs of packets already taken from chat; AddChatPacketHaveGot keeps them unique, and Clear
    /// empties the list.
    /// </summary>
    public List<long> lstChatPacketID = new List<long>();   //红包
    #endregion

    /// <summary>
    /// Resets the listing, applications, logs, resource feeds and ranks, auction items and logs,
    /// and red packet lists. It leaves invites, the join-approval list, staged ranks, the can-fight
    /// list, boss fields, the batch flags and the split info unchanged.
    /// </summary>
    public void Clear()
    {
        nCorpQuitTime = 0;
        corpsMap.Clear();
        corpsApplyDetails.Clear();
        corpsLogs.Clear();
        tmpLogs.Clear();

        //军团资源战
        m_lstUserCorpsResource.Clear();
        m_lstCorpsResource.Clear();
        m_disUserCorpsResourceRank.Clear();
        m_disCorpsResourceRank.Clear();

        //拍卖
        lstAuctionItems.Clear();
        lstAuctionLog.Clear();

        //红包
        lstMyRedPacket.Clear();
        lstCorpRedPacket.Clear();
        lstChatPacketID.Clear();

        nCorpQuitTime = 0;
    }

    /// <summary>
    /// Removes this key from corpsMap and from corpsApplyDetails where present; a missing key is
    /// ignored.
    /// </summary>
    public void ClearCorpData(long nCorpID)
    {
        if (corpsMap.ContainsKey(nCorpID))
        {
            corpsMap.Remove(nCorpID);
        }

        if (corpsApplyDetails.ContainsKey(nCorpID))
        {
            corpsApplyDetails.Remove(nCorpID);
        }
    }

    /// <summary>
    /// Merges one page of the corps listing. A null message is ignored. Each entry replaces any
    /// cached corps with the same ID, so member details held by the old object are dropped. The
    /// quit time is taken from every page.
    /// </summary>
    public void AppendCorpsData(stCorps stSub)
    {
        if (stSub == null)
        {
            return;
        }

        nCorpQuitTime = stSub.nLeaveCorpsTime;
        for (int i = 0; i < stSub.corps.Count; i++)
        {
            CCorpsUnitData data = new CCorpsUnitData();
            data.nCorpID = stSub.corps[i].nCorpID;
            data.nFace = stSub.corps[i].nFace;
            data.nMemberNum = stSub.corps[i].nMemberNum;
            data.nLevel = stSub.corps[i].nLevel;
            data.nJointType = stSub.corps[i].nJointType;
            data.nMinForce = stSub.corps[i].nNeedForce;
            data.nMinLevel = stSub.corps[i].nNeedLev;
            data.nRank = stSub.corps[i].nRank;
            data.strCorpsName = stSub.corps[i].strCorpsName;
            data.strMasterName = stSub.corps[i].strMasterName;
            data.strNotice = stSub.corps[i].strNotice;
            data.isApplyFlag = stSub.corps[i].isApplyFlag;
            if (corpsMap.ContainsKey(data.nCorpID))
            {
                corpsMap[data.nCorpID] = data;
            }
            else
            {
                corpsMap.Add(data.nCorpID, data);
            }

            // For the player's own corps a detail request follows at once, so
            // AppendCorpsMemberDetals soon fills this bare listing entry with members.
            if (data.nCorpID == CData.playerInfo.nCorpsID)
            {
                QueryCorpDetail(data.nCorpID);
            }
        }
    }

    /// <summary>
    /// Clears the applied flag on a cached corps after a refusal; IDs that are not cached are
    /// ignored.
    /// </summary>
    public void ApplyVerifyRefuse(long nCorpID)
    {
        if (corpsMap.ContainsKey(nCorpID))
        {
            corpsMap[nCorpID].isApplyFlag = false;
        }
    }

    /// <summary>
    /// QueryCorpDetail sets this flag, and the next detail reply clears it, whichever corps that
    /// reply carries.
    /// </summary>
    private bool m_isQueryDetail = false;
    /// <summary>
    /// Handles a corps detail reply. The member count is the length of the members list, not a
    /// separate server number, and isApplyFlag is always reset to false. When the corps is cached,
    /// its fields are copied over in place; otherwise the new object, which already holds the
    /// members, is stored.
    /// </summary>
    public void AppendCorpsMemberDetals(stCorpDetailed st)
    {
        CCorpsUnitData data = new CCorpsUnitData();
        data.nCorpID = st.n64CorpsID;
        data.nFace = st.nFace;
        data.nMemberNum = st.members.Count;
        data.nLevel = st.nLevel;
        data.nJointType = st.nJoinType;
        data.nMinForce = st.nNeedForce;
        data.nMinLevel = st.nNeedLev;
        data.nRank = st.nRank;
        data.nEXP = st.nExp;
        data.nCornate = st.nCornate;
        data.strCorpsName = st.strCorpsName;
        data.strMasterName = st.strMasterName;
        data.strNotice = st.strNotice;
        data.isApplyFlag = false;

        for (int i = 0; i < st.members.Count; i++)
        {
            data.AppendMemberInfo(st.members[i]);
        }

        // After an explicit QueryCorpDetail the cached entry is swapped for an empty object, so
        // the member loop below rebuilds members from nothing instead of adding to the earlier
        // ones.
        if (m_isQueryDetail)
        {       //判断是从获取详细信息发送过来的消息还是从获取缩略信息发送过来的协议
            m_isQueryDetail = false;

            if (corpsMap.ContainsKey(data.nCorpID))
            {
                corpsMap[data.nCorpID] = new CCorpsUnitData();
            }
        }

        // Unless the entry was just swapped, the cached object is changed in place rather than
        // replaced, so references handed out earlier by GetCorpInfoByID see the new values.
        if (corpsMap.ContainsKey(data.nCorpID))
        {
            corpsMap[data.nCorpID].nCorpID = data.nCorpID;
            corpsMap[data.nCorpID].nFace = data.nFace;
            corpsMap[data.nCorpID].nMemberNum = data.nMemberNum;
            corpsMap[data.nCorpID].nLevel = data.nLevel;
            corpsMap[data.nCorpID].nJointType = data.nJointType;
            corpsMap[data.nCorpID].nMinForce = data.nMinForce;
            corpsMap[data.nCorpID].nMinLevel = data.nMinLevel;
            corpsMap[data.nCorpID].nEXP = data.nEXP;
            corpsMap[data.nCorpID].nRank = data.nRank;
            corpsMap[data.nCorpID].nCornate = data.nCornate;
            corpsMap[data.nCorpID].strCorpsName = data.strCorpsName;
            corpsMap[data.nCorpID].strMasterName = data.strMasterName;
            corpsMap[data.nCorpID].strNotice = data.strNotice;
            corpsMap[data.nCorpID].isApplyFlag = data.isApplyFlag;

            // Members are appended to the cached entry; what happens to a member already present
            // depends on AppendMemberInfo.
            for (int i = 0; i < st.members.Count; i++)
            {
                corpsMap[data.nCorpID].AppendMemberInfo(st.members[i]);
            }
        }
        else
        {
            corpsMap.Add(data.nCorpID, data);
        }
    }

    /// <summary>
    /// Adds one page of applicants keyed by user ID; a repeated user ID replaces the earlier
    /// record, and a null message is ignored.
    /// </summary>
    public void AppendApplyDetails(stCorpsApplyDetail st)
    {
        if (st == null)
        {
            return;
        }

        for (int i = 0; i < st.users.Count; i++)
        {
            CCorpsApplyDetailUnitData data = new CCorpsApplyDetailUnitData();
            data.nUserID = st.users[i].nUserID;
            data.nApplyTime = st.users[i].nApplyTime;
            data.nFace = st.users[i].nFace;
            data.nForce = st.users[i].nForce;
            data.nLevel = st.users[i].nLevel;
            data.strUserName = st.users[i].strUserName;

            if (corpsApplyDetails.ContainsKey(data.nUserID))
            {
                corpsApplyDetails[data.nUserID] = data;
            }
            else
            {
                corpsApplyDetails.Add(data.nUserID, data);
            }
        }
    }

    /// <summary>
    /// Returns a new list in dictionary enumeration order, so callers can reorder it without
    /// touching the cache.
    /// </summary>
    public List<CCorpsApplyDetailUnitData> GetCorpApplyDetailsList()
    {
        List<CCorpsApplyDetailUnitData> lst = new List<CCorpsApplyDetailUnitData>();
        foreach (KeyValuePair<long, CCorpsApplyDetailUnitData> kvp in corpsApplyDetails)
        {
            lst.Add(kvp.Value);
        }
        return lst;
    }

    /// <summary>
    /// Stages a page of logs in tmpLogs and re-sorts the whole staging list newest first after each
    /// page; GetSortLogs sees none of it until UpdateCorpLogs runs.
    /// </summary>
    public void AppendCorpsLogs(stCorpsLog st)
    {
        if (st == null)
        {
            return;
        }

        for (int i = 0; i < st.logs.Count; i++)
        {
            CCorpsLogUnitData data = new CCorpsLogUnitData();
            data.ucType = st.logs[i].ucType;
            data.ucCorpsPosition = st.logs[i].ucCorpsPosition;
            data.nLogTime = st.logs[i].nLogTime;
            data.nCount = st.logs[i].nCount;
            data.strExecuteName = st.logs[i].strExecuteName;
            data.strHappenName = st.logs[i].strHappenName;
            tmpLogs.Add(data);
        }

        tmpLogs.Sort(SortLogData);
    }

    /// <summary>
    /// Descending by nLogTime: a log at 200 sorts before one at 100. List.Sort is not stable, so
    /// equal times keep no fixed order.
    /// </summary>
    private int SortLogData(CCorpsLogUnitData d1, CCorpsLogUnitData d2)
    {
        if (d1.nLogTime > d2.nLogTime)
        {
            return -1;
        }
        else if (d1.nLogTime < d2.nLogTime)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Publishes the staged logs: corpsLogs is emptied, refilled with the same objects from
    /// tmpLogs, and sorted newest first.
    /// </summary>
    public void UpdateCorpLogs()
    {
        corpsLogs.Clear();
        for (int i = 0; i < tmpLogs.Count; i++)
        {
            corpsLogs.Add(tmpLogs[i]);
        }

        corpsLogs.Sort(SortByDay);
    }

    /// <summary>
    /// Same newest-first ordering by nLogTime as SortLogData.
    /// </summary>
    private int SortByDay(CCorpsLogUnitData log1, CCorpsLogUnitData log2)
    {
        if (log1.nLogTime > log2.nLogTime)
        {
            return -1;
        }
        else if (log1.nLogTime < log2.nLogTime)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Groups the published logs into a new dictionary keyed by each entry's day value. Within a
    /// day, entries keep corpsLogs order, so the newest comes first. Example: entries with days 3,
    /// 3, 2 give day 3 with two logs and day 2 with one.
    /// </summary>
    public Dictionary<int, List<CCorpsLogUnitData>> GetSortLogs()
    {
        Dictionary<int, List<CCorpsLogUnitData>> dic = new Dictionary<int, List<CCorpsLogUnitData>>();

        for (int i = 0; i < corpsLogs.Count; i++)
        {
            int day = corpsLogs[i].day;

            if (dic.ContainsKey(day))
            {
                dic[day].Add(corpsLogs[i]);
            }
            else
            {
                dic.Add(day, new List<CCorpsLogUnitData>());
                dic[day].Add(corpsLogs[i]);
            }
        }

        return dic;
    }

    /// <summary>
    /// Returns the cached object itself, or null when the corps is not cached.
    /// </summary>
    public CCorpsUnitData GetCorpInfoByID(long nCorpID)
    {
        if (corpsMap.ContainsKey(nCorpID))
        {
            return corpsMap[nCorpID];
        }

        return null;
    }

    /// <summary>
    /// Rebuilds joinDelates from the player's own cached corps, keeping members whose nJoinDelate
    /// equals TYPE_JOINDELATE; when that corps is not cached the list stays empty.
    /// </summary>
    public void GetJoinDelateList()
    {
        joinDelates.Clear();
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);

        if (data != null)
        {
            List<CCorpsMemberUnitData> lst = data.GetAlllMembers();
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].nJoinDelate == TYPE_JOINDELATE)
                {
                    joinDelates.Add(lst[i]);
                }
            }

            joinDelates.Sort(SortMember);
        }
    }

    /// <summary>
    /// Orders candidates by nCycleDonate, then nVip, then nForce, then nLevel, each descending.
    /// Example: with equal donations, VIP 5 sorts before VIP 3. The result is 0 only when all four
    /// tie.
    /// </summary>
    private int SortMember(CCorpsMemberUnitData data1, CCorpsMemberUnitData data2)
    {
        if (data1.nCycleDonate > data2.nCycleDonate)
        {
            return -1;
        }
        else if (data1.nCycleDonate < data2.nCycleDonate)
        {
            return 1;
        }

        if (data1.nVip > data2.nVip)
        {
            return -1;
        }
        else if (data1.nVip < data2.nVip)
        {
            return 1;
        }

        if (data1.nForce > data2.nForce)
        {
            return -1;
        }
        else if (data1.nForce < data2.nForce)
        {
            return 1;
        }

        if (data1.nLevel > data2.nLevel)
        {
            return -1;
        }
        else if (data1.nLevel < data2.nLevel)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Exposes the live list, so GetJoinDelateList must run first, and callers see later rebuilds.
    /// </summary>
    public List<CCorpsMemberUnitData> JoinDelateList
    {
        get { return this.joinDelates; }
    }

    /// <summary>
    /// Looks for the player's account in joinDelates. A found entry is there only because its
    /// nJoinDelate matched, so the answer is true; when it is absent, the answer depends on the
    /// default nJoinDelate of a new CCorpsMemberUnitData.
    /// </summary>
    public bool GetMyIsCoinDelate()
    {
        CCorpsMemberUnitData data = new CCorpsMemberUnitData();
        for (int i = 0; i < joinDelates.Count; i++)
        {
            if (joinDelates[i].nUserID == CData.playerInfo.nAccountID)
            {
                data = joinDelates[i];
                break;
            }
        }

        if (data.nJoinDelate == TYPE_JOINDELATE)
            return true;

        return false;
    }

    /// <summary>
    /// False when the own corps is not cached or the player holds TYPE_CORPS_MASTER in it;
    /// otherwise true only when nDelateAllow is nonzero.
    /// </summary>
    public bool IsCanDelate()
    {
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);
        if (data == null)
        {
            return false;
        }

        List<CCorpsMemberUnitData> members = data.GetAlllMembers();
        if (members != null)
        {
            for (int i = 0; i < members.Count; i++)
            {
                if (members[i].nPosition == TYPE_CORPS_MASTER && members[i].nUserID == CData.playerInfo.nAccountID)
                {
                    return false;
                }
            }
        }

        if (nDelateAllow != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Level of the player's own corps, or 0 when it is not cached.
    /// </summary>
    public int GetMyCorpLevel()
    {
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);

        if (data != null)
        {
            return data.nLevel;
        }

        return 0;
    }

    /// <summary>
    /// Scans the own corps' members for a matching nUserID instead of indexing the member
    /// dictionary by key; null when the corps is not cached or the user is not found.
    /// </summary>
    public CCorpsMemberUnitData GetMyCorpMemberData(long nUserID)
    {
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);

        if (data != null)
        {
            foreach (KeyValuePair<long, CCorpsMemberUnitData> kvp in data.members)
            {
                if (kvp.Value.nUserID == nUserID)
                {
                    return kvp.Value;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Counts own-corps members whose position is TYPE_CORPS_DEPUTY_MASTER; 0 when the corps is not
    /// cached.
    /// </summary>
    public int GetMyCorpMasterCount()
    {
        int count = 0;
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);

        if (data != null)
        {
            foreach (KeyValuePair<long, CCorpsMemberUnitData> kvp in data.members)
            {
                if (kvp.Value.nPosition == TYPE_CORPS_DEPUTY_MASTER)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// The player's nPosition in the own corps, or 0, which matches none of the TYPE_CORPS
    /// constants, when not cached or not found.
    /// </summary>
    public int GetMyPosition()
    {
        CCorpsUnitData data = GetCorpInfoByID(CData.playerInfo.nCorpsID);

        if (data != null)
        {
            foreach (KeyValuePair<long, CCorpsMemberUnitData> kvp in data.members)
            {
                if (kvp.Value.nUserID == CData.playerInfo.nAccountID)
                {
                    return kvp.Value.nPosition;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Snapshot of the cached corps with null values skipped, in dictionary enumeration order.
    /// </summary>
    public List<CCorpsUnitData> GetAllCorps()
    {
        List<CCorpsUnitData> lst = new List<CCorpsUnitData>();

        foreach (KeyValuePair<long, CCorpsUnitData> kvp in corpsMap)
        {
            if (kvp.Value != null)
            {
                lst.Add(kvp.Value);
            }
        }

        return lst;
    }

    /// <summary>
    /// Sets isApplyFlag on the first cached corps whose nCorpID matches, found by scanning the
    /// values; nothing changes when none matches.
    /// </summary>
    public void UpdateJoinFlag(long nCorpID, bool isApply)
    {
        foreach (KeyValuePair<long, CCorpsUnitData> kvp in corpsMap)
        {
            if (kvp.Value != null && kvp.Value.nCorpID == nCorpID)
            {
                kvp.Value.isApplyFlag = isApply;
                break;
            }
        }
    }

    /// <summary>
    /// Records an invite unless one with the same inviter name and corps ID is already listed; only
    /// a new invite dispatches strCorpInviteSync.
    /// </summary>
    public void AddCorpInviteInfo(stCorpsInvite st)
    {
        if (st == null)
            return;

        CCorpInviteInfoData info = new CCorpInviteInfoData();
        info.strCorpName = st.strCorpName;
        info.strUserName = st.strUserName;
        info.nCorpID = st.nCorpID;
        info.nCorpFlag = st.nCorpFlag;
        info.nCorpLev = st.nCorpLev;

        for (int i = 0; i < m_lstCorpInviteInfo.Count; i++)
        {
            if (m_lstCorpInviteInfo[i].strUserName == info.strUserName && m_lstCorpInviteInfo[i].nCorpID == info.nCorpID)
            {
                return;
            }
        }

        m_lstCorpInviteInfo.Add(info);
        EventDispatcher.GameWorld.DispatchEvent("strCorpInviteSync", new object[0]);
    }

    /// <summary>
    /// Removes the first invite matching inviter name and corps ID; the sync event fires even when
    /// nothing matched.
    /// </summary>
    public void RemoveCorpInviteInfo(string strUserName, long nCorpID)
    {
        for (int i = 0; i < m_lstCorpInviteInfo.Count; i++)
        {
            if (m_lstCorpInviteInfo[i].strUserName == strUserName && m_lstCorpInviteInfo[i].nCorpID == nCorpID)
            {
                m_lstCorpInviteInfo.RemoveAt(i);
                break;
            }
        }

        EventDispatcher.GameWorld.DispatchEvent("strCorpInviteSync", new object[0]);
    }
    /// <summary>
    /// Empties all invites and dispatches the same sync event so listeners can redraw.
    /// </summary>
    public void ClearCorpInviteInfo()
    {
        m_lstCorpInviteInfo.Clear();
        EventDispatcher.GameWorld.DispatchEvent("strCorpInviteSync", new object[0]);
    }
    /// <summary>
    /// Returns the live list; edits made through it fire no sync event.
    /// </summary>
    public List<CCorpInviteInfoData> GetCorpInviteList()
    {
        return m_lstCorpInviteInfo;
    }
    /// <summary>
    /// Empties corpsMap before asking for the listing, so the reply handled by AppendCorpsData
    /// rebuilds it with no corps left over.
    /// </summary>
    public void QueryCorps()
    {
        corpsMap.Clear();

        CMsgQueryCorps msg = new CMsgQueryCorps();
        msg.Create(0, String.Empty);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Like QueryCorps, but strKey is sent as the search text; the cache is empty until the results
    /// are handled.
    /// </summary>
    public void SearchCorps(string strKey)
    {
        corpsMap.Clear();

        CMsgQueryCorps msg = new CMsgQueryCorps();
        msg.Create(0, strKey);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// The icon index goes in the first numeric slot of CMsgCorpsOpt.Create and the notice in the
    /// last string slot; the outcome comes back only through the server reply.
    /// </summary>
    public void CreateCorp(string strCorpName, int nCorpIconIndex, string strCorpNotice)
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_CREATE_CORP, strCorpName, nCorpIconIndex, 0, 0, 0, strCorpNotice);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// The new master's ID goes in the first numeric slot.
    /// </summary>
    public void TransferCorp(long nNewMasterID)
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_TRANSFER, string.Empty, nNewMasterID, 0, 0, 0, string.Empty);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Create takes the arguments in another order than this method: name, icon, type, minimum
    /// force, minimum level, then notice last.
    /// </summary>
    public void ModifyCorpInfo(string strCorpName, string strNotice, long nCorpIcon, long nCorpType, int nMinForce, int nMinLevel)
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_MODIFY, strCorpName, nCorpIcon, nCorpType, nMinForce, nMinLevel, strNotice);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Requests with no target send zeros in every numeric slot and empty strings.
    /// </summary>
    public void BuyCorpFireBuff()
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_BUY_FIRE_BUFF, string.Empty, 0, 0, 0, 0, string.Empty);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryCorpFireBuffAdd()
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_BUFF_PLUS_QUERY, String.Empty, 0, 0, 0, 0, string.Empty);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void DeleteCorp()
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_DISMISS, string.Empty, 0, 0, 0, 0, string.Empty);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Apply-type requests put the corps ID in the first numeric slot of CMsgCorpsApplyOpt.Create;
    /// the second slot holds a user ID only when the action targets another member.
    /// </summary>
    public void ApplyJoinCorp(long nCorpID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_ADD, nCorpID, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void CancelApplyJoin(long nCorpID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_CANCEL, nCorpID, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Refusal and acceptance both name the corps and the applicant; local caches change only when
    /// the reply is handled.
    /// </summary>
    public void VerifyRefuseApplyJoin(long nCorpID, long nUserID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_REFUSE, nCorpID, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void VerifyPassApplyJoin(long nCorpID, long nUserID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_ACCEPT, nCorpID, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QuitCorp(long nCorpID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_QUIT, nCorpID, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 一键加入
    /// </summary>
    public void JoinCorpOneKey()
    {
        // The request names neither a corps nor a user, so both slots are zero.
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_ONE_KEY_JOIN, 0, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Sets m_isQueryDetail before sending, so the matching reply rebuilds the cached members
    /// instead of adding to them.
    /// </summary>
    public void QueryCorpDetail(long nCorpID)
    {
        m_isQueryDetail = true;     //表示从QueryCorpDetail方法过来发送的消息
        CMsgQueryCorpsMemberDetail msg = new CMsgQueryCorpsMemberDetail();
        msg.Create(4, nCorpID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Empties corpsApplyDetails first, so AppendApplyDetails fills it with this query's applicants
    /// only.
    /// </summary>
    public void QueryCorpApplyDetail(long nCorpID)
    {
        corpsApplyDetails.Clear();

        CMsgQueryCorpsApplyDetail msg = new CMsgQueryCorpsApplyDetail();
        msg.Create(nCorpID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Empties tmpLogs first, so pages from an earlier query do not mix with the new ones.
    /// </summary>
    public void QueryCorpHistoryLogs(long nCorpID)
    {
        tmpLogs.Clear();

        CMsgQueryCorpsLog msg = new CMsgQueryCorpsLog();
        msg.Create(nCorpID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Kick, promotion and demotion each send the corps ID, then the target user ID.
    /// </summary>
    public void TickCropMember(long nCorpID, long nUserID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_FIRE, nCorpID, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void PositionUpMember(long nCorpID, long nUserID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_PROMOTION, nCorpID, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void PositionDownMember(long nCorpID, long nUserID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_DOWNGRADE, nCorpID, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// The donation kind goes in the corps-ID slot: DONATION_MONEY here, DONATION_EMONEY in
    /// DonateEMoney.
    /// </summary>
    public void DonateMoney()
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_DONATION, (long)DONATION_MONEY, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void DonateEMoney()
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_DONATION, (long)DONATION_EMONEY, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Corps lucky draw, sent as a separate CMsgLuckyDrawOpt request.
    /// </summary>
    public void LuckDrawGift()
    {
        CMsgLuckyDrawOpt msg = new CMsgLuckyDrawOpt();
        msg.Create((int)LUCKY_DRAW_TYPE.LUCKY_DRAW_CORPS, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void ChangeCorpsName(string strCorpsName)
    {
        CMsgCorpsOpt msg = new CMsgCorpsOpt();
        msg.Create((int)COPRS_OPT_TYPE.COPRS_OPT_CHANGE_NAME, strCorpsName, 0, 0, 0, 0, string.Empty);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    #region 军团加入相关
    /// <summary>
    /// Answers an invite by naming the inviting corps.
    /// </summary>
    public void ReplyCorpsInviteInfo(long nCorpID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_PLAYER_REPLY_INVITE, nCorpID, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Impeachment start and cancel requests name neither a corps nor a user.
    /// </summary>
    public void ReplyCorpsDelate()
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_IMPEACH, 0, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void ReplyCorpsDelateCanvel()
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_CANCEL_IMPEACH, 0, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// The invited player's ID goes in the first numeric slot, where other requests put a corps ID.
    /// </summary>
    public void InvitePlayerJoinCorp(long nPlayerID)
    {
        CMsgCorpsApplyOpt msg = new CMsgCorpsApplyOpt();
        msg.Create((int)COPRS_APPLY_OPT_TYPE.COPRS_APPLY_OPT_INVITE, nPlayerID, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    #endregion

    #region 军团活动状态判断
    /// <summary>
    /// These three wrappers ask GetActivityOpenFlagByID whether the fixed-schedule activity is
    /// running right now.
    /// </summary>
    public bool IsFamilyFireOpenNow()
    {
        return GetActivityOpenFlagByID((int)eActivity.ACTIVITY_CORP_FIRE_REGION);
    }

    public bool IsCorpBossActivifyOpenNow()
    {
        return GetActivityOpenFlagByID((int)eActivity.ACTIVITY_CORP_BOSS);
    }

    public bool IsCorpResBossActivifyOpenNow()
    {
        return GetActivityOpenFlagByID((int)eActivity.ACTIVITY_CORP_RESOURCE_BOSS);
    }

    /// <summary>
    /// Builds today's midnight stamp from server time. For each config entry open today, it tests
    /// whether now lies strictly between midnight plus nStartTime and midnight plus nEndTime.
    /// Example: offsets 72000 and 75600 with now at midnight plus 73000 give true; exactly 72000
    /// gives false. No config or no match gives false.
    /// </summary>
    public bool GetActivityOpenFlagByID(int nFunOpenTypeID)
    {
        bool bFlag = false;

        DateTime time = Utils.GetServerTime();
        DateTime timeCurDay = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
        int nBaseTime = Utils.GetTimeStamp(timeCurDay);

        List<CFixAcitivityUnitConfig> lstConfig = CConfig.fixActivity.GetActivityByFunOpenID(nFunOpenTypeID);
        if (lstConfig != null && lstConfig.Count > 0)
        {
            for (int i = 0; i < lstConfig.Count; i++)
            {
                CFixAcitivityUnitConfig data = lstConfig[i];
                if (data == null)
                {
                    continue;
                }

                if (!data.IsOpenToday())
                {
                    continue;
                }

                int nStartStamp = nBaseTime + data.nStartTime;
                int nEndStamp = nBaseTime + data.nEndTime;
                int nCurStamp = Utils.GetServerTimeStamp();

                if (nCurStamp > nStartStamp && nCurStamp < nEndStamp)
                {
                    bFlag = true;
                    break;
                }
            }
        }

        return bFlag;
    }

    /// <summary>
    /// Seconds until the activity's next start, from GetFixActivityBeginTime.
    /// </summary>
    public int GetCorpFireLeftTime()
    {
        return GetFixActivityBeginTime((int)eActivity.ACTIVITY_CORP_FIRE_REGION);
    }

    public int GetCorpBossLeftTime()
    {
        return GetFixActivityBeginTime((int)eActivity.ACTIVITY_CORP_BOSS);
    }

    public int GetCorpResBossLeftTime()
    {
        return GetFixActivityBeginTime((int)eActivity.ACTIVITY_CORP_RESOURCE_BOSS);
    }

    /// <summary>
    /// Seconds left until today's end of the resource-battle activity, from GetFixActivityEndTime.
    /// </summary>
    public int GetCorpResBossLastTime()
    {
        return GetFixActivityEndTime((int)eActivity.ACTIVITY_CORP_RESOURCE_BOSS);
    }

    /// <summary>
    /// Seconds until the next start, decided by the first config entry that is outside its window.
    /// Before today's window it returns the gap to today's start; after it, the gap to tomorrow's
    /// start. Entries whose window contains now, or whose end equals now, are skipped, and the
    /// result is 0 if all are skipped. IsOpenToday is not checked here.
    /// </summary>
    private int GetFixActivityBeginTime(int nType)
    {
        int nLeftTime = 0;

        DateTime dateTime = Utils.GetServerTime();
        DateTime basicTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        int nBasicTimeStamp = Utils.GetTimeStamp(basicTime);

        List<CFixAcitivityUnitConfig> lstConfig = CConfig.fixActivity.GetActivityByFunOpenID(nType);
        if (lstConfig != null && lstConfig.Count > 0)
        {
            for (int i = 0; i < lstConfig.Count; i++)
            {
                CFixAcitivityUnitConfig data = lstConfig[i];
                if (data == null)
                {
                    continue;
                }

                int nStartStamp = nBasicTimeStamp + data.nStartTime;
                int nEndStamp = nBasicTimeStamp + data.nEndTime;
                int nCurStamp = Utils.GetServerTimeStamp();

                if (nCurStamp < nStartStamp)
                {//还没有到开始时间
                    nLeftTime = nStartStamp - nCurStamp;
                    break;
                }
                else if (nCurStamp > nEndStamp)
                {//过了今天的结束时间，等待明天的开始时间
                    // Example: start offset 72000, end 75600, now at midnight plus 80000 gives
                    // 72000 + 86400 - 80000 = 78400 seconds.
                    nLeftTime = nStartStamp + 24 * 3600 - nCurStamp;
                    break;
                }
            }
        }

        return nLeftTime;
    }

    /// <summary>
    /// Returns seconds until today's end for the first entry that has not ended, even one not yet
    /// started, and 0 once an entry has ended. It returns -1 with no config, or when now equals
    /// every entry's end. Example: end offset 75600 and now at midnight plus 73000 give 2600.
    /// </summary>
    private int GetFixActivityEndTime(int nType)
    {
        int nLeftTime = -1;

        DateTime dateTime = Utils.GetServerTime();
        DateTime basicTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        int nBasicTimeStamp = Utils.GetTimeStamp(basicTime);

        List<CFixAcitivityUnitConfig> lstConfig = CConfig.fixActivity.GetActivityByFunOpenID(nType);
        if (lstConfig != null && lstConfig.Count > 0)
        {
            for (int i = 0; i < lstConfig.Count; i++)
            {
                CFixAcitivityUnitConfig data = lstConfig[i];
                if (data == null)
                {
                    continue;
                }

                int nStartStamp = nBasicTimeStamp + data.nStartTime;
                int nEndStamp = nBasicTimeStamp + data.nEndTime;
                int nCurStamp = Utils.GetServerTimeStamp();

                if (nCurStamp < nEndStamp)
                {//还没有到结束时间
                    nLeftTime = nEndStamp - nCurStamp;
                    break;
                }
                else if (nCurStamp > nEndStamp)
                {//过了活动时间
                    nLeftTime = 0;
                    break;
                }
            }
        }

        return nLeftTime;
    }

    /// <summary>
    /// True when the player's corps name contains the text configured under
    /// corp_can_change_name_str.
    /// </summary>
    public bool IsRepeatCorpsName()
    {
        //是否有过军团改名的标识
        string strTag = CConfig.CString.GetStr("corp_can_change_name_str");
        if (CData.playerInfo.strCorpName.Contains(strTag))
        {
            return true;
        }

        return false;
    }
    #endregion

    #region 军团资源战
    /// <summary>
    /// Resource-battle requests share CMsgCorpsResourceOpt; the long argument carries a user ID
    /// only in EnterCorpResBossFightPlayer and is zero otherwise.
    /// </summary>
    public void QueryCorpResBossAppear()
    {
        CMsgCorpsResourceOpt msg = new CMsgCorpsResourceOpt();
        msg.Create((int)CORPS_RESOURCE_OPT_EXTEND_TYPE.CORPS_RESOURCE_OPT_EXTEND_BOSS_APPEAR, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryCorpResBossLifeInfo()
    {
        CMsgCorpsResourceOpt msg = new CMsgCorpsResourceOpt();
        msg.Create((int)CORPS_RESOURCE_OPT_EXTEND_TYPE.CORPS_RESOURCE_OPT_EXTEND_BOSS_INFO_HP, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void EnterCorpResBossBattle()
    {
        CMsgCorpsResourceOpt msg = new CMsgCorpsResourceOpt();
        msg.Create((int)CORPS_RESOURCE_OPT_EXTEND_TYPE.CORPS_RESOURCE_OPT_EXTEND_BOSS_FIGHT_BEGIN, 0);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void EnterCorpResBossFightPlayer(long nUserID)
    {
        CMsgCorpsResourceOpt msg = new CMsgCorpsResourceOpt();
        msg.Create((int)CORPS_RESOURCE_OPT_EXTEND_TYPE.CORPS_RESOURCE_OPT_EXTEND_BATTLE_BEGIN_USER, nUserID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryUserCorpsResourceInfo()
    {//军团资源战个人动态
        CMsgQueryUserCorpsResource msg = new CMsgQueryUserCorpsResource();
        msg.Create();

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryCorpResourceInfo()
    {//军团资源战军团动态
        CMsgQueryCorpsResource msg = new CMsgQueryCorpsResource();
        msg.Create();

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Empties the staging map before asking, so rows from an unfinished earlier ranking cannot mix
    /// into this one.
    /// </summary>
    public void QueryUserCorpsResourceRankInfo()
    {//军团资源战个人排名
        tmpUserCorpsRank.Clear();

        CMsgQueryUserCorpsResourceRank msg = new CMsgQueryUserCorpsResourceRank();
        msg.Create();

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Same reset of the corps staging map before a new corps ranking.
    /// </summary>
    public void QueryCorpsResourceRankInfo()
    {//军团资源战军团排名
        tmpCorpsRank.Clear();

        CMsgQueryCorpsResourceRank msg = new CMsgQueryCorpsResourceRank();
        msg.Create();

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryCorpsResourceCanFight()
    {
        CMsgQueryCorpsResourceCanFight msg = new CMsgQueryCorpsResourceCanFight();
        msg.Create();

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Own rank and score are overwritten by every rank page, not only the last one.
    /// </summary>
    public int nCorpResBossMyRank
    {
        get { return m_nCorpResBossMyRank; }
    }

    public int nCorpResBossMyScore
    {
        get { return m_nCorpResBossMyScore; }
    }

    public int nCorpResBossMyCorpRank
    {
        get { return m_nCorpResBossMyCorpRank; }
    }
    public int nCorpResBossMyCorpScore
    {
        get { return m_nCorpResBossMyCorpScore; }
    }

    /// <summary>
    /// Boss info reply: three numeric fields give the position, and one field sets both max and
    /// current life, so the boss starts at full health. A null message changes nothing.
    /// </summary>
    public void UpdateCorpResBossInfo(stCorpsResourceOpt st)
    {
        if (st != null)
        {
            m_corpResBossPos.x = (float)st.n64Data;
            m_corpResBossPos.y = (float)st.nData2;
            m_corpResBossPos.z = (float)st.nData3;
            m_nCorpResBossMaxLife = (int)st.nData4;
            m_nCorpResBossCurrentLife = (int)st.nData4;
            m_nCorpResBossDuplicateID = (int)st.nData5;

            // Only UpdateCorpResBossHP can set status 1, so an HP reply must come before this one
            // for the start event to fire.
            if (this.m_nCorpResBossStatus == 1)
            {
                EventDispatcher.GameWorld.DispatchEvent("CorpResBossStart", new object[0]);
            }
        }
    }

    /// <summary>
    /// HP reply: stores status, current and max life and the duplicate ID; status 2 dispatches
    /// CorpResBossDie, any other status CorpResBossUpdateStatus.
    /// </summary>
    public void UpdateCorpResBossHP(stCorpsResourceOpt st)
    {
        if (st != null)
        {
            this.m_nCorpResBossStatus = st.n64Data;
            this.m_nCorpResBossCurrentLife = (int)st.nData2;
            this.m_nCorpResBossMaxLife = (int)st.nData3;
            this.m_nCorpResBossDuplicateID = (int)st.nData4;

            if (this.m_nCorpResBossStatus == 2)
            {//死亡状态
                EventDispatcher.GameWorld.DispatchEvent("CorpResBossDie", new object[0]);
            }
            else
            {
                EventDispatcher.GameWorld.DispatchEvent("CorpResBossUpdateStatus", new object[0]);
            }
        }
    }

    /// <summary>
    /// Marks the boss dead locally, without waiting for a server reply, and raises the same death
    /// event.
    /// </summary>
    public void SetCorpResBossDie()
    {
        this.m_nCorpResBossStatus = 2;
        this.m_nCorpResBossCurrentLife = 0;
        EventDispatcher.GameWorld.DispatchEvent("CorpResBossDie", new object[0]);
    }

    /// <summary>
    /// ucAddition 0 makes the page replace the feed and any other value appends to it; the sync
    /// event fires for each page, and a null message does nothing.
    /// </summary>
    public void UpdateUserCorpsResourceInfo(stQueryUserCorpsResource st)
    {
        if (st != null)
        {
            if (st.ucAddition == 0)
            {
                m_lstUserCorpsResource.Clear();
            }
            
            for (int i = 0; i < st.subList.Count; i++)
            {
                CUserCorpsResourceUnitData data = new CUserCorpsResourceUnitData();
                data.nType = (int)st.subList[i].ucType;
                data.nScore = (int)st.subList[i].nScore;
                data.strUserName = st.subList[i].strUserName;
                m_lstUserCorpsResource.Add(data);
            }

            EventDispatcher.GameWorld.DispatchEvent("strQueryUserCorpsResourceSync", new object[0]);
        }
    }

    /// <summary>
    /// Same replace-or-append rule for corps-wide entries, which carry a source and a target name.
    /// </summary>
    public void UpdateCorpsResourceInfo(stQueryCorpsResource st)
    {
        if (st != null)
        {
            if (st.ucAddition == 0)
            {
                m_lstCorpsResource.Clear();
            }

            for (int i = 0; i < st.subList.Count; i++)
            {
                CCorpsResourceUnitData data = new CCorpsResourceUnitData();
                data.nType = (int)st.subList[i].ucType;
                data.nScore = (int)st.subList[i].nScore;
                data.strSourceUserName = st.subList[i].strSourceUserName;
                data.strTargetUserName = st.subList[i].strTargetUserName;
                m_lstCorpsResource.Add(data);
            }

            EventDispatcher.GameWorld.DispatchEvent("strQueryCorpsResourceSync", new object[0]);
        }
    }

    /// <summary>
    /// Paged personal ranking. Rows go into tmpUserCorpsRank keyed by rank. Only when ucEndFlag is
    /// 1 is the display map rebuilt from copies, the staging map emptied and the sync event fired.
    /// Example: a page with ranks 1 to 50, then one with 51 to 100 and the end flag, leaves 100
    /// rows.
    /// </summary>
    public void UpdateUserCorpsResourceRank(stQueryUserCorpsResourceRank st)
    {
        if (st != null)
        {
            m_nCorpResBossMyRank = (int)st.nRank;
            m_nCorpResBossMyScore = (int)st.nScore;

            for (int i = 0; i < st.subList.Count; i++)
            {
                CUserCorpsResourceRankUnitData data = new CUserCorpsResourceRankUnitData();
                data.nRank = st.subList[i].nRank;
                data.nScore = (int)st.subList[i].nScore;
                data.strUserName = st.subList[i].strUserName;
                data.strCorpName = st.subList[i].strCorpName;

                if (tmpUserCorpsRank.ContainsKey(data.nRank))
                {
                    tmpUserCorpsRank[data.nRank] = data;
                }
                else
                {
                    tmpUserCorpsRank.Add(data.nRank, data);
                }
            }

            if (st.ucEndFlag == 1)
            {
                m_disUserCorpsResourceRank.Clear();

                foreach (KeyValuePair<int, CUserCorpsResourceRankUnitData> kvp in tmpUserCorpsRank)
                {
                    // Copies are stored, so the display map shares no objects with the staging map
                    // that is cleared next.
                    CUserCorpsResourceRankUnitData data = new CUserCorpsResourceRankUnitData();
                    data.nRank = kvp.Value.nRank;
                    data.nScore = kvp.Value.nScore;
                    data.strUserName = kvp.Value.strUserName;
                    data.strCorpName = kvp.Value.strCorpName;

                    if (m_disUserCorpsResourceRank.ContainsKey(data.nRank))
                    {
                        m_disUserCorpsResourceRank[data.nRank] = data;
                    }
                    else
                    {
                        m_disUserCorpsResourceRank.Add(data.nRank, data);
                    }
                }

                tmpUserCorpsRank.Clear();

                EventDispatcher.GameWorld.DispatchEvent("strQueryUserCorpsResourceRankSync", new object[0]);
            }
        }
    }

    /// <summary>
    /// Same paging scheme for corps ranks; the player's corps rank and score are refreshed on every
    /// page.
    /// </summary>
    public void UpdateCorpsResourceRank(stQueryCorpsResourceRank st)
    {
        if (st != null)
        {
            m_nCorpResBossMyCorpRank = (int)st.nRank;
            m_nCorpResBossMyCorpScore = (int)st.nScore;

            for (int i = 0; i < st.subList.Count; i++)
            {
                CCorpsResourceRankUnitData data = new CCorpsResourceRankUnitData();
                data.nRank = st.subList[i].nRank;
                data.nScore = (int)st.subList[i].nScore;
                data.strCorpName = st.subList[i].strCorpName;

                if (tmpCorpsRank.ContainsKey(data.nRank))
                {
                    tmpCorpsRank[data.nRank] = data;
                }
                else
                {
                    tmpCorpsRank.Add(data.nRank, data);
                }
            }

            if (st.ucEndFlag == 1)
            {
                m_disCorpsResourceRank.Clear();

                foreach (KeyValuePair<int, CCorpsResourceRankUnitData> kvp in tmpCorpsRank)
                {
                    CCorpsResourceRankUnitData data = new CCorpsResourceRankUnitData();
                    data.nRank = kvp.Value.nRank;
                    data.nScore = kvp.Value.nScore;
                    data.strCorpName = kvp.Value.strCorpName;

                    if (m_disCorpsResourceRank.ContainsKey(data.nRank))
                    {
                        m_disCorpsResourceRank[data.nRank] = data;
                    }
                    else
                    {
                        m_disCorpsResourceRank.Add(data.nRank, data);
                    }
                }

                tmpCorpsRank.Clear();

                EventDispatcher.GameWorld.DispatchEvent("strQueryCorpsResourceRankSync", new object[0]);
            }
        }
    }

    /// <summary>
    /// Replaces the whole can-fight list with this reply, copying each player's role lineup, then
    /// fires strCorpsResourceCanFightSync.
    /// </summary>
    public void UpdateQueryCorpsResourceCanFightList(stQueryCorpsResourceCanFight st)
    {
        if (st != null)
        {
            m_lstCorpsResourceCanFight.Clear();

            for (int i = 0; i < st.subList.Count; i++)
            {
                CCorpsResourceCanFightUnitData data = new CCorpsResourceCanFightUnitData();
                data.nUserID = st.subList[i].n64UserID;
                data.strUserName = st.subList[i].strUserName;
                data.nTitle = st.subList[i].nTitle;
                data.nRank = st.subList[i].nRank;
                data.nForce = st.subList[i].nForce;
                data.nScore = st.subList[i].nScore;

                for (int j = 0; j < st.subList[i].roleList.Count; j++)
                {
                    CCorpsResourceCanFightUnitDataRoleInfo role = new CCorpsResourceCanFightUnitDataRoleInfo();
                    role.nRoleTypeID = st.subList[i].roleList[j].nGeneralsTypeID;
                    role.nRoleRank = st.subList[i].roleList[j].nGeneralsRank;
                    role.nRoleLev = st.subList[i].roleList[j].ucGeneralsLev;
                    role.nRoleStar = st.subList[i].roleList[j].ucStarLev;

                    data.roleList.Add(role);
                }

                m_lstCorpsResourceCanFight.Add(data);
            }

            EventDispatcher.GameWorld.DispatchEvent("strCorpsResourceCanFightSync", new object[0]);
        }
    }

    /// <summary>
    /// Status is stored as a long and narrowed to int here.
    /// </summary>
    public int GetCorpResBossStatus()
    {
        return (int)m_nCorpResBossStatus;
    }

    public int GetCorpResBossDuplicateID()
    {
        return m_nCorpResBossDuplicateID;
    }

    public Vector3 GetCorpResResBossPos()
    {
        return m_corpResBossPos;
    }

    public int GetCorpResBossMaxLife()
    {
        return m_nCorpResBossMaxLife;
    }

    public int GetCorpResBossCurrentLife()
    {
        return m_nCorpResBossCurrentLife;
    }

    /// <summary>
    /// These getters hand out the live lists, so callers see later updates and their own edits
    /// reach the cache.
    /// </summary>
    public List<CUserCorpsResourceUnitData> GetUserCorpsResourceList()
    {
        return m_lstUserCorpsResource;
    }

    public List<CCorpsResourceUnitData> GetCorpsResourceList()
    {
        return m_lstCorpsResource;
    }

    public List<CCorpsResourceCanFightUnitData> GetCorpsResourceCanFightList()
    {
        return m_lstCorpsResourceCanFight;
    }

    /// <summary>
    /// Builds a new list from the display map, sorted by ascending rank.
    /// </summary>
    public List<CUserCorpsResourceRankUnitData> GetUserCorpsResourceRankList()
    {
        List<CUserCorpsResourceRankUnitData> lst = new List<CUserCorpsResourceRankUnitData>();
        foreach (KeyValuePair<int, CUserCorpsResourceRankUnitData> kvp in m_disUserCorpsResourceRank)
        {
            lst.Add(kvp.Value);
        }

        lst.Sort(SortByUserRank);
        return lst;
    }

    /// <summary>
    /// Ascending by rank: rank 1 sorts before rank 2.
    /// </summary>
    private int SortByUserRank(CUserCorpsResourceRankUnitData r1, CUserCorpsResourceRankUnitData r2)
    {
        if (r1.nRank < r2.nRank)
        {
            return -1;
        }
        else if (r1.nRank > r2.nRank)
        {
            return 1;
        }

        return 0;
    }

    public List<CCorpsResourceRankUnitData> GetCorpsResourceRankList()
    {
        List<CCorpsResourceRankUnitData> lst = new List<CCorpsResourceRankUnitData>();
        foreach (KeyValuePair<int, CCorpsResourceRankUnitData> kvp in m_disCorpsResourceRank)
        {
            lst.Add(kvp.Value);
        }

        lst.Sort(SortByCorpsRank);
        return lst;
    }

    private int SortByCorpsRank(CCorpsResourceRankUnitData r1, CCorpsResourceRankUnitData r2)
    {
        if (r1.nRank < r2.nRank)
        {
            return -1;
        }
        else if (r1.nRank > r2.nRank)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Joins the newest nMaxLine personal entries, latest first, by passing the text so far, a
    /// newline and the next entry to Utils.FormatString. Example: 5 entries with nMaxLine 3 use
    /// indices 4, 3, 2. An empty list, or nMaxLine of 0 or less, gives an empty string.
    /// </summary>
    public string GetLastUserCorpsResourceList(int nMaxLine)
    {
        string strUserCorpsResourceList = string.Empty;

        int nStartIndex = m_lstUserCorpsResource.Count > nMaxLine ? (m_lstUserCorpsResource.Count - nMaxLine) : 0;
        for (int i = m_lstUserCorpsResource.Count - 1; i >= nStartIndex; i--)
        {//倒序

            // The last element is taken first, so it starts the text with no separator.
            if (i == m_lstUserCorpsResource.Count - 1)
            {
                strUserCorpsResourceList = m_lstUserCorpsResource[i].toString();
            }
            else
            {
                strUserCorpsResourceList = Utils.FormatString(strUserCorpsResourceList, "\n", m_lstUserCorpsResource[i].toString());
            }
        }

        return strUserCorpsResourceList;
    }

    /// <summary>
    /// Same window of the last nMaxLine corps entries, but in stored order, oldest of the window
    /// first. Example: 5 entries with nMaxLine 3 use indices 2, 3, 4.
    /// </summary>
    public string GetLastCorpsResourceList(int nMaxLine)
    {
        string strCorpsResourceList = string.Empty;

        int nStartIndex = m_lstCorpsResource.Count > nMaxLine ? (m_lstCorpsResource.Count - nMaxLine) : 0;
        for (int i = nStartIndex; i < m_lstCorpsResource.Count; i++)
        {
            if (i == nStartIndex)
            {
                strCorpsResourceList = m_lstCorpsResource[i].toString();
            }
            else
            {
                strCorpsResourceList = Utils.FormatString(strCorpsResourceList, "\n", m_lstCorpsResource[i].toString());
            }
        }

        return strCorpsResourceList;
    }

    /// <summary>
    /// Replaces both feeds and both rank maps with 100 generated rows each. The user row at rank
    /// i+1 scores 755*(30-i), so rank 31 scores 0 and later ranks go negative. Each map is cleared
    /// before the Add calls, so no rank is added twice.
    /// </summary>
    public void InitTestData()
    {
        m_lstUserCorpsResource.Clear();
        for (int i = 0; i < 100; i++)
        {
            CUserCorpsResourceUnitData data = new CUserCorpsResourceUnitData();
            data.nType = 1 + i % 2;
            data.nScore = 100 + 77 * i;

            // Entries where i divides by 3 keep the default user name.
            if (i % 3 != 0)
            {
                data.strUserName = "ABCCCCCC";
            }

            m_lstUserCorpsResource.Add(data);
        }


        m_lstCorpsResource.Clear();
        for (int i = 0; i < 100; i++)
        {
            CCorpsResourceUnitData data = new CCorpsResourceUnitData();
            data.nType = 1 + i % 2;
            data.nScore = 100 + 77 * i;
            data.strSourceUserName = "CCCCCCSSEE";

            if (i % 3 != 0)
            {
                data.strTargetUserName = "ABCCCCCC";
            }

            m_lstCorpsResource.Add(data);
        }

        m_disUserCorpsResourceRank.Clear();
        for (int i = 0; i < 100; i++)
        {
            CUserCorpsResourceRankUnitData data = new CUserCorpsResourceRankUnitData();
            data.nRank = i + 1;
            data.nScore = 755 * (30 - i);
            data.strUserName = "ABC_" + i;
            data.strCorpName = "CS_" + i % 3;

            m_disUserCorpsResourceRank.Add(data.nRank, data);
        }

        m_disCorpsResourceRank.Clear();
        for (int i = 0; i < 100; i++)
        {
            CCorpsResourceRankUnitData data = new CCorpsResourceRankUnitData();
            data.nRank = i + 1;
            data.nScore = 2755 * (30 - i);
            data.strCorpName = "CS_" + i;

            m_disCorpsResourceRank.Add(data.nRank, data);
        }
    }

    #region 军团资源战boss的CD时间
    /// <summary>
    /// Cooldown queries and clears are passed on to CData.playerInfo as a one-element type list;
    /// this one asks about the boss attack cooldown.
    /// </summary>
    public void QueryResBossBattleBossCDTime()
    {
        List<int> lstCDType = new List<int>();
        lstCDType.Add((int)CORPS_RESOURCE_CD_TIME_TYPE.CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_BOSS);

        CData.playerInfo.QueryCDInfo(lstCDType);
    }

    /// <summary>
    /// Clear request for the same boss attack cooldown type.
    /// </summary>
    public void ClearResBossBattleBossCDTime()
    {
        List<int> lstCDType = new List<int>();
        lstCDType.Add((int)CORPS_RESOURCE_CD_TIME_TYPE.CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_BOSS);

        CData.playerInfo.ClearCDAsk(lstCDType);
    }

    /// <summary>
    /// Same query and clear pair for the player-attack cooldown type.
    /// </summary>
    public void QueryResBossBattleUserCDTime()
    {
        List<int> lstCDType = new List<int>();
        lstCDType.Add((int)CORPS_RESOURCE_CD_TIME_TYPE.CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_USER);

        CData.playerInfo.QueryCDInfo(lstCDType);
    }

    public void ClearResBossBattleUserCDTime()
    {
        List<int> lstCDType = new List<int>();
        lstCDType.Add((int)CORPS_RESOURCE_CD_TIME_TYPE.CORPS_RESOURCE_CD_TIME_TYPE_ATTACK_SUM_USER);

        CData.playerInfo.ClearCDAsk(lstCDType);
    }

    /// <summary>
    /// Stores the value and dispatches an update event so listeners can refresh their timers.
    /// </summary>
    public void SetResBossBattleBossCDTime(int nTime)
    {
        this.m_nCorpResBossBattleBossCDTime = nTime;
        EventDispatcher.GameWorld.DispatchEvent("strCorpResBossUpdateBattleBossCDTime", new object[0]);
    }
    public int GetResBossBattleBossCDTime()
    {
        return this.m_nCorpResBossBattleBossCDTime;
    }

    public void SetResBossBattleUserCDTime(int nTime)
    {
        this.m_nCorpResBossBattleUserCDTime = nTime;
        EventDispatcher.GameWorld.DispatchEvent("strCorpResBossUpdateBattleUserCDTime", new object[0]);
    }
    public int GetResBossBattleUserCDTime()
    {
        return this.m_nCorpResBossBattleUserCDTime;
    }
    #endregion
    #endregion

    #region 拍卖
    /// <summary>
    /// Auction requests carry the operation as a byte; item actions add the item ID, and bids also
    /// add the price.
    /// </summary>
    public void QueryAuctionItemLst()
    {
        CMsgCorpAuctionOpt msg = new CMsgCorpAuctionOpt();
        msg.Create((byte)CORP_AUCTION_TYPE.CORP_AUCTION_QUERY_ITEM_LST);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void OnePriceToItem(long nID)
    {
        CMsgCorpAuctionOpt msg = new CMsgCorpAuctionOpt();
        msg.Create((byte)CORP_AUCTION_TYPE.CORP_AUCTION_ONE_PRICE_ITEM, nID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void AuctionToItem(long nID, int nPrice)
    {
        CMsgCorpAuctionOpt msg = new CMsgCorpAuctionOpt();
        msg.Create((byte)CORP_AUCTION_TYPE.CORP_AUCTION_BID_ITEM, nID, nPrice);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryAuctionLogLst()
    {
        CMsgCorpAuctionOpt msg = new CMsgCorpAuctionOpt();
        msg.Create((byte)CORP_AUCTION_TYPE.CORP_AUCTION_CORP_LOG);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Auction item pages. When bAuctionClearLst is true, this page starts a new batch and the list
    /// is cleared first; ucEnd 1 completes the batch so the next page clears again, and any other
    /// value lets the next page append. Example: pages with ucEnd 0, 0, 1 build one list from three
    /// pages.
    /// </summary>
    public void AddAuctionItemData(stCorpAuctionItemList st)
    {
        if (st != null)
        {
            if (bAuctionClearLst)
            {
                lstAuctionItems.Clear();
            }

            nAuctionBonus = st.nBonus;
            for (int i = 0; i < st.lstItem.Count; i++)
            {
                CCorpAuctionItem unit = new CCorpAuctionItem();
                unit.n64ID = st.lstItem[i].n64ID;
                unit.nItemTypeID = st.lstItem[i].nItemTypeID;
                unit.usItemCnt = st.lstItem[i].usItemCnt;
                unit.nDeadTimestamp = st.lstItem[i].nDeadTimestamp;
                unit.nCurPrice = st.lstItem[i].nCurPrice;
                unit.nFinalPrice = st.lstItem[i].nFinalPrice;
                unit.ucAuctioned = st.lstItem[i].ucAuctioned;
                unit.usTotalLmt = st.lstItem[i].usTotalLmt;
                unit.usBuyLmt = st.lstItem[i].usBuyLmt;
                lstAuctionItems.Add(unit);
            }
            if (st.ucEnd == 1)
            {
                bAuctionClearLst = true;
            }
            else
            {
                bAuctionClearLst = false;
            }
        }
    }
    /// <summary>
    /// Finds the item by ID and sets its current price from nData; unless bRefreshOnTime is set, it
    /// also sets ucAuctioned to 1. Unknown IDs and null messages change nothing.
    /// </summary>
    public void UpdateAuctionItemData(stCorpAuction st, bool bRefreshOnTime = false)
    {
        if (st != null)
        {
            for (int i = 0; i < lstAuctionItems.Count; i++)
            {
                if (st.n64Data == lstAuctionItems[i].n64ID)
                {
                    lstAuctionItems[i].nCurPrice = st.nData;
                    if (!bRefreshOnTime)
                    {
                        lstAuctionItems[i].ucAuctioned = 1;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True only for a cached item with this ID whose ucAuctioned is 1.
    /// </summary>
    public bool IsHasAuctioned(long nID)
    {
        for (int i = 0; i < lstAuctionItems.Count; i++)
        {
            if (lstAuctionItems[i].n64ID == nID && lstAuctionItems[i].ucAuctioned == 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the first item with this ID; a missing ID is ignored.
    /// </summary>
    public void DelAuctionItemData(long nID)
    {
        for (int i = 0; i < lstAuctionItems.Count; i++)
        {
            if (nID == lstAuctionItems[i].n64ID)
            {
                lstAuctionItems.RemoveAt(i);
                break;
            }
        }
    }

    public List<CCorpAuctionItem> GetCorpAuctionAllItems()
    {
        return lstAuctionItems;
    }
    /// <summary>
    /// Auction log pages follow the same clear-on-new-batch rule, driven by bAuctionLogClearLst.
    /// </summary>
    public void AddAuctionLogData(stCorpAuctionLog st)
    {
        if (st != null)
        {
            if (bAuctionLogClearLst)
            {
                lstAuctionLog.Clear();
            }

            for (int i = 0; i < st.lstAuctionLog.Count; i++)
            {
                CCorpAuctionLogUnitData unit = new CCorpAuctionLogUnitData();
                unit.nItemTypeID = st.lstAuctionLog[i].nItemTypeID;
                unit.usItemCnt = st.lstAuctionLog[i].usItemCnt;
                unit.nPrice = st.lstAuctionLog[i].nPrice;
                unit.nTimestamp = st.lstAuctionLog[i].nTimestamp;
                lstAuctionLog.Add(unit);
            }
            if (st.ucEnd == 1)
            {
                bAuctionLogClearLst = true;
            }
            else
            {
                bAuctionLogClearLst = false;
            }

        }
    }
    public List<CCorpAuctionLogUnitData> GetCorpAuctionLogList()
    {
        return lstAuctionLog;
    }

    /// <summary>
    /// Any cached auction item turns the dot on.
    /// </summary>
    public bool IsCorpAuctionShowDot()
    {
        if (lstAuctionItems.Count > 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 军团红包功能
    /// <summary>
    /// Red packet requests encode the operation as a byte; sending also passes a rate and an
    /// amount, and the other item actions pass the packet ID.
    /// </summary>
    public void QueryMyRedPacket()
    {
        CMsgRedBagOpt msg = new CMsgRedBagOpt();
        msg.Create((byte)RED_PACKET_TYPE.RED_PACKET_TYPE_QUERY_MY);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryCorpRedPacket()
    {
        CMsgRedBagOpt msg = new CMsgRedBagOpt();
        msg.Create((byte)RED_PACKET_TYPE.RED_PACKET_TYPE_QUERY_CROPS);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void SendRedPacketMsg(long nID, int nRate, int nAmount)
    {
        CMsgRedBagOpt msg = new CMsgRedBagOpt();
        msg.Create((byte)RED_PACKET_TYPE.RED_PACKET_TYPE_SELF_SEND, nID, nRate, nAmount);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void ReceiveRedPacketMsg(long nID)
    {
        CMsgRedBagOpt msg = new CMsgRedBagOpt();
        msg.Create((byte)RED_PACKET_TYPE.RED_PACKET_TYPE_RECEIVE, nID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QuerySplitRedPacketMsg(long nID)
    {
        CMsgRedBagOpt msg = new CMsgRedBagOpt();
        msg.Create((byte)RED_PACKET_TYPE.RED_PACKET_TYPE_SPLIT_QUERY, nID);

        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Own-packet pages follow the batch rule: clear first when the previous page ended a batch,
    /// append otherwise. Because bClearMyRedPacket starts false, the very first page appends.
    /// </summary>
    public void AddMyRedPacket(stRedPacketMine opt)
    {
        if (opt == null)
        {
            return;
        }

        if (bClearMyRedPacket)
        {
            lstMyRedPacket.Clear();
        }

        for (int i = 0; i < opt.lstRedPacketMine.Count; i++)
        {
            CRedPacketUnitData unit = new CRedPacketUnitData();
            unit.n64ID = opt.lstRedPacketMine[i].n64ID;
            unit.nDeadTimestamp = opt.lstRedPacketMine[i].nDeadTimestamp;
            unit.nEMoney = opt.lstRedPacketMine[i].nEMoney;
            unit.ucMultiply = opt.lstRedPacketMine[i].ucMultiply;
            unit.ucSplit = opt.lstRedPacketMine[i].ucSplit;
            unit.ucRedDictID = opt.lstRedPacketMine[i].ucRedTypeID;
            unit.ucTag = opt.lstRedPacketMine[i].ucTag;
            lstMyRedPacket.Add(unit);
        }

        if (opt.ucEnd == 1)
        {
            bClearMyRedPacket = true;
        }
        else
        {
            bClearMyRedPacket = false;
        }

    }

    /// <summary>
    /// Same batch rule for the corps list, which records the sender name but not the tag that own
    /// packets carry.
    /// </summary>
    public void AddCorpRedPacket(stRedPacketCorps opt)
    {
        if (opt == null)
        {
            return;
        }

        if (bClearCorpRedPacket)
        {
            lstCorpRedPacket.Clear();
        }

        for (int i = 0; i < opt.lstRedPacketCorps.Count; i++)
        {
            CRedPacketUnitData unit = new CRedPacketUnitData();
            unit.n64ID = opt.lstRedPacketCorps[i].n64ID;
            unit.nDeadTimestamp = opt.lstRedPacketCorps[i].nDeadTimestamp;
            unit.nEMoney = opt.lstRedPacketCorps[i].nEMoney;
            unit.ucMultiply = opt.lstRedPacketCorps[i].ucMultiply;
            unit.ucSplit = opt.lstRedPacketCorps[i].ucSplit;
            unit.ucRedDictID = opt.lstRedPacketCorps[i].ucRedTypeID;
            unit.strRoleName = opt.lstRedPacketCorps[i].strName;
            lstCorpRedPacket.Add(unit);
        }

        if (opt.ucEnd == 1)
        {
            bClearCorpRedPacket = true;
        }
        else
        {
            bClearCorpRedPacket = false;
        }
    }

    /// <summary>
    /// Each call builds a new redPacketSplitInfo from this page's totals and entries, so the stored
    /// object reflects the latest page; bClearRedPacketSplitInfo follows ucEnd like the other batch
    /// flags.
    /// </summary>
    public void AddSplitRedPacket(stRedPacketSplit opt)
    {
        if (opt == null)
        {
            return;
        }
        redPacketSplitInfo = new CRedPacketSplitData();
        redPacketSplitInfo.nTotalEmoney = opt.nTotalEmoney;
        redPacketSplitInfo.nRemainEmoney = opt.nRemainEmoney;
        redPacketSplitInfo.ucTotalSplit = opt.ucTotalSplit;
        redPacketSplitInfo.ucRemainSplit = opt.ucRemainSplit;

        if (bClearRedPacketSplitInfo)
        {
            redPacketSplitInfo.lstSplit.Clear();
        }

        for (int i = 0; i < opt.lstRedPacketSplit.Count; i++)
        {
            CRedPacketSplitUnitData unit = new CRedPacketSplitUnitData();
            unit.strName = opt.lstRedPacketSplit[i].strName;
            unit.nEmoney = opt.lstRedPacketSplit[i].nEmoney;
            redPacketSplitInfo.lstSplit.Add(unit);
        }

        if (opt.ucEnd == 1)
        {
            bClearRedPacketSplitInfo = true;
        }
        else
        {
            bClearRedPacketSplitInfo = false;
        }
    }

    /// <summary>
    /// Unsplit packets (ucSplit 0) sort before split ones (ucSplit 1); otherwise packets with money
    /// left sort before empty ones. Example: a ucSplit 1 packet holding 100 sorts after a ucSplit 0
    /// packet holding 0. Values other than 0 and 1 skip the first rule.
    /// </summary>
    private int SortRedPacketLstBySplit(CRedPacketUnitData a, CRedPacketUnitData b)
    {
        if (a.ucSplit == 0 && b.ucSplit == 1)
        {
            return -1;
        }
        else if (a.ucSplit == 1 && b.ucSplit == 0)
        {
            return 1;
        }
        else if (a.nEMoney > 0 && b.nEMoney == 0)
        {
            return -1;
        }
        else if (a.nEMoney == 0 && b.nEMoney > 0)
        {
            return 1;
        }
        return 0;
    }

    public List<CRedPacketUnitData> GetMyRedPacket()
    {
        return lstMyRedPacket;
    }
    /// <summary>
    /// Sorts the live list in place on every call, then returns it.
    /// </summary>
    public List<CRedPacketUnitData> GetCorpRedPacket()
    {
        //进行下排序
        lstCorpRedPacket.Sort(SortRedPacketLstBySplit);
        return lstCorpRedPacket;
    }

    /// <summary>
    /// True when any own packet has ucTag 0, or any corps packet is unsplit with money left.
    /// </summary>
    public bool IsRedPacketShowDot()
    {
        for (int i = 0; i < lstMyRedPacket.Count; i++)
        {
            if (lstMyRedPacket[i].ucTag == 0)
            {
                //存在新的红包
                return true;
            }
        }

        for (int i = 0; i < lstCorpRedPacket.Count; i++)
        {
            if (lstCorpRedPacket[i].ucSplit == 0 && lstCorpRedPacket[i].nEMoney > 0)
            {
                //存在可抢的红包
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches the corps list only; own packets are not found here.
    /// </summary>
    public CRedPacketUnitData GetRedPacketDataFromCorpByID(long nID)
    {
        for (int i = 0; i < lstCorpRedPacket.Count; i++)
        {
            if (lstCorpRedPacket[i].n64ID == nID)
            {
                return lstCorpRedPacket[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Adds the ID only if it is not already listed, so the list stays free of duplicates.
    /// </summary>
    public void AddChatPacketHaveGot(long nID)
    {
        if (!lstChatPacketID.Contains(nID))
        {
            lstChatPacketID.Add(nID);
        }
    }

    public bool IsHaveGotPacketFromChat(long nID)
    {
        if (lstChatPacketID.Contains(nID))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Its values match the 0 and 1 that SortRedPacketLstBySplit and IsRedPacketShowDot compare
    /// ucSplit with, though those methods test the raw numbers.
    /// </summary>
    public enum TYPE_RED_PACKET_SPLIT
    {
        NOT_RECEIVE = 0,
        RECEIVED = 1,
    }
    #endregion


    // Level-up table row of the corps (CConfig.LevUp.GetEXPByType): CLevUpConfig.LEVUPEXP_TYPE_CORPS.
    public const int CORP_LEVUP_TYPE_COEFFICIENT = CLevUpConfig.LEVUPEXP_TYPE_CORPS;    // 5

    // Member positions (CCorpsMemberUnitData.nPosition), as CStringUtils.GetCorpPosition names
    // them: 1 leader, 2 deputy leader.
    public enum POS
    {
        CAPTAIN = 1,
        PRESIDENT = 2,
    }
}
