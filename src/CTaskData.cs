/*
 * Keeps the client's copy of the player's tasks and answers the questions the rest of the game
 * asks about them, such as which lists to show, what can be claimed and how much progress has been
 * made. Server task lists arrive in two steps: AddTask stages units in tmpTaskList, then
 * UpdateTaskList commits them into task_map, so that order must be kept. City publish lists work
 * the same way: QueryPublishCityTaskList clears tempCityTask, AddCityTask fills it, and
 * UpdateCityTaskList rebuilds cityTaskMap. Most read methods scan task_map and resolve each unit's
 * template through CConfig.Task to filter on task type or require type. The request methods only
 * build a CMsgTaskOpt (or a related message) and hand it to NetworkMgr; the server's answers come
 * back through the Update* and Add* methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Network;

//任务数据
public class CTaskData : Singleton<CTaskData>
{
    public const int CITY_TASK_MIN_LEVEL = 1;
    public const int CITY_TASK_MAX_LEVEL = 5;

    /// <summary>
    /// Keyed by the server's taskID. Entries are replaced whole by UpdateTaskData and UpdateTask
    /// rather than edited field by field, except in ProactiveTaskExecute.
    /// </summary>
    private Dictionary<long, CTaskUnitData> task_map = new Dictionary<long, CTaskUnitData>();

    /// <summary>
    /// Static, so it is shared by every CTaskData instance. It holds the day-task template ids
    /// recorded the first time UpdateDayTaskState found it empty, and Clear empties it again.
    /// </summary>
    public static List<int> saveDayTaskTypeList = new List<int>();

    /// <summary>
    /// Remaining city-task accepts, worked out as the config maximum minus the count already used.
    /// For example, a maximum of 10 with 3 used gives 7. The result goes negative if the used count
    /// exceeds the maximum. HasCityTaskTimes does the same arithmetic but adds a feature gate.
    /// </summary>
    public int lastAcceptTime
    {
        get
        {
            int hasAcceptTimes = CData.playerInfo.GetFunUserTime((int)GamePlayerInfoFunType.CityTask);
            return CConfig.Config.cityTaskMaxUseTimes - hasAcceptTimes;
        }
    }

    /// <summary>
    /// Always empties task_map, cityTaskMap, the day-type snapshot and the timed-task helper. Only
    /// with bAllClear are the score, reward bitmasks and counters reset as well. disMapEvent, the
    /// staging lists, roadTaskList, nTotalDayTaskScore and the city publish fields are left as they
    /// are.
    /// </summary>
    public void Clear(bool bAllClear = true)
    {
        task_map.Clear();
        cityTaskMap.Clear();
        saveDayTaskTypeList.Clear();
        specificTimesTask.Clear();
        if (bAllClear)
        {
            this.intergarl_score = 0;
            this.intergarl_reward = 0;
            this._refresh_times = 0;
            this._reward_status = 0;
            this._finish_times = 0;
        }
    }

    /// <summary>
    /// Returns null for an id not in task_map, so callers must null-check the result.
    /// </summary>
    public CTaskUnitData GetTaskByID(long nTaskID)
    {
        if (this.task_map.ContainsKey(nTaskID))
        {
            return this.task_map[nTaskID];
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first unit whose template id matches. If several tasks share a
    /// template id, the one returned depends on dictionary enumeration order.
    /// </summary>
    public CTaskUnitData GetTaskBynTaskTemplateID(int nID)
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                if (kvp.Value.nTaskTemplateID == nID)
                {
                    return kvp.Value;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first unit whose template config has the MainTask type. Units whose template is
    /// missing from config are skipped, not treated as a match.
    /// </summary>
    public CTaskUnitData GetMainTaskData()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.MainTask)
                {
                    return kvp.Value;
                }
            }
        }
        return null;
    }

    //是否存在某个任务ID的任务
    public bool isHaveTaskByRequire(int nRequire)
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nRequireType == nRequire)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //日常任务最大积分计算，通过配置表
    private int nTotalDayTaskScore = 0;
    public List<CTaskUnitData> GetAllDayTask()
    {
        // The total is reset here, so repeated calls recompute it rather than add to the previous
        // total.
        this.nTotalDayTaskScore = 0;
        List<CTaskUnitData> returnTask = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.dayTask)
                {
                    returnTask.Add(kvp.Value);
                    // The award row is looked up by the template's nID, and only entries of the
                    // integral award type are summed. For example, day tasks awarding 10 and 20
                    // integral give a total of 30.
                    CAwardUnitConfig awardCfg = CConfig.Award.GetTaskAwardByID(cfg.nID);
                    if (awardCfg != null)
                    {
                        List<AwardInfo> awardList = awardCfg.GetAwardList();
                        for (int i = 0; i < awardList.Count; ++i)
                        {
                            if (awardList[i].awardTypeID == (int)AwardTypeID.IntergralTypeID)
                            {
                                this.nTotalDayTaskScore += awardList[i].awardValue;
                            }
                        }
                    }
                }
            }
        }
        //按任务状态排序
        returnTask.Sort(SortByFinish);

        return returnTask;
    }

    //排序，已经领取在最后面，其次是已经完成的没有领取的，已经完成的任务排在前面
    int SortByFinish(CTaskUnitData t1, CTaskUnitData t2)
    {
        if (t1 != null && t2 != null)
        {
            if (t1.isGetReward && !t2.isGetReward)
            {
                return 1;
            }
            else if (!t1.isGetReward && t2.isGetReward)
            {
                return -1;
            }

            if (t1.isFinish && !t2.isFinish)
            {
                return -1;
            }
            else if (!t1.isFinish && t2.isFinish)
            {
                return 1;
            }
            //相同状态的按照数据表中填写的好旬排序
            CTaskTemplateUnitConfig cfg1 = CConfig.Task.GetTaskByID(t1.nTaskTemplateID);
            CTaskTemplateUnitConfig cfg2 = CConfig.Task.GetTaskByID(t2.nTaskTemplateID);
            if (cfg1 != null && cfg2 != null)
            {
                if (cfg1.nSortIndex < cfg2.nSortIndex)
                {
                    return -1;
                }
                else if (cfg1.nSortIndex > cfg2.nSortIndex)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    //检测类型日常任务系统是否开启
    private bool CheckTaskFunOpen(CTaskUnitData taskData)
    {
        if (taskData == null)
        {
            return false;
        }

        CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(taskData.nTaskTemplateID);
        if (cfg != null)
        {
            switch (cfg.nRequireType)
            {
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_ARENA:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_ITEM_STRENGTH:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_LUCKY_DRAW_GENERALS:
                    if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.DayTask))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_LUCKY_DRAW_ITEM:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_PROACTIVE:
                    if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.ExJob))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_GONG_XUN:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_TREASURE_STRENGTH:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_SINGLE_BOSS_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_TEAM_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_BGMZ_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_TREASURE_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_RANK_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_MAN_ZU_FIGHT:
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_FIGHT_BACKROOM))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_TRADE:
                    if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.CityTrade))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_PUB:
                    if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.CityHouse))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_CITY_TASK:
                    if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.ArrestCriminal))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_CORP_TASK:
                    // Corp tasks also need the player to belong to a corps, shown by an nCorpsID
                    // above zero, besides the feature being open.
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CORP_TASK) && (CData.playerInfo.nCorpsID > 0 ? true : false))
                    {
                        return true;
                    }
                    break;
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_CORP_DONATION:
                    // Corp donation uses the same corps-membership condition, paired with a
                    // different feature flag.
                    if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GUIDE) && (CData.playerInfo.nCorpsID > 0 ? true : false))
                    {
                        return true;
                    }
                    break;
                // The require types listed in this group need no feature gate and always count as
                // open.
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_NORMAL_DUPLICATE_TIMES:
                case (int)taskRequireType.monthVip:
                case (int)taskRequireType.evedayVip:
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_LOGIN:
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_STRENGTH_BUY:
                case CTaskTemplateConfig.EVERYDAY_TASK_REQUIRE_TYPE_MONEY_BUY:
                case CTaskTemplateConfig.EVERYDAY_TASK_ERQUIRE_TYPE_PROACTIVE_BUY:
                case 131:
                    return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns action-type tasks in dictionary order with no sorting, unlike GetAllDayTask.
    /// </summary>
    public List<CTaskUnitData> GetAllActionTask()
    {
        List<CTaskUnitData> returnTask = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.actionTask)
                {
                    returnTask.Add(kvp.Value);
                }
            }
        }
        return returnTask;
    }

    //是否有领取的活跃任务
    public bool CheckActiveTaskFinish()
    {
        if( !CData.playerInfo.IsFunOpen( CFunOpenConfig.FUN_TYPE_DAY_TASK )){
            return false;
        }
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.dayTask)
                {
                    if (kvp.Value.isFinish && !kvp.Value.isGetReward)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as CheckActiveTaskFinish, applied to achievement tasks and gated by the
    /// achievement button feature instead.
    /// </summary>
    public bool CheckAchieveTaskFinish()
    {
        if (!CData.playerInfo.IsFunOpen((int)PlayerFuncType.AchieveBtn))
        {
            return false;
        }
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.achieveTask)
                {
                    if (kvp.Value.isFinish && !kvp.Value.isGetReward)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //是否有领取的积分宝箱
    public bool CheckBoxIntegral()
    {
        List<CAwardUnitConfig> awardList = CConfig.Award.GetAllDayTaskAward();
        int intergral = CData.taskData.GetPlayerDayTaskScore();
        for (int i = 0; i < awardList.Count; ++i)
        {
            CAwardUnitConfig awardCfg = awardList[i];
            if (awardCfg != null)
            {
                bool isGet = CData.taskData.IsGetRewardComplete(awardCfg.data0);
                if (isGet)
                {
                    continue;
                }
                if (intergral >= awardCfg.data1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //有进度的活跃度
    public bool HasActionTaskTimes()
    {
        if (!CData.playerInfo.IsFunOpen((int)PlayerFuncType.ExJob))
        {
            return false;
        }
        bool hasTask = false;
        int minProactivePoint = 100;
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                if (!kvp.Value.isFinish)
                {
                    CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                    if (cfg != null && cfg.nTaskType == (int)taskType.actionTask)
                    {
                        hasTask = true;
                        if (cfg.nData6 < minProactivePoint)
                        {
                            minProactivePoint = cfg.nData6;
                        }
                    }
                }
            }
        }

        if (hasTask && CData.playerInfo.nProactivePoint >= minProactivePoint)
        {
            return true;
        }
        return false;
    }

    //活跃度奖励可获得
    public CAwardUnitConfig GetNowActionAwardConfig()
    {
        List<CAwardUnitConfig> awardList = CConfig.Award.GetAllActionTaskAward();
        for (int i = 0; i < awardList.Count; ++i)
        {
            CAwardUnitConfig awardCfg = awardList[i];
            if (awardCfg != null)
            {
                if (!CData.taskData.IsGetReward(awardCfg.data0))
                {
                    return awardCfg;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Compares the finish count from UpdateTaskProcess against the data1 threshold of the next
    /// unclaimed tier. For example, 4 finishes against a threshold of 5 gives false.
    /// </summary>
    public bool HasActionTaskAward()
    {
        CAwardUnitConfig awardCfg = CData.taskData.GetNowActionAwardConfig();
        if (awardCfg != null)
        {
            bool hasReward = CData.taskData.GetActionTaskFinishTimes() >= awardCfg.data1;
            return hasReward;
        }
        return false;
    }

    //是否已经发布赏任务次数
    public bool HasCityTaskTimes()
    {
        if (!CData.playerInfo.IsFunOpen((int)PlayerFuncType.ArrestCriminal))
        {
            return false;
        }
        int hasAcceptTimes = CData.playerInfo.GetFunUserTime((int)GamePlayerInfoFunType.CityTask);
        int lastAcceptTimes = CConfig.Config.cityTaskMaxUseTimes - hasAcceptTimes;
        return lastAcceptTimes > 0;
    }

    /// <summary>
    /// True if any city-type task currently in task_map is finished; it does not consider whether a
    /// reward was already taken.
    /// </summary>
    public bool HasCityTaskAward()
    {
        if (!CData.playerInfo.IsFunOpen((int)PlayerFuncType.ArrestCriminal))
        {
            return false;
        }
        List<CTaskUnitData> taskList = CData.taskData.GetAllCityTask();
        for (int i = 0; i < taskList.Count; ++i)
        {
            if (taskList[i].isFinish)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A published city task is counted when it has been completed more times than its prizes were
    /// drawn. For example, 3 completions with 1 draw gives true, and 0 completions always gives
    /// false.
    /// </summary>
    public bool HasPublishCityTaskFinishAward()
    {
        List<CCityTaskUnitData> taskList = GetAllPublishCityTask();
        for (int i = 0; i < taskList.Count; ++i)
        {
            if (taskList[i].nCompleteTimes > 0 && taskList[i].nDrawPrizeTime < taskList[i].nCompleteTimes)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks only at map-event tasks with the CityTrade requirement, and only while trade info
    /// exists. It is true when purchases are below the template's nData11 or when goods are
    /// currently held (nGoodsID above 0). Unlike HasEventTimes, it checks no feature gate.
    /// </summary>
    public bool HasCityTradeTimes()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.IsMapEvent && cfg.nRequireType == (int)taskRequireType.CityTrade && CData.cityInfo.nowTradeInfo != null)
                {
                    if (CData.cityInfo.nowTradeInfo.nTradeBuyTimes < cfg.nData11 || CData.cityInfo.nowTradeInfo.nGoodsID > 0)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The pub limit is the template's nData11 plus the privilege bonus. For example, a limit of 3
    /// and a bonus of 2 allow 5 big uses, so 4 used still returns true.
    /// </summary>
    public bool HasCityPubTimes()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.IsMapEvent && cfg.nRequireType == (int)taskRequireType.CityPub && CData.cityInfo.nowPubInfo != null)
                {
                    int addTimesByPrivilege = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                    if (CData.cityInfo.nowPubInfo.nBigTimes < (cfg.nData11 + addTimesByPrivilege))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Combines the trade and pub checks above, but each branch also needs its own city feature to
    /// be open. A task matching neither require type contributes nothing.
    /// </summary>
    public bool HasEventTimes()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.IsMapEvent)
                {
                    if (cfg.nRequireType == (int)taskRequireType.CityTrade && CData.playerInfo.IsFunOpen((int)PlayerFuncType.CityTrade) && CData.cityInfo.nowTradeInfo != null)
                    {
                        if (CData.cityInfo.nowTradeInfo.nTradeBuyTimes < cfg.nData11 || CData.cityInfo.nowTradeInfo.nGoodsID > 0)
                        {
                            return true;
                        }
                    }
                    if (cfg.nRequireType == (int)taskRequireType.CityPub && CData.playerInfo.IsFunOpen((int)PlayerFuncType.CityHouse) && CData.cityInfo.nowPubInfo != null)
                    {
                        int addTimesByPrivilege = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                        if (CData.cityInfo.nowPubInfo.nBigTimes < (cfg.nData11 + addTimesByPrivilege))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True if the world boss is in the KILLED state, or if the time difference computed for the
    /// mystery shop end time is positive, each behind its own feature gate.
    /// </summary>
    public bool HasHearsayTimes()
    {
        if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.WorldBossHearsay))
        {
            int worldBossStatus = CData.duplicate.GetWorldBossStatus();
            if (worldBossStatus == (int)BossState.KILLED)
            {
                return true;
            }
        }

        if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.MysterShopHearsay))
        {
            int mysterOpenTime = Utils.GetTimeDifference(CData.shop.nMySteryShopEndTime);
            if (mysterOpenTime > 0)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Compares the publish count stored by UpdateCityTaskPublishTime with the configured limit; it
    /// is false once the count reaches the limit.
    /// </summary>
    public bool HasCityTaskPublishTimes()
    {
        int cityTaskPublishLimit = CConfig.Config.GetCityTaskPublishLimit();
        int cityTaskPublishTime = CData.taskData.GetPublishCityTaskTimes();
        bool hasTimes = cityTaskPublishTime < cityTaskPublishLimit;
        return hasTimes;
    }

    //活跃度积分
    public int GetPlayerDayTaskScore()
    {
        return this.intergarl_score;
    }

    public int GetTotalDayTaskScore()
    {
        return this.nTotalDayTaskScore;
    }

    public int nCityTaskRefreshCDTime;
    public int nCityTaskPublishTimes;
    public int nCityTaskPublishID;
    /// <summary>
    /// Stores the publish city id and total publish count, which GetPublishCityTaskTimes and the
    /// publish-limit checks read back.
    /// </summary>
    public void UpdateCityTaskPublishTime(int nCityID, int nTotalPublishTimes)
    {
        this.nCityTaskPublishID = nCityID;
        this.nCityTaskPublishTimes = nTotalPublishTimes;
    }

    #region 请求任务列表 请求完成任务
    //请求任务列表
    public void QueryTaskList(int nTaskType = 0)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskQuery, nTaskType, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void CompleteTaskQuery(long task_id)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskCompleteQuery, task_id, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    #endregion

    #region 更新任务数据
    //更新任务列表
    private List<CTaskUnitData> tmpTaskList = new List<CTaskUnitData>();
    /// <summary>
    /// Task id mapped to whether the map-event prompt has been shown for it; false means not yet
    /// shown.
    /// </summary>
    private Dictionary<long, bool> disMapEvent = new Dictionary<long, bool>();
    /// <summary>
    /// Copies each incoming entry into a new unit, mapping nTime to nCompleteTime and strUserName
    /// to strPublicUserName. It can be called several times before one commit.
    /// </summary>
    public void AddTask(stTaskList opt)
    {
        for (int i = 0; i < opt.taskList.Count; ++i)
        {
            CTaskUnitData unit = new CTaskUnitData();
            unit.taskID = opt.taskList[i].taskID;
            unit.nTaskTemplateID = opt.taskList[i].nTaskTemplateID;
            unit.nData1 = opt.taskList[i].nData1;
            unit.nData2 = opt.taskList[i].nData2;
            unit.nData3 = opt.taskList[i].nData3;
            unit.nData4 = opt.taskList[i].nData4;
            unit.ucComplete = opt.taskList[i].ucComplete;
            unit.nCompleteTime = opt.taskList[i].nTime;
            unit.strPublicUserName = opt.taskList[i].strUserName;
            tmpTaskList.Add(unit);
        }
    }

    /// <summary>
    /// With type 0, every task and every event-prompt flag is dropped. Any other type removes only
    /// tasks whose template type equals it, so tasks of other types survive. Staged units are then
    /// merged in and the staging list cleared; without that clear, the next commit would apply the
    /// same units again.
    /// </summary>
    public void UpdateTaskList(int nTaskType)
    {
        if (nTaskType == 0)
        {
            task_map.Clear();
            disMapEvent.Clear();
        }
        else
        {
            DeleteTaskMapByType(nTaskType);
        }

        for (int i = 0; i < tmpTaskList.Count; ++i)
        {
            UpdateTaskData(tmpTaskList[i]);
        }
        tmpTaskList.Clear();
    }

    //表里支线 和 主线 都为类型1，所以这里这样弄
    private void DeleteTaskMapByType(int nTaskType)
    {
        // Keys are collected first and removed afterwards, because removing from a Dictionary
        // while enumerating it with foreach throws InvalidOperationException. Tasks whose template
        // is missing from config are never removed here.
        List<long> delKeyList = new List<long>();

        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == nTaskType)
                {
                    delKeyList.Add(kvp.Value.taskID);
                }
            }
        }

        for (int i = 0; i < delKeyList.Count; ++i)
        {
            task_map.Remove(delKeyList[i]);
            disMapEvent.Remove(delKeyList[i]);

        }
    }

    /// <summary>
    /// Adds or replaces the unit by taskID. A map-event task gets a false prompt flag only when it
    /// has none yet, so a prompt already shown stays marked as shown when the same id is refreshed.
    /// </summary>
    private void UpdateTaskData(CTaskUnitData unit)
    {
        if (this.task_map.ContainsKey(unit.taskID))
        {
            this.task_map[unit.taskID] = unit;
        }
        else
        {
            this.task_map.Add(unit.taskID, unit);
        }

        //是事件且没有发过事件提示
        if (unit.isMapEvent && !disMapEvent.ContainsKey(unit.taskID))
        {
            disMapEvent.Add(unit.taskID, false);
        }
    }

    //由于玩家升级，赠送日常任务时更新
    public static bool isNewDayTask = false;
    /// <summary>
    /// On the first call with an empty snapshot, it records the current day-task template ids.
    /// Later calls compare only counts against that first snapshot, which is not updated. For
    /// example, a snapshot of 5 followed by 6 current day tasks sets isNewDayTask. Calling
    /// GetAllDayTask also recomputes nTotalDayTaskScore.
    /// </summary>
    public void UpdateDayTaskState()
    {
        if (CData.playerInfo.IsFunOpen((int)PlayerFuncType.DayTask))
        {
            List<int> dayTypeList = new List<int>();
            List<CTaskUnitData> lastList = GetAllDayTask();
            for (int i = 0 ; i < lastList.Count ; ++i)
            {
                dayTypeList.Add(lastList[i].nTaskTemplateID);
            }
            if (saveDayTaskTypeList.Count == 0)
            {
                // Assigns the newly built list itself, not a copy, as the static snapshot.
                saveDayTaskTypeList = dayTypeList;
            }
            else if (dayTypeList.Count > saveDayTaskTypeList.Count)
            {
                isNewDayTask = true;
            }
        }
    }

    #endregion

    #region 城市任务和商会任务
    /// <summary>
    /// Published city tasks keyed by nPublishID and rebuilt wholesale by UpdateCityTaskList.
    /// </summary>
    private Dictionary<int, CCityTaskUnitData> cityTaskMap = new Dictionary<int, CCityTaskUnitData>();
    /// <summary>
    /// Staging list for the publish-list reply; QueryPublishCityTaskList empties it before sending
    /// the request.
    /// </summary>
    List<CCityTaskUnitData> tempCityTask = new List<CCityTaskUnitData>();
    /// <summary>
    /// Copies each entry, widening the byte-style complete, draw and state fields into the unit's
    /// int fields.
    /// </summary>
    public void AddCityTask(stQueryCityTask st)
    {
        for (int i = 0; i < st.taskList.Count; ++i)
        {
            CCityTaskUnitData unit = new CCityTaskUnitData();
            unit.nPublishID = st.taskList[i].nPublishID;
            unit.nTaskTemplateID = st.taskList[i].nTaskTemplateID;
            unit.nCityLevel = st.taskList[i].nCityLevel;
            unit.nCompleteTimes = st.taskList[i].ucCompleteTimes;
            unit.nDrawPrizeTime = st.taskList[i].ucDrawPrizeTime;
            unit.nTaskState = st.taskList[i].ucTaskState;
            tempCityTask.Add(unit);
        }

    }

    /// <summary>
    /// Rebuilds the map from the staging list. When a publish id repeats, the later entry wins. The
    /// staging list is not cleared here, so it relies on QueryPublishCityTaskList for that.
    /// </summary>
    public void UpdateCityTaskList()
    {
        cityTaskMap.Clear();
        for (int i = 0; i < tempCityTask.Count; ++i)
        {
            CCityTaskUnitData unit = tempCityTask[i];
            if (this.cityTaskMap.ContainsKey(unit.nPublishID))
            {
                this.cityTaskMap[unit.nPublishID] = unit;
            }
            else
            {
                this.cityTaskMap.Add(unit.nPublishID, unit);
            }
        }
    }

    //如果发布时一共可发布5个，已发布3个，则这里返回剩余的2个
    private int m_cityTaskCanReceiveTimes = 0;
    public int GetCityTaskReceiveTimes()
    {
        return m_cityTaskCanReceiveTimes;
    }

    /// <summary>
    /// Returns a new list of the non-null values, so callers can change the list without touching
    /// cityTaskMap.
    /// </summary>
    public List<CCityTaskUnitData> GetAllPublishCityTask()
    {
        List<CCityTaskUnitData> returnTask = new List<CCityTaskUnitData>();
        foreach (KeyValuePair<int, CCityTaskUnitData> kvp in cityTaskMap)
        {
            if (null != kvp.Value)
            {
                returnTask.Add(kvp.Value);
            }
        }
        return returnTask;
    }

    public int GetPublishCityTaskTimes()
    {
        return this.nCityTaskPublishTimes;
    }

    /// <summary>
    /// Adds up the per-city publish allowance for each occupied city, using its nOfficalIndex, then
    /// subtracts the publishes already made. For example, cities allowing 3 and 2 give 5, and 4
    /// already published leaves 1, so the result is true.
    /// </summary>
    public bool HasPublicTaskTimes()
    {
        int nMaxTimes = 0;
        List<OccupyCityInfo> cityList = CData.cityInfo.GetMyOccupationCityList();
        for (int i=0;i< cityList.Count;++i)
        {
            nMaxTimes += CConfig.Config.GetCityTaskPublishTime(cityList[i].nOfficalIndex);
        }
        int lastTimes = nMaxTimes - CData.taskData.GetPublishCityTaskTimes();
        return lastTimes > 0;
    }

    /// <summary>
    /// Scans the values for a matching nPublishID and returns null when none matches.
    /// </summary>
    public CCityTaskUnitData GetPublishCityTaskByID(int nPublishID)
    {
        foreach (KeyValuePair<int, CCityTaskUnitData> kvp in cityTaskMap)
        {
            if (kvp.Value.nPublishID == nPublishID)
            {
                return kvp.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every unit whose template type is the city task type, in dictionary order.
    /// </summary>
    public List<CTaskUnitData> GetAllCityTask()
    {
        List<CTaskUnitData> returnTask = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
            if (cfg != null && cfg.nTaskType == (int)taskType.ctiyTask)
            {
                returnTask.Add(kvp.Value);
            }
        }
        return returnTask;
    }

    //是否有在做的城市任务
    public bool isDoingCityTask()
    {
        List<CTaskUnitData> taskList = CData.taskData.GetAllCityTask();
        for (int i = 0; i < taskList.Count; ++i)
        {
            if (taskList[i].nData4 > 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsHasCityTask
    {
        get
        {
            foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
            {
                if (null != kvp.Value)
                {
                    CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                    if (cfg != null && cfg.nTaskType == (int)taskType.ctiyTask && kvp.Value.nData4 > 0)
                    {
                        return true;
                    }

                }
            }
            return false;
        }
    }

    #endregion

    #region 城商事件任务
    //是否有未提示玩家的日常事件
    public bool IsNewMapEvent
    {
        get
        {
            foreach (KeyValuePair<long, bool> kvp in disMapEvent)
            {
                if (!kvp.Value)
                {
                    CTaskUnitData cfg = GetTaskByID(kvp.Key);
                    if (null != cfg && cfg.isEventOpen)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Returns the first unshown open event and marks it as shown, so each event is handed out only
    /// once. Returning right after the write means the loop never continues after the dictionary
    /// has been changed.
    /// </summary>
    public CTaskUnitData GetLastMapEventData()
    {
        foreach (KeyValuePair<long, bool> kvp in disMapEvent)
        {
            if (!kvp.Value)
            {
                CTaskUnitData cfg = GetTaskByID(kvp.Key);
                if (null != cfg && cfg.isEventOpen)
                {
                    disMapEvent[cfg.taskID] = true;
                    return cfg;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Lists every flagged task that still exists and is a map event, whether or not its prompt has
    /// been shown. Ids dropped from task_map are skipped.
    /// </summary>
    public List<CTaskUnitData> GetAllMapEvent()
    {
        List<CTaskUnitData> returnList = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, bool> kvp in disMapEvent)
        {
            CTaskUnitData cfg = GetTaskByID(kvp.Key);
            if (null != cfg && cfg.isMapEvent)
            {
                returnList.Add(cfg);
            }
        }

        return returnList;
    }

    #endregion

    #region 六色商会任务
    /// <summary>
    /// Collects corp-type tasks in dictionary order without sorting.
    /// </summary>
    public List<CTaskUnitData> GetAllCorpTask()
    {
        List<CTaskUnitData> returnTask = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.corpTask)
                {
                    returnTask.Add(kvp.Value);
                }
            }
        }
        return returnTask;
    }
    #endregion

    #region 活跃任务---积分奖励操作
    //完成任务，修改数据
    public void CompleteTask(stTaskOpt opt)
    {
        //发起积分查询
        this.QueryTaskIntergarl();
        this.QueryProactivePoint();
    }
    /// <summary>
    /// Builds a fresh unit from the progress fields. For an id already known, it carries over the
    /// template id, publisher name and completion flag, then replaces the stored unit; templates in
    /// TaskSpecificTimeSet also refresh the timed-task view. An unknown id is added without a
    /// template id, so template-based filters will not match it.
    /// </summary>
    public void UpdateTask(stTaskOpt opt)
    {
        CTaskUnitData unit = new CTaskUnitData();
        unit.taskID = opt.n64ActData;
        unit.nData1 = opt.nData1;
        unit.nData2 = opt.nData2;
        unit.nData3 = opt.nData3;
        unit.nData4 = opt.nData4;
        unit.nCompleteTime = opt.nTime;
        if (task_map.ContainsKey(unit.taskID))
        {
            CTaskUnitData orgTask = task_map[unit.taskID];
            unit.nTaskTemplateID = orgTask.nTaskTemplateID;
            unit.strPublicUserName = orgTask.strPublicUserName;
            unit.ucComplete = orgTask.ucComplete;
            task_map[unit.taskID] = unit;
            CTaskTemplateUnitConfig task = CConfig.Task.GetTaskByID(unit.nTaskTemplateID);
            if (null != task)
            {
                if (CTaskTemplateConfig.TaskSpecificTimeSet.Contains(task.nTaskType))
                {
                    UpdateSpecificTimesTask();
                }
            }
        }
        else
        {
            task_map.Add(unit.taskID, unit);
        }
    }

    //活跃度查询请求
    public void QueryTaskIntergarl()
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskIntergarlQuery, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //查询返回结果
    int intergarl_score = 0;
    /// <summary>
    /// Bitmask of integral boxes already taken: bit (level - 1) is set once a level is taken.
    /// </summary>
    int intergarl_reward = 0;
    /// <summary>
    /// nData1 carries the score and n64ActData the box bitmask; the int cast keeps only the low 32
    /// bits.
    /// </summary>
    public void UpdateTaskIntergarl(stTaskOpt opt)
    {
        //积分
        this.intergarl_score = opt.nData1;
        //积分奖励
        this.intergarl_reward = (int)opt.n64ActData;
    }

    /// <summary>
    /// Replaces only the box bitmask and leaves the score as it was.
    /// </summary>
    public void UpdateTaskIntergarlReward(stTaskOpt opt)
    {
        //只更新宝箱标识
        this.intergarl_reward = (int)opt.n64ActData;
    }

    //请求领取活跃度积分
    public void QueryGetTaskIntergarl(int intergarl_lev)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskIntergarlQuery, 0, intergarl_lev, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    public void GetTaskIntergarl(int intergarl_lev)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetTaskIntergarl, 0, intergarl_lev, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Level 1 maps to bit 0. For example, a bitmask of 10 (binary 1010) gives true for level 2 and
    /// false for level 1. Levels are expected to be 1 or more.
    /// </summary>
    public bool IsGetRewardComplete(int intergarl_lev)
    {
        //第四级对应二进制第3位（从0开始）
        if (((this.intergarl_reward >> (intergarl_lev - 1)) & 0x01) == 0x01)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 活跃度任务
    //活跃度积分上限
    public void QueryProactivePoint()
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskProactivePoint, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //刷新主动任务
    public void RefreshProactive()
    {
        // The server refresh count is not changed here; AddRefreshTime increments the local copy
        // separately.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.TaskRefresh, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //领取活跃度档次奖励
    public void GetProactiveAwardAsk(int lev)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetProactiveAward, 0, lev, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //丢弃任务请求
    public void DropProactiveAsk(long nTaskID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.DropTask, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    //提交或执行
    public void ProactiveAskExcute(long nTaskID, int nData = 0)
    {
        // nData travels as the second data value, after the task id.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.ExcuteTask, nTaskID, nData, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //领取地图事件任务
    public void ReceiveMapEventTask(long nTaskID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.ReceiveMapEventTask, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Uses the same ExcuteTask opcode as ProactiveAskExcute, but sends 1 as the third data value
    /// and the battle id as the fourth.
    /// </summary>
    public void FastCompleteNowQuestion(long nTaskID, int nBattleID = 0)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.ExcuteTask, nTaskID, 0, 1, nBattleID);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    /// <summary>
    /// Same layout as FastCompleteNowQuestion but with the ExecuteCityTask opcode.
    /// </summary>
    public void FastCompleteCityTask(long nTaskID, int nBattleID = 0)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.ExecuteCityTask, nTaskID, 0, 1, nBattleID);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //删除
    public void DropTask(long taskID)
    {
        if (task_map.ContainsKey(taskID))
        {
            task_map.Remove(taskID);
        }
    }

    /// <summary>
    /// Marks the stored unit by setting nData1 to 1 in place, without sending anything; an unknown
    /// id is ignored.
    /// </summary>
    public void ProactiveTaskExecute(long taskID)
    {
        if (task_map.ContainsKey(taskID))
        {
            task_map[taskID].nData1 = 1;
        }
    }

    //需求次数
    int _refresh_times = 0;
    long _reward_status = 0;
    int _finish_times = 0;
    /// <summary>
    /// n64ActData becomes the tier-reward bitmask, nData1 the finish count and nData2 the refresh
    /// count.
    /// </summary>
    public void UpdateTaskProcess(stTaskOpt opt)
    {
        this._reward_status = opt.n64ActData;
        this._finish_times = opt.nData1;
        this._refresh_times = opt.nData2;
    }

    public void AddRefreshTime()
    {
        this._refresh_times += 1;
    }

    /// <summary>
    /// Same bit convention as IsGetRewardComplete, but on the 64-bit tier bitmask: level 1 is bit
    /// 0.
    /// </summary>
    public bool IsGetReward(int lev)
    {
        if (((this._reward_status >> (lev - 1)) & 0x01) == 0x01)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Overwrites the whole tier bitmask rather than setting a single bit.
    /// </summary>
    public void GetReward(long reward_status)
    {
        this._reward_status = reward_status;
    }

    public int GetTotalActiveTaskIntergarlScore()
    {
        return this.intergarl_score;
    }

    public int GetActionTaskRefreshTimes()
    {
        return this._refresh_times;
    }

    public int GetActionTaskFinishTimes()
    {
        return this._finish_times;
    }
    #endregion

    #region 特殊任务
    /// <summary>
    /// Returns the finish state of the first task found with this require type and stops there,
    /// even if that task is unfinished. With no such task the result is false.
    /// </summary>
    public bool HasMonthVIPTask()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nRequireType == (int)taskRequireType.monthVip)
                {
                    return kvp.Value.isFinish;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same first-match rule as HasMonthVIPTask, applied to the everyday VIP require type.
    /// </summary>
    public bool HasEveryDayVIPTask()
    {
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nRequireType == (int)taskRequireType.evedayVip)
                {
                    return kvp.Value.isFinish;
                }
            }
        }

        return false;
    }


    #endregion

    #region 成就任务
    /// <summary>
    /// Counts achievement tasks that are finished but unclaimed, which makes it a count of pending
    /// claims rather than of all finished achievements.
    /// </summary>
    public int GetAchieveFinishTimes()
    {
        int nFinishTimes = 0;
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.achieveTask)
                {
                    if (kvp.Value.isFinish && !kvp.Value.isGetReward)
                    {
                        nFinishTimes++;
                    }
                }
            }
        }
        return nFinishTimes;
    }

    /// <summary>
    /// Same count as GetAchieveFinishTimes, but for day tasks.
    /// </summary>
    public int GetDayTaskFinishTimes()
    {
        int nFinishTimes = 0;
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.dayTask)
                {
                    if (kvp.Value.isFinish && !kvp.Value.isGetReward)
                    {
                        nFinishTimes++;
                    }
                }
            }
        }
        return nFinishTimes;
    }
    #endregion

    #region 城市任务
    #region 城市任务发起
    //请求
    public void QueryCityTaskPublish(long nCityID = 0)
    {
        // The city id is sent as the first data value; the default of 0 is passed through
        // unchanged.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.QueryCityTaskPublish, nCityID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //发布城市任务(发布自己的领地是nCityID为0，发布指定的城市任务，则需要服务器验证是否自己的城市)
    //nTaskTempleteID = 0时表示随机发布
    public void PublishCityTask(long nCityID, int nTaskTempleteID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.PublishCityTask, nCityID, nTaskTempleteID, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void PublishCityTask(int nTaskTempleteID)
    {
        // Sends 0 as the city id, with the template id in the second slot.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.PublishCityTask, 0, nTaskTempleteID, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //取消发布城市任务
    public void CancelPublishCityTask(long nPublishID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.CancelPublishCityTask, nPublishID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //接取城市任务
    public void AcceptCityTask(long nTaskID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.AcceptCityTask, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //查询发布的任务列表
    public void QueryPublishCityTaskList()
    {
        // The staging list is cleared before the request goes out, so the reply's AddCityTask
        // calls start from an empty list.
        tempCityTask.Clear();
        CMsgQueryCityTask msg = new CMsgQueryCityTask();
        msg.Create();
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //玩家查看发布的任务进度
    public void QueryCityTaskProcess(int nPublishID)
    {
        CMsgQueryCityTaskProcess msg = new CMsgQueryCityTaskProcess();
        msg.Create(nPublishID);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //刷新城市任务 nCityID = PublishID(发布列表的ID)
    public void RefreshCityTaskByPublish(long nCityID = 0)//nCityID = 0时刷新自己的
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.RefreshTask, nCityID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void ClearCityTaskRefreshCDTime()
    {
        // Asks the server to clear the cooldown for the city-task function only; the list holds
        // that single function type.
        List<int> list = new List<int>();
        list.Add((int)FunctionType.CityTask);
        CMsgUserCDTimeOpt msgCDTime = new CMsgUserCDTimeOpt();
        msgCDTime.Create((int)OpUserCDTimeType.CLEAR_FUNCTION_CD, list);
        Singleton<NetworkMgr>.singleton.SendMsg(msgCDTime);
    }


    public void RefreshCityTaskByAccept()
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.RefreshAcceptTask, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    //丢弃已经发布的任务
    public void DropCityTask(long nPublishID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.DropCityTask, nPublishID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    //领取已经发布的任务的奖励
    public void GetCityTaskPublishAward(long nPublishID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetCityTaskPublishAward, nPublishID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    #endregion
    #endregion

    #region 成就任务
    //成就任务排序，已经领取在最后面，其次是已经完成的没有领取的，已经完成的任务排在前面
    public List<CTaskUnitData> GetAchieveList()
    {
        List<CTaskUnitData> returnTask = new List<CTaskUnitData>();
        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.achieveTask)
                {
                    returnTask.Add(kvp.Value);
                }
            }
        }
        returnTask.Sort(SortByFinish);
        return returnTask;
    }
    /// <summary>
    /// 返回的nCurrentProcess和nTotalprocess会赋值，并且返回格式化后的进度字符串
    /// </summary>
    /// <param name="nTaskTemplateCfgID"></param>
    /// <param name="nCurrentProcess"></param>
    /// <param name="nTotalProcess"></param>
    /// <returns></returns>
    public string GetAchieveProcess(int nTaskTemplateCfgID, ref int nCurrentProcess, ref int nTotalProcess)
    {
        nCurrentProcess = 0;
        nTotalProcess = 0;

        foreach (KeyValuePair<long, CTaskUnitData> kvp in task_map)
        {
            if (null != kvp.Value && nTaskTemplateCfgID == kvp.Value.nTaskTemplateID)
            {
                CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                if (cfg != null && cfg.nTaskType == (int)taskType.achieveTask)
                {
                    switch (cfg.nRequireType)
                    {
                        case 52:
                            // Both the task's nData1 and the template's nData1 are looked up as
                            // duplicate-type ids and their DuplicateLevel values compared. A
                            // missing current entry gives 0, and a missing target gives 1, so the
                            // total is never 0.
                            CDuplicateTypeUnitConfig currentDifficulty = CConfig.DuplicateType.GetDuplicateTypeByID(kvp.Value.nData1);
                            CDuplicateTypeUnitConfig cfgDifficulty = CConfig.DuplicateType.GetDuplicateTypeByID(cfg.nData1);
                            if (null != currentDifficulty)
                            {
                                nCurrentProcess = currentDifficulty.DuplicateLevel;
                            }
                            else
                            {
                                nCurrentProcess = 0;
                            }
                            if (null != cfgDifficulty)
                            {
                                nTotalProcess = cfgDifficulty.DuplicateLevel;
                            }
                            else
                            {
                                nTotalProcess = 1;
                            }
                            break;
                        case 5:
                            // Progress here is pass or fail. For example, a task nData1 of 120
                            // against a template nData1 of 100 gives 1/1, and 80 gives 0/1.
                            if (kvp.Value.nData1 >= cfg.nData1)
                            {
                                nCurrentProcess = 1;
                            }
                            else
                            {
                                nCurrentProcess = 0;
                            }
                            nTotalProcess = 1;
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                        case 8:
                        case 10:
                        case 11:
                        case 12:
                        case 14:
                        case 15:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 27:
                        case 28:
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 43:
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                        case 49:
                        case 50:
                        case 51:
                            // Progress is the task's nData1 against the template's nData1. For
                            // example, 7 and 10 format as 7 of 10.
                            nCurrentProcess = kvp.Value.nData1;
                            nTotalProcess = cfg.nData1;
                            break;
                        case 9:
                        case 13:
                        case 16:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 41:
                        case 42:
                            // The same comparison as the group above, but on the second data
                            // field.
                            nCurrentProcess = kvp.Value.nData2;
                            nTotalProcess = cfg.nData2;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        return CConfig.CString.FormatStr("achieve_process", nCurrentProcess, nTotalProcess);
    }
    #endregion

    #region
    //单个商会任务一键完成
    public void CompleteSingleCorpTaskOneKey(long nTaskID)
    {
        // Sends the task id with the one-key completion opcode for a single corp task.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.CompleteSingleCorpTaskOneKey, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    //所有商会任务一键完成
    public void CompleteAllCorpTaskOneKey()
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.CompleteAllCorpTaskOneKey, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    // 领取全部完成商会任务的奖励
    public void GetCompleteAllCorpTaskAward()
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetCompleteAllCorpTaskAward, 0, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    #endregion

    #region 
    public void AwardGrowUpRoadBase(long nTaskID)
    {
        // Sends the task id with the base claim opcode; AwardGrowUpRoadLimit differs only in the
        // opcode.
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetGrowUpRoadBaseOnce, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void AwardGrowUpRoadLimit(long nTaskID)
    {
        CMsgTaskOpt msg = new CMsgTaskOpt();
        msg.Create((int)TaskOptType.GetGrowUpRoadLimitOnce, nTaskID, 0, 0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }


    /// <summary>
    /// Grow-up road tasks sorted by step with GrowUpTaskSortByStep. GetCurGrowUpRoadTask and
    /// isCanAwardGrowUp depend on this order. Clear does not reset this list.
    /// </summary>
    private List<CTaskUnitData> roadTaskList = new List<CTaskUnitData>();
    /// <summary>
    /// Builds the list from task_map only when it is empty, copying each template's nTriggerTask2
    /// into nStep, and re-sorts on every call. Once filled, later task_map changes are not picked
    /// up until the list is emptied again.
    /// </summary>
    public void GetGrowUpRoadTaskList()
    {
        if (roadTaskList.Count == 0)
        {
            foreach (KeyValuePair<long, CTaskUnitData> kvp in this.task_map)
            {
                if (kvp.Value.isGrowUpRoad)
                {
                    CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(kvp.Value.nTaskTemplateID);
                    kvp.Value.nStep = cfg.nTriggerTask2;

                    roadTaskList.Add(kvp.Value);
                }
            }
        }

        // 按阶段排序任务
        roadTaskList.Sort(CTaskUnitData.GrowUpTaskSortByStep);
    }


    /// <summary>
    /// Replaces the whole list from a server reply. Units built here also carry the template's
    /// description, needed count (nData2), require type and step; they are not added to task_map.
    /// </summary>
    public void AddRoadTask(stTaskList opt)
    {
        roadTaskList.Clear();
        for (int i = 0; i < opt.taskList.Count; ++i)
        {
            CTaskUnitData unit = new CTaskUnitData();
            unit.taskID = opt.taskList[i].taskID;
            unit.nTaskTemplateID = opt.taskList[i].nTaskTemplateID;
            unit.nData1 = opt.taskList[i].nData1;
            unit.nData2 = opt.taskList[i].nData2;
            unit.nData3 = opt.taskList[i].nData3;
            unit.nData4 = opt.taskList[i].nData4;
            unit.ucComplete = opt.taskList[i].ucComplete;
            unit.nCompleteTime = opt.taskList[i].nTime;
            unit.strPublicUserName = opt.taskList[i].strUserName;

            // 自身数据
            CTaskTemplateUnitConfig cfg = CConfig.Task.GetTaskByID(unit.nTaskTemplateID);
            unit.nStep = cfg.nTriggerTask2;
            unit.strDesc = cfg.strDesc;
            unit.nNeedCount = cfg.nData2;
            unit.nRequireType = cfg.nRequireType;

            roadTaskList.Add(unit);
        }

        // 阶段排序
        roadTaskList.Sort(CTaskUnitData.GrowUpTaskSortByStep);
    }


    /**
     * 结果 1. 返回可领取任务
     *      2. 返回当前任务
     */
    public CTaskUnitData GetAwardGrowUpRoadTask()
    {
        // Returns the first finished task whose step is at or before the current task's step and
        // whose nData3 is even, which is treated as claimable. Otherwise it returns the current
        // task.
        int iDisplayCount = roadTaskList.Count;
        CTaskUnitData curRoadTask = this.GetCurGrowUpRoadTask();

        for (int i = 0; i < iDisplayCount; i++)
        {
            // 可领取
            if (roadTaskList[i].isFinish && roadTaskList[i].nStep <= curRoadTask.nStep
                && roadTaskList[i].nData3 % 2 == 0)
            {
                return roadTaskList[i];
            }
        }

        return curRoadTask;
    }

    /**
     * 返回 第一个未完成任务,
     *     若全部完成，返回最后一个任务
     */
    public CTaskUnitData GetCurGrowUpRoadTask()
    {
        // Because the list is sorted by step, the first unfinished entry is the current stage.
        // When all are finished the last entry is returned, and an empty list gives null.
        int iTaskLen = roadTaskList.Count;
        for (int i = 0; i < iTaskLen; i++)
        {
            if (roadTaskList[i].isFinish == false)
            {
                return roadTaskList[i];
            }
        }

        // 全部完成
        if (iTaskLen > 0)
        {
            return roadTaskList[iTaskLen - 1];
        }

        return null;
    }


    /**
     * 获得任务列表中,某个任务数据
     */
    public CTaskUnitData GetGrowUpRoadTask(int nType)
    {
        // Compares the argument with nTaskTemplateID, so callers pass a template id.
        int iTaskLen = roadTaskList.Count;

        for (int i = 0; i < iTaskLen; ++i)
        {
            if (roadTaskList[i].nTaskTemplateID == nType)
            {
                return roadTaskList[i];
            }
        }
        return null;
    }

    //是否存在可领取的
    public bool isCanAwardGrowUp()
    {
        // The scan stops at the first unfinished task, so only the leading run of finished tasks
        // is checked for an even nData3. For example, [finished odd, finished even, unfinished]
        // gives true, while [unfinished, finished even] gives false.
        int iTaskLen = roadTaskList.Count;

        for (int i = 0; i < iTaskLen; ++i)
        {
            if (roadTaskList[i].isFinish)
            {
                int delta = roadTaskList[i].nData3 % 2;
                if (delta == 0)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    #region 限时任务

    /// <summary>
    /// Readonly reference whose contents are rebuilt by UpdateSpecificTimesTask and emptied by
    /// Clear.
    /// </summary>
    public readonly SpecificTimesTask specificTimesTask = new SpecificTimesTask();
    public void UpdateSpecificTimesTask()
    {
        // Passes the live task_map by ref together with the same comparator used by the day and
        // achievement lists. UpdateTask calls this for templates in TaskSpecificTimeSet.
        specificTimesTask.UpdateSpecificTimesTask(ref task_map, SortByFinish);
    }

    #endregion

    /// <summary>
    /// Maps a require type to a callback that opens the matching panel through Utils.JumpPanel. The
    /// numeric panel arguments are used as given.
    /// </summary>
    public readonly Dictionary<int, EventDelegate.Callback> jumpToActionDic = new Dictionary<int, EventDelegate.Callback>()
    {
        {(int)taskRequireType.MonthCARD, delegate() {Utils.JumpPanel((int)PanelEnums.PanelDef.UIPrivilege, 0); }},
        {(int)taskRequireType.SUPER_CARD, delegate() {Utils.JumpPanel(5, 0); }},
        {(int)taskRequireType.FIRST_GIFT, delegate() {Utils.JumpPanel((int)PanelEnums.PanelDef.InitShop, (int)CInitShopData.InitShopType.FIRST_RECHARGE); }},
        {(int)taskRequireType.WorldBossDF, delegate() {Utils.JumpPanel(6, 8); }},
    };
}
