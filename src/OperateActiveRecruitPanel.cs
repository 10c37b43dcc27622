/*
 * Lists the rewards of a recruit activity in a scroll view, one OperateActiveRecruitItem row per
 * award config, and shows the activity's time span. UpdateUI only stores the activity data.
 * UpdateActive then resets the scroll view, recycles the pooled rows, sorts the award configs so
 * unclaimed ones come first, and lays the rows out top to bottom. Query, claim-success and
 * panel-update events refresh the rows while the panel is active. Scroll callbacks and LateUpdate
 * switch each row's effects on or off depending on whether its local y lies inside the visible
 * band.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActiveRecruitPanel : OperateActivePanelSubLayout
{
    const int ITEM_HEIGHT = 120;

    UILabel m_uiLabelTime;
    GameObject goAwardPrefab;
    UIScrollView scrollView;
    /// <summary>
    /// Pool of rows: rows are hidden and reused rather than destroyed, and m_nCellIndex counts how
    /// many have been handed out in the current layout.
    /// </summary>
    List<OperateActiveRecruitItem> lstAward = new List<OperateActiveRecruitItem>();

    private int m_nCellIndex;

    /// <summary>
    /// True only while a drag is under way, so LateUpdate rechecks effect visibility every frame
    /// during that time.
    /// </summary>
    private bool m_bCheckEffectInArea = false;

    void Awake()
    {
        m_uiLabelTime = transform.FindChild("ActiveTitleImage/Time/txtState").GetComponent<UILabel>();
        scrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild("AwardItemCell").gameObject;
        // The template row in the scene is made invisible through its alpha; rows are cloned from
        // it.
        goAwardPrefab.GetComponent<OperateActiveRecruitItem>().bActive = false;
        // Drag start turns on the per-frame checks, and drag end turns them off with one last
        // check; momentum movement and stopping each trigger a single check.
        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;

        // Each registration is matched by an UnRegist with the same handler in OnDestroy.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnUpdateEffect);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnUpdateEffect);
    }

    /// <summary>
    /// Stores the data only; the rows are built in UpdateActive, which reads m_data.
    /// </summary>
    public override void UpdateUI(CActiveUnitData active)
    {
        if(active == null)
        {
            return;
        }
        m_data = active;
        nActiveID = active.nActiveID;
    }
    CActiveUnitData m_data = new CActiveUnitData();
    public override void UpdateActive()
    {
        base.UpdateActive();
        CActiveUnitData data = m_data;
        if (data == null) return;

        CActivityTypeUnitConfig activityType = m_data.config;
        if (activityType == null) return;


        // Rows come from the pool: ClearCell hides them all and rewinds the index, and GetCell
        // hands them out again in order.
        scrollView.ResetPosition();
        ClearCell();
        //加载配置
        List<CAwardUnitConfig> activeAwardIDList = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);

        activeAwardIDList.Sort(SortAward);
        //显示活动
        for (int i = 0; i < activeAwardIDList.Count; i++)
        {
            OperateActiveRecruitItem item = GetCell();
            if (item != null)
            {
                // Rows stack downward from the template, ITEM_HEIGHT (120) apart: row 0 sits at
                // the template's y and row 2 at y - 240.
                item.transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);

                item.UpdateUI(data, activityType, activeAwardIDList[i]);
            }
        }
        //更新时间
        if (activityType.nEndDay == 0)
        {
            m_uiLabelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
        }
        else
        {
            bool bStart = false;
            int nStartSec = 0;
            int nEndSec = 0;
            int nNowSec = 0;
            CData.active.GetActivityInfo(activityType.nID, ref bStart, ref nStartSec, ref nEndSec, ref nNowSec);
            string sStartTime = Utils.getMonthDayFormatTimeBySec(nStartSec);
            sStartTime += " - ";
            sStartTime += Utils.getMonthDayFormatTimeBySec(nEndSec);
            m_uiLabelTime.text = sStartTime;
        }
    }

    /// <summary>
    /// Rows are moved back onto the template and hidden by alpha, but they stay active and remain
    /// in lstAward.
    /// </summary>
    void ClearCell()
    {
        for (int i = 0; i < lstAward.Count; i++)
        {
            OperateActiveRecruitItem item = lstAward[i];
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
    /// Returns the next pooled row, or clones the template under the scroll view when the pool is
    /// used up. Either way the row is made visible and the index advances.
    /// </summary>
    OperateActiveRecruitItem GetCell()
    {
        OperateActiveRecruitItem item = null;
        if (m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null)
        {
            item = lstAward[m_nCellIndex];
        }
        else
        {
            item = NGUITools.AddChild(scrollView.gameObject, goAwardPrefab).GetComponent<OperateActiveRecruitItem>();
            lstAward.Add(item);
        }

        if (item != null)
        {
            item.bActive = true;
            m_nCellIndex += 1;
        }

        return item;
    }

    /// <summary>
    /// Refreshes the existing rows in place after a query or claim, without resetting the scroll
    /// position or creating rows. Re-sorting moves a newly claimed reward to the end, and configs
    /// beyond the pool size get no row.
    /// </summary>
    void ResetScrollView()
    {
        CActiveUnitData data = m_data;
        if (data == null) return;


        CActivityTypeUnitConfig activityType = m_data.config;
        if (activityType == null) return;       

        List<CAwardUnitConfig> activeAwardIDList = CConfig.Award.GetAwardByTypeID(activityType.nAwardType0);

        activeAwardIDList.Sort(SortAward);

        for(int i = 0; i < activeAwardIDList.Count; i++)
        {
            if (i < lstAward.Count)
            {
                lstAward[i].gameObject.SetActive(true);
                lstAward[i].transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                lstAward[i].UpdateUI(data, activityType, activeAwardIDList[i]);      
            }
        }

        OnCheckEffectInArea();
    }

    object OnUpdateActiveState(params object[] objs)
    {
        if (this.gameObject.activeSelf)
        {
            ResetScrollView();
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        // Only an update addressed to OperateActivePanel rebuilds the list, and only while this
        // panel is active.
        int nPanelID = EventDispatcher.GetParamValue<int>((int)eParams.Eve_Para1, objs);
        if (nPanelID == (int)enUIPanelID.OperateActivePanel && this.gameObject.activeSelf)
        {
            UpdateActive();
        }
        return null;
    }

    object OnUpdateEffect(params object[] objs)
    {
        OnCheckEffectInArea();
        return null;
    }

    /// <summary>
    /// Orders unclaimed awards before claimed ones and, within each group, by ascending id. For
    /// example, id 3 (claimed) and ids 5 and 1 (both unclaimed) sort as 1, 5, 3. Returns 0 only
    /// when there is no activity data.
    /// </summary>
    int SortAward(CAwardUnitConfig award1, CAwardUnitConfig award2)
    {
        CActiveUnitData activeData = m_data;
        if (activeData != null)
        {
           	bool bAward1 = activeData.IsAward(award1.data0);
            bool bAward2 = activeData.IsAward(award2.data0);
            if (bAward1 && !bAward2)
            {
                return 1;
            }
            else if (!bAward1 && bAward2)
            {
                return -1;
            }
            else
            {
                return (award1.id < award2.id ? -1 : 1);
            }
        }

        return 0;
    }

    void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;
        OnCheckEffectInArea();
    }

    void OnCheckEffectInArea()
    {
        for (int i = 0; i < lstAward.Count; ++i)
        {
            OperateActiveRecruitItem item = lstAward[i];
            if (null != item)
            {
                bool bInArea = IsInVisiableArea(item.transform.localPosition.x, item.transform.localPosition.y);
                item.UpdateEffect(bInArea);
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
    /// Only the y coordinate decides visibility; nPosX is not used.
    /// </summary>
    bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView scrollView = this.scrollView;

        if (null == this.scrollView)
        {
            return false;
        }
        // 可视部分高度
        int nVisibleViewHeight = 340;
        // 每个Item高度
        int nItemViewHeight = 128;

        Vector3[] scrollViewClipRect = scrollView.panel.worldCorners;
        Vector3 scrollViewClickCenter = (scrollViewClipRect[2] + scrollViewClipRect[0]) * 0.5f; // scrollViewClipRect[0] == botlist, scrollViewClipRect[2] == toprist;
        Transform trSVCBg = scrollView.panel.cachedTransform;
        // The clip centre is expressed in the panel's local space, so the band below follows the
        // panel's clipping offset.
        Vector3 scrollViewClickCenterLocal = trSVCBg.InverseTransformPoint(scrollViewClickCenter);

        // 前面无部分
        int nLeftInvisibleWidth = -nVisibleViewHeight / 2;
        // 后面无部分
        int nRightInvisibleWidth = nVisibleViewHeight / 2;

        // 调整前面无部分 加上本身可视部分宽度的一半
        nLeftInvisibleWidth = nLeftInvisibleWidth + nItemViewHeight / 2;

        // 调整后面无部分
        nRightInvisibleWidth = nRightInvisibleWidth - nItemViewHeight / 2;


        // 调整至框体在父节点中的位置
        nLeftInvisibleWidth += (int)scrollViewClickCenterLocal.y;
        nRightInvisibleWidth += (int)scrollViewClickCenterLocal.y;

        bool bInArea = false;

        // From the sizes above, the band runs from -170 + 64 = -106 to 170 - 64 = 106 around the
        // clip centre, then widens by 15 below and 35 above. With the centre at y 0, a row counts
        // as visible for y from -121 to 141.
        if (nPosY >= (nLeftInvisibleWidth - 15) && nPosY <= (nRightInvisibleWidth + 35))
        {
            bInArea = true;
        }

        return bInArea;
    }
}
