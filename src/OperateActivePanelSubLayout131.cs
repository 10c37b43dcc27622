/*
 * Drives an activity sub-panel with three switchable scroll pages, each filled with award rows
 * cloned from a template cell found under that page. UpdateActive reads the activity data for
 * nActiveID, loads the title texture, and shows the date range and a countdown. It then takes the
 * first config of types 131, 133 and 132 for the three tab labels and rebuilds all three pages.
 * The two dispatcher events either re-run the full refresh or rebuild only the pages, and only
 * while the object is active. LateUpdate ticks the countdown once per second and, when it reaches
 * zero, pops the parent panel set through SetParent. Rows are pooled per page in lists and reused
 * by index on later refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout131 : OperateActivePanelSubLayout
{
    /// <summary>
    /// Vertical step between rows on the change and free pages; row i sits i*120 below the
    /// template, so row 2 is 240 below.
    /// </summary>
    const int ITEM_HEIGHT = 120;
    /// <summary>
    /// Horizontal step on the recharge page; row 3 sits 3*220 = 660 to the right of the template.
    /// </summary>
    const int ITEM_WIDTH = 220;
    UITexture m_imgTitle;                    //题目

    UILabel m_uiLabelLeftTime;                   //剩余时间
    UILabel m_uiLabelTime;                     //时间

    /// <summary>
    /// Config taken from the activity data; it is null until UpdateActive finds one.
    /// </summary>
    CActivityTypeUnitConfig m_activityType = null;
    /// <summary>
    /// Panel popped when the countdown ends; it stays null unless SetParent is called, and then
    /// TimeUp does nothing.
    /// </summary>
    GameObject m_goParentPanel = null;  //父Panel

    /// <summary>
    /// Whole seconds left; LateUpdate counts down only while this is above zero.
    /// </summary>
    Int32 m_nLeftTimeSec = 0;               //剩余时间
    /// <summary>
    /// Seconds gathered since the last label update; reset to zero after each tick.
    /// </summary>
    float fTime = 0;
    /// <summary>
    /// Fractional seconds remaining, seeded from m_nLeftTimeSec in UpdateActive and reduced by each
    /// gathered interval.
    /// </summary>
    float fValueTime = 0f;

    GameObject m_goChangePage;
    GameObject m_goFreePage;
    GameObject m_goRechargePage;

    UILabel m_uilableChange;
    UILabel m_uilableFree;
    UILabel m_uilableRecharge;

    /// <summary>
    /// Code of the visible page: 0 before any tab is chosen, then 131, 132 or 133 as set by the
    /// three button handlers; UpdateActive forces the change page only while it is 0.
    /// </summary>
    int m_nCurPage = 0;

    /// <summary>
    /// Template cells found in Awake; clones are made from them, and the templates are hidden once
    /// the pages are built.
    /// </summary>
    Layout131ChangeItem m_changeItem = null;
    Layout131FreeItem m_freeItem = null;
    Layout131RechargeItem m_rechargeItem = null;

    /// <summary>
    /// First config of each page type, fetched in UpdateActive; a null one leaves its tab label
    /// unchanged and makes its Show method return at once.
    /// </summary>
    CActivityTypeUnitConfig m_changeConfig = null, m_freeConfig = null, m_rechargeConfig = null;

    /// <summary>
    /// Row pools, one per page, kept in the same index order as the award list last shown.
    /// </summary>
    List<Layout131ChangeItem> m_lstChangeItem = new List<Layout131ChangeItem>();
    List<Layout131FreeItem> m_lstFreeItem = new List<Layout131FreeItem>();
    List<Layout131RechargeItem> m_lstRechargeItem = new List<Layout131RechargeItem>();

    /// <summary>
    /// Starts as an empty instance so the sort and the pages have data before the first refresh;
    /// UpdateActive replaces it with the lookup result.
    /// </summary>
    CActiveUnitData m_data = new CActiveUnitData();

    /// <summary>
    /// Caches the child widgets and templates by path, wires the three tab buttons and subscribes
    /// the two dispatcher events; each tab's label is the UILabel on its own button object.
    /// </summary>
    void Awake()
    {
        m_imgTitle = this.transform.FindChild("Texture").GetComponent<UITexture>();
        m_uiLabelLeftTime = this.transform.FindChild("leftTime").GetComponent<UILabel>();
        m_uiLabelTime = this.transform.FindChild("txtTime").GetComponent<UILabel>();

        m_goChangePage = this.transform.FindChild("ChangeScrollView").gameObject;
        m_goFreePage = this.transform.FindChild("FreeScrollView").gameObject;
        m_goRechargePage = this.transform.FindChild("RechargeScrollView").gameObject;

        m_changeItem = m_goChangePage.transform.FindChild("ItemCell").GetComponent<Layout131ChangeItem>();

        m_freeItem = m_goFreePage.transform.FindChild("AwardItemCell").GetComponent<Layout131FreeItem>();

        m_rechargeItem = m_goRechargePage.transform.FindChild("RechargeItem").GetComponent<Layout131RechargeItem>();

        GameObject goBtnChange = this.transform.FindChild("btnChange").gameObject;
        UIEventListener.Get(goBtnChange).onClick = OnBtnChange;
        m_uilableChange = goBtnChange.GetComponent<UILabel>();

        GameObject goBtnFree = this.transform.FindChild("btnFree").gameObject;
        UIEventListener.Get(goBtnFree).onClick = OnBtnFree;
        m_uilableFree = goBtnFree.GetComponent<UILabel>();

        GameObject goBtnRecharge = this.transform.FindChild("btnRecharge").gameObject;
        UIEventListener.Get(goBtnRecharge).onClick = OnBtnRecharge;
        m_uilableRecharge = goBtnRecharge.GetComponent<UILabel>();

        // Both subscriptions are removed in OnDestroy with the same handlers, so the dispatcher
        // stops calling this object once it is destroyed.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("actCompleteTask", OnUpdateTask);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("actCompleteTask", OnUpdateTask);
    }

    void LateUpdate()
    {
        // Ticking stops once time is at or below zero, so TimeUp runs once per countdown until
        // UpdateActive seeds a new one.
        if (m_nLeftTimeSec > 0)
        {
            fTime += Time.deltaTime;
            // Updates only once more than a second has built up. For example, fValueTime 100 and
            // fTime 1.02 give fValueTime 98.98 and a shown value of 98, because the cast
            // truncates.
            if (fTime > 1.0f)
            {
                fValueTime -= fTime;
                m_nLeftTimeSec = (int)fValueTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true, true);
                fTime = 0;

                if (CConfig.ActivityType.isTimeUpData(m_nLeftTimeSec) == true)
                {
                }

                if (m_nLeftTimeSec <= 0)
                {
                    TimeUp();
                }
            }
        }
    }

    /// <summary>
    /// Full refresh on the activity query event, skipped while the object is inactive.
    /// </summary>
    object OnUpdateActiveState(params object[] objs)
    {
        if (gameObject.activeSelf == true)
        {
            UpdateActive();
        }
        return null;
    }

    /// <summary>
    /// On task completion only the page rows are rebuilt from the current configs and data; the
    /// title, time and tabs stay as they are.
    /// </summary>
    object OnUpdateTask(params object[] objs)
    {
        if (gameObject.activeSelf == true)
        {
            ShowChangePage();
            ShowFreePage();
            ShowRechargePage();
        }

        return null;
    }

    /// <summary>
    /// Order matters here. The data and config must be found before anything is shown, and the
    /// three page configs must be fetched before the Show methods run. The templates are hidden
    /// last so they never remain visible as an extra row.
    /// </summary>
    public override void UpdateActive()
    {
        base.UpdateActive();

        // A null result returns early but leaves m_data null for later event-driven page rebuilds
        // and sorts.
        m_data = CData.active.GetActiveDataByID(nActiveID);
        if (m_data == null)
        {
            return;
        }

        m_activityType = m_data.config;

        if (m_activityType == null)
        {
            return;
        }

        CResManager.singleton.LoadSpecialActiveUIRes(m_imgTitle, m_activityType.nPicture, string.Empty, false, false);
        //实时更新活动开放状态和剩余时间
        bool bOpenTime = false;
        int nStartDateTime = 0, nEndDateTime = 0;
        // Fills the open flag, the start and end times and the remaining seconds by reference; the
        // seconds go straight into m_nLeftTimeSec, which restarts the countdown.
        CData.active.GetActivityInfo(m_activityType.nID, ref bOpenTime, ref nStartDateTime, ref nEndDateTime, ref m_nLeftTimeSec);

        if (m_nLeftTimeSec > 0)
        {
            // Seeds the fractional counter so LateUpdate subtracts from the fresh value.
            fValueTime = m_nLeftTimeSec;
            m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true, false);
            m_uiLabelLeftTime.gameObject.SetActive(true);
        }
        else
        {
            m_uiLabelLeftTime.gameObject.SetActive(false);
        }

        // An nEndDay of 0 shows the permanent-activity text instead of a start–end date range.
        if (m_activityType.nEndDay == 0)
        {
            m_uiLabelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
        }
        else
        {
            string strTime = Utils.getMonthDayFormatTimeBySec(nStartDateTime);
            strTime += " - ";
            strTime += Utils.getMonthDayFormatTimeBySec(nEndDateTime);

            m_uiLabelTime.text = strTime;
        }

        m_changeConfig = CConfig.ActivityType.GetFirstActiveConfigByType(131);
        if (m_changeConfig != null)
        {
            m_uilableChange.text = m_changeConfig.strTitle;
        }

        m_freeConfig = CConfig.ActivityType.GetFirstActiveConfigByType(133);
        if (m_freeConfig != null)
        {
            m_uilableFree.text = m_freeConfig.strTitle;
        }

        m_rechargeConfig = CConfig.ActivityType.GetFirstActiveConfigByType(132);
        if (m_rechargeConfig != null)
        {
            m_uilableRecharge.text = m_rechargeConfig.strTitle;
        }

        // Selects the change page on the first refresh only; later refreshes keep the tab the
        // player chose.
        if (m_nCurPage == 0)
        {
            OnBtnChange(this.gameObject);
        }

        ShowChangePage();
        ShowFreePage();
        ShowRechargePage();

        // Hides the templates; the clones stay in the pools.
        Utils.SetActiveSafety(m_changeItem.gameObject, false);
        Utils.SetActiveSafety(m_freeItem.gameObject, false);
        Utils.SetActiveSafety(m_rechargeItem.gameObject, false);
    }

    /// <summary>
    /// Each tab handler shows its own scroll view and hides the other two, and does nothing when
    /// its page code is already the current one.
    /// </summary>
    void OnBtnChange(GameObject go)
    {
        if (m_nCurPage != 131)
        {
            m_nCurPage = 131;

            Utils.SetActiveSafety(m_goChangePage, true);
            Utils.SetActiveSafety(m_goFreePage, false);
            Utils.SetActiveSafety(m_goRechargePage, false);
        }
    }

    void OnBtnFree(GameObject go)
    {
        if (m_nCurPage != 132)
        {
            m_nCurPage = 132;

            Utils.SetActiveSafety(m_goChangePage, false);
            Utils.SetActiveSafety(m_goFreePage, true);
            Utils.SetActiveSafety(m_goRechargePage, false);
        }
    }

    void OnBtnRecharge(GameObject go)
    {
        if (m_nCurPage != 133)
        {
            m_nCurPage = 133;

            Utils.SetActiveSafety(m_goChangePage, false);
            Utils.SetActiveSafety(m_goFreePage, false);
            Utils.SetActiveSafety(m_goRechargePage, true);
        }
    }

    /// <summary>
    /// Closes the parent panel only if this sub-panel is active and SetParent supplied one.
    /// </summary>
    void TimeUp()
    {
        if (gameObject.activeSelf == true && m_goParentPanel != null)
        {
            CUIManager.singleton.PopUIPanel(m_goParentPanel);
        }
    }

    public void SetParent(GameObject go)
    {
        m_goParentPanel = go;
    }

    /// <summary>
    /// The three Show methods share one shape. Each fetches the awards for its page config's
    /// nAwardType0 and updates pooled row i if it exists. Otherwise it clones the template under
    /// the page, offsets it by i steps and appends it; a clone without the row component is neither
    /// placed nor kept.
    /// </summary>
    private void ShowChangePage()
    {
        if (m_changeConfig == null) return;
        List<CAwardUnitConfig> lstAward = CConfig.Award.GetAwardByTypeID(m_changeConfig.nAwardType0);

        CActiveUnitData curData = m_data;

        for (int i = 0; i < lstAward.Count; ++i)
        {
            if (i < m_lstChangeItem.Count)
            {
                m_lstChangeItem[i].UpdateUI(curData, m_changeConfig, lstAward[i]);
            }
            else
            {
                Layout131ChangeItem item = NGUITools.AddChild(m_goChangePage, m_changeItem.gameObject).GetComponent<Layout131ChangeItem>();
                if (item != null)
                {
                    // Row i is placed i*ITEM_HEIGHT below the template, so row 1 sits at template
                    // y minus 120.
                    item.transform.localPosition = new Vector3(m_changeItem.transform.localPosition.x, m_changeItem.transform.localPosition.y - i * ITEM_HEIGHT);
                    item.UpdateUI(curData, m_changeConfig, lstAward[i]);

                    m_lstChangeItem.Add(item);
                }
            }
        }
    }

    private void ShowFreePage()
    {
        if (m_freeConfig == null) return;
        List<CAwardUnitConfig> lstAward = CConfig.Award.GetAwardByTypeID(m_freeConfig.nAwardType0);
        CActiveUnitData curData = m_data;
        // Only the free page is sorted, so rows already rewarded move after the rest.
        lstAward.Sort(SortAward);

        for (int i = 0; i < lstAward.Count; ++i)
        {
            if (i < m_lstFreeItem.Count)
            {
                m_lstFreeItem[i].UpdateUI(curData, m_freeConfig, lstAward[i]);
            }
            else
            {
                Layout131FreeItem item = NGUITools.AddChild(m_goFreePage, m_freeItem.gameObject).GetComponent<Layout131FreeItem>();
                if (item != null)
                {
                    item.transform.localPosition = new Vector3(m_freeItem.transform.localPosition.x, m_freeItem.transform.localPosition.y - i * ITEM_HEIGHT);
                    item.UpdateUI(curData, m_freeConfig, lstAward[i]);

                    m_lstFreeItem.Add(item);
                }
            }
        }
    }

    private void ShowRechargePage()
    {
        if (m_rechargeConfig == null) return;
        List<CAwardUnitConfig> lstAward = CConfig.Award.GetAwardByTypeID(m_rechargeConfig.nAwardType0);
        CActiveUnitData curData = m_data;

        for (int i = 0; i < lstAward.Count; ++i)
        {
            if (i < m_lstRechargeItem.Count)
            {
                m_lstRechargeItem[i].UpdateUI(curData, m_rechargeConfig, lstAward[i]);
            }
            else
            {
                Layout131RechargeItem item = NGUITools.AddChild(m_goRechargePage, m_rechargeItem.gameObject).GetComponent<Layout131RechargeItem>();
                if (item != null)
                {
                    // Recharge rows run left to right, so the offset is applied to x by ITEM_WIDTH
                    // instead of to y.
                    item.transform.localPosition = new Vector3(m_rechargeItem.transform.localPosition.x + i * ITEM_WIDTH, m_rechargeItem.transform.localPosition.y);
                    item.UpdateUI(curData, m_rechargeConfig, lstAward[i]);

                    m_lstRechargeItem.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Rows whose data0 reports IsAward true sort after those that report false; otherwise the
    /// lower id comes first. For example, id 5 (rewarded) and id 7 (not) order as 7, 5. With no
    /// data every pair compares equal.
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
}
