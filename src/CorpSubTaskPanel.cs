/*
 * Corps task panel that shows the current corps task and its rewards, with buttons to go to it,
 * finish it at once for emoney, or claim its reward. Awake clones four reward icons from a
 * template and caches the widgets. UpdateDisplay compares the completion count with the configured
 * total: when all tasks are done it hides the task widgets and shows completion text; otherwise it
 * takes the first corps task, shows its description, chooses between the claim button and the go
 * and instant-finish buttons by isFinish, and fills the reward icons. nowCropTaskID is set there
 * and is what the three button handlers act on, with 0 meaning no current task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CorpSubTaskPanel:MonoBehaviour
{
    /// <summary>
    /// Horizontal spacing of the reward icons; for example icon 3 sits at the template's x plus
    /// 396.
    /// </summary>
    const int ICON_X_SPACE = 132;
    const int ICON_Y_SPACE = 90;

    GameObject goNowTaskAward;
    GameObject goNowTaskCell;
    List<ItemIconObject> nowTaskAwardList = new List<ItemIconObject>();
    UILabel txtNowTaskSetp;
    UILabel txtNowTaskDesc;
    UILabel txtFastCompleteCost;
    ExButton btnGOTO;
    ExButton btnFastComplete;
    ExButton btnGetAward;
    GameObject sprTitle1;
    GameObject sprTitle2;
    UILabel txtTaskComplete;
    UISprite sprLine;
    
    const int PERCENT_EFFECT_SIZE = 220;

    /// <summary>
    /// Stays 0 when there is no current task; each button handler checks for &gt; 0.
    /// </summary>
    long nowCropTaskID = 0;
    
    void Awake()
    {
        goNowTaskAward = transform.FindChild("TaskDesc/AwardList").gameObject;
        goNowTaskCell = goNowTaskAward.transform.FindChild("UIItemIcon").gameObject;
        goNowTaskCell.SetActive(false);
        // Exactly four icons are made, so rewards past the fourth are not shown.
        for (int i = 0; i < 4; ++i)
        {
            ItemIconObject icon = NGUITools.AddChild(goNowTaskAward, goNowTaskCell).GetComponent<ItemIconObject>();
            if(icon != null)
            {
                icon.transform.localPosition = goNowTaskCell.transform.localPosition + new Vector3(i * ICON_X_SPACE, 0f, 0);
                nowTaskAwardList.Add(icon);
            }

        }

        txtNowTaskSetp = transform.FindChild("TaskDesc/txtStep").GetComponent<UILabel>();
        txtNowTaskDesc = transform.FindChild("TaskDesc/txtTaskInfo").GetComponent<UILabel>();

        txtFastCompleteCost = transform.FindChild("TaskDesc/btnFastComplete/txtEMoneyCost").GetComponent<UILabel>();
        
            
        btnFastComplete = transform.FindChild("TaskDesc/btnFastComplete").GetComponent<ExButton>();
        btnFastComplete.onClick.Add(new EventDelegate(OnBtnFastCompleteClick));


        btnGOTO = transform.FindChild("TaskDesc/btnGOTO").GetComponent<ExButton>();
        btnGOTO.onClick.Add(new EventDelegate(OnBtnGOTOClick));

        btnGetAward = transform.FindChild("TaskDesc/btnGetAward").GetComponent<ExButton>();
        btnGetAward.onClick.Add(new EventDelegate(OnBtnGetAwardClick));
        btnGetAward.gameObject.SetActive(false);


        sprTitle1 = transform.FindChild("TaskDesc/sprTitle1").gameObject;
        sprTitle1.SetActive(true);
        
        sprTitle2 = transform.FindChild("TaskDesc/sprTitle2").gameObject;
        sprTitle2.SetActive(true);

        
        txtTaskComplete = transform.FindChild("TaskDesc/txtTaskComplete").GetComponent<UILabel>();
        txtTaskComplete.gameObject.SetActive(false);

        sprLine = transform.FindChild("TaskDesc/sprLine").GetComponent<UISprite>();
        Utils.SetActiveSafety(sprLine.gameObject, true);
    }

    public void UpdateDisplay()
    {
        //任务总数
        int nTaskTotal = CConfig.Config.corpTaskTimes;
        //完成数量
        int nTaskDone = CData.playerInfo.GetFunUserTime((int)FunUserTime.FUT_CORP_TASK);

        //一键完成消耗
        txtFastCompleteCost.text = CConfig.Config.corpSingleTaskCompleteCost.ToString();

        // The claim button is hidden on each refresh and shown again only for a finished task.
        btnGetAward.gameObject.SetActive(false);
        //3.5改版 军团任务显示与领取变更
        if (nTaskDone >= nTaskTotal )////全部完成
        {
            // Clearing the ID makes the go and instant-finish handlers show the all-complete tip.
            nowCropTaskID = 0L;
            txtNowTaskSetp.text = string.Empty;
            txtNowTaskDesc.text = string.Empty;
            Utils.SetActiveSafety(btnGOTO.gameObject, false);
            Utils.SetActiveSafety(btnFastComplete.gameObject, false);
            Utils.SetActiveSafety(sprLine.gameObject, false);            
            sprTitle1.SetActive(false);            
            sprTitle2.SetActive(false);
            txtTaskComplete.gameObject.SetActive(true);
            for (int i = 0; i < nowTaskAwardList.Count; ++i)
            {
                nowTaskAwardList[i].gameObject.SetActive(false);
            }
        }
        else
        {
            //处理，获取当前任务
            var allTasks = CData.taskData.GetAllCorpTask();
            // With no corps task or no template, the widgets keep whatever state the previous call
            // left.
            if (allTasks.Count > 0)
            {
                // Only the first task in the list is shown.
                var task = allTasks[0];
                if (task != null)
                {
                    //模板
                    var taskTemplate = CConfig.Task.GetTaskByID(task.nTaskTemplateID);
                    if (taskTemplate != null)
                    {
                        txtNowTaskDesc.text = taskTemplate.strDesc;                        
                        sprTitle1.SetActive(true);
                        sprTitle2.SetActive(true);
                        txtTaskComplete.gameObject.SetActive(false);
                        if (task.isFinish)  //任务已完成
                        {                            
                            btnGetAward.gameObject.SetActive(true);
                            btnFastComplete.gameObject.SetActive(false);
                            btnGOTO.gameObject.SetActive(false);
                            //3.5 改版 军团任务显示与领取
                            txtFastCompleteCost.gameObject.SetActive(false);
                            txtNowTaskSetp.text = string.Empty;
                            Utils.SetActiveSafety(sprLine.gameObject, false);
                           
                        }
                        else
                        {
                            btnGetAward.gameObject.SetActive(false);
                            btnFastComplete.gameObject.SetActive(true);
                            btnGOTO.gameObject.SetActive(true);
                            txtFastCompleteCost.gameObject.SetActive(true);
                            // The step label is formatted from nTaskDone and nTaskTotal through
                            // the corp_task_step string.
                            txtNowTaskSetp.text = CConfig.CString.FormatStr("corp_task_step", new object[] { nTaskDone, nTaskTotal });
                            Utils.SetActiveSafety(sprLine.gameObject, true);
                        }
                   


                        // The ID is stored for finished tasks too, so the claim button can use it.
                        nowCropTaskID = task.taskID;

                        CAwardUnitConfig awardconfig = CConfig.Award.GetTaskAwardByID(task.nTaskTemplateID);
                        if (awardconfig != null)
                        {
                            List<AwardInfo> awards = awardconfig.GetAwardList(false);
                            for (int i = 0; i < nowTaskAwardList.Count; ++i)
                            {
                                // Icon i shows reward i and is activated; icons past the reward
                                // count are hidden.
                                if (i < awards.Count)
                                {
                                    nowTaskAwardList[i].gameObject.SetActive(true);
                                    nowTaskAwardList[i].SetData(awards[i].awardTypeID, 0, awards[i].awardValue, false, false);
                                }
                                else
                                {
                                    nowTaskAwardList[i].gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finishes the task only when emoney covers corpSingleTaskCompleteCost; otherwise the pay tip
    /// opens.
    /// </summary>
    void OnBtnFastCompleteClick()
    {

        //判断元宝是否足够，不够提示购买
        if (CData.playerInfo.nEMoney >= CConfig.Config.corpSingleTaskCompleteCost)
        {
            OnFastComplete();
        }
        else
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
    }
    void OnFastComplete()
    {
        if (nowCropTaskID > 0)
        {
            CData.taskData.CompleteSingleCorpTaskOneKey(nowCropTaskID);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("str_corp_all_task_complete");
        }
    }

    void OnBtnGOTOClick()
    {
        if (nowCropTaskID > 0)
        {
            var task = CData.taskData.GetTaskByID(nowCropTaskID);
            if (task != null)
            {
                //模板
                var taskTemplate = CConfig.Task.GetTaskByID(task.nTaskTemplateID);
                if (taskTemplate != null)
                {
                    // The go button enters the duplicate in the template's nData2 only when that
                    // ID resolves to a duplicate type config; otherwise nothing happens.
                    CDuplicateTypeUnitConfig c = CConfig.DuplicateType.GetDuplicateTypeByID(taskTemplate.nData2);
                    if (c != null)
                    {
                        CData.duplicate.EnterDuplicate(taskTemplate.nData2);
                    }
                }
            }
        }
        else
        {
            CUIPanelContral.ShowTipByKey("str_corp_all_task_complete");
        }
    }

    void OnBtnGetAwardClick()
    {
        if (nowCropTaskID > 0)
        {
            var task = CData.taskData.GetTaskByID(nowCropTaskID);
            // Claims only while the task still exists and isFinish is set.
            if (task != null && task.isFinish)
            {
                CData.taskData.CompleteTaskQuery(nowCropTaskID);
            }
        }
    }
}
