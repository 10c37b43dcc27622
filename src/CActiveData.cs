/*
 * Caches the activity state the server pushes to the client in one singleton. Activity entries are
 * keyed by activity ID in mapActive, and return-gift counters are keyed by function-open ID in
 * disGetBackAward. Outgoing requests (query, claim, click, fund purchase, return gift, lottery)
 * are built as messages and sent through NetworkMgr. Incoming packets go to RefreshActiveInfo,
 * UpdateActiveInfo, UpdateActiveAward, UpdateUserGetBackAwardList and UpdateGetBackAwardTimes,
 * which rebuild entries and raise GameWorld events. The query methods scan the cached maps and
 * join them with the CConfig activity and award tables to answer UI questions about open windows,
 * claimable awards and display text.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;


//活动数据存储
public class CActiveData : Singleton<CActiveData>
{
     //登录成功，即请求活动数据
    //领取游戏、充值
    //活动领奖下发最新活动数据

    public int m_nAllSevenCarnivalCount = 0;
    /// <summary>
    /// These counters are filled by GetAllSevenCarnivalCount and reset at the start of each call;
    /// this one counts the award items whose IsCanAward check on data1 passes.
    /// </summary>
    public int m_nFinishSevenCarnivalCount = 0;
    /// <summary>
    /// Counts the award items whose IsAward check on data0 passes, recomputed by each
    /// GetAllSevenCarnivalCount call.
    /// </summary>
    public int m_nAwardedCarnivalCount = 0;

    /// <summary>
    /// Holds the award item whose entry had the smallest m_nDifference during
    /// GetAllSevenCarnivalCount.
    /// </summary>
    public CAwardUnitConfig m_carnivalAwardUnitConig;

    /// <summary>
    /// Starts at 100 and is only ever lowered, by GetAllSevenCarnivalCount on a strictly smaller
    /// value; nothing in this class raises it back.
    /// </summary>
    public int m_nDifference = 100;

    /// <summary>
    /// Set true after a reply with ucActType 1 reaches UpdateActiveAward, and set false again by
    /// every QueryActiveInfo call.
    /// </summary>
    bool bSelectPageLayout9 = false;
     
    
    //保存活动中全部活动的数据（普通、充值、双登、vip---等等），通过这一个图id 索引每个活动对应的数据结构
    Dictionary<int, CActiveUnitData> mapActive = new Dictionary<int, CActiveUnitData>();
    //用于成功领取回归礼包的集合
    //每个功能一个剩余领取次数
    Dictionary<int, CBackAwardUnitData> disGetBackAward = new Dictionary<int, CBackAwardUnitData>();

    /// <summary>
    /// When true, the next RefreshActiveInfo call empties mapActive before merging. A packet with
    /// ucEndFlag 1 sets it, so one full server snapshot can span several packets.
    /// </summary>
    bool m_bReset = false;
    //构造
    public CActiveData()
    {
    }
   //清除活动内容
    public void Clear()
    {
        // Clears the pending reset flag as well, so the first refresh after Clear merges into the
        // empty maps instead of clearing twice.
        m_bReset = false;
        mapActive.Clear();
        disGetBackAward.Clear();
    }

    public bool IsSelectPageLayout9()
    {
        return bSelectPageLayout9;
    }

    //查询活动状态信息 登录成功发送
    public void QueryActiveInfo()
    {
        // This flag is reset before the send. UpdateActiveAward relies on that order: it calls
        // this method first and only then sets the flag true.
        bSelectPageLayout9 = false;
        CMsgQueryActivity msg = new CMsgQueryActivity();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }
    //刷新活动协议
    //服务器活动根节点下发
    public void RefreshActiveInfo(stActive stSub)
    {
        // Makes the refresh event fire at most once per packet, even when several entries have
        // type 25.
        bool bForceRank = false;

        // Example: packets A(flag 0) and B(flag 1) merge into one set; the next packet C clears
        // the map and starts a new set. The very first packet after startup or Clear does not
        // clear anything.
        if (m_bReset)
        {
            mapActive.Clear();
            m_bReset = false;
        }
        for( int i=0;i<stSub.stActiveInfoList.Count;i++)
        {            
            // Each entry is rebuilt from scratch, so local edits such as the ucClick set by
            // ActClickActive are overwritten by the server value.
            CActiveUnitData unitActiveData = new CActiveUnitData();
            unitActiveData.nActiveID = stSub.stActiveInfoList[i].nActiveID;
            unitActiveData.nAward = stSub.stActiveInfoList[i].nAward;
            unitActiveData.nData = stSub.stActiveInfoList[i].nData;
            unitActiveData.nAdditonData = stSub.stActiveInfoList[i].nAdditionData;
            unitActiveData.nStartTime = stSub.stActiveInfoList[i].nStartTime;
            unitActiveData.nOverTime = stSub.stActiveInfoList[i].nOverTime;
            unitActiveData.ucClick = stSub.stActiveInfoList[i].ucClick;

            // When no config exists for the ID, nActiveTypeID and config keep whatever
            // CActiveUnitData initializes them to, and type-based lookups may then miss the entry.
            CActivityTypeUnitConfig actType = CConfig.ActivityType.GetActivityConfigByID(unitActiveData.nActiveID);
            if (actType != null)
            {
                unitActiveData.nActiveTypeID = actType.nActivityType;
                unitActiveData.config = actType;
            }

            // If the same ID appears twice in one packet, the later entry wins.
            if ( mapActive.ContainsKey( unitActiveData.nActiveID ) )
            {
                mapActive[unitActiveData.nActiveID] = unitActiveData;
            }
            else
            {
                mapActive.Add(unitActiveData.nActiveID, unitActiveData);
            }

            // The event carries an empty argument array; listeners only learn that some type-25
            // entry arrived.
            if( !bForceRank && unitActiveData.nActiveTypeID== 25 )
            {
                bForceRank = true;
                EventDispatcher.GameWorld.DispatchEvent("strForceRankSpendRefresh", new object[]{

                });
            }
        }

        // Only the value 1 marks the last packet of a snapshot; any other value leaves the map
        // open for further merging.
        if ( stSub.ucEndFlag == 1)
        {
            m_bReset = true;
        }
    }

    /// <summary>
    /// Uses the same per-entry merge as RefreshActiveInfo but ignores m_bReset and ucEndFlag, so it
    /// never removes entries; unlisted activities stay cached unchanged.
    /// </summary>
    public void UpdateActiveInfo(stActive stSub)
    {
        bool bForceRank = false;
        for (int i = 0; i < stSub.stActiveInfoList.Count; i++)
        {
            CActiveUnitData unitActiveData = new CActiveUnitData();
            unitActiveData.nActiveID = stSub.stActiveInfoList[i].nActiveID;
            unitActiveData.nAward = stSub.stActiveInfoList[i].nAward;
            unitActiveData.nData = stSub.stActiveInfoList[i].nData;
            unitActiveData.nAdditonData = stSub.stActiveInfoList[i].nAdditionData;
            unitActiveData.nStartTime = stSub.stActiveInfoList[i].nStartTime;
            unitActiveData.nOverTime = stSub.stActiveInfoList[i].nOverTime;
            unitActiveData.ucClick = stSub.stActiveInfoList[i].ucClick;

            CActivityTypeUnitConfig actType = CConfig.ActivityType.GetActivityConfigByID(unitActiveData.nActiveID);
            if (actType != null)
            {
                unitActiveData.nActiveTypeID = actType.nActivityType;
                unitActiveData.config = actType;
            }
            if (mapActive.ContainsKey(unitActiveData.nActiveID))
            {
                mapActive[unitActiveData.nActiveID] = unitActiveData;
            }
            else
            {
                mapActive.Add(unitActiveData.nActiveID, unitActiveData);
            }

            if (!bForceRank && unitActiveData.nActiveTypeID == 25)
            {
                bForceRank = true;
                EventDispatcher.GameWorld.DispatchEvent("strForceRankSpendRefresh", new object[]{

                });
            }
        }
    }

    //获取所有活动内容列表
    public List<CActiveUnitData> GetAllActive()
    {
        // Returns a new list each call, in Dictionary enumeration order, so callers can modify it
        // without touching the cache.
        List<CActiveUnitData> activeList = new List<CActiveUnitData>();
        foreach (KeyValuePair<int, CActiveUnitData> kvp in mapActive)
        {
            activeList.Add(kvp.Value);
        }

        return activeList;
    }

    //查询是否有需要的活动类型
    public bool isHaveActive( int nType )
    {
        // Linear scan of the cached entries; true as soon as one entry has the given type.
        foreach( KeyValuePair<int, CActiveUnitData> kvp in mapActive )
        {
            if (kvp.Value.nActiveTypeID == nType)
            {
                return true;
            }
        }
        return false;
    }

    //查询是否购买了基金
    public bool IsBuyLayout9()
    {
        // The first cached entry whose type config has layout 9 decides the result: a nonzero
        // nData counts as bought. Later layout-9 entries are never looked at.
        foreach (KeyValuePair<int, CActiveUnitData> kvp in mapActive)
        {
            if (kvp.Value == null)
                continue;

            CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID(kvp.Value.nActiveTypeID);
            if (config != null && config.nLayoutType == 9)
            {
                return kvp.Value.nData == 0 ? false : true;
            }
        }
        return false;
    }

    //查询是否有可领奖的
    public bool IsCanGetAward()
    {
        // True if any cached entry reports a GetTotalFinishAward above zero.
        foreach (KeyValuePair<int, CActiveUnitData> kvp in mapActive)
        {

            if (kvp.Value!=null && kvp.Value.GetTotalFinishAward() > 0 )
            {
                return true;
            }
        }
        return false;
    }
    
    //获取所需要的活动信息
    public CActiveUnitData GetActiveData( int nActiveTypeID )
    {
        // Looks up by type, not by ID. When several cached entries share a type, the first one in
        // enumeration order is returned; null if none.
        foreach (KeyValuePair<int, CActiveUnitData> kvp in mapActive)
        {
            if ( kvp.Value!= null &&kvp.Value.nActiveTypeID==nActiveTypeID )
            {
                return kvp.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for an ID that is not cached.
    /// </summary>
    public CActiveUnitData GetActiveDataByID( int nActiveID )
    {
        if( mapActive.ContainsKey(nActiveID) )
        {
            return mapActive[nActiveID];
        }        
        return null;
    }

    #region 点击红点下发
    //点击活动，关闭相应的红点
    public void ActClickActive(int nActiveID)
    {
        // Op code 2 with a zero third argument. ucClick is set locally right away without waiting
        // for a reply; for an uncached ID only the message is sent.
        CMsgActivityOpt msg = new CMsgActivityOpt();
        msg.Create(2, nActiveID, 0);
        NetworkMgr.singleton.SendMsg(msg);

        if (mapActive.ContainsKey(nActiveID))
        {
            mapActive[nActiveID].ucClick = 1;
        }
    }
    #endregion
    #region 领取资源
    //请求领取奖励
    public void QueryActiveAward(int nActiveID, int nTimer)
    {
        // Op code 0. The result comes back through UpdateActiveAward with ucActType 0.
        CMsgActivityOpt msg = new CMsgActivityOpt();
        msg.Create(0, nActiveID, nTimer);
        NetworkMgr.singleton.SendMsg(msg);
    }
    //获取奖励协议
    public void UpdateActiveAward(stActiveOpt stSub)
    {
        // A claim reply updates the cached entry's award state if it exists. The success event is
        // raised with the whole packet even when the ID is not cached.
        if( stSub.ucActType== 0 )
        {
            if (mapActive.ContainsKey(stSub.nActiveID))
            {
                mapActive[stSub.nActiveID].UpdateAwardState(stSub.nData);
            }
   
            EventDispatcher.GameWorld.DispatchEvent("strGetActiveAwardSuccess", new object[]{
                stSub
            });
        }

        // Op code 1 is also what BuyFundEMoney sends. Here the client re-queries all activity data
        // and then raises the layout-9 flag, after QueryActiveInfo has cleared it.
        if (stSub.ucActType == 1)
        {
            CData.active.QueryActiveInfo();
            bSelectPageLayout9 = true;
        }

    }
    #endregion

    #region 基金功能
    //购买基金
    public void BuyFundEMoney()
    {
        // Op code 1 with activity ID and timer both zero; the reply is handled by the ucActType 1
        // branch of UpdateActiveAward.
        CMsgActivityOpt msg = new CMsgActivityOpt();
        msg.Create(1, 0, 0);
        NetworkMgr.singleton.SendMsg(msg);
    }
    #endregion

    #region 公共功能
    /// <summary>
    /// Results come back through ref parameters. All four are zeroed first, so an uncached ID
    /// yields closed with zero times.
    /// </summary>
    public void GetActivityInfo(int nActiveID, ref bool bActiveOpen, ref int nActiveStartTime, ref int nActiveEndTime, ref int nActiveLeftTime )
    {
        bActiveOpen = false;
        nActiveLeftTime = 0;
        nActiveStartTime = 0;
        nActiveEndTime = 0;
        CActiveUnitData activeUnitData = GetActiveDataByID(nActiveID);

        if( activeUnitData != null )
        {
            nActiveStartTime = activeUnitData.nStartTime;
            nActiveEndTime = activeUnitData.nOverTime;
            // The window is half-open [nStartTime, nOverTime). Example: start 1000, over 2000,
            // server time 1500 gives open with 500 left; server time 2000 gives closed with 0
            // left.
            int timeSpan = Utils.GetServerTimeStamp();
            if (timeSpan >= activeUnitData.nStartTime && timeSpan < activeUnitData.nOverTime)
            {
                bActiveOpen = true;
                nActiveLeftTime = activeUnitData.nOverTime - timeSpan;
            }
            else
            {
                bActiveOpen = false;
            }
        }
    }
    /// <summary>
    /// Returns the activity ID of the first cached entry of type 24, or 0 when none is cached.
    /// </summary>
    public int GetForceRankActivityID()
    {
        CActiveUnitData activeUnitData = GetActiveData(24);
        if (activeUnitData != null)
        {
            return activeUnitData.nActiveID;
        }
        return 0;
    }

    /// <summary>
    /// Same as above for type 26; 0 means no such entry is cached.
    /// </summary>
    public int GetCostRankActivityID()
    {
        CActiveUnitData activeUnitData = GetActiveData(26);
        if (activeUnitData != null)
        {
            return activeUnitData.nActiveID;
        }
        return 0;
    }

    //获取活动显示时间
    public string GetActiveRunningTime( int nID )
    {
        // The display mode comes from the config of the activity ID, and the timestamps come from
        // the cached server data. The result stays empty when there is no config or nTimeType is
        // not handled.
        string timeText = string.Empty;
        bool bActiveOpen = false;
        int nActiveStartTime = 0;//活动开始时间戳
        int nActiveEndTime = 0;//活动结束时间戳【数据服务器给出】
        int nActiveLeftTime = 0;

        GetActivityInfo(nID, ref bActiveOpen, ref nActiveStartTime, ref nActiveEndTime, ref nActiveLeftTime);

        CActivityTypeUnitConfig actConfig = CConfig.ActivityType.GetActivityConfigByID(nID);
        if( actConfig!=null )
        {
            switch (actConfig.nTimeType)
            {
                case 0:
                    // Mode 0 ignores the timestamps and shows the fixed "activeTimeTypePermanent"
                    // string.
                    timeText = CConfig.CString.GetStr("activeTimeTypePermanent");
                    break;
                case 1:
                    // Mode 1 shows the date range whether or not the activity is currently open.
                    System.DateTime dtStart = Utils.GetTime(nActiveStartTime);
                    System.DateTime dtEnd = Utils.GetTime(nActiveEndTime);
                    timeText = string.Format("{0} - {1}", dtStart.ToString("yyyy.MM.dd"), dtEnd.ToString("yyyy.MM.dd"));
                    break;
                // Modes 2 and 4 show a date-and-minute range while open, and "active_over"
                // otherwise.
                case 2:
                case 4:
                    if( bActiveOpen)
                    {
                        System.DateTime dtStart2 = Utils.GetTime(nActiveStartTime);
                        System.DateTime dtEnd2 = Utils.GetTime(nActiveEndTime);
                        timeText = string.Format("{0} - {1}", dtStart2.ToString("yyyy.MM.dd HH:mm"), dtEnd2.ToString("yyyy.MM.dd HH:mm"));
                    }
                    else
                    {
                        timeText = CConfig.CString.FormatStr("active_over");
                    }    
                    break;
                // Modes 3 and 5 share the same output: "active_layout_time" filled with seven
                // arguments, namely two dates and then start and end hour and minute as two-digit
                // values.
                case 3:
                    if (bActiveOpen)
                    {
                        System.DateTime dtStart3 = Utils.GetTime(nActiveStartTime);
                        System.DateTime dtEnd3 = Utils.GetTime(nActiveEndTime);
                        timeText = CConfig.CString.FormatStr("active_layout_time", dtStart3.ToString("yyyy.MM.dd"), dtEnd3.ToString("yyyy.MM.dd"), dtStart3.Hour.ToString("D2"), dtStart3.Minute.ToString("D2"), dtEnd3.Hour.ToString("D2"), dtEnd3.Minute.ToString("D2"));
                    }
                    else
                    {
                        timeText = CConfig.CString.FormatStr("active_over");
                    }                  
                    break;
                case 5:
                    if (bActiveOpen)
                    {
                        System.DateTime dtStart4 = Utils.GetTime(nActiveStartTime);
                        System.DateTime dtEnd4 = Utils.GetTime(nActiveEndTime);
                        timeText = CConfig.CString.FormatStr("active_layout_time", dtStart4.ToString("yyyy.MM.dd"), dtEnd4.ToString("yyyy.MM.dd"), dtStart4.Hour.ToString("D2"), dtStart4.Minute.ToString("D2"), dtEnd4.Hour.ToString("D2"), dtEnd4.Minute.ToString("D2"));
                    }
                    else
                    {
                        timeText = CConfig.CString.FormatStr("active_over");
                    }
      
                    break;
                default:
                    break;
            }
        }
       

        return timeText;
    }

    //获取活动标题
    public string GetActiveContent(int nActiveID)
    {
        // Returns an empty string when the activity ID has no config.
        string content = string.Empty;

        CActivityTypeUnitConfig config = CConfig.ActivityType.GetActivityConfigByID(nActiveID);

        if (config != null)
        {
            content = config.strTitle;
        }

        return content;
    }

	 /// <summary>
	 /// Decides purely from the type config and server time or run day; cached server entries are
	 /// not consulted. Any unhandled nTimeType or missing config yields false.
	 /// </summary>
	 public bool IsActiveOpen(int activeTypeId)
    {
        bool bIsOpen =false;
        CActivityTypeUnitConfig actConfig = CConfig.ActivityType.GetActiveConfigByTypeID(activeTypeId);
        if (actConfig != null)
        {
            switch (actConfig.nTimeType)
            {
                case 0:
                    bIsOpen = true;
                    break;
                case 1:
                    // Mode 1 stays open while the server run day is at most nStartDay. Example:
                    // nStartDay 7 is open on run day 7 and closed on day 8.
                    if (CData.playerInfo.nServerRunDay <= actConfig.nStartDay)
                    {
                        bIsOpen = true;
                    }
                    break;
                case 2:
                case 3:
                    // Both packed fields must be nonzero. Days are decoded as
                    // year*10000+month*100+day and times as hour*10000+minute*100+second; for
                    // example, time 93005 gives 9:30:05. Values that decode to an invalid date
                    // make the DateTime constructor throw ArgumentOutOfRangeException.
                    if (actConfig.nStartDay != 0 && actConfig.nEndDay != 0)
                    {
                        int year1 = (actConfig.nStartDay / 10000);
                        int month1 = (actConfig.nStartDay % 10000 / 100);
                        int day1 = (actConfig.nStartDay % 10000) % 100;
                        int startHour = actConfig.nStarTime / 10000;
                        int startMin = actConfig.nStarTime % 10000 / 100;
                        int startSec = (actConfig.nStarTime % 10000) % 100;

                        int year2 = (actConfig.nEndDay / 10000);
                        int month2 = (actConfig.nEndDay % 10000 / 100);
                        int day2 = (actConfig.nEndDay % 10000) % 100;

                        int endHour = actConfig.nEndTime / 10000;
                        int endMin = actConfig.nEndTime % 10000 / 100;
                        int endSec = (actConfig.nEndTime % 10000) % 100;

                        // All three instants are converted to timestamps with the same Utils call,
                        // so the range check is a plain integer comparison.
                        System.DateTime timeNow = Utils.GetServerTime();
                        System.DateTime startTime = new System.DateTime(year1, month1, day1, startHour, startMin, startSec);
                        System.DateTime endTime = new System.DateTime(year2, month2, day2, endHour, endMin, endSec);

                        int nNowTimestamp = Utils.GetTimeStamp(timeNow);
                        int nStartTimestamp = Utils.GetTimeStamp(startTime);
                        int nEndTimestamp = Utils.GetTimeStamp(endTime);

                        if (nNowTimestamp >= nStartTimestamp && nNowTimestamp < nEndTimestamp)
                        {
                            // Mode 2 is open for the whole range. Mode 3 also requires the current
                            // time to fall inside that day's start-to-end clock window.
                            if (actConfig.nTimeType == 2)
                            {
                                bIsOpen = true;
                            }
                            else
                            {
                                // The daily window reuses the configured clock times on today's
                                // date. Example: times 100000 and 120000 open 10:00 to 12:00 each
                                // day of the range; an end time earlier than the start time gives
                                // an empty window.
                                System.DateTime startDayTime = new System.DateTime(timeNow.Year, timeNow.Month, timeNow.Day, startHour, startMin, startSec);
                                System.DateTime endDayTime = new System.DateTime(timeNow.Year, timeNow.Month, timeNow.Day, endHour, endMin, endSec);
                                
                                nStartTimestamp = Utils.GetTimeStamp(startDayTime);
                                nEndTimestamp = Utils.GetTimeStamp(endDayTime);
                                if (nNowTimestamp >= nStartTimestamp && nNowTimestamp < nEndTimestamp)
                                {
                                    bIsOpen = true;
                                }
                            }
                           
                        }
                    }
                    break;
                case 5:
                    if (actConfig.nStartDay != 0)
                    {
                        // The value is read as a seven-digit mask with leading zeros, one digit
                        // per weekday starting with Monday. Example: 1010100 is open on Monday,
                        // Wednesday and Friday.
                        string strDay = actConfig.nStartDay.ToString("D7");
                        System.DateTime timeNow = Utils.GetServerTime();
                        // DayOfWeek numbers Sunday as 0, so subtracting 1 gives -1 for Sunday,
                        // which is remapped to index 6.
                        int weekDay = (int)timeNow.DayOfWeek - 1;
                        if (weekDay < 0)
                        {
                            weekDay = 6;
                        }
                        if (weekDay < strDay.Length)
                        {
                            if ( strDay[weekDay].CompareTo('1') == 0)
                            {
                                bIsOpen = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        return bIsOpen;
    }
    #endregion

    //七日狂欢
    public bool IsCanGetAwardCarnival()
    {
        // Scans cached entries with type IDs 211 to 274 inclusive. An award item counts as
        // claimable when IsAward on its data0 is false and IsCanAward on its data1 is true.
        foreach (KeyValuePair<int, CActiveUnitData> kvp in mapActive)
        {
            if (kvp.Value != null)
            {
                if (kvp.Value.nActiveTypeID >= 211 && kvp.Value.nActiveTypeID <= 274 )
                {
                    CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID(kvp.Value.nActiveTypeID);
                    if (config != null)
                    {
                        List<CAwardUnitConfig> carnivalAwardList = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
                        for (var i = 0; i < carnivalAwardList.Count; i++)
                        {
                            if (!kvp.Value.IsAward(carnivalAwardList[i].data0) && kvp.Value.IsCanAward(carnivalAwardList[i].data1 ) )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    public bool isHaveSevenCarnival()
    {
        // Probes each type ID from 211 to 280 through GetActiveData and stops at the first one
        // that has a cached entry.
        for (int i = 211; i <= 280; i++)
        {
            CActiveUnitData data = GetActiveData(i);
            if (data != null)
            {
                return true;
            }
        }
        return false;
    }

    //获取七日狂欢的活动计数
    public int GetAllSevenCarnivalCount()
    {
        // The three counters restart at zero each call, but m_nDifference and
        // m_carnivalAwardUnitConig keep their values from earlier calls.
        m_nAllSevenCarnivalCount = 0;
        m_nFinishSevenCarnivalCount = 0;
        m_nAwardedCarnivalCount = 0;

        for (int i = 211; i <= 274; i++)
        {
            CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID(i);
            if (config != null)
            {
                List<CAwardUnitConfig> carnivalAwardList = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
                // The activity data is looked up by the config's own type, so a config without a
                // cached entry still contributes to the total.
                CActiveUnitData actData = CData.active.GetActiveData(config.nActivityType);
                for (var j = 0; j < carnivalAwardList.Count; j++)
                {
                    // Every configured award item is counted, cached or not. Example: three
                    // configs with two items each, one of them uncached, give a total of 6, while
                    // the finish and awarded counts only cover the other four items.
                    m_nAllSevenCarnivalCount++;
                    if (actData == null)
                    {
                        continue;
                    }

                    if (actData.IsCanAward(carnivalAwardList[j].data1))
                    {
                        m_nFinishSevenCarnivalCount++;
                    }

                    if (actData.IsAward(carnivalAwardList[j].data0))
                    {
                        m_nAwardedCarnivalCount++;
                    }

                    // Only a strictly smaller value replaces the record, so on ties the first item
                    // visited is kept.
                    if (actData.m_nDifference < m_nDifference)
                    {
                        m_nDifference = actData.m_nDifference;
                        m_carnivalAwardUnitConig = carnivalAwardList[j];
                    }

                }
            }
        }
        return m_nAllSevenCarnivalCount;
    }

    //发送请求用户是否有领取回归礼包的协议，正常情况不会有协议下发，仅在没有领取的情况下才会有
    public void QueryUserGetBackAward()
    {
        // According to the existing comment, a reply arrives only when something is left to claim;
        // replies are handled by UpdateUserGetBackAwardList.
        CMsgQueryUserGetBackAward msg = new CMsgQueryUserGetBackAward();
        msg.Create();
        NetworkMgr.singleton.SendMsg(msg);
    }

    //请求领取普通回归礼包
    public void SendGetBackAwardByNormal(int nFunOpenID)
    {
        CMsgGetBackAwardOpt msg = new CMsgGetBackAwardOpt();
        // Op code 2 here and 1 in the next method select the two gift kinds, along with the
        // function-open ID.
        msg.Create(2, nFunOpenID);
        NetworkMgr.singleton.SendMsg(msg);
    }
    //请求领取完美回归礼包
    public void SendGetBackAwardByPrefect(int nFunOpenID)
    {
        CMsgGetBackAwardOpt msg = new CMsgGetBackAwardOpt();
        msg.Create(1, nFunOpenID);
        NetworkMgr.singleton.SendMsg(msg);
    }

    //每一次刷新界面都会收到协议下发
    public void UpdateUserGetBackAwardList(stUserGetBackAward st)
    {
        // Merges the packet into the cache; IDs missing from the packet keep their old counts. The
        // event is always raised for a non-null packet, even one with no entries.
        if( st!=null )
        {
            bool bIsAllFinish = false;//表示该次同步中，如果领取的剩余次数本来不等于0，领取完后等于0了

            for (int i = 0; i < st.subList.Count; i++)
            {
                CBackAwardUnitData backUnitData = new CBackAwardUnitData();
                backUnitData.nFunOpenID = st.subList[i].nFunOpenId;
                backUnitData.nLastTimes = st.subList[i].nTimes;
                if ( disGetBackAward.ContainsKey( backUnitData.nFunOpenID ) )
                {
                    // The flag turns true only when an already cached entry drops from above zero
                    // to zero. A newly added entry never sets it.
                    if (!bIsAllFinish && backUnitData.nLastTimes == 0 && disGetBackAward[backUnitData.nFunOpenID].nLastTimes > 0)
                    {
                        bIsAllFinish = true;
                    }
                    disGetBackAward[backUnitData.nFunOpenID] = backUnitData;
                }
                else
                {
                    disGetBackAward.Add(backUnitData.nFunOpenID, backUnitData);
                }
            }


            EventDispatcher.GameWorld.DispatchEvent("strActUserGetBackAwardInfoSync", new object[]
                            {
                                bIsAllFinish
                            });



         }
    }

    //领取回归礼包该次请求下发协议，每一次刷新界面不会有这个协议下发，一次只下发一条，不带成功不成功的数据
   //监听此数据以刷新界面
    public void UpdateGetBackAwardTimes( stGetBackAwardOpt st)
    {
        // Decrements the cached count locally, clamped at zero, without reading any count from the
        // packet. Unknown IDs are ignored and raise no event.
        if(st != null && disGetBackAward.ContainsKey(st.nFunOpenID) )
        {
            int nTemp = disGetBackAward[st.nFunOpenID].nLastTimes - 1;
            nTemp = nTemp < 0 ? 0 : nTemp;
            disGetBackAward[st.nFunOpenID].nLastTimes = nTemp;
            // Example: a count of 1 becomes 0 and the flag is true. A count already at 0 stays 0
            // and the flag is also true.
            bool bIsAllFinish = nTemp == 0;
            EventDispatcher.GameWorld.DispatchEvent("strActUserGetBackAwardInfoSync", new object[]
                            {
                                bIsAllFinish
                            });
        }
    }

    public List<CBackAwardUnitData> GetBackAwardList()
    {
        List<CBackAwardUnitData> list = new List<CBackAwardUnitData>();
        foreach (KeyValuePair<int, CBackAwardUnitData> kvp in disGetBackAward)
        {
            list.Add(kvp.Value);
        }

        // Entries with remaining claims sort ahead of exhausted ones. List.Sort is unstable and
        // ties compare equal, so order within each group is not fixed.
        list.Sort(SortOnFinish);

        return list;
    }

    private int SortOnFinish(CBackAwardUnitData awData1, CBackAwardUnitData awData2)
    {
        // A null on either side compares as equal.
        if (awData1 != null && awData2 != null)
        {
            if (awData1.nLastTimes > 0 && awData2.nLastTimes <= 0)
            {
                return -1;
            }
            else if (awData1.nLastTimes <= 0 && awData2.nLastTimes > 0)
            {
                return 1;
            }
        }
        return 0;
    }

    public CBackAwardUnitData GetBackAwardDataByFunOpenID( int nFunOpenID )
    {
        if( disGetBackAward.ContainsKey(nFunOpenID) )
        {
            return disGetBackAward[nFunOpenID];           
        }
        return null;
    }


    //查询是否有可领奖的回归礼包
    public bool IsHasBackAward()
    {
        // True if any function still has a remaining count above zero.
        foreach (KeyValuePair<int, CBackAwardUnitData> kvp in disGetBackAward)
        {
            if( kvp.Value.nLastTimes > 0 )
            {
                return true;
            }
        }
        return false;
    }

    public void SendLotteryMoneyAsk(stActivityLottery.ActType optType)
    {
        CMsgActivityLotteryOpt msg = new CMsgActivityLotteryOpt();
        // The enum value is narrowed to a byte for the message.
        msg.Create((byte)optType);
        NetworkMgr.singleton.SendMsg(msg);
    }




    /// <summary>
    /// Looks at cached entries of type 16 and returns true once any award item in its config's
    /// award list is not yet awarded according to IsAward on data0. It reads the config stored on
    /// the entry during refresh.
    /// </summary>
    public bool IsShowOpenServiceActive()
    {
        foreach (var value in mapActive)
        {
            //开服活动
            if (value.Value.nActiveTypeID == 16)
            {
                var carnivalAwardList = CConfig.Award.GetAwardByTypeID(value.Value.config.nAwardType0);
                for (int j = 0; j < carnivalAwardList.Count; j++)
                {
                    if (!value.Value.IsAward(carnivalAwardList[j].data0))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
