/*
 * Lists an activity's task-linked awards as a vertical scrolling list of pooled rows. There is one
 * row per task of the config's nActivityType, paired with the award whose data0 equals the task's
 * nTaskTemplateID. UpdateUI stores the data and nActiveID; UpdateActive clears the extra-reward
 * label, resets the scroll view and the pool, and fills cells from GetCell. The task-complete and
 * task-count events call ResetScrollView to refill existing cells in place. Row effects follow
 * visibility in the scroll window, re-checked during drags, on momentum and stop, and when effects
 * finish loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout45 : OperateActivePanelSubLayout
{
    const int ITEM_HEIGHT = 120;                    //item 节点高度

    GameObject goAwardPrefab;                       //奖励预设
    UIScrollView scrollView;                        //奖励列表
    UILabel additionalDesc;                          //附加奖励描述

    int m_nCellIndex;                               //使用奖励Cell，当前使用指针

    bool m_bCheckEffectInArea = false;              //是否需要检查特效

    /// <summary>
    /// Starts as an empty instance so the refresh paths have a value before UpdateUI runs.
    /// </summary>
    CActiveUnitData m_data = new CActiveUnitData(); //数据指针

    /// <summary>
    /// 奖励item池
    /// </summary>
    List<OperateActivePanelSubLayoutItem45> lstAward = new List<OperateActivePanelSubLayoutItem45>();

    void Awake()
    {
        scrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild("AwardItemCell").gameObject;
        // The template is kept inactive so that only its clones show.
        goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem45>().bActive = false;

        additionalDesc = base.transform.Find("ActiveTitleImage/Time/txtState/AdditionalDesc").GetComponent<UILabel>();

        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;

        // All three subscriptions are removed in OnDestroy with the same handlers.
        EventDispatcher.GameWorld.Regist("actCompleteTask", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("actUpdateSpecificTimesTask", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnUpdateEffect);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actCompleteTask", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("actUpdateSpecificTimesTask", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnUpdateEffect);
    }

    public override void UpdateUI(CActiveUnitData activeData)
    {
        if (activeData == null)
        {
            return;
        }

        m_data = activeData;
        // Keeps nActiveID in step with the data.
        nActiveID = activeData.nActiveID;
    }

    public override void UpdateActive()
    {
        // The label is cleared before base.UpdateActive runs, so no text from an earlier activity
        // remains.
        additionalDesc.text = string.Empty;

        base.UpdateActive();

        CActiveUnitData curData = m_data;
        if (curData == null)
        {
            return;
        }
        CActivityTypeUnitConfig activityType = m_data.config;
        if (activityType == null)
        {
            return;
        }

        // Tasks come from the task store by activity type and awards from config by nAwardType0;
        // the two are joined per task below.
        List<CTaskUnitData> xDailyData = CData.taskData.specificTimesTask.GetTaskListByActiveType(m_data.config.nActivityType);
        List<CAwardUnitConfig> vecAward = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);

        // The reset and clear happen before the null check, so a missing list still empties the
        // previous rows.
        scrollView.ResetPosition();
        ClearCell();
      
        if(xDailyData == null  || vecAward == null)
        {
            return;
        }

        for (int i = 0; i < xDailyData.Count; ++i)
        {
            CTaskUnitData taskData = xDailyData[i];
            // Linear lookup of the award for this task; the result is null when no award's data0
            // matches.
            CAwardUnitConfig award = vecAward.Find(n => n.data0 == taskData.nTaskTemplateID);
            
            // A cell is taken for every task but is placed and filled only when a matching award
            // exists; rows are positioned by task index, not award index.
            OperateActivePanelSubLayoutItem45 item = GetCell();
            if (item != null && award != null)
            {
                Vector3 oriPos = goAwardPrefab.transform.localPosition;
                item.transform.localPosition = new Vector3(oriPos.x, oriPos.y - i * ITEM_HEIGHT, oriPos.z);
                item.UpdateUI(activityType, award, taskData); 

                // The end line is off at index vecAward.Count-1, so with 4 awards row 3 hides it.
                item.showEndLine = i < vecAward.Count - 1;
            }
        }

        OnCheckEffectInArea();
    }

    /// <summary>
    /// 清除当前使用的cell
    /// </summary>
    void ClearCell()
    {
        // Returns every pooled cell to the template position and marks it inactive; the index then
        // rewinds so GetCell reuses cells from the start.
        for (int i = 0; i < lstAward.Count; ++i)
        {
            OperateActivePanelSubLayoutItem45 item = lstAward[i];
            if (item == null)
            {
                continue;
            }
            item.transform.localPosition = goAwardPrefab.transform.localPosition;
            item.bActive = false;
        }
        m_nCellIndex = 0;
    }

    /// <summary>
    /// Hands out the next pooled cell, or clones the template and appends it when the pool is used
    /// up or that slot is null; a returned cell is marked active and advances the index.
    /// </summary>
    OperateActivePanelSubLayoutItem45 GetCell()
    {
        OperateActivePanelSubLayoutItem45 item = null;
        if (m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null)
        {
            item = lstAward[m_nCellIndex];
        }
        else
        {
            item = NGUITools.AddChild(scrollView.gameObject, goAwardPrefab).GetComponent<OperateActivePanelSubLayoutItem45>();
            lstAward.Add(item);
        }

        if (item != null)
        {
            item.bActive = true;
            m_nCellIndex++;
        }

        return item;
    }

    /// <summary>
    /// Rewrites existing cells in place without taking new ones. The loop stops at the shortest of
    /// the award list, the task list and the pool, so 5 awards, 4 tasks and 3 pooled cells refresh
    /// rows 0 to 2.
    /// </summary>
    void ResetScrollView()
    {
        CActiveUnitData curData = m_data;
        if (curData == null)
        {
            return;
        }

        CActivityTypeUnitConfig activityType = m_data.config;
        if (activityType == null)
        {
            return;
        }

        // Looks tasks up by the config's nActivityType, as UpdateActive does.
        List<CTaskUnitData> xDailyData = CData.taskData.specificTimesTask.GetTaskListByActiveType(activityType.nActivityType);
        List<CAwardUnitConfig> vecAward = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);

        if (xDailyData == null || vecAward == null)
        {
            return;
        }

        for (int i = 0; i < vecAward.Count && i < xDailyData.Count && i < lstAward.Count; ++i)
        {
            CTaskUnitData taskData = xDailyData[i];
            CAwardUnitConfig award = vecAward.Find(n => n.data0 == taskData.nTaskTemplateID);
            if (award != null)
            {
                lstAward[i].gameObject.SetActive(true);
                Vector3 oriPos = goAwardPrefab.transform.localPosition;
                lstAward[i].transform.localPosition = new Vector3(oriPos.x, oriPos.y - i * ITEM_HEIGHT, oriPos.z);
                lstAward[i].UpdateUI(activityType, award, taskData);
                lstAward[i].showEndLine = (i < vecAward.Count - 1);
            }
        }
    }

    object OnUpdateActiveState(params object[] objs)
    {
        if (gameObject.activeSelf == true)
        {
            ResetScrollView();
        }
        return null;
    }

    object OnUpdateEffect(params object[] objs)
    {
        OnCheckEffectInArea();
        return null;
    }

    void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    /// <summary>
    /// Drag end stops the per-frame check and runs one final pass.
    /// </summary>
    void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;
        OnCheckEffectInArea();
    }

    void OnCheckEffectInArea()
    {
        for (int i = 0; i < lstAward.Count; ++i)
        {
            OperateActivePanelSubLayoutItem45 item = lstAward[i];
            if (null != item)
            {
                bool isInVisiableArea = IsInVisiableArea(item.transform.localPosition.x, item.transform.localPosition.y);
                item.UpdateEffect(isInVisiableArea);
            }
        }
    }


    void LateUpdate()
    {
        if (m_bCheckEffectInArea)
        {
            OnCheckEffectInArea();
        }
    }

    /// <summary>
    /// Uses the same fixed window as the other list: with the panel centre at y 0, rows with local
    /// y from -121 to 141 count as visible.
    /// </summary>
    bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView pScrollView = scrollView;
        if (null == scrollView)
        {
            return false;
        }

        //获取view区域
        Int32 nViewHeight = 340;

        //获取cell区域
        Int32 nCellHeight = 128;

        Vector3[] corners = pScrollView.panel.worldCorners;
        // Midpoint of two opposite world corners of the panel, which is the centre of its area.
        Vector3 c = (corners[2] + corners[0]) * 0.5f;
        Transform t = pScrollView.panel.cachedTransform;

        // Move the camera-based object into panel's rotated space, then calculate the difference
        Vector3 m_localPosCenter = t.InverseTransformPoint(c);

        //计算获取ScrollView可视区域遮罩
        int cellTop = -nViewHeight / 2;
        int cellBottom = nViewHeight / 2;

        cellTop += nCellHeight / 2;
        cellBottom -= nCellHeight / 2;

        cellTop += (int)m_localPosCenter.y;
        cellBottom += (int)m_localPosCenter.y;

        bool bInVisibleArea = false;

        if (nPosY >= cellTop - 15 && nPosY <= cellBottom + 35)
        {
            bInVisibleArea = true;
        }

        return bInVisibleArea;
    }
}
