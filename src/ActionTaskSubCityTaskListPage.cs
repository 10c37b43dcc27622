/*
 * Manages the city task page. Awake wires the refresh and publish buttons and two global events.
 * UpdateDisplay sorts the city tasks by ID into a component list, and UpdateTimes shows how many
 * accepts remain. Update polls the refresh cooldown every few frames to switch between the free
 * and paid refresh buttons. Both refresh paths need remaining accept times and ask for
 * confirmation when any listed task has quality 5 or more. They then clear the cooldown and
 * request a refresh through the task data.
 */
using UnityEngine;
using System.Collections.Generic;
using MyExtensionMethod;

//郊区任务


public class ActionTaskSubCityTaskListPage : MonoBehaviour {

    GameObject goCityTaskPrefab;//城市任务列表

    private GameObject goFreeTime; //下次可免费时间
    private UILabel txtCityTaskLastTime;//郊区任务剩余时间
    private UILabel txtCityTaskFreeTime; //下次可免费时间(倒计时)
    private UIGrid m_grid;              //任务列表的grid

    private ExButton btnPublishTask;    //发布任务按钮
    private ExButton btnCostRefresh;    //收费刷新
    private ExButton btnFreeRefresh;    //免费刷新
    private UILabel txtFrefrshCost;     //收费刷新的收费情况
    private GameObject goCityTaskFlag;  //郊区任务发布按钮的flag
        
    private int m_costRefresh;            //收费刷新
    /// <summary>
    /// Cached by UpdateTimes and read by both refresh buttons. A click before the first UpdateTimes
    /// sees 0 and shows the not-enough tip.
    /// </summary>
    private int m_lastAcceptTime; //可接任务次数
    private int nCityTaskWidth = 260;//单个城市任务的宽
    private int nowIndex;
    private int xNow; //x轴偏移
    private int yNow; //Y轴偏移

    private int m_maxDelayFrame = 5;
    private int m_nowFrame = 0;



    ComponentList<CityTaskItem, CTaskUnitData> m_taskList;
    //游戏功能初始化
    private void Awake() {
        //时间相关
        goFreeTime = transform.FindChild("txtFreeTime").gameObject;
        txtCityTaskLastTime = transform.FindChild("txtMaxCount").GetComponent<UILabel>();
        txtCityTaskFreeTime = transform.FindChild("txtFreeTime/value").GetComponent<UILabel>();
        goFreeTime.SetActive(false);

        //任务列表
        goCityTaskPrefab = transform.FindChild("CityTaskItem").gameObject;
        m_grid = transform.FindChild("TaskList/Fill/Grid").GetComponent<UIGrid>();

        //刷新相关
        btnCostRefresh = transform.FindChild("btnCostRefresh").GetComponent<ExButton>();
        btnCostRefresh.onClick.Add(new EventDelegate(OnBtnCostRefreshClick));
        btnFreeRefresh = transform.FindChild("btnFreeRefresh").GetComponent<ExButton>();
        btnFreeRefresh.onClick.Add(new EventDelegate(OnBtnFreeRefreshClick));
        btnPublishTask = transform.FindChild("btnPublish").GetComponent<ExButton>();
        btnPublishTask.onClick.Add(new EventDelegate(OnBtnPublishTaskClick));
        txtFrefrshCost = btnCostRefresh.transform.FindChild("txtCost").GetComponent<UILabel>();


        goCityTaskFlag = transform.FindChild("btnPublish/sprflag").gameObject;
        goCityTaskFlag.SetVisiable(false);

        //请求模板
        m_taskList = new ComponentList<CityTaskItem, CTaskUnitData>(m_grid.gameObject, goCityTaskPrefab);

        // An accept or refresh result updates the counts and cooldown. A list query result only
        // refreshes the publish flag, not the list itself.
        EventDispatcher.GameWorld.Regist("strActCityTaskAcceptRefresh", OnCityTaskRefreshSuccess);
        EventDispatcher.GameWorld.Regist("strActQueryCityTask", OnCityTaskListRefreshEvent);
    }
    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("strActCityTaskAcceptRefresh", OnCityTaskRefreshSuccess);
        EventDispatcher.GameWorld.UnRegist("strActQueryCityTask", OnCityTaskListRefreshEvent);
    }
    object OnCityTaskRefreshSuccess(params object[] objs) {
        UpdateTimes();
        return null;
    }

    object OnCityTaskListRefreshEvent(params object[] objs) {
        UpdateTaskAwardFlag();
        return null;
    }


    public void UpdateTimes() {
        m_lastAcceptTime = CData.taskData.lastAcceptTime;
        txtCityTaskLastTime.text = CConfig.CString.FormatStr("city_task_tip_accept_times", m_lastAcceptTime.ToString());

        UpdateFreeTime();
    }

    //更新显示郊区任务列表
    int m_queryTimes = 0;
    public void UpdateDisplay() {
        // Skipped while the page is inactive, so a hidden page neither sends queries nor rebinds
        // its list.
        if (gameObject.activeSelf == false) {
            return;
        }

        List<CTaskUnitData> m_tasksList = CData.taskData.GetAllCityTask();
        m_tasksList.Sort(SortTask);

        // The empty list is still bound now. A later UpdateDisplay picks up whatever tasks the
        // query brings.
        if (m_queryTimes < 3 && m_tasksList.Count < 1) {
            m_queryTimes++;
            CData.taskData.QueryTaskList(CTaskTemplateConfig.TYPE_CITY_TASK);
        }
        m_taskList.UpdateData(m_tasksList);
        m_grid.Reposition();
        UpdateTaskAwardFlag();
    }

    public void UpdateTaskAwardFlag() {
        bool hasFinishCityTask = CData.taskData.HasPublishCityTaskFinishAward();
        var hasPublicTaskTimes = CData.taskData.HasPublicTaskTimes();
        // The flag shows when a published city task has an award waiting or when publish times
        // remain.
        goCityTaskFlag.SetVisiable(hasFinishCityTask || hasPublicTaskTimes);
    }

    /// <summary>
    /// Sorts by ascending taskID. A null on either side compares as equal.
    /// </summary>
    private int SortTask(CTaskUnitData t1, CTaskUnitData t2) {
        if (t1 != null && t2 != null) {
            if (t1.taskID > t2.taskID) {
                return 1;
            }
            else if (t1.taskID < t2.taskID) {
                return -1;
            }
        }
        return 0;
    }


    //刷新相关
    void Update() {
        // Polling only runs while a cooldown timestamp is set. UpdateFreeTime resets it to 0 once
        // it has passed, which stops the polling.
        if (CData.taskData.nCityTaskRefreshCDTime > 0) {
            // The post-increment check first passes when the counter is already 6. Starting from
            // 0, the seventh frame refreshes and resets, so the cooldown is rechecked every 7
            // frames.
            if (m_nowFrame++ > m_maxDelayFrame) {
                m_nowFrame = 0;
                UpdateFreeTime();
            }
        }
    }

    void UpdateFreeTime() {
        // The cooldown is an absolute server timestamp. For example, a stored 1000 at server time
        // 940 leaves 60, so the paid button shows with the configured clear cost.
        int freeCd = CData.taskData.nCityTaskRefreshCDTime - Utils.GetServerTimeStamp();
        if (freeCd > 0) {
            btnFreeRefresh.gameObject.SetActive(false);
            btnCostRefresh.gameObject.SetActive(true);
            m_costRefresh = CConfig.Config.cdCityTaskRefreshClearCost;
            txtFrefrshCost.text = m_costRefresh.ToString();
        } else {
            CData.taskData.nCityTaskRefreshCDTime = 0;
            btnFreeRefresh.gameObject.SetActive(true);
            btnCostRefresh.gameObject.SetActive(false);
        }
    }




    /// <summary>
    /// Checks run in this order: accept times, then currency against the cost cached by
    /// UpdateFreeTime, then the confirmation for high-quality tasks.
    /// </summary>
    private void OnBtnCostRefreshClick() {
        if (m_lastAcceptTime > 0) {
            //银币不足
            if (CData.playerInfo.nEMoney >= m_costRefresh) {
                if (HaveHightQueryTask()) {
                    string titleText = CConfig.CString.GetStr("comm_prompt");
                    string contextText = CConfig.CString.GetStr("tips_city_task_refresh_tip");
                    CUIPanelContral.ShowConfirmDialogWithOKCancel(titleText, contextText, RefreshCityTaskList, null);
                } else {
                    RefreshCityTaskList();
                }
            }
            else {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
        else {
            CUIPanelContral.ShowTipByKey("city_task_tip_accept_times_not_enough");
        }

    }

    /// <summary>
    /// Both refresh buttons end here, either directly or through the confirm dialog's OK. The
    /// cooldown is cleared before the refresh is requested.
    /// </summary>
    void RefreshCityTaskList() {
        CData.taskData.ClearCityTaskRefreshCDTime();
        CData.taskData.RefreshCityTaskByAccept();
    }

    /// <summary>
    /// Uses the template's nQuery, the value that ActionTaskItem draws as stars. Any task at 5 or
    /// above triggers the confirmation, and tasks with a missing template are ignored.
    /// </summary>
    bool HaveHightQueryTask() {
        List<CTaskUnitData> m_tasksList = CData.taskData.GetAllCityTask();
        for (int i = 0; i < m_tasksList.Count; i++) {
            CTaskTemplateUnitConfig task = CConfig.Task.GetTaskByID(m_tasksList[i].nTaskTemplateID);
            if (task != null) {
                if (task.nQuery >= 5) {
                    return true;
                }
            }
        }
        return false;
    }

    private void OnBtnFreeRefreshClick() {

        if (m_lastAcceptTime > 0) {
            if (HaveHightQueryTask()) {
                string titleText = CConfig.CString.GetStr("comm_prompt");
                string contextText = CConfig.CString.GetStr("tips_city_task_refresh_tip");
                CUIPanelContral.ShowConfirmDialogWithOKCancel(titleText, contextText, RefreshCityTaskList, null);
            } else {
                RefreshCityTaskList();
            }
        }else{
            CUIPanelContral.ShowTipByKey("city_task_tip_accept_times_not_enough");
        }
    }

    /// <summary>
    /// Publishing is gated by the FUN_TYPE_CITY_CARRISON unlock. While it is locked, the unlock tip
    /// is shown instead.
    /// </summary>
    private void OnBtnPublishTaskClick() {
        //功能没开启
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_CARRISON) == false) {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_CARRISON);
            return;
        }
        CUIPanelContral.ShowCityTaskPublishPanel();
    }

}
