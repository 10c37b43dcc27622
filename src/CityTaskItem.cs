/*
 * Shows one city task as a list cell fed through ICell<CTaskUnitData>. Awake looks up the child
 * widgets under Box, wires the button and cell clicks, and builds an award list from the
 * serialized cell prefab. UpdateData fills the name, icon, publisher, stars and awards, then gets
 * a TaskStatus from GetTaskStatus. That status combines the task's finish flag, the server time
 * and the whole city task list. It chooses which buttons UpdateOptBtns shows, whether the
 * countdown runs, and how the click handlers respond before they forward requests to the task data
 * or enter a duplicate.
 */
using UnityEngine;
using MyExtensionMethod;

public class CityTaskItem : MonoBehaviour, ICell<CTaskUnitData>
{
    /// <summary>
    /// These states come from GetTaskStatus. Accept means this task is the one in progress, and
    /// AcceptOther means another task is. CompleteOther means another task is in progress and its
    /// complete time has passed. Complete and TimeOut both mean this task is finished, before or
    /// after its complete time. None means nothing is in progress.
    /// </summary>
    private enum TaskStatus
    {
        None,
        Accept,
        AcceptOther,
        Complete,
        CompleteOther,
        TimeOut,
    }

    /// <summary>
    /// The battle button moves to NormalPos when the sweep button is shown next to it. It sits at
    /// SpecialPos, x 0, when it is shown alone.
    /// </summary>
    private readonly static Vector3 NormalPos = new Vector3(-62f, -140f);
    private readonly static Vector3 SpecialPos = new Vector3(0f, -140f);

    private GameObject m_box;
    private GameObject m_btnAccept;
    private GameObject m_btnBattle;
    private GameObject m_btnAward;
    private GameObject m_btnCancel;
    private GameObject m_btnSweep;
    private UILabel m_sweepCost;
    private UIGrid m_awardList;
    private CoolDownTime m_timeLeft;
    private GameObject m_complete;

    /// <summary>
    /// Holds the five star sprites in order. Index i is lit when i is less than the task's nQuery.
    /// </summary>
    private UISprite[] m_starArray;

    private UILabel m_name;
    private UISprite m_img;

    private UILabel m_labelPublicUserName;

    /// <summary>
    /// This is the award cell prefab set in the inspector. ComponentList instantiates it under
    /// m_awardList.
    /// </summary>
    [SerializeField]
    private GameObject m_awardCell;

    [SerializeField]
    private UIPanel m_panel;

    private ComponentList<AwardItem, AwardInfo> m_awards;

    private TaskStatus m_status = TaskStatus.None;

    private CTaskUnitData m_taskData;

    private void FindObject(Transform tr)
    {
        // All widgets are found by path under the Box child, so these strings must match the
        // prefab hierarchy.
        tr.Find(ref m_box, "Box");

        tr.Find(ref m_btnAccept, "Box/btnAccept");
        tr.Find(ref m_btnBattle, "Box/btnBattle");
        tr.Find(ref m_btnAward, "Box/btnAward");

        tr.Find(ref m_btnCancel, "Box/btnCancel");
        
        tr.Find(ref m_btnSweep, "Box/btnSweep");
        tr.Find(ref m_sweepCost, "Box/btnSweep/Cost");

        tr.Find(ref m_awardList, "Box/AwardList");
        tr.Find(ref m_timeLeft, "Box/timeLeft");

        tr.Find(ref m_complete, "Box/Complete/UI_YiWanCheng");

        tr.Find(ref m_labelPublicUserName, "Box/txtPublicUser");

        m_starArray = new UISprite[]
        {
            tr.Find<UISprite>("Box/StarList/Star1"),
            tr.Find<UISprite>("Box/StarList/Star2"),
            tr.Find<UISprite>("Box/StarList/Star3"),
            tr.Find<UISprite>("Box/StarList/Star4"),
            tr.Find<UISprite>("Box/StarList/Star5")
        };

        tr.Find(ref m_name, "Box/Name");
        tr.Find(ref m_img, "Box/imageRole");
    }

    private void Awake()
    {
        FindObject(transform);

        // A click on the whole cell only shows tips for the running and timed-out states. The
        // buttons below handle the actions.
        UIEventListener.Get(gameObject).onClick = OnCityTaskItemClick;

        UIEventListener.Get(m_btnCancel).onClick = OnBtnCancelClick;
        UIEventListener.Get(m_btnBattle).onClick = OnBtnBattleClick;
        UIEventListener.Get(m_btnAccept).onClick = OnBtnAcceptClick;
        UIEventListener.Get(m_btnAward).onClick = OnBtnAwardClick;
        UIEventListener.Get(m_btnSweep).onClick = OnBtnSweepClick;

        m_awards = new ComponentList<AwardItem, AwardInfo>(m_awardList.gameObject, m_awardCell);

        // m_complete is registered as a UI effect of m_panel. UpdateOptBtns then shows it only in
        // the Complete state.
        NGUITools.RegisterUIEffect(m_panel, m_complete);
    }

    public void UpdateData(CTaskUnitData data)
    {
        if (data == null)
        {
            // Null data returns before m_taskData is replaced, so the cell keeps showing and
            // acting on the previous task.
            return;
        }

        m_taskData = data;

        var task = CConfig.Task.GetTaskByID(data.nTaskTemplateID);
        if (task == null)
        {
            // If the template lookup fails, m_taskData already points to the new task, but the
            // widgets and m_status still hold the previous values.
            return;
        }

        m_name.text = CStringUtils.GetStringByQuality(task.strName, task.nQuery);
        m_img.spriteName = task.nTaskIcon.ToString();

        // A non-empty publisher name shows the player-published text. An empty name shows the
        // system-published text.
        if (data.strPublicUserName.Length > 0)
        {
            m_labelPublicUserName.text = CConfig.CString.FormatStr("city_task_publish_user", data.strPublicUserName);
        }
        else
        {
            m_labelPublicUserName.text = CConfig.CString.GetStr("city_task_publish_system");
        }

        // nQuery sets both the name's quality colour and the star count. For example, nQuery 3
        // lights stars 0 to 2 with "xx" and gives stars 3 and 4 "xx2". Any value of 5 or more
        // lights all five.
        int starCount = task.nQuery;
        for (int i = 0; i < m_starArray.Length; ++i)
        {
            m_starArray[i].spriteName = i < starCount ? "xx" : "xx2";
        }

        var awardConfig = CConfig.Award.GetTaskAwardByID(m_taskData.nTaskTemplateID);
        if (awardConfig != null)
        {
            var awardInfoList = awardConfig.GetAwardList(false);
            m_awards.UpdateData(awardInfoList);
            // The grid is repositioned after the award cells are updated, so the new items are
            // laid out.
            m_awardList.Reposition();
        }

        // The status is derived after the static fields are filled, and it drives the buttons, the
        // countdown and every click handler below.
        m_status = GetTaskStatus(data);

        UpdateOptBtns(m_status);

        // The countdown runs only for the task in progress. CoolDownTime counts down to
        // nCompleteTime and then shows the time-out text.
        if (m_status == TaskStatus.Accept)
        {
            var left = CConfig.CString.GetStr("city_task_Time_left");
            var over = CConfig.CString.GetStr("city_task_time_out");

            m_timeLeft.SetVisible(true);
            m_timeLeft.UpdateData(left, m_taskData.nCompleteTime, over);
        }
        else
        {
            m_timeLeft.SetVisible(false);
        }
    }

    public void SetVisible(bool isVisible)
    {
        gameObject.SetVisiable(isVisible);
    }

    public bool activeSelf
    {
        get { return gameObject.IsVisiable(); }
    }

    private void UpdateOptBtns(TaskStatus status)
    {
        // Accept and TimeOut are the only states that get the cancel and battle pair.
        bool is2Btn = ((status == TaskStatus.Accept) || (status == TaskStatus.TimeOut));
        m_btnCancel.SetActive(is2Btn);
        m_btnBattle.SetActive(is2Btn);

        // The accept button also shows for AcceptOther and CompleteOther. OnBtnAcceptClick answers
        // those two states with a tip instead of accepting.
        bool isAcceptBtn = ((status == TaskStatus.None) || (status == TaskStatus.AcceptOther || (status == TaskStatus.CompleteOther)));
        m_btnAccept.SetActive(isAcceptBtn);

        m_btnAward.SetActive(status == TaskStatus.Complete);

        m_complete.SetActive(status == TaskStatus.Complete);

        // The sweep button needs the two-button state and a VIP level at or above the configured
        // one. For example, VIP 3 against a required 4 hides sweep and centres the battle button
        // at x 0.
        bool isVipEnoughToSweep = CData.playerInfo.nVip >= CConfig.Config.nCityTaskBattleFastCompleteVipLevel;
        if (is2Btn && isVipEnoughToSweep)
        {
            m_btnBattle.transform.localPosition = NormalPos;
            m_sweepCost.text = CConfig.Config.nCityTaskBattleFastCompleteCost.ToString();
            m_btnSweep.SetActive(true);
        }
        else
        {
            m_btnBattle.transform.localPosition = SpecialPos;
            m_btnSweep.SetActive(false);
        }
    }

    private void OnCityTaskItemClick(GameObject go)
    {
        if ((m_status == TaskStatus.Accept) || (m_status == TaskStatus.AcceptOther))
        {
            CUIPanelContral.ShowTipByKey("city_task_tip_task_running");
        }
        else if (m_status == TaskStatus.TimeOut)
        {
            CUIPanelContral.ShowTipByKey("city_task_tip_time_over_get_award");
            // After the time-out tip, the task list of TYPE_ACTION is queried again, so the cells
            // can be refreshed.
            CData.taskData.QueryTaskList(CTaskTemplateConfig.TYPE_ACTION);
        }
    }

    private void OnBtnBattleClick(GameObject go)
    {
        if (m_taskData != null)
        {
            int now = Utils.GetServerTimeStamp();
            // Battle is refused once server time reaches nCompleteTime. Only common battle tasks
            // enter a duplicate, and only when HaveDuplicateAttRole reports a usable role.
            if (now >= m_taskData.nCompleteTime)
            {
                CUIPanelContral.ShowTipByKey("city_task_tip_time_over_battle");
            }
            else
            {
                var taskConfig = CConfig.Task.GetTaskByID(m_taskData.nTaskTemplateID);
                if ((taskConfig != null) && (taskConfig.nRequireType == CTaskTemplateConfig.ACTION_TASK_BATTLE_COMMON))
                {
                    if (CData.role.HaveDuplicateAttRole() == false)
                    {
                        CUIPanelContral.ShowTipByKey("not_engough_role");
                    }
                    else
                    {
                        CUIManager.singleton.ShowPanelLoadingPanel();
                        // The selected task id is stored globally before the duplicate is entered
                        // with the template's nData2. The loading panel is opened first.
                        CGlobalData.nowSelectTaskID = m_taskData.taskID;
                        CData.duplicate.EnterDuplicate(taskConfig.nData2);
                    }
                }
            }
        }
    }

    private void OnBtnCancelClick(GameObject go)
    {
        if (m_taskData != null)
        {
            CData.taskData.DropCityTask(m_taskData.taskID);
        }
    }

    /// <summary>
    /// This claims the award for the stored task id. The button is visible only in the Complete
    /// state.
    /// </summary>
    private void OnBtnAwardClick(GameObject go)
    {
        CData.taskData.CompleteTaskQuery(m_taskData.taskID);
    }

    public void OnBtnSweepClick(GameObject go)
    {
        if (m_taskData != null)
        {
            int now = Utils.GetServerTimeStamp();
            // Sweep applies the same time, task-type and role checks as battle, then asks the task
            // singleton to fast-complete with 0 as the second argument.
            if (now >= m_taskData.nCompleteTime)
            {
                CUIPanelContral.ShowTipByKey("city_task_tip_time_over_battle");
            }
            else
            {
                var taskConfig = CConfig.Task.GetTaskByID(m_taskData.nTaskTemplateID);
                if ((taskConfig != null) && (taskConfig.nRequireType == CTaskTemplateConfig.ACTION_TASK_BATTLE_COMMON))
                {
                    if (CData.role.HaveDuplicateAttRole() == false)
                    {
                        CUIPanelContral.ShowTipByKey("not_engough_role");
                    }
                    else
                    {
                        CTaskData data = Singleton<CTaskData>.singleton;

                        data.FastCompleteCityTask(m_taskData.taskID, 0);
                    }
                }
            }
        }
    }

    private void OnBtnAcceptClick(GameObject go)
    {
        if ((m_status == TaskStatus.Accept) || (m_status == TaskStatus.AcceptOther))
        {
            CUIPanelContral.ShowTipByKey("city_task_tip_task_running");
        }
        else if (m_status == TaskStatus.CompleteOther)
        {
            CUIPanelContral.ShowTipByKey("city_task_has_awawd_tips");
        }
        else if (CData.taskData.lastAcceptTime > 0)
        {
            CData.taskData.AcceptCityTask(m_taskData.taskID);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("city_task_tip_accept_times_not_enough");
        }
    }

    private TaskStatus GetTaskStatus(CTaskUnitData data)
    {
        TaskStatus status = TaskStatus.None;

        if (data != null)
        {
            int now = Utils.GetServerTimeStamp();

            // A finished task reads the stored m_taskData. It is TimeOut when server time has
            // reached nCompleteTime, otherwise Complete.
            if (m_taskData.isFinish)
            {
                status = now >= m_taskData.nCompleteTime ? TaskStatus.TimeOut : TaskStatus.Complete;
            }
            else
            {
                // For an unfinished task, the first city task with nData4 above 0 sets the status.
                // If none qualifies, the status stays None.
                var list = CData.taskData.GetAllCityTask();

                for (int i = 0, icnt = list.Count; i < icnt; ++i)
                {
                    var listItem = list[i];

                    // 判定当前数据是否已经接受
                    if (listItem.nData4 > 0)
                    {
                        // 部队进度大于0，说明已经接受任务了。有可能是当前的任务，也有可能是其他的任务。
                        status = listItem.taskID == data.taskID ? TaskStatus.Accept : TaskStatus.AcceptOther;

                        // Example: viewing task 9 while task 7 has nData4 2 and its complete time
                        // has passed gives AcceptOther, which then becomes CompleteOther.
                        if (status == TaskStatus.AcceptOther && (now >= listItem.nCompleteTime))
                        {
                            status = TaskStatus.CompleteOther;
                        }

                        break;
                    }
                }
            }
        }

        return status;
    }
}
