using System;
using System.Collections.Generic;
using Network;
#if !LOGIC_SERVER
#endif

/// <summary>
/// 特定次数的任务
/// </summary>
public class SpecificTimesTask
{
    private readonly Dictionary<int, List<CTaskUnitData>> m_taskDic;
    private readonly Dictionary<int, HashSet<int>> m_keyDic;

    public SpecificTimesTask()
    {
        this.m_taskDic = new Dictionary<int, List<CTaskUnitData>>();
        this.m_taskDic.Add(71, new List<CTaskUnitData>());  //狩猎任务
        this.m_taskDic.Add(72, new List<CTaskUnitData>());  //核心后勤
        this.m_taskDic.Add(73, new List<CTaskUnitData>());  //中秋活动--副本任务
        this.m_taskDic.Add(74, new List<CTaskUnitData>());  //中秋活动--中秋任务
        this.m_keyDic = new Dictionary<int, HashSet<int>>();
    }

    //获取相关KEY玩法的任务
    private bool GetKeyDic()
    {
        foreach (var task in m_taskDic)
        {
            var hash = GetIndex(task.Key);
            if (hash.Count > 0)
            {
                this.m_keyDic.Add(task.Key, hash);
            }
        }
        return this.m_keyDic.Count > 0;
    }

    /// <summary>
    /// 从配置表更新特定任务
    /// </summary>
    /// <param name="taskMap">任务数据</param>
    /// <param name="func">排序规则</param>
    public void UpdateSpecificTimesTask(ref Dictionary<Int64, CTaskUnitData> taskMap, System.Comparison<CTaskUnitData> func)
    {
        Clear();
        if(this.m_keyDic.Count <= 0)
        {
            var isHaveData = GetKeyDic();
            if(false == isHaveData)
            {
                return;
            }
        }
        foreach (var taskData in taskMap)
        {
            var data = taskData.Value;
            if (null != data)
            {
                var config = CConfig.Task.GetTaskByID(data.nTaskTemplateID);
                //狩猎任务
                AddData(data, 71, config);
                //核心后勤
                AddData(data, 72, config);
                //中秋活动--副本任务
                AddData(data, 73, config);
                //中秋活动--中秋任务
                AddData(data, 74, config);
            }
        }

        //排序任务
        foreach (var taskList in this.m_taskDic)
        {
            taskList.Value.Sort(func);
        }
        
        //更新完之后通知刷新界面
        EventDispatcher.GameWorld.DispatchEvent("actUpdateSpecificTimesTask", new object[0]);
    }

    public bool ContainsKey(int activityType)
    {
        return this.m_taskDic.ContainsKey(activityType);
    }

    private void AddData(CTaskUnitData taskData, int activeType, CTaskTemplateUnitConfig taskConfig)
    {
        HashSet<int> hash;
        if (!this.m_keyDic.TryGetValue(activeType, out hash))
        {
            return;
        }
        if (null != taskConfig && CTaskTemplateConfig.TaskSpecificTimeSet.Contains(taskConfig.nTaskType) && hash.Contains(taskData.nTaskTemplateID))
        {
            if (taskConfig.nRequireType == (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.DAILY_TASK_EVENT_SPECIFY_DUPLICATE)
            {
                taskData.nNeedCount = taskConfig.nData2;
                taskData.nCurrCount = taskData.nData2;
            }
            else
            {
                taskData.nNeedCount = taskConfig.nData1;
                taskData.nCurrCount = taskData.nData1;
            }

            taskData.strDesc = taskConfig.strDesc;
            taskData.nRequireType = taskConfig.nRequireType;
            m_taskDic[activeType].Add(taskData);
        }
    }

    public List<CTaskUnitData> GetTaskListByActiveType(int activityType)
    {
        if(this.m_keyDic.Count <= 0)
        {
            CData.taskData.UpdateSpecificTimesTask();
        }
        List<CTaskUnitData> taskList;
        return this.m_taskDic.TryGetValue(activityType, out taskList) ? taskList : null;
    }

    public void Clear()
    {
        foreach (var taskData in m_taskDic)
        {
            taskData.Value.Clear();
        }
    }

    private HashSet<int> GetIndex(int activeID)
    {
        HashSet<int> ids = new HashSet<int>();            
        CActivityTypeUnitConfig effectConfig = CConfig.ActivityType.GetActiveConfigByTypeID(activeID);
        if (null != effectConfig)
        {
            List<CAwardUnitConfig> awardList = CConfig.Award.GetAwardByTypeID(effectConfig.nAwardType0);
            for (int i = 0; i < awardList.Count; ++i)
            {
                CAwardUnitConfig configData = awardList[i];
                ids.Add(configData.data0);
            }
        }
        return ids;
    }

}
