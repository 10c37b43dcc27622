/*
 * Shows the task offered for publishing and lets the player refresh or publish it. UpdateTaskInfo
 * is the one redraw point. It fills up to three occupied-city cells and totals their publish
 * allowance. It compares that total with the count already used to set m_canOpt and the delay
 * text, then loads the task's award cells. The refresh and publish buttons only send requests or
 * show tips; the parent panel redraws the page by calling UpdateTaskInfo again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityTaskPublishSubPublishPage : MonoBehaviour
{
    private CityTaskPublishItem taskItem;
    private UILabel txtTaskDesc1;
    private UILabel txtTaskDesc2;
    private ExButton btnRefresh;
    private UILabel txtRefresh;
    private ExButton btnPublish;
    private UILabel txtPublish;
    private UILabel txtDelayTime;
    private ExButton btnHelp;
    private UILabel txtAwardTimes;
    private int m_refreshCost;
    private int m_saveTaskTempleteID;
    private int m_nowPublishTimes;
    private UIGrid m_awardBase;
    private bool m_canOpt;
    private List<AwardItemObject> awardList = new List<AwardItemObject>();
    private List<CityTaskPublishCityInfoCell> cityInfoList = new List<CityTaskPublishCityInfoCell>();
    private void Awake()
    {
        taskItem = transform.FindChild("CityTaskItem").GetComponent<CityTaskPublishItem>();
        txtTaskDesc1 = transform.FindChild("CityTaskInfo/TaskDesc/Des1/Text").GetComponent<UILabel>();
        txtTaskDesc2 = transform.FindChild("CityTaskInfo/TaskDesc/Des2/Text").GetComponent<UILabel>();
        m_awardBase = transform.Find("CityTaskInfo/AwardBase").GetComponent<UIGrid>();

        // Three fixed slots, AwardCell1 to 3 and City1 to 3, are collected in matching order;
        // award cells start hidden.
        for (int i=1; i<4;i++)
        {
            string sItem = "CityTaskInfo/AwardBase/AwardCell" + i;
            AwardItemObject ao = transform.FindChild(sItem).GetComponent<AwardItemObject>();
            ao.gameObject.SetActive(false);
            awardList.Add(ao);

            string sRank = "CityTaskInfo/CityInfo/City" + i;
            CityTaskPublishCityInfoCell ci = transform.FindChild(sRank).GetComponent<CityTaskPublishCityInfoCell>();
            cityInfoList.Add(ci);
        }
       
        btnRefresh = transform.FindChild("btnRefresh").GetComponent<ExButton>();
        btnRefresh.onClick.Add(new EventDelegate(OnBtnRefreshClick));
        txtRefresh = btnRefresh.transform.FindChild("txtCost").GetComponent<UILabel>();
        btnPublish = transform.FindChild("btnPublish").GetComponent<ExButton>();
        txtPublish = btnPublish.transform.FindChild("Label").GetComponent<UILabel>();
        btnPublish.onClick.Add(new EventDelegate(OnBtnPublishClick));

        txtAwardTimes = transform.FindChild("CityTaskInfo/AwardBase/Times/txtTimes").GetComponent<UILabel>();
        txtAwardTimes.gameObject.SetActive(false);
        txtDelayTime = transform.FindChild("txtDelayTime").GetComponent<UILabel>();
        btnHelp = transform.FindChild("CityTaskInfo/CityInfo/btnHelp").GetComponent<ExButton>();
        EventDelegate.Set(btnHelp.onClick,OnBtnHelpClick);
    }

    public void UpdateTaskInfo(int nTaskTempleteID)
    {
        m_saveTaskTempleteID = nTaskTempleteID;
        int nNeedTimes = 0;
        // Cities beyond the three slots are neither shown nor counted toward nNeedTimes.
        List<OccupyCityInfo> lstMyCity = CData.cityInfo.GetMyOccupationCityList(false);
        for (int i=0; i<cityInfoList.Count; i++)
        {
            if (i < lstMyCity.Count)
            {
                // Each shown city adds the allowance configured for its office index; cities worth
                // 2 and 1 give nNeedTimes 3.
                nNeedTimes += CConfig.Config.GetCityTaskPublishTime(lstMyCity[i].nOfficalIndex);
                cityInfoList[i].SetData(lstMyCity[i].nCityID, lstMyCity[i].nOfficalIndex);
            } else
            {
                cityInfoList[i].ClearDisplay();
            }
        }
       
        // This must run before the cost label is written, because it sets m_refreshCost.
        UpdateCityTaskInfo();
        txtRefresh.text = m_refreshCost.ToString();
        taskItem.UpdateData(nTaskTempleteID);

        m_nowPublishTimes = CData.taskData.GetPublishCityTaskTimes();
        // nNeedTimes minus m_nowPublishTimes, clamped at zero: 3 and 1 give 2, which enables
        // publishing, while 3 and 4 give 0.
        int delayTime = nNeedTimes - m_nowPublishTimes;
        delayTime = delayTime < 0 ? 0 : delayTime;
        txtPublish.text = CConfig.CString.GetStr("city_task_publish_button_label");
        if (delayTime > 0)
        {
            txtDelayTime.text = CConfig.CString.FormatStr("city_task_publish_last_time", delayTime);
            m_canOpt = true;
        }
        else
        {
            // Reaching here with m_nowPublishTimes 0 means nNeedTimes was also 0, for example with
            // no occupied city, so a different message is shown; OnBtnPublishClick makes the same
            // split for its tips.
            if(m_nowPublishTimes == 0)
            {
                m_canOpt = false;
                txtDelayTime.text = CConfig.CString.GetStr("str_city_task_publish_no_times");

            } else
            {
                m_canOpt = false;
                txtDelayTime.text = CConfig.CString.GetStr("city_task_publish_time_success");
            }
        }

        CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(nTaskTempleteID);
        if(taskConfig != null)
        {
            txtTaskDesc1.text = CConfig.CString.GetStr("city_task_info_times");
            txtTaskDesc2.text = CConfig.CString.GetStr("city_task_info_times_2");
            // Awards are refreshed only when both the task and its award config exist; otherwise
            // the previous awards stay on screen.
            CAwardUnitConfig awardConfig = CConfig.Award.GetCityTaskPublishAward(nTaskTempleteID);
            if (awardConfig != null)
            {
                List<AwardInfo> awardInfoList = awardConfig.GetAwardList(true);
                // Awards beyond three are not shown; unused cells are hidden before Reposition
                // lays out the grid again.
                for (int i = 0; i < awardList.Count; i++)
                {
                    AwardItemObject tmp = awardList[i];
                    if (i < awardInfoList.Count)
                    {
                        tmp.gameObject.SetActive(true);
                        tmp.SetData(awardInfoList[i], true, false, false, false);
                    }
                    else
                    {
                        tmp.gameObject.SetActive(false);
                    }
                }
                txtAwardTimes.text = taskConfig.nData8.ToString();
                // The times label is shown only when nData8 is positive.
                txtAwardTimes.cachedGameObject.SetActive(taskConfig.nData8 > 0);
                m_awardBase.Reposition();
            }
        }
    
    }

    private void OnBtnRefreshClick()
    {
        // Affordability is checked locally before any request; without enough nEMoney the pay tips
        // panel opens instead.
        if (CData.playerInfo.nEMoney >= m_refreshCost)
        {
            // A task with nQuery 5 or more asks for confirmation first, and cancelling does
            // nothing.
            if (HaveHightQueryTask())
            {
                string title = CConfig.CString.GetStr("comm_prompt");
                string content = CConfig.CString.GetStr("tips_publish_city_task_refresh_tip");
                CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, RefreshCityTaskPublishInfo, null);
            }
            else
            {
                RefreshCityTaskPublishInfo();
            }
        }
        else
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
       
    }

    private void RefreshCityTaskPublishInfo()
    {
        CData.taskData.RefreshCityTaskByPublish(0);
    }

    private bool HaveHightQueryTask()
    {
        CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(m_saveTaskTempleteID);
        // A missing task config counts as not high.
        if(config != null && config.nQuery >= 5)
        {
            return true;
        }

        return false;
    }

    private void OnBtnPublishClick()
    {
        // m_canOpt starts false and is set only by UpdateTaskInfo, so before the first update a
        // click only shows a tip.
        if (m_canOpt)
        {
            CData.taskData.PublishCityTask(m_saveTaskTempleteID);
        }
        else
        {
            if (m_nowPublishTimes == 0)
            {
                CUIPanelContral.ShowTipByKey("city_task_tip_no_times_desc2");
            }
            else
            {
                CUIPanelContral.ShowTipByKey("city_task_tip_no_times_desc");
            }
        }
    }

    private void UpdateCityTaskInfo()
    {
        // The cost is read with argument 1 and is not changed anywhere else on this page.
        m_refreshCost = CConfig.Config.GetCityTaskPublishRefreshCost(1);
    }

    private void QueryCityTaskInfo()
    {
        CData.taskData.QueryCityTaskPublish(0);
    }

    private void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(1002);
    }
}
