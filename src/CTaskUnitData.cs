/*
 * Client-side state of one task as sent by the server, with properties that read the task's
 * template from CConfig.Task by nTaskTemplateID. isFinish decides completion by comparing the
 * progress counters nData1 or nData2 with the template's targets, choosing the counter by template
 * task type and requirement type; isGetReward reads the reward flag. A static comparison orders
 * tasks by step.
 */
using System.Linq;
using Network;
using System;
using UnityEngine;

public class CTaskUnitData
{
    public long taskID;					// 任务ID
    public int nTaskTemplateID;			// 任务模版ID	
    public int nData1;					// 任务信息1
    public int nData2;					// 任务信息2
    public int nData3;					// 任务信息3
    public int nData4;					// 任务信息4
    public byte ucComplete;			// 任务是否完成
    public int nCompleteTime;			// 任务领奖时间

    public String strPublicUserName;//任务发布者

    public int nStep;			// 任务步骤

    /// <summary>
    /// Used with nCurrCount only for task types in CTaskTemplateConfig.TaskSpecificTimeSet, where
    /// the task finishes once nCurrCount reaches this count.
    /// </summary>
    public int nNeedCount;		// 需要进行参与次数限制的需要此字段，代表当前任务需要参与几次
    public int nRequireType;	// 任务需求类型
    public int nCurrCount;     // 当前已进行的参与次数
    public string strDesc = string.Empty; //任务描述

    public bool isFinish
    {
        get
        {
            // Without a template every task reads as not finished. The branches are tried in
            // order, so a type matched by an explicit check never reaches the TaskSpecificTimeSet
            // lookup.
            CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(nTaskTemplateID);
            if (config != null)
            {
                if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_GROWING_UP)
                {
                    // Growing-up tasks finish when progress reaches the template target, e.g.
                    // nData1 = 5 against config.nData1 = 5 is finished, 4 is not.
                    return nData1 >= config.nData1;
                }
                else if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_GROWING_UP1)
                {
                    // The switch reads the template's nRequireType, not this object's nRequireType
                    // field; the listed requirement types track progress in nData2, all others in
                    // nData1.
                    switch (config.nRequireType)
                    {
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_POINT:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_FAST2_USER_BUILDING_LEVEL:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ARMY_TRAIN:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ARMY_LEVEL:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_AUTO_BUILD_LEVEL:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_FAST_BUILD_LEVEL:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_UNIVERSITY:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ARMY_FORGE:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ROLE_FORGE:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_SALTY:		
                            return nData2 >= config.nData2;
                        default:
                            return nData1 >= config.nData1;
                    }
                }
                else if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_THROWING_UP_ROAD)
                {
                    // Same pattern for the growing-up road: the listed POWER_TOP requirements
                    // compare nData2, any other requirement compares nData1.
                    switch (config.nRequireType)
                    {
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_MODE:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_MODE_TEAM:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISLEAGUE_WAR:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISBOSS:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISMEETTING:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISDAY:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISBIGHER:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_ATTACK_ISROLERANK:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_STRONG_ISEQUIP:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_STRONG_ISTREASURE:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_STRONG_UNLOCK:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.POWER_TOP_9:
                            return nData2 >= config.nData2;
                        default:
                            return nData1 >= config.nData1;
                    };
                }
                else if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_ACTIVITY)
                {
                    // Activity tasks check only six requirement types, three on nData2 and three
                    // on nData1; any other requirement type never reads as finished.
                    switch (config.nRequireType)
                    {
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_SUNDAY_BANQUET:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_COPPER_TEEMNG:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_CONSUMING_BONUS:
                            return nData2 >= config.nData2;
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_BIRTHDAY_BANQUET:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_VIP_LUCKYDRAW:
                        case (int)CTaskTemplateConfig.TASK_REQUIRE_TYPE.TASK_REQUIRE_ACTIVITY_FOOLSDAY:
                            return nData1 >= config.nData1;
                        default:
                            return false;
                    }
                }
                else if (CTaskTemplateConfig.TaskSpecificTimeSet.Contains(config.nTaskType))
                {
                    return nCurrCount >= nNeedCount;
                }
                else
                {
                    // Any remaining task type counts as finished once nData1 is positive.
                    return nData1 > 0;
                }
            }
            return false;
        }
    }

    public bool isGetReward
    {
        get
        {
            // Any nonzero ucComplete means the reward has been claimed.
            if (ucComplete == 0)
            {
                return false;
            }
            return true;
        }
    }

    public bool isEventOpen
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Comparison for List.Sort that orders tasks by ascending nStep; equal steps return 0, so
    /// their relative order after sorting is not guaranteed.
    /// </summary>
    public static int GrowUpTaskSortByStep(CTaskUnitData a, CTaskUnitData b)
    {
        int result = 0;
        result = a.nStep.CompareTo(b.nStep);
        return result;
    }
    public bool isMapEvent
    {
        get
        {
            CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(nTaskTemplateID);
            if (config != null)
            {
                // Only event-type tasks defer to the template's IsMapEvent flag; every other type
                // is not a map event.
                if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_EVENT)
                {
                    return config.IsMapEvent;
                }
            }
            return false;
        }
    }

    public bool isGrowUpRoad
    {
        get
        {
            CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(nTaskTemplateID);
            if (config != null)
            {
                // True only when the template's type is TASK_THROWING_UP_ROAD, the same type
                // isFinish handles with the POWER_TOP requirement list.
                if (config.nTaskType == (int)CTaskTemplateConfig.TASK_TYPE.TASK_THROWING_UP_ROAD)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
