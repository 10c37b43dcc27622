/*
 * Drives the top row of the active-task statistics view. UpdateDisplay fills four task cells from
 * the action task list sorted by task id. UpdateBoxCell sets the progress bar toward the current
 * box award tier and chooses between the free and paid refresh buttons. Pressing the box button
 * shows the award tips and releasing it hides them. A click claims the tier once enough tasks are
 * finished. The refresh click checks unclaimed rewards, the free allowance, the paid limit and the
 * balance in that order before calling RefreshProactive.
 */
using System.Collections.Generic;
using UnityEngine;
using MyExtensionMethod;

/// <summary>
/// 任务统计最上面的一行 分页组件
/// </summary>
public class ActionTaskSubActionTaskListPage : MonoBehaviour
{
    private ExDragButton btnGetAward;           //获取宝箱奖励
    private UILabel txtFinishCount;             //任务完成数统计
    private UISprite sprFinishTips;             //完成的提示文字
    private UISprite sliderCountBg;             //进度条背景
    private UISprite sliderCount;               //进度条进度数
    private ExButton btnRefresh;                //刷新按钮
    private ExButton btnFreeRefresh;            //免费刷新按钮
    private UILabel txtRefreshCost;             //刷新花费
    private UILabel txtRefreshCount;            //今日刷新次数

    private GameObject goAwardEffect;           //当领取按钮可点击的时候，显示领取特效
    /// <summary>
    /// Set by UpdateBoxCell: 0 while free refreshes remain, otherwise the configured cost. The
    /// refresh click compares the balance to the value from the last UpdateBoxCell.
    /// </summary>
    private int nowRefreshCost;                 //当前的刷新花费

    private List<ActionTaskItem> actTaskList = new List<ActionTaskItem>();   //任务列表
    private GameObject boxEffect;
    /// <summary>
    /// Built in UpdateBoxCell and shown by onShowAwardEvent; it stays empty until UpdateBoxCell has
    /// run.
    /// </summary>
    private string m_strAwardDesc = string.Empty;  //宝箱描述
    private GameObject m_limit;

    void Awake()
    {
        btnGetAward = transform.FindChild("sprTips").GetComponent<ExDragButton>();
        // Press, release and click on the same button show the tips, hide them and claim the
        // award.
        btnGetAward.onPressEvent = onShowAwardEvent;
        btnGetAward.onReleaseEvent = onHiddenAwardEvent;
        btnGetAward.onClickEvent = onBtnGetAwardClick;
        boxEffect = btnGetAward.transform.FindChild("UI_BaoXiang_2").gameObject;
        boxEffect.SetActive(true);

        txtFinishCount = transform.FindChild("ProgressBar/txtValue").GetComponent<UILabel>();
        sliderCountBg = transform.FindChild("ProgressBar/Background").GetComponent<UISprite>();
        sliderCount = transform.FindChild("ProgressBar/Foreground").GetComponent<UISprite>();
        sliderCount.cachedGameObject.SetVisiable(false);

        m_limit = transform.Find("Limit").gameObject;
        m_limit.SetVisiable(false);

        btnRefresh = transform.FindChild("btnCost").GetComponent<ExButton>();
        btnRefresh.onClick.Add(new EventDelegate(onBtnRefreshClick));
        btnRefresh.gameObject.SetActive(false);

        btnFreeRefresh = transform.FindChild("btnFree").GetComponent<ExButton>();
        // Both refresh buttons share one handler, which chooses the free or paid path from the
        // refresh count rather than from the button clicked.
        btnFreeRefresh.onClick.Add(new EventDelegate(onBtnRefreshClick));
        btnRefresh.gameObject.SetActive(false);

        txtRefreshCost = btnRefresh.transform.FindChild("txtCost/txtValue").GetComponent<UILabel>();
        txtRefreshCount = transform.FindChild("txtRefreshCount").GetComponent<UILabel>();
        txtRefreshCount.gameObject.SetActive(false);

        //---------------------下面是任务列表
        Transform trans_taskList = transform.FindChild("TaskList");
        actTaskList = new List<ActionTaskItem>();
        // i runs from 1 to 4 to match the names TaskCell1 to TaskCell4, so actTaskList holds
        // exactly four cells at indexes 0 to 3.
        for (int i = 1; i < 5; i++)
        {
            ActionTaskItem cell = trans_taskList.Find(string.Format("TaskCell{0}", i)).GetComponent<ActionTaskItem>();
            cell.gameObject.SetVisiable(false);
            actTaskList.Add(cell);
        }
    }

    /// <summary>
    /// 刷新任务数据
    /// </summary>
    public void UpdateDisplay(bool isCityTaskFirst)
    {
        //获得所有的任务数据，并按照任务ID来排序（任务ID是按照策划要求策划确定的 所以排序后左上角是最优先完成的任务）
        List<CTaskUnitData> taskList = CData.taskData.GetAllActionTask();
        // Sorted ascending by taskID, so the lowest id fills the first cell.
        taskList.Sort(SortTask);

        for (int i = 0; i < actTaskList.Count; i++)
        {
            ActionTaskItem cell = actTaskList[i];
            //根据城市任务优先来隐藏任务列表
            if (isCityTaskFirst)
            {
                cell.gameObject.SetVisiable(false);
                cell.HideEffect();
            }

            if (i < taskList.Count)
            {
                cell.needDelayShow = isCityTaskFirst;
                cell.data = taskList[i];
            }
            else
            {
                // Cells beyond the number of tasks stay hidden, e.g. 2 tasks leave cells 3 and 4
                // hidden.
                cell.gameObject.SetVisiable(false);
            }
        }
    }

    /// <summary>
    /// 隐藏动画展示
    /// </summary>
    public void HideTaskNode()
    {
        for (int i = 0; i < actTaskList.Count; i++)
        {
            ActionTaskItem cell = actTaskList[i];
            cell.HideEffect();
        }
    }

    /// <summary>
    /// 根据任务ID来排序，任务ID是按照策划要求策划确定的 所以排序后左上角是最优先完成的任务
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    private int SortTask(CTaskUnitData t1, CTaskUnitData t2)
    {
        // A comparison involving null returns 0, so null entries have no fixed place in the order.
        if (t1 != null && t2 != null)
        {
            if (t1.taskID > t2.taskID)
            {
                return 1;
            }
            else if (t1.taskID < t2.taskID)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 刷新获取宝箱的按钮状态
    /// </summary>
    public void UpdateBoxCell()
    {
        CAwardUnitConfig cfg = CData.taskData.GetNowActionAwardConfig();
        //上一个档次的奖励需要累计的次数
        CAwardUnitConfig cfgPrev = GetPrevAwardConfig();
        if (cfg != null)
        {
            // The finish count comes from the task-complete use-time counter. It is converted to
            // float so the slider ratios below are fractional.
            float nowFinishCount = CData.playerInfo.GetFunUserTime((int)EM_PS_Usetime_T.USE_TIME_TASK_COMPLETE) * 1f;
            string colorStr = string.Empty;
            // The red count is added only below the target; once the target is reached an empty
            // string is passed instead.
            if (nowFinishCount < cfg.data1)
            {
                colorStr = "[ff3131]" + nowFinishCount.ToString() + "[-]";
            }
            m_strAwardDesc = CConfig.CString.FormatStr("action_task_award_tip", cfg.data1, colorStr, cfg.data1);

            string countDesc = nowFinishCount + "/" + cfg.data1;
            float sliderValue;
            // With no earlier tier the ratio is absolute: 7 of 20 gives 0.35. Otherwise progress
            // counts from the last tier: previous 10, current 20 and 14 finished give 4 / 10 =
            // 0.4.
            if (cfgPrev == null)
            {
                sliderValue = nowFinishCount / (cfg.data1 * 1f);
            }
            else 
            {
                float delta = nowFinishCount - cfgPrev.data1;     //距离上一个档次已获得的数量
                float target = cfg.data1 - cfgPrev.data1;           //距离上一个档次需要的数量
                sliderValue = delta * 1f / target * 1f;
            }
            SetSliderState(false, countDesc, sliderValue);
        }
        else
        {
            // Having no current tier gives the full or limit look with an empty count and a fill
            // of 0.
            SetSliderState(true, string.Empty, 0);
        }

        // The box counts as claimable only when the fill reaches 1. That also turns off the
        // button's tips mode and turns on the box effect.
        bool isComplete = sliderCount.fillAmount >= 1;
        btnGetAward.showTips = !isComplete;
        boxEffect.SetActive(isComplete);

        sliderCount.cachedGameObject.SetVisiable(true);

        //刷新按钮
        int refreshTimes = CData.taskData.GetActionTaskRefreshTimes();
        // Refreshes are free while today's count is below the free limit; after that the
        // configured cost applies and is shown on the paid button.
        if (refreshTimes < CConfig.Config.actionTaskRefreshFreeLimit)
        {
            nowRefreshCost = 0;
            btnFreeRefresh.gameObject.SetActive(true);
            btnRefresh.gameObject.SetActive(false);
        }
        else
        {
            nowRefreshCost = CConfig.Config.actionTaskRefreshCost;
            btnFreeRefresh.gameObject.SetActive(false);
            btnRefresh.gameObject.SetActive(true);
            txtRefreshCost.text = CConfig.Config.actionTaskRefreshCost.ToString();
        }
    }

    /// <summary>
    /// 设置进度条效果
    /// </summary>
    /// <param name="isFull"></param>
    private void SetSliderState(bool isFull, string count, float value)
    {
        txtFinishCount.text = count;
        sliderCount.fillAmount = value;

        // The full state tints the bar background black, shows the limit marker and grays the
        // award button.
        Color greState = isFull ? Color.black : Color.white;
        m_limit.SetVisiable(isFull);
        sliderCountBg.color = greState;
        btnGetAward.isGrayModel = isFull;
    }

    void onShowAwardEvent()
    {
        CAwardUnitConfig cfg = CData.taskData.GetNowActionAwardConfig();
        if (cfg != null)
        {
            CUIPanelContral.ShowBoxAwardTipsPanel(cfg, m_strAwardDesc);
        }
    }

    void onBtnRefreshClick()
    {
        int refreshTimes = CData.taskData.GetActionTaskRefreshTimes();
        // Paid refreshes left: for example a limit of 5 with 3 used leaves 2.
        int nowLastRefreshCount = CConfig.Config.actionTaskRefreshLimit - refreshTimes;

        //如果当前有已完成任务没领取 不允许刷新
        List<CTaskUnitData> taskList = CData.taskData.GetAllActionTask();
        // Refreshing is refused while any task is finished but its reward has not been claimed.
        for (int i = 0; i < taskList.Count; i++)
        {
            if (taskList[i].isFinish && !taskList[i].isGetReward)
            {
                CUIPanelContral.ShowTipByKey("city_task_first_receive_reward");
                return;
            }
        }

        //免费情况下
        if (refreshTimes < CConfig.Config.actionTaskRefreshFreeLimit)
        {
            // If any task has quality 5 or more, RefreshProactive is passed to a confirm dialog
            // instead of being called directly.
            if (HaveHightQueryTask())
            {
                string title = CConfig.CString.GetStr("comm_prompt");
                string content = CConfig.CString.GetStr("tips_action_task_refresh_tip");
                CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, CData.taskData.RefreshProactive);
            }
            else
            {
                CData.taskData.RefreshProactive();
            }
        }
        else if(nowLastRefreshCount > 0)
        {
            // The paid path needs a paid refresh left and a balance of at least nowRefreshCost;
            // otherwise the pay tips or the "not enough times" tip is shown.
            if (CData.playerInfo.nEMoney >= nowRefreshCost)
            {
                if (HaveHightQueryTask())
                {
                    string title = CConfig.CString.GetStr("comm_prompt");
                    string content = CConfig.CString.GetStr("tips_action_task_refresh_tip");
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, CData.taskData.RefreshProactive);
                }
                else
                {
                    CData.taskData.RefreshProactive();
                }
            }
            else
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
        else
        {
            CUIPanelContral.ShowTipByKey("funConfigTimesNotEnough");
        }
    }

    //当前任务列表是否有大于等于 五星任务
    bool HaveHightQueryTask()
    {
        // Returns true on the first task whose template nQuery is at least 5; tasks whose template
        // is not found are skipped.
        var tasks = CData.taskData.GetAllActionTask();
        for (int i = 0; i < tasks.Count; ++i)
        {
            var ret = CConfig.Task.GetTaskByID(tasks[i].nTaskTemplateID);
            if (ret != null)
            {
                if (ret.nQuery >= 5)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 获得前一个档次的奖励配置
    /// </summary>
    /// <returns>返回空则代表当前档次以上都没有达到 或者数据错误</returns>
    private CAwardUnitConfig GetPrevAwardConfig()
    {
        // Walks the tiers in list order and treats the first unclaimed tier as current. It returns
        // the tier before it, or null when that tier is the first one or every tier is claimed.
        List<CAwardUnitConfig> awardList = CConfig.Award.GetAllActionTaskAward();
        for (int i = 0; i < awardList.Count; i++)
        {
            CAwardUnitConfig cfg = awardList[i];
            if (cfg != null)
            {
                if (!CData.taskData.IsGetReward(cfg.data0))
                {
                    if (i > 0)
                    {
                        return awardList[i - 1];
                    }
                    else 
                    {
                        return null;
                    }
                }
            }
        }
        return null;
    }

    void onHiddenAwardEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHiddenBoxAwardTips");
    }

    void onBtnGetAwardClick()
    {
        CAwardUnitConfig cfg = CData.taskData.GetNowActionAwardConfig();

        //按钮有可领取奖励记录时才可用，可以直接领
        if (cfg != null && CData.taskData.GetActionTaskFinishTimes() >= cfg.data1)
        {
            CData.taskData.GetProactiveAwardAsk(cfg.data0);
        }
    }
}
