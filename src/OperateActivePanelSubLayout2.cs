/*
 * Shows one activity's awards as a vertical scrolling list built from a pooled row template,
 * switching each row's effect on or off by whether the row lies in the visible window. UpdateUI
 * stores the data, and UpdateActive resets the scroll view, returns all pooled cells through
 * ClearCell and takes one per award from GetCell in sorted order. The query and award-claim events
 * call ResetScrollView, which refills only cells already pooled. Drag, momentum, stop and
 * effect-load events re-check visibility through IsInVisiableArea.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout2 : OperateActivePanelSubLayout
{
    /// <summary>
    /// Rows are spaced 120 apart, going down from the template.
    /// </summary>
    const int ITEM_HEIGHT = 120;

    GameObject goAwardPrefab;               //奖励预设
    UIScrollView scrollView;
    /// <summary>
    /// Cell pool; m_nCellIndex counts how many cells the current fill has taken.
    /// </summary>
    List<OperateActivePanelSubLayoutItem2> lstAward = new List<OperateActivePanelSubLayoutItem2>();
    CActiveUnitData m_data;
    int m_nCellIndex;

    /// <summary>
    /// True while dragging, so LateUpdate re-checks effects every frame.
    /// </summary>
    bool m_bCheckEffectInArea = false;

    void Awake()
    {
        scrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild("AwardItemCell").gameObject;
        // The template is kept inactive through bActive so that only its clones show.
        goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem2>().bActive = false;

        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnUpdateEffect);

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnUpdateEffect);
    }

    public override void UpdateUI(CActiveUnitData active)
    {
        base.UpdateUI(active);

        // A null argument keeps the earlier data.
        if (active == null)
        {
            return;
        }
        m_data = active;
    }

    public override void UpdateActive()
    {
        base.UpdateActive();

        if (m_data == null)
        {
            return;
        }
        CActivityTypeUnitConfig activityType = m_data.config;
        if (activityType == null)
        {
            return;
        }

        // The scroll position is reset before cells are cleared and laid out, so the new list
        // starts at the top.
        scrollView.ResetPosition();
        ClearCell();

        List<CAwardUnitConfig> vecAward = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);
        // Rows that SortAward marks as rewarded go last.
        vecAward.Sort(SortAward);

        for (int i = 0; i < vecAward.Count; ++i)
        {
            OperateActivePanelSubLayoutItem2 item = GetCell();
            if (item != null)
            {
                item.transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                item.UpdateUI(m_data, activityType, vecAward[i]);

                // The last row hides its end line; with 3 awards, rows 0 and 1 show it and row 2
                // does not.
                item.showEndLine = (i < vecAward.Count - 1);
            }
        }

        // Effects are updated right away because the rows moved without any scroll event.
        OnCheckEffectInArea();
    }

    /// <summary>
    /// Returns every pooled cell to the template position and marks it inactive, then rewinds the
    /// pool index so GetCell reuses cells from the start.
    /// </summary>
    void ClearCell()
    {
        for (int i = 0; i < lstAward.Count; ++i)
        {
            OperateActivePanelSubLayoutItem2 item = lstAward[i];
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
    /// Hands out the next pooled cell, or clones the template under the scroll view and appends it
    /// when the pool is used up or that slot is null; a returned cell is marked active and advances
    /// the index.
    /// </summary>
    OperateActivePanelSubLayoutItem2 GetCell()
    {
        OperateActivePanelSubLayoutItem2 item = null;
        if (m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null)
        {
            item = lstAward[m_nCellIndex];
        }
        else
        {
            item = NGUITools.AddChild(scrollView.gameObject, goAwardPrefab).GetComponent<OperateActivePanelSubLayoutItem2>();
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
    /// Refreshes without creating cells: re-sorts the awards and rewrites the first lstAward.Count
    /// rows in place, so awards beyond the pool size stay hidden until UpdateActive runs.
    /// </summary>
    void ResetScrollView()
    {
        CActiveUnitData curData = m_data;
        if (curData == null)
        {
            return;
        }
        CActivityTypeUnitConfig activityType = curData.config;
        if (activityType == null)
        {
            return;
        }

        List<CAwardUnitConfig> vecAward = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);
        vecAward.Sort(SortAward);

        for (int i = 0; i < vecAward.Count; ++i)
        {
            if (i < lstAward.Count)
            {
                lstAward[i].gameObject.SetActive(true);
                lstAward[i].transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                lstAward[i].UpdateUI(curData, activityType, vecAward[i]);

                lstAward[i].showEndLine = (i < vecAward.Count - 1);
            }
        }

        OnCheckEffectInArea();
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

    /// <summary>
    /// Gives the same order UpdateActive uses: rows whose data0 reports IsAward true go after the
    /// rest, with ties broken by ascending id; with null data every pair compares equal.
    /// </summary>
    int SortAward(CAwardUnitConfig award1, CAwardUnitConfig award2)
    {
        CActiveUnitData pActivity = m_data;
        if (pActivity != null)
        {
            bool isAward1 = pActivity.IsAward(award1.data0);
            bool isAward2 = pActivity.IsAward(award2.data0);

            if (isAward1 == true && isAward2 == false)
            {
                return 1;
            }
            else if (isAward1 == false && isAward2 == true)
            {
                return -1;
            }
            return award1.id < award2.id ? -1 : 1;
        }

        return 0;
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
            OperateActivePanelSubLayoutItem2 item = lstAward[i];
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
    /// Tests a row's local y against a fixed window. A view height of 340 and a cell height of 128
    /// give -106..106 around the panel centre, widened to cellTop-15..cellBottom+35. With the
    /// centre at y 0 the window is -121..141, so a row at -120 counts as visible and one at -240
    /// does not.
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
