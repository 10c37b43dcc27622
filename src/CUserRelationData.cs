/*
 * Holds the client's friend-related caches: friends, met players, blacklist, recommendations and
 * pending friend applications. It also sends the relation requests that change them on the server.
 * Request methods build a CMsgUserRelationOpt or query message and send it, sometimes after local
 * checks that show a tip and return early; they never touch the friend, stranger or black maps,
 * which change only through the data methods such as AddFriend, AddUserStrangerMap and
 * AddBlackRelation. Adding a friend or a blacklisted player removes that player from the
 * met-players map. The strength gift checks compare player-info counters against config limits.
 */
using System;
using System.Collections.Generic;
using Network;

/// <summary>
/// 好友关系
/// </summary>
public class CUserRelationData : Singleton<CUserRelationData>
{
    //存储好友的字典
    private Dictionary<long, CUserRelationUnitData> mapUserRelation = new Dictionary<long, CUserRelationUnitData>();
    //玩家相遇字典
    private Dictionary<long, CUserRelationUnitData> mapUserStranger = new Dictionary<long, CUserRelationUnitData>();
    //黑名单列表
    private Dictionary<long, CUserRelationUnitData> mapUserBlack = new Dictionary<long, CUserRelationUnitData>();
    //推荐好友的列表
    private List<CUserRelationUnitData> lstRecommendUsers = new List<CUserRelationUnitData>();
    //存储好友申请的列表
    private List<stFriendApplyInfo> m_lstFriendApplyInfo = new List<stFriendApplyInfo>();

    /// <summary>
    /// Public flag that QueryFriendApplyList resets to false; nothing shown in this class sets it
    /// to true.
    /// </summary>
    public bool isHaveFriendApply = false;
    /// <summary>
    /// 清理缓存的数据
    /// </summary>
    public void Clear()
    {
        // The friend-apply list and isHaveFriendApply are left as they are; only
        // QueryFriendApplyList empties the apply list.
        mapUserRelation.Clear();
        mapUserStranger.Clear();
        lstRecommendUsers.Clear();
        mapUserBlack.Clear();
    }

    #region 请求接口
    /// <summary>
    /// 添加一个好友请求
    /// </summary>
    public void AddUserRelation(string target_name)
    {
        // Level gate: with addFriendLevel 20 and player level 19, the tip shows and nothing is
        // sent. Equal levels pass.
        int level = CConfig.Config.addFriendLevel;
        if (level > CData.playerInfo.nLev)
        {
            string strTip = CConfig.CString.FormatStr("add_friend_not_allowed", level);
            CUIPanelContral.ShowTip(strTip);
            return;
        }
        // Counts only entries of relation type 0, through GetAllFriend. A count equal to
        // baseFriendLimit already blocks the request.
        int cout = GetAllFriend().Count;       
        if (CConfig.Config.baseFriendLimit <= cout)
        {
            string strTip = CConfig.CString.FormatStr("friend_count_full");
            CUIPanelContral.ShowTip(strTip);
            return;
        }

        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // The request carries only the target name; the target ID and the second argument are both
        // 0.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_APPLY_ADD_USER, 0, target_name, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 删除一个好友请求
    /// </summary>
    public void DelUserRelation(long nTargetID)
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Sends by ID with an empty name. The cached entry stays until DelFriend removes it.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_DEL_USER, 0, string.Empty, nTargetID);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 添加到好友列表
    /// </summary>
    /// <param name="targetUserID"></param>
    public void OperateUserRelationOtherAdd( long targetUserID )
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Uses the other-add relation type with the target ID only, and skips the level and limit
        // checks that AddUserRelation makes.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_OTHER_ADD_USER, 0, string.Empty, targetUserID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 请求与我有关的关系列表
    /// </summary>
    public void GetUserRelationList()
    {
        CMsgQueryUserRelationListOpt msgReq = new CMsgQueryUserRelationListOpt();
        // Passes 0 as the query type. GetBlackRelationList sends the same message with the
        // black-user query type.
        msgReq.Create(0);
        NetworkMgr.singleton.SendMsg(msgReq);
    }
    /// <summary>
    /// 请求某个玩家的信息
    /// </summary>
    public void QueryUserInfo(string target_name)
    {
        CMsgQueryUserInfo msg = new CMsgQueryUserInfo();
        msg.Create(target_name);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 请求推荐好友的列表
    /// </summary>
    public void QueryRecommendUsers()
    {
        CMsgQueryRecommend msg = new CMsgQueryRecommend();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }


    #endregion 
    #region 数据管理 
    /// <summary>
    /// 添加一个好友数据
    /// </summary>
    public void AddFriend(stUserRelationInfo opt)
    {
        // Builds a new unit from the response fields instead of keeping the response object.
        CUserRelationUnitData userRelationUnitData = new CUserRelationUnitData();
        userRelationUnitData.ucRelationType = opt.ucRelationType;
        userRelationUnitData.strTargetUserName = opt.strTargetUserName;
        userRelationUnitData.targetUserID = opt.targetUserID;
        userRelationUnitData.nTargetUserFace = opt.nTargetUserFace;
        userRelationUnitData.nTargetUserLev = opt.nTargetUserLev;
        userRelationUnitData.nTargetUserVip = opt.nTargetUserVip;
        userRelationUnitData.ucOnline = opt.ucOnline;
        userRelationUnitData.ucState = opt.ucState;
        userRelationUnitData.ucStrengthFlag1 = opt.ucStrengthFlag1;
        userRelationUnitData.ucStrengthFlag2 = opt.ucStrengthFlag2;
        userRelationUnitData.nCreateSec = opt.nCreateSec;
        userRelationUnitData.nForce = opt.nForce;
        // An existing entry for the same ID is replaced whole, not merged, so no field of the old
        // entry survives.
        if (mapUserRelation.ContainsKey(opt.targetUserID))
        {
            mapUserRelation[opt.targetUserID] = userRelationUnitData;
        }
        else
        {
            mapUserRelation.Add(opt.targetUserID, userRelationUnitData);
        }
        // Becoming a friend drops the player from the met-players map, so the ID is not cached in
        // both maps.
        DelUserStrangerMap(opt.targetUserID);
    }

    /// <summary>
    /// 添加一个相遇数据
    /// </summary>
    public void AddVisualRelation(long nUserID, string strUserName, int nUserFace, int nUserLev, int nUserVip)
    {
        // Skips players already cached as friends or met players. An existing entry is never
        // overwritten, and Add cannot throw on a duplicate key.
        if (!mapUserRelation.ContainsKey(nUserID) && !mapUserStranger.ContainsKey(nUserID))
        {
            CUserRelationUnitData userRelationUnitData = new CUserRelationUnitData();
            userRelationUnitData.strTargetUserName = strUserName;
            userRelationUnitData.targetUserID = nUserID;
            userRelationUnitData.nTargetUserFace = nUserFace;
            userRelationUnitData.nTargetUserLev = nUserLev;
            userRelationUnitData.nTargetUserVip = nUserVip;
            // Online is set to 1 and state to 0 because the caller supplies no such data. Relation
            // type, strength flags and create time are left unset.
            userRelationUnitData.ucOnline = 1;
            userRelationUnitData.ucState = 0;
            mapUserStranger.Add(userRelationUnitData.targetUserID, userRelationUnitData);
        }
    }

    /// <summary>
    /// 添加好友成功时飘字
    /// </summary>
    public void AddFriendSuccess()
    {
        CUIPanelContral.ShowTipByKey("friend_add_success");
    }

    /// <summary>
    /// 删除一个好友数据
    /// </summary>
    /// <param name="user_target_id"></param>
    public void DelFriend(long user_target_id)
    {
        // IDs that are not present are ignored.
        if (mapUserRelation.ContainsKey(user_target_id))
        {
            mapUserRelation.Remove(user_target_id);
        }
    }

    /// <summary>
    /// 获取好友列表字典
    /// </summary>
    public Dictionary<long, CUserRelationUnitData> GetFriendMap()
    {
        // Returns the live dictionary, not a copy, so changes made by a caller change the cache.
        // It also holds entries whose relation type is not 0, which GetAllFriend filters out.
        return mapUserRelation;
    }

    /// <summary>
    /// 添加已经遇到玩家信息
    /// </summary>
    public void AddUserStrangerMap(stUserRelationInfo opt)
    {
        // Copies only the identity, level, VIP and online fields. Unlike AddVisualRelation, it
        // replaces an existing entry and does not check the friend map.
        CUserRelationUnitData userRelationUnitData = new CUserRelationUnitData();
        userRelationUnitData.ucRelationType = opt.ucRelationType;
        userRelationUnitData.strTargetUserName = opt.strTargetUserName;
        userRelationUnitData.targetUserID = opt.targetUserID;
        userRelationUnitData.nTargetUserFace = opt.nTargetUserFace;
        userRelationUnitData.nTargetUserLev = opt.nTargetUserLev;
        userRelationUnitData.nTargetUserVip = opt.nTargetUserVip;
        userRelationUnitData.ucOnline = opt.ucOnline;
        if (mapUserStranger.ContainsKey(userRelationUnitData.targetUserID))
        {
            mapUserStranger[userRelationUnitData.targetUserID] = userRelationUnitData;
        }
        else
        {
            mapUserStranger.Add(userRelationUnitData.targetUserID, userRelationUnitData);
        }
    }

    /// <summary>
    /// 更新推荐列表数据
    /// </summary>
    /// <param name="st"></param>
    public void UpdateRecommendUsers(stQueryRecommend st)
    {
        // A null response keeps the previous list; any other response rebuilds the list from
        // scratch.
        if (st != null)
        {
            lstRecommendUsers.Clear();
            for (int i = 0; i < st.userList.Count; ++i)
            {
                CUserRelationUnitData data = new CUserRelationUnitData();

                data.targetUserID = (long)st.userList[i].nUserID;
                data.strTargetUserName = st.userList[i].strUserName;
                data.nTargetUserLev = st.userList[i].nUserLev;
                data.nTargetUserFace = st.userList[i].nUserFace;
                data.nTargetUserVip = st.userList[i].nUserVip;
                // nOnLine is narrowed to a byte. GetRecommendUsers treats only 0 as offline.
                data.ucOnline = (byte)st.userList[i].nOnLine;

                lstRecommendUsers.Add(data);
            }
        }
    }
    /// <summary>
    /// 获取推荐好友列表
    /// </summary>
    public List<CUserRelationUnitData> GetRecommendUsers()
    {
        // Builds a fresh list on each call. Current friends are dropped, the rest are split into
        // online and offline, each group is sorted by level from high to low, and online players
        // come first.
        List<CUserRelationUnitData> usersList = new List<CUserRelationUnitData>();
        List<CUserRelationUnitData> tmpOnline = new List<CUserRelationUnitData>();
        List<CUserRelationUnitData> tmpOffline = new List<CUserRelationUnitData>();

        for (int i = 0; i < lstRecommendUsers.Count; ++i)
        {
            // Matches by name, not ID, against friend entries of any relation type.
            if (CheckFriendByName(lstRecommendUsers[i].strTargetUserName))
                continue;

            if (lstRecommendUsers[i].ucOnline == 0)
            {
                tmpOffline.Add(lstRecommendUsers[i]);
            }
            else
            {
                tmpOnline.Add(lstRecommendUsers[i]);
            }
        }

        // Comparing data2 to data1 gives descending order, so online levels 30, 45 and 30 become
        // 45, 30, 30. List.Sort is not stable, so players of equal level may swap.
        tmpOnline.Sort(delegate(CUserRelationUnitData data1, CUserRelationUnitData data2)
        {
            return data2.nTargetUserLev.CompareTo(data1.nTargetUserLev);
        });
        tmpOffline.Sort(delegate(CUserRelationUnitData data1, CUserRelationUnitData data2)
        {
            return data2.nTargetUserLev.CompareTo(data1.nTargetUserLev);
        });
        usersList.AddRange(tmpOnline);
        usersList.AddRange(tmpOffline);

        return usersList;
    }

    /// <summary>
    /// 删除相遇玩家的数据
    /// </summary>
    /// <param name="targetUserID"></param>
    public void DelUserStrangerMap(long targetUserID)
    {
        // IDs that are not present are ignored. AddFriend and AddBlackRelation call this to keep
        // the maps apart.
        if (mapUserStranger.ContainsKey(targetUserID))
        {
            mapUserStranger.Remove(targetUserID);
        }
    }
    /// <summary>
    /// 获取所有相遇玩家
    /// </summary>
    public List<CUserRelationUnitData> GetAllStranges()
    {
        // Returns a new list on each call, in dictionary enumeration order, skipping null values.
        List<CUserRelationUnitData> newList = new List<CUserRelationUnitData>();
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserStranger)
        {
            if (pair.Value != null)
            {
                newList.Add(pair.Value);
            }
        }
        return newList;
    }

    /// <summary>
    /// 获取所有好友信息
    /// </summary>
    public List<CUserRelationUnitData> GetAllFriend()
    {
        // Only relation type 0 counts as a friend here. This list drives the friend-limit checks
        // and both strength-flag checks.
        List<CUserRelationUnitData> newList = new List<CUserRelationUnitData>();
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserRelation)
        {
            if (pair.Value != null && pair.Value.ucRelationType == 0)
            {
                newList.Add(pair.Value);
            }
        }
        return newList;
    }

    /// <summary>
    /// 根据ID获取好友信息
    /// </summary>
    public CUserRelationUnitData GetFriendInfoByID(long nFriendID)
    {
        // Unlike GetAllFriend, this returns an entry of any relation type, or null when the ID is
        // absent.
        if (mapUserRelation.ContainsKey(nFriendID))
        {
            return mapUserRelation[nFriendID];
        }
        return null;
    }

    /// <summary>
    /// 根据ID获取相遇玩家的信息
    /// </summary>
    public CUserRelationUnitData GetStrangesInfoByID(long nStrangesID)
    {
        if (mapUserStranger.ContainsKey(nStrangesID))
        {
            return mapUserStranger[nStrangesID];
        }
        return null;
    }

    /// <summary>
    /// 根据名字检测是否已经是好友
    /// </summary>
    public bool CheckFriendByName(string strUserName)
    {
        // Linear scan using exact, case-sensitive string equality, across entries of any relation
        // type.
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserRelation)
        {
            if (pair.Value != null && pair.Value.strTargetUserName == strUserName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 根据ID判断是否好友
    /// </summary>
    public bool isFriendByID(long lUserID)
    {
        // Scans values by targetUserID instead of looking up the key, and requires relation type
        // 0. It can therefore return false where GetFriendInfoByID returns an entry.
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserRelation)
        {
            if (pair.Value != null && pair.Value.targetUserID == lUserID &&  pair.Value.ucRelationType == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取好友人数
    /// </summary>
    public int GetFriendCount()
    {
        // Counts every map entry, including non-zero relation types, so it can exceed
        // GetAllFriend().Count.
        return mapUserRelation.Count;
    }

    /// <summary>
    /// 设置好友申请信息
    /// </summary>
    public void SetFriendApplyInfo(stFriendApplyAllInfo st)
    {
        // Reads nAmount entries from lstInfo, so lstInfo must hold at least that many. The entries
        // are merged into the current list rather than replacing it.
        for (int i = 0; i < st.nAmount; ++i)
        {
            stFriendApplyInfo info = new stFriendApplyInfo();
            info.lUserID = st.lstInfo[i].lUserID;
            info.nFace = st.lstInfo[i].nFace;
            info.nlevel = st.lstInfo[i].nlevel;
            info.nVip = st.lstInfo[i].nVip;
            info.nApplyTime = st.lstInfo[i].nApplyTime;
            info.ucOnline = st.lstInfo[i].ucOnline;
            info.strUserName = st.lstInfo[i].strUserName;
            AddApplyFriend(info);
        }
    }

    /// <summary>
    /// 添加好友申请
    /// </summary>
    /// <param name="info"></param>
    private void AddApplyFriend(stFriendApplyInfo info)
    {
        bool isHave = false;
        // Linear search by user ID. A repeated application replaces the old entry in place and
        // keeps its position; a new ID is appended at the end.
        for (int i = 0; i < m_lstFriendApplyInfo.Count; ++i)
        {
            if (info.lUserID == m_lstFriendApplyInfo[i].lUserID)
            {
                m_lstFriendApplyInfo[i] = info;
                isHave = true;
                break;
            }
        }

        if (!isHave)
        {
            m_lstFriendApplyInfo.Add(info);
        }
    }

    /// <summary>
    /// 获取好友申请列表
    /// </summary>
    /// <returns></returns>
    public List<stFriendApplyInfo> GetFriendApplyList()
    {
        // Returns the live list, which QueryFriendApplyList empties in place.
        return m_lstFriendApplyInfo;
    }
    /// <summary>
    /// 获得申请列表的数量
    /// </summary>
    /// <returns></returns>
    public int GetApplyFriendCount()
    {
        return m_lstFriendApplyInfo.Count;
    }

    /// <summary>
    /// 请求查询好友申请列表
    /// </summary>
    public void QueryFriendApplyList()
    {
        // The list is emptied and the flag reset before sending, so the list stays empty until
        // SetFriendApplyInfo refills it.
        m_lstFriendApplyInfo.Clear();
        CData.userRelation.isHaveFriendApply = false;
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_QUERY_APPLY, 0, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }


    /// <summary>
    /// 同意添加好友
    /// </summary>
    public void AgreeAddFriend(string target_name, long target_id)
    {
        // Same limit check as AddUserRelation but with no level gate. At the limit, the full tip
        // shows and nothing is sent.
        int cout = GetAllFriend().Count;
        if (CConfig.Config.baseFriendLimit <= cout)
        {
            string strTip = CConfig.CString.FormatStr("friend_count_full");
            CUIPanelContral.ShowTip(strTip);
            return;
        }
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_AGREE_ADD, 0, target_name, target_id);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 拒绝添加好友
    /// </summary>
    /// <param name="target_name"></param>
    /// <param name="target_id"></param>
    public void RefuseAddFriend(string target_name, long target_id)
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // No local checks; the refusal is sent as it is.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_REFUSE_ADD, 0, target_name, target_id);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 自动同意添加好友申请
    /// </summary>
    public void AutoAgreeAddFriend()
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Carries no target name or ID, and changes no local cache.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_AUTO_AGREE, 0, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 自动拒绝添加好友申请
    /// </summary>
    public void AutoRefuseAddFriend()
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Carries no target name or ID, and changes no local cache.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_AUTO_REFUSE, 0, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 友情点赠送 一键赠送
    /// </summary>
    public void AutoGiveStrength()
    {
        // 没有好友
        if (GetFriendCount() <= 0)
        {
            // The first check uses GetFriendCount, which counts entries of every relation type.
            CUIPanelContral.ShowTipByKey("friend_sent_power_no_friend");
            return;
        }

        // 赠送的
        if (CData.userRelation.isOverGiveStrengthTime())
        {
            CUIPanelContral.ShowTipByKey("friend_sent_power_times_out");
            return;
        }

        // 是否全部赠送
        if (!IsHaveCanGiveStrength())
        {
            // When no type-0 friend has a givable flag, the tip key depends on whether
            // GetFriendCount is below baseFriendLimit.
            if (GetFriendCount() < CConfig.Config.baseFriendLimit)
                CUIPanelContral.ShowTipByKey("friend_sent_power_new_friend");
            else
                CUIPanelContral.ShowTipByKey("friend_sent_power_finish_all");
            return;
        }

        // Sent only after all three checks pass, in this order.
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_AUTO_GIVE, 0, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 友情点赠送 一键领取
    /// </summary>
    public void AutoReceiveStrength()
    {
        // 没有好友
        if (GetFriendCount() <= 0)
        {
            // Same first check as AutoGiveStrength, then the receive counter, then the receive
            // flags.
            CUIPanelContral.ShowTipByKey("friend_sent_power_no_friend");
            return;
        }

        // 领取的
        if (IsOverReceiveStrengthTime())
        {
            CUIPanelContral.ShowTipByKey("friend_sent_power_fetch_times_out");
            return;
        }
      

        // 是否全部赠送
        if (!IsHaveCanReceiveStrength())
        {
            // Reached when no type-0 friend has ucStrengthFlag2 equal to 1.
            CUIPanelContral.ShowTipByKey("friend_sent_power_no_power");
            return;
        }

        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_AUTO_RECEIVE, 0, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 赠送体力
    /// </summary>
    /// <param name="target_name"></param>
    /// <param name="target_id"></param>
    public void GiveStrength(string target_name, long target_id)
    {
        // 赠送的
        if (CData.userRelation.isOverGiveStrengthTime())
        {
            CUIPanelContral.ShowTipByKey("friend_sent_power_times_out");
            return;
        }
        // Only the give counter is checked, not the target's strength flags or the friend count.
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_GIVE_STRENGTH, 0, target_name, target_id);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 接收体力
    /// </summary>
    /// <param name="target_name"></param>
    /// <param name="target_id"></param>
    public void ReceiveStrength(string target_name, long target_id)
    {
        // 领取的
        if (IsOverReceiveStrengthTime())
        {
            CUIPanelContral.ShowTipByKey("friend_sent_power_fetch_times_out");
            return;
        }
        // Only the receive counter is checked, not the target's strength flags.
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_RECEIVE_STRENGTH, 0, target_name, target_id);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 赠送体力 达到上限
    /// </summary>
    /// <returns></returns>
    public bool isOverGiveStrengthTime()
    {
        int times = CData.playerInfo.GetFunUserTime((int)GameDefine.USER_TIME_OPT_TYPE.USER_TIME_FRIEND_SEND_STRENGTH_TIMES);

        // Example: with nGiveFriendStrengthMaxTime 10 and a counter of 10 this returns true, so
        // reaching the cap blocks further gives.
        if (times >= CConfig.Config.nGiveFriendStrengthMaxTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 接受体力  达到上限
    /// </summary>
    /// <returns></returns>
    public bool IsOverReceiveStrengthTime()
    {
        int times = CData.playerInfo.GetFunUserTime((int)GameDefine.USER_TIME_OPT_TYPE.USER_TIME_FRIEND_RECEIVE_STRENGTH_TIMES);

        // Same rule for receiving: a counter equal to nReceiveFriendStrengthMaxTime already counts
        // as over.
        if (times >= CConfig.Config.nReceiveFriendStrengthMaxTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断好友列表中是否还有可以赠送体力的好友
    /// </summary>
    public bool IsHaveCanGiveStrength()
    {
        List<CUserRelationUnitData> dataList = GetAllFriend();
        for (int i = 0; i < dataList.Count; ++i)
        {
            // Values 0 and 3 of ucStrengthFlag1 count as givable; every other value does not.
            if (dataList[i].ucStrengthFlag1 == 0 || dataList[i].ucStrengthFlag1 == 3)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断好友列表中是否还有可以领取体力的好友
    /// </summary>
    /// <returns></returns>
    public bool IsHaveCanReceiveStrength()
    {
        List<CUserRelationUnitData> dataList = GetAllFriend();
        for (int i = 0; i < dataList.Count; ++i)
        {
            // Only a ucStrengthFlag2 value of 1 counts as receivable.
            if (dataList[i].ucStrengthFlag2 == 1)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 黑名单 相关
    /// <summary>
    /// 添加一个黑名单数据
    /// </summary>
    public void AddBlackRelation(stUserRelationInfo opt)
    {
        // Follows the same pattern as AddFriend but stores into the black map, replacing any entry
        // with the same ID. The friend map is not touched, so an ID can be in both maps.
        CUserRelationUnitData userRelationUnitData = new CUserRelationUnitData();
        userRelationUnitData.ucRelationType = opt.ucRelationType;
        userRelationUnitData.strTargetUserName = opt.strTargetUserName;
        userRelationUnitData.targetUserID = opt.targetUserID;
        userRelationUnitData.nTargetUserFace = opt.nTargetUserFace;
        userRelationUnitData.nTargetUserLev = opt.nTargetUserLev;
        userRelationUnitData.nTargetUserVip = opt.nTargetUserVip;
        userRelationUnitData.ucOnline = opt.ucOnline;
        userRelationUnitData.ucState = opt.ucState;
        userRelationUnitData.ucStrengthFlag1 = opt.ucStrengthFlag1;
        userRelationUnitData.ucStrengthFlag2 = opt.ucStrengthFlag2;
        userRelationUnitData.nCreateSec = opt.nCreateSec;
        if (mapUserBlack.ContainsKey(opt.targetUserID))
        {
            mapUserBlack[opt.targetUserID] = userRelationUnitData;
        }
        else
        {
            mapUserBlack.Add(opt.targetUserID, userRelationUnitData);
        }
        DelUserStrangerMap(opt.targetUserID);
    }

    /// <summary>
    /// 删除一个黑名单好友
    /// </summary>
    /// <param name="user_target_id"></param>
    public void DelBlackRelation(long user_target_id)
    {
        // IDs that are not present are ignored.
        if (mapUserBlack.ContainsKey(user_target_id))
        {
            mapUserBlack.Remove(user_target_id);
        }
    }
    /// <summary>
    /// 清空所有的黑名单好友关系
    /// </summary>
    public void ClearAllBlackRelation()
    {
        // Local only; DelAllBlackRelation sends the matching server request.
        mapUserBlack.Clear();
    }

    /// <summary>
    /// 获取所有的黑名单列表
    /// </summary>
    public List<CUserRelationUnitData> GetAllBlackList()
    {
        // Returns a new list on each call, skipping null values.
        List<CUserRelationUnitData> newlist = new List<CUserRelationUnitData>();
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserBlack)
        {
            if (pair.Value != null)
            {
                newlist.Add(pair.Value);
            }
        }
        return newlist;
    }

    public bool IsInBlackList(long nTargetID)
    {
        // Scans values by targetUserID instead of looking up the key.
        foreach (KeyValuePair<long, CUserRelationUnitData> pair in mapUserBlack)
        {
            if (pair.Value != null && pair.Value.targetUserID == nTargetID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取黑名单数量
    /// </summary>
    public int GetBlackListCount()
    {
        // Counts every entry, including null values.
        return mapUserBlack.Count;
    }

    /// <summary>
    /// 请求获取黑名单好友关系
    /// </summary>
    public void GetBlackRelationList()
    {
        // 获取与我有关的关系列表
        CMsgQueryUserRelationListOpt msgReq = new CMsgQueryUserRelationListOpt();
        // Same message as GetUserRelationList, with the black-user query type instead of 0.
        msgReq.Create((int)GameDefine.USER_RELATION_QUERY_TYPE.USER_RELATION_QUERY_ALL_BLACK_USER);
        NetworkMgr.singleton.SendMsg(msgReq);
    }

    /// <summary>
    /// 请求添加一个黑名单好友
    /// </summary>
    /// <param name="nTargetID"></param>
    public void AddBlackUserRelation(long nTargetID)
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Pairs the add relation type with the black-user query type as the second argument.
        // AddUserRelation and DelUserRelation send 0 there.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_ADD_USER, (int)GameDefine.USER_RELATION_QUERY_TYPE.USER_RELATION_QUERY_ALL_BLACK_USER, string.Empty, nTargetID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    /// <summary>
    /// 请求删除一个黑名单好友
    /// </summary>
    /// <param name="nTargetID"></param>
    public void DelBlackUserRelation(long nTargetID)
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Same delete type as DelUserRelation, told apart only by the black-user second argument.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_DEL_USER, (int)GameDefine.USER_RELATION_QUERY_TYPE.USER_RELATION_QUERY_ALL_BLACK_USER, string.Empty, nTargetID);
        NetworkMgr.singleton.SendMsg(msg);
    }
    /// <summary>
    /// 清空所有的黑名单
    /// </summary>
    public void DelAllBlackRelation()
    {
        CMsgUserRelationOpt msg = new CMsgUserRelationOpt();
        // Carries no target. The local map stays filled until ClearAllBlackRelation runs.
        msg.Create((int)GameDefine.USER_RELATION_TYPE.USER_RELATION_CLEAR_BLACK_USER, (int)GameDefine.USER_RELATION_QUERY_TYPE.USER_RELATION_QUERY_ALL_BLACK_USER, string.Empty, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    #endregion
}
