/*
 * Task window with two tabs, action tasks and city tasks, each backed by a sub-page component,
 * plus a shared cancel popup. Opening works through the LoadUIComplete event: it locks the
 * player's movement, takes the remembered sub-page from CGlobalData, lays out the pages and runs
 * the matching tab handler in forced mode. The tab handlers check that the feature is open, swap
 * which sub-page is active and on screen, refresh its data and red-dot flags, and store the page
 * in CGlobalData.nowActionPanelOpenSubPage for the next opening. The other handlers react to data
 * events by refreshing the current page, the reward boxes or the flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionTaskPanel : MonoBehaviour
{
    /// <summary>
    /// Page ids stored in m_nPage and CGlobalData.nowActionPanelOpenSubPage; 0 in the global means
    /// no page is remembered.
    /// </summary>
    const int ActionTask = 1;
    const int CityTask = 2;

    GameObject goMainPanel;
    ExTabButton btnActionTask;
    ExTabButton btnCityTask;
    GameObject goActionFlag;
    GameObject goCityTaskFlag;

    ActionTaskCancelPanel subCancelPanel;
    ActionTaskSubActionTaskListPage subActionTaskList;
    ActionTaskSubCityTaskListPage subCityTaskList;

    /// <summary>
    /// Currently shown tab; the click handlers compare against it to ignore repeat clicks on the
    /// active tab.
    /// </summary>
    int m_nPage = ActionTask;
    /// <summary>
    /// True until the action tab has been shown once; that first refresh passes true to the action
    /// list's UpdateDisplay.
    /// </summary>
    bool m_isCityTaskFirst = true;

    void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel/GameObject").gameObject;
        btnActionTask = goMainPanel.transform.FindChild("BtnActionTask").GetComponent<ExTabButton>();
        btnActionTask.onClick.Add(new EventDelegate(()=>{ OnBtnActionTaskClick(false); }));
        btnCityTask = goMainPanel.transform.FindChild("BtnCityTask").GetComponent<ExTabButton>();
        btnCityTask.onClick.Add(new EventDelegate(() => { OnBtnCityTaskClick(false); }));
        goActionFlag = btnActionTask.transform.FindChild("flag").gameObject;
        goActionFlag.SetActive(false);
        goCityTaskFlag = btnCityTask.transform.FindChild("flag").gameObject;
        goCityTaskFlag.SetActive(false);
        subActionTaskList = goMainPanel.transform.FindChild("ActionTaskList").GetComponent<ActionTaskSubActionTaskListPage>();
        subCityTaskList = goMainPanel.transform.FindChild("CityTaskList").GetComponent<ActionTaskSubCityTaskListPage>();

        subCancelPanel = transform.FindChild("CancelPanel").GetComponent<ActionTaskCancelPanel>();
        subCancelPanel.gameObject.SetActive(false);

        // Each Regist here is paired with an UnRegist in OnDestroy, and both lists must change
        // together.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ActTaskProactiveDrop", onTaskDropSuccessEvent);
        EventDispatcher.GameWorld.Regist("actTaskListQuery", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTask", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.Regist("ActTaskProactiveExcute", OnActionTaskCompleteEvent);
        EventDispatcher.GameWorld.Regist("ActTaskProactivePointQuery", onUpdateActionPointEvent);
        EventDispatcher.GameWorld.Regist("ActTaskProactiveAward", onUpdateActionPointEvent);
        EventDispatcher.GameWorld.Regist("itemDiscardSuccess", OnUpdateItemAmountEvent);        
        EventDispatcher.GameWorld.Regist("strActCityTaskAccept", onGetCityTaskEvent);
        EventDispatcher.GameWorld.Regist("strActCityTaskNoExist", OnAcceptCityTaskFailEvent);
        EventDispatcher.GameWorld.Regist("strActCityTaskAcceptDrop", onDropCityTaskEvent);
        EventDispatcher.GameWorld.Regist("strActionTaskShowCancelPanel", OnShowCancelPanelEvent);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnUpdateFunUserEvent);
        EventDispatcher.GameWorld.Regist("strActQueryCityTask", OnUpdateFunUserEvent);
    }

    void OnDestroy()
    {
        // Undoes the movement lock taken when the panel finished loading, so closing the panel
        // frees the player.
        if (CSocialRole.controlRole != null)
        {
            CSocialRole.controlRole.SetLockMove(false);
        }
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ActTaskProactiveDrop", onTaskDropSuccessEvent);
        EventDispatcher.GameWorld.UnRegist("actTaskListQuery", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTask", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.UnRegist("ActTaskProactiveExcute", OnActionTaskCompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ActTaskProactivePointQuery", onUpdateActionPointEvent);
        EventDispatcher.GameWorld.UnRegist("ActTaskProactiveAward", onUpdateActionPointEvent);
        EventDispatcher.GameWorld.UnRegist("itemDiscardSuccess", OnUpdateItemAmountEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskAccept", onGetCityTaskEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskNoExist", OnAcceptCityTaskFailEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskAcceptDrop", onDropCityTaskEvent);
        EventDispatcher.GameWorld.UnRegist("strActionTaskShowCancelPanel", OnShowCancelPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnUpdateFunUserEvent);
        EventDispatcher.GameWorld.UnRegist("strActQueryCityTask", OnUpdateFunUserEvent);
    }

    void OnBtnActionTaskClick(bool isCallByOpen)
    {
        // User clicks on the tab already shown do nothing; the open path passes true to force the
        // refresh.
        if (isCallByOpen == false && m_nPage == ActionTask)
            return;

        // A locked feature shows the unlock tip and leaves the page unchanged.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ACTION_TASK))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ACTION_TASK);
            return;
        }

        CGlobalData.nowActionPanelOpenSubPage = ActionTask;                 //用于再次打开 显示的子页面
        subActionTaskList.transform.localPosition = Vector3.zero;
        subActionTaskList.gameObject.SetActive(true);
        // The hidden page is moved 1500 units aside as well as deactivated; the city tab does the
        // mirror image, with -1500 for the action page.
        subCityTaskList.transform.localPosition = new Vector3(1500, 0, 0);
        subCityTaskList.gameObject.SetActive(false);       
        
        // Passes the first-time flag before clearing it, so only the first action-tab refresh
        // during this panel's life gets true.
        UpdateActionTaskInfo(m_isCityTaskFirst);
        if (m_isCityTaskFirst)
        {
            m_isCityTaskFirst = false;
        }

        m_nPage = ActionTask;

        SelectToggleShow(btnActionTask.gameObject, true);
        SelectToggleShow(btnCityTask.gameObject, false);
    }
    /// <summary>
    /// Same sequence as the action tab, with the pages swapped and UpdateCityTaskInfo, which also
    /// sends a query for published city tasks.
    /// </summary>
    void OnBtnCityTaskClick(bool isCallByOpen)
    {
        if (isCallByOpen == false && m_nPage == CityTask)
            return;

        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TASK))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_TASK);
            return;
        }

        CGlobalData.nowActionPanelOpenSubPage = CityTask;
        subActionTaskList.transform.localPosition = new Vector3(-1500, 0, 0);
        subActionTaskList.gameObject.SetActive(false);
        subCityTaskList.transform.localPosition = Vector3.zero;
        subCityTaskList.gameObject.SetActive(true);

        UpdateCityTaskInfo();

        m_nPage = CityTask;

        SelectToggleShow(btnActionTask.gameObject, false);
        SelectToggleShow(btnCityTask.gameObject, true);
    }
    void onBtnEPBuyClick()
    {
        CUIPanelContral.ShowProactiveBuyPanel();
    }

    /// <summary>
    /// Lays out the sub-pages from the remembered page before the tab handler runs. If the city
    /// feature is locked, the city tab button is hidden and the action page is forced, overriding
    /// any remembered city page.
    /// </summary>
    void InitBaseScreen()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TASK))
        {
            btnCityTask.gameObject.SetActive(false);
            m_nPage = ActionTask;
            if (CGlobalData.nowActionPanelOpenSubPage == CityTask)
            {
                CGlobalData.nowActionPanelOpenSubPage = ActionTask;
            }
        }

        if (CGlobalData.nowActionPanelOpenSubPage == CityTask)
        {
            subActionTaskList.transform.localPosition = new Vector3(-1500, 0, 0);
            subActionTaskList.gameObject.SetActive(false);
            subCityTaskList.transform.localPosition = Vector3.zero;
            subCityTaskList.gameObject.SetActive(true);
        }
        else
        {
            subActionTaskList.transform.localPosition = Vector3.zero;
            subActionTaskList.gameObject.SetActive(true);
            subCityTaskList.transform.localPosition = new Vector3(1500, 0, 0);
            subCityTaskList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only this panel's own load matters here. For example, a remembered page 2 sets m_nPage to 2
    /// and clears the global to 0, so InitBaseScreen lays out the action page.
    /// OnBtnCityTaskClick(true) then switches to and refreshes the city page, even though m_nPage
    /// is already 2, and stores 2 again.
    /// </summary>
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int formId = EventDispatcher.GetParamValue<int>(0, objs);
        if (formId == CUIIDDefine.UI_ACTION_TASK_PANEL)
        {
            if (CSocialRole.controlRole != null)
            {
                CSocialRole.controlRole.SetLockMove(true);
            }
            if (CGlobalData.nowActionPanelOpenSubPage != 0)
            {
                m_nPage = CGlobalData.nowActionPanelOpenSubPage;
                CGlobalData.nowActionPanelOpenSubPage = 0;
            }
            InitBaseScreen();

            if (m_nPage == ActionTask)
            {
                // Hides the action list's task node before the forced refresh.
                subActionTaskList.HideTaskNode();
                OnBtnActionTaskClick(true);
            }
            else
            {
                OnBtnCityTaskClick(true);
            }

            // Broadcast after the page is set up; OnUpdateTaskListEvent sends the same event on
            // action-page refreshes.
            EventDispatcher.GameWorld.DispatchEvent("strActionRefresh");
        }

        return null;
    }

    /// <summary>
    /// Dispatches strActionCancel only for a positive task id, but refreshes the action page and
    /// flags in every case.
    /// </summary>
    object onTaskDropSuccessEvent(params object[] objs)
    {
        long taskID = EventDispatcher.GetParamValue<long>(0, objs);

        if (taskID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strActionCancel", taskID);
        }
        UpdateActionTaskInfo();

        return null;
    }

    object OnUpdateTaskListEvent(params object[] objs)
    {
        // Ignored while the panel is inactive; otherwise only the visible page is refreshed.
        if (gameObject.activeSelf == false) return null;

        if (m_nPage == ActionTask)
        {
            EventDispatcher.GameWorld.DispatchEvent("strActionRefresh");
            UpdateActionTaskInfo();
        }
        else
        {
            UpdateCityTaskInfo();
        }
        return null;
    }

    void UpdateFlags()
    {
        // Red-dot rules going by the task data checks: the action flag shows when action times or
        // an award remain, and the city flag also shows when a published city task has a finish
        // award.
        bool isActionFlag = CData.taskData.HasActionTaskTimes() || CData.taskData.HasActionTaskAward();
        bool isCityFlag = CData.taskData.HasCityTaskTimes() || CData.taskData.HasCityTaskAward() || CData.taskData.HasPublishCityTaskFinishAward();
        goActionFlag.SetActive(isActionFlag);
        goCityTaskFlag.SetActive(isCityFlag);
    }

    /// <summary>
    /// Relays the completion as strActionTaskComplete, dropping ids of 0 or below.
    /// </summary>
    object OnActionTaskCompleteEvent(params object[] objs)
    {
        long taskID = EventDispatcher.GetParamValue<long>(0, objs);
        if (taskID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskComplete", taskID);
        }

        return null;
    }

    /// <summary>
    /// Point queries and awards redraw only the reward box cells.
    /// </summary>
    object onUpdateActionPointEvent(params object[] objs)
    {
        subActionTaskList.UpdateBoxCell();
        return null;
    }

    /// <summary>
    /// Item discards also redraw only the reward box cells.
    /// </summary>
    object OnUpdateItemAmountEvent(params object[] objs)
    {
        subActionTaskList.UpdateBoxCell();
        return null;
    }

    object onGetCityTaskEvent(params object[] objs)
    {
        UpdateCityTaskInfo();
        return null;
    }

    /// <summary>
    /// A missing city task and a successful drop both show a tip and re-query the city task list.
    /// </summary>
    object OnAcceptCityTaskFailEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("city_task_no_exist");
        CData.taskData.QueryTaskList(CTaskTemplateConfig.TYPE_CITY_TASK);
        return null;
    }

    object onDropCityTaskEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("city_task_drop_task_success");
        CData.taskData.QueryTaskList(CTaskTemplateConfig.TYPE_CITY_TASK);
        return null;
    }

    /// <summary>
    /// Hands the task id from the event to the cancel popup, which activates itself.
    /// </summary>
    object OnShowCancelPanelEvent(params object[] objs)
    {
        long taskID = EventDispatcher.GetParamValue<long>(0, objs);
        subCancelPanel.Show(taskID);
        return null;
    }

    /// <summary>
    /// Usage syncs and city queries refresh the city times and both flags, whichever page is shown.
    /// </summary>
    object OnUpdateFunUserEvent(params object[] objs)
    {
        subCityTaskList.UpdateTimes();
        UpdateFlags();
        return null;
    }
    object onSyncTaskEvent(params object[] objs)
    {
        UpdateActionTaskInfo();
        UpdateCityTaskInfo();
        return null;
    }

    void onDestroyPanel()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Redraws the reward boxes, then the list, then the flags from current task data.
    /// </summary>
    void UpdateActionTaskInfo(bool isCityTaskFirst = false)
    {
        subActionTaskList.UpdateBoxCell();
        subActionTaskList.UpdateDisplay(isCityTaskFirst);
        UpdateFlags();
    }
    void UpdateCityTaskInfo()
    {
        // Requests the published city task list, redraws from the data already held, then queries
        // cooldown info.
        CData.taskData.QueryPublishCityTaskList();
        subCityTaskList.UpdateTimes();
        subCityTaskList.UpdateDisplay();
        UpdateCityTaskUserTimes();
        UpdateFlags();
    }
    void UpdateCityTaskUserTimes()
    {
        List<int> spList = new List<int>();
        // Queries cooldown info for a list holding the single fixed id 904.
        spList.Add(904);
        CData.playerInfo.QueryCDInfo(spList);
    }

    /// <summary>
    /// Only the select sprite is toggled; the tab label is left as it is.
    /// </summary>
    void SelectToggleShow(GameObject btn, bool isSelect)
    {
        UILabel _label = btn.transform.FindChild("Label").GetComponent<UILabel>();
        UISprite _select = btn.transform.FindChild("select").GetComponent<UISprite>();
        _select.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// Selected labels get the gradient and a white colour, others a flat bluish grey; the font
    /// size is 20 either way.
    /// </summary>
    void SelectLabelShow(UILabel label, bool isSelect)
    {
        if (isSelect)
        {
            label.applyGradient = true;
            label.color = Color.white;
            label.fontSize = 20;
        }
        else
        {
            label.applyGradient = false;
            label.color = new Color(0.6f, 0.64f, 0.79f);
            label.fontSize = 20;
        }
    }
}
