/*
 * Hosts the city-task publish window: two tabs, a publish page and a task list page, plus a task
 * info page reached from the list. The panel keeps no task data itself. Clicks and UI events call
 * CData.taskData queries, and the replies arrive as EventDispatcher events that redraw whichever
 * sub-page is active and refresh the two tab flags. Every handler registered in Awake is
 * unregistered in OnDestroy, so the two lists must stay matched. Init picks the starting tab from
 * whether the player occupies any city.
 */
using System.Collections.Generic;
using UnityEngine;
using MyExtensionMethod;

public class CityTaskPublishPanel : MonoBehaviour
{
    private CityTaskPublishSubPublishPage subPublishPage;
    private CityTaskPublishSubTaskInfoPage subTaskInfoPage;
    private CityTaskPublishSubTaskListPage subTaskListPage;
    private ExTabButton btnPagePublish;
    private ExTabButton btnPageTaskList;
    private GameObject goAwardFlag;
    private GameObject m_publicFlag;
    private UILabel txtPublishTimes;

    private void Awake()
    {
        // Clicking the background mask closes the panel the same way the close button does.
        Utils.UIOnClick(transform.Find("sprMask").gameObject, OnDestroyPanel, true);

        Transform tf = transform.Find("PanelMain");
        subPublishPage = tf.FindChild("Pages/PublishInfoPage").GetComponent<CityTaskPublishSubPublishPage>();
        subTaskListPage = tf.FindChild("Pages/TaskListPage").GetComponent<CityTaskPublishSubTaskListPage>();
        subTaskInfoPage = tf.FindChild("Pages/TaskInfoPage").GetComponent<CityTaskPublishSubTaskInfoPage>();
        Utils.UIOnClick(tf.Find("btnClose").gameObject,OnDestroyPanel, true);

        btnPagePublish = tf.FindChild("TopTitle/BtnPublish").GetComponent<ExTabButton>();
        btnPagePublish.onClick.Add(new EventDelegate(OnBtnPagePublishClick));
        // Both tab buttons start hidden; Init decides which of them appear.
        btnPagePublish.gameObject.SetActive(false);
        m_publicFlag = btnPagePublish.transform.FindChild("sprFlag").gameObject;
        m_publicFlag.SetVisiable(false);

        btnPageTaskList = tf.FindChild("TopTitle/BtnTaskList").GetComponent<ExTabButton>();
        btnPageTaskList.onClick.Add(new EventDelegate(OnBtnPageTaskListClick));
        btnPageTaskList.gameObject.SetActive(false);
        goAwardFlag = btnPageTaskList.transform.FindChild("sprFlag").gameObject;
        goAwardFlag.SetVisiable(false);
        txtPublishTimes = tf.FindChild("TopTitle/txtPublishTimes").GetComponent<UILabel>();
        txtPublishTimes.gameObject.SetVisiable(false);

        subPublishPage.gameObject.SetActive(false);
        subTaskListPage.gameObject.SetActive(false);
        subTaskInfoPage.gameObject.SetActive(false);

        // Each event string is paired with one handler; the same pairs are removed in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strActCityTaskPublishQuery", onQueryCityTaskEvent);
        EventDispatcher.GameWorld.Regist("strActCityTaskPublish", onCityTaskPublishEvent);
        EventDispatcher.GameWorld.Regist("strActQueryCityTask", OnQueryPublishCityTaskSuccess);
        EventDispatcher.GameWorld.Regist("strCityTaskPublishShowTaskInfo", OnShowTaskInfoPageEvent);
        EventDispatcher.GameWorld.Regist("strCityTaskPublishReturnToList", OnReturnTaskListPageEvent);
        EventDispatcher.GameWorld.Regist("strActQueryCityTaskProcess", onGetCityTaskProcessEvent);
        EventDispatcher.GameWorld.Regist("itemListSync",onUpdateDisplayEvent);
        EventDispatcher.GameWorld.Regist("strActCityTaskCancel", OnDeleteCityTaskSuccess);
        // Init runs last because it uses the page and tab references found above.
        Init();
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskPublishQuery", onQueryCityTaskEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskPublish", onCityTaskPublishEvent);
        EventDispatcher.GameWorld.UnRegist("strActQueryCityTask", OnQueryPublishCityTaskSuccess);
        EventDispatcher.GameWorld.UnRegist("strCityTaskPublishShowTaskInfo", OnShowTaskInfoPageEvent);
        EventDispatcher.GameWorld.UnRegist("strCityTaskPublishReturnToList", OnReturnTaskListPageEvent);
        EventDispatcher.GameWorld.UnRegist("strActQueryCityTaskProcess", onGetCityTaskProcessEvent);
        EventDispatcher.GameWorld.UnRegist("itemListSync", onUpdateDisplayEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityTaskCancel", OnDeleteCityTaskSuccess);
    }

    private void OnDestroyPanel(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete is broadcast for any panel, so only this panel's ID triggers the initial
        // list and publish queries.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_CITY_TASK_PUBLISH_PANEL)
        {
            CData.taskData.QueryPublishCityTaskList();
            CData.taskData.QueryCityTaskPublish(0);
        }
        return null;
    }

    /// <summary>
    /// With an occupied city both tabs show and the publish tab opens, and the publish page is
    /// filled at once from the cached nCityTaskPublishID while the query from OnBtnPagePublishClick
    /// is pending.
    /// </summary>
    private void Init()
    {
        UpdateCityTaskTimes();
        Dictionary<int, int> dictTotal = CData.cityInfo.GetTotalOccupationCity();
        if (dictTotal.Count > 0)
        {
            btnPagePublish.gameObject.SetActive(true);
            btnPageTaskList.gameObject.SetActive(true);
            OnBtnPagePublishClick();
            subPublishPage.UpdateTaskInfo(CData.taskData.nCityTaskPublishID);
        }
        else
        {
            btnPageTaskList.gameObject.SetActive(true);
            // Without any occupied city only the task list tab is shown, moved into the publish
            // tab's place.
            btnPageTaskList.transform.localPosition = btnPagePublish.transform.localPosition;
            OnBtnPageTaskListClick();
        }
      
    }

    private object onQueryCityTaskEvent(params object[] objs)
    {
        // nData1 of the reply is the task template passed to the publish page, which is redrawn
        // only while visible.
        Network.stTaskOpt msg = EventDispatcher.GetParamValue<Network.stTaskOpt>(0, objs);
        if (msg != null)
        {
            if (subPublishPage.gameObject.activeSelf)
            {
                subPublishPage.UpdateTaskInfo(msg.nData1);
            }
            UpdateCityTaskTimes();
         
        }
        return null;
    }

    /// <summary>
    /// After a successful publish, both the publish info and the task list are queried again, and
    /// their replies redraw the pages.
    /// </summary>
    private object onCityTaskPublishEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("city_task_publish_success");
        CData.taskData.QueryCityTaskPublish(0);
        CData.taskData.QueryPublishCityTaskList();
        UpdateCityTaskTimes();
        return null;
    }

    private object OnQueryPublishCityTaskSuccess(params object[] objs)
    {
        UpdateCityTaskTimes();
        // The list is redrawn only when its page is visible; it is hidden while the info page is
        // open.
        if (subTaskListPage.gameObject.activeSelf)
        {
            subTaskListPage.UpdateTaskList();
        }

        return null;
    }

    private object OnShowTaskInfoPageEvent(params object[] objs)
    {
        int nTaskTempID = EventDispatcher.GetParamValue<int>(0, objs);
        // Non-positive IDs are ignored. Otherwise the progress query is sent and the info page
        // shown; its contents are filled when the reply reaches onGetCityTaskProcessEvent.
        if (nTaskTempID > 0)
        {
            CData.taskData.QueryCityTaskProcess(nTaskTempID);
            subTaskListPage.gameObject.SetActive(false);
            subTaskInfoPage.gameObject.SetActive(true);
        }

        return null;
    }

    private object OnReturnTaskListPageEvent(params object[] objs)
    {
        subTaskInfoPage.gameObject.SetActive(false);
        subTaskListPage.gameObject.SetActive(true);
        return null;
    }

    private object onGetCityTaskProcessEvent(params object[] objs)
    {
        Network.stQueryCityTaskProcess msg = EventDispatcher.GetParamValue<Network.stQueryCityTaskProcess>(0, objs);
        // A reply that arrives after returning to the list is dropped, because the info page is
        // then inactive.
        if (msg != null && subTaskInfoPage.gameObject.activeSelf)
        {
            subTaskInfoPage.UpdateDisplay(msg);
        }

        return null;
    }

    private object onUpdateDisplayEvent(params object[] objs)
    {
        UpdateCityTaskTimes();
        return null;
    }

    /// <summary>
    /// After a cancel the list is queried again, and OnQueryPublishCityTaskSuccess redraws it.
    /// </summary>
    private object OnDeleteCityTaskSuccess(params object[] objs)
    {
        CData.taskData.QueryPublishCityTaskList();
        return null;
    }

    /// <summary>
    /// The award flag and the publish flag depend only on cached task data, so they are refreshed
    /// on several events, including item list syncs.
    /// </summary>
    private void UpdateCityTaskTimes()
    {
        goAwardFlag.SetVisiable(CData.taskData.HasPublishCityTaskFinishAward());
        m_publicFlag.SetVisiable(CData.taskData.HasPublicTaskTimes());
    }

    /// <summary>
    /// The active tab is disabled with sprite fenye and a light label, and the other is enabled
    /// with fenye1 and a muted label. Only the matching page is then shown, and its data is
    /// queried.
    /// </summary>
    private void OnBtnPagePublishClick()
    {
        btnPagePublish.ChangeSpriteName("fenye");
        btnPagePublish.isEnabled = false;
        btnPagePublish.labelColor = "[e7e7e7]";
        btnPageTaskList.ChangeSpriteName("fenye1");
        btnPageTaskList.isEnabled = true;
        btnPageTaskList.labelColor = "[8e87cf]";

        subPublishPage.gameObject.SetActive(true);
        subTaskInfoPage.gameObject.SetActive(false);
        subTaskListPage.gameObject.SetActive(false);

        CData.taskData.QueryCityTaskPublish(0);

    }

    /// <summary>
    /// Mirror of OnBtnPagePublishClick for the task list tab.
    /// </summary>
    private void OnBtnPageTaskListClick()
    {
        btnPagePublish.ChangeSpriteName("fenye1");
        btnPagePublish.isEnabled = true;
        btnPagePublish.labelColor = "[8e87cf]";
        btnPageTaskList.ChangeSpriteName("fenye");
        btnPageTaskList.isEnabled = false;
        btnPageTaskList.labelColor = "[e7e7e7]";

        subPublishPage.gameObject.SetActive(false);
        subTaskInfoPage.gameObject.SetActive(false);
        subTaskListPage.gameObject.SetActive(true);

        CData.taskData.QueryPublishCityTaskList();
       
    }
}
