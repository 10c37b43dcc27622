/*
 * A scrollable road of grow-type tasks with a target line, previews of two award sets and a claim
 * button. Awake wires the child widgets and subscribes to dispatcher events, and Start clones one
 * road item per grow task config. Once this panel's load completes it queries the task list. The
 * list response stores the current and award tasks, redraws everything through UpdateUI and shows
 * the panel. A claim re-queries the list, and award-info events are merged until the expected
 * count arrives, then shown as one combined award panel. m_nCurShowTaskID is the shared selection
 * that every Show method renders, and m_curDoTaskData's step is the baseline for deciding which
 * tasks count as reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrowUpRoadPanel : MonoBehaviour
{
    /// <summary>
    /// Local-unit spacing between neighbouring road items; it is also the distance one arrow click
    /// scrolls, and it sizes the road background.
    /// </summary>
    const int ROAD_ITEM_WIDTH = 110;
    /// <summary>
    /// Passed with the shown task ID to GetUniqueAwardByTypeID to look up the base award config.
    /// </summary>
    const int BASE_AWARD_TYPE_ID = 61;
    /// <summary>
    /// Passed with the shown task ID to GetUniqueAwardByTypeID to look up the limited-time award
    /// config.
    /// </summary>
    const int LIMIT_AWARD_TYPE_ID = 57;

    private GameObject goBGMask;
    //成长之路
    private GameObject goMainPanel;

    //目标
    private UIProgressBar targetProgressBar;
    private UILabel txtTitleTarget;

    //时间段奖励
    private AwardItemObject goLimitItem1;
    private AwardItemObject goLimitItem2;
    private AwardItemObject goLimitItem3;
    private UISprite goLimitMark;
    private ExButton btnLimitAwardBtn;
    private ExButton btnLimitIncompleteBtn;
    private UILabel txtLimitTime;
    private UILabel txtOverTime;
    private CTimeCountDown leftTime;
    /// <summary>
    /// The time label's authored text, captured in Awake before anything overwrites it, so
    /// ShowLimitAward can put it back before starting the countdown.
    /// </summary>
    private string m_strLimitTime = string.Empty;

    //基础奖励
    private AwardItemObject goBaseItem1;
    private AwardItemObject goBaseItem2;
    private AwardItemObject goBaseItem3;
    private UISprite goBaseMark;
    private ExButton btnBaseAwardBtn;
    private ExButton btnBaseIncompleteBtn;
    private UILabel txtAward;
    private ExButton btnAwardAll;

    //Road
    private ExButton btnLeft;
    private ExButton btnRight;
    private UIScrollView ScrollView;
    private GameObject levelItem;
    private UISprite itembg;
    /// <summary>
    /// Road item transforms in config order: index i was built from taskConfigList[i], and
    /// m_nRoadLevelCount is the count of this list.
    /// </summary>
    private List<Transform> m_itemList = new List<Transform>();
    private int m_nRoadLevelCount = 0;

    /// <summary>
    /// Template ID of the task the panel is showing; InitRoad and OnGrowUpRoadTask set it from the
    /// award task, and a road item click replaces it.
    /// </summary>
    private int m_nCurShowTaskID = 0;

    /// <summary>
    /// Local position of the hidden template item; item i is placed at basePos.x + i *
    /// ROAD_ITEM_WIDTH on the same y.
    /// </summary>
    private Vector3 basePos;

    private CTaskUnitData m_curDoTaskData = null;
    private CTaskUnitData m_curAwardTaskData = null;

    /// <summary>
    /// Number of award-info events one claim from onBtnAwardAll waits for (1 or 2);
    /// m_nCurAwardCount counts arrivals toward it.
    /// </summary>
    private int m_nMaxAwardCount = 0;
    private int m_nCurAwardCount = 0;
    /// <summary>
    /// Award type ID to summed value across the award-info events of one claim, rebuilt into a list
    /// by ShowGetAward.
    /// </summary>
    private Dictionary<int, int> m_dicAward = new Dictionary<int, int>();

    /// <summary>
    /// Set by UpdateBtnAward when the shown task's base award is already claimed, so onBtnAwardAll
    /// can pick the right tip for a gray button.
    /// </summary>
    private bool isHaveAward = false;

    /// <summary>
    /// Children are found by fixed path names, so a renamed prefab node throws here. The five
    /// dispatcher registrations must match the UnRegist calls in OnDestroy, using the same
    /// delegates.
    /// </summary>
    void Awake()
    {
        //BG
        goBGMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goBGMask).onClick = OnCloseClick;

        //成长之路
        goMainPanel = transform.FindChild("MainPanel").gameObject;
        //Target
        Transform targetTrans = goMainPanel.transform.FindChild("Target");
        targetProgressBar = targetTrans.FindChild("ProgressBar").GetComponent<UIProgressBar>();
        var btnGo = targetTrans.FindChild("goBtn").GetComponent<ExButton>();
        btnGo.onClick.Add(new EventDelegate(onGoBtn));
        txtTitleTarget = targetTrans.FindChild("title").GetComponent<UILabel>();

        //LimitAward
        Transform limitTrans = goMainPanel.transform.FindChild("limitAward");
        goLimitItem1 = limitTrans.FindChild("Item1").GetComponent<AwardItemObject>();
        goLimitItem2 = limitTrans.FindChild("Item2").GetComponent<AwardItemObject>();
        goLimitItem3 = limitTrans.FindChild("Item3").GetComponent<AwardItemObject>();
        goLimitMark = limitTrans.FindChild("mark").GetComponent<UISprite>();
        txtLimitTime = limitTrans.FindChild("time").GetComponent<UILabel>();
        leftTime = limitTrans.FindChild("time").GetComponent<CTimeCountDown>();
        // The time label stays hidden until ShowLimitAward finds a pending completion time.
        txtLimitTime.gameObject.SetActive(false);
        m_strLimitTime = txtLimitTime.text;
        txtOverTime = limitTrans.FindChild("overTime").GetComponent<UILabel>();
        txtOverTime.gameObject.SetActive(false);
        btnLimitAwardBtn = limitTrans.FindChild("awardBtn").GetComponent<ExButton>();
        btnLimitAwardBtn.onClick.Add(new EventDelegate(onLimitAwardBtn));
        btnLimitIncompleteBtn = limitTrans.FindChild("incompleteBtn").GetComponent<ExButton>();
        btnLimitIncompleteBtn.onClick.Add(new EventDelegate(onLimitIncompleteBtn));

        //BaseAward
        Transform baseTrans = goMainPanel.transform.FindChild("baseAward");
        goBaseItem1 = baseTrans.FindChild("Item1").GetComponent<AwardItemObject>();
        goBaseItem2 = baseTrans.FindChild("Item2").GetComponent<AwardItemObject>();
        goBaseItem3 = baseTrans.FindChild("Item3").GetComponent<AwardItemObject>();
        goBaseMark = baseTrans.FindChild("mark").GetComponent<UISprite>();
        btnBaseAwardBtn = baseTrans.FindChild("awardBtn").GetComponent<ExButton>();
        btnBaseAwardBtn.onClick.Add(new EventDelegate(onBaseAwardBtn));
        btnBaseIncompleteBtn = baseTrans.FindChild("incompleteBtn").GetComponent<ExButton>();
        btnBaseIncompleteBtn.onClick.Add(new EventDelegate(onBaseIncompleteBtn));

        btnAwardAll = goMainPanel.transform.FindChild("btnAwardAll").GetComponent<ExButton>();
        btnAwardAll.onClick.Add(new EventDelegate(onBtnAwardAll));
        txtAward = btnAwardAll.transform.FindChild("Label").GetComponent<UILabel>();

        //Road
        Transform roadTrans = goMainPanel.transform.FindChild("Road");
        btnLeft = roadTrans.FindChild("leftBtn").GetComponent<ExButton>();
        btnLeft.onClick.Add(new EventDelegate(OnLeft));
        btnRight = roadTrans.FindChild("rightBtn").GetComponent<ExButton>();
        btnRight.onClick.Add(new EventDelegate(OnRight));
        ScrollView = roadTrans.FindChild("ScrollView").GetComponent<UIScrollView>();
        itembg = roadTrans.FindChild("ScrollView/bg").GetComponent<UISprite>();
        levelItem = roadTrans.FindChild("ScrollView/Item").gameObject;
        // The template's position is saved before it is hidden; clones made in InitRoad are
        // activated one by one.
        basePos = levelItem.transform.localPosition;
        levelItem.gameObject.SetActive(false);

        UIEventListener.Get(transform.FindChild("MainPanel/btnClose").gameObject).onClick = OnCloseClick;

        // Registering in Awake lets events that arrive before Start still be handled; ShowRoad
        // then loops over zero items because m_nRoadLevelCount is still 0.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("GrowUpRoadTaskListQuery", OnGrowUpRoadTask);
        EventDispatcher.GameWorld.Regist("GrowUpRoadTaskAward", OnGrowUpRoadTaskAward);
        EventDispatcher.GameWorld.Regist("GrowUpRoadTaskAwardInfo", OnGrowUpRoadTaskAwardInfo); 
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("GrowUpRoadTaskListQuery", OnGrowUpRoadTask);
        EventDispatcher.GameWorld.UnRegist("GrowUpRoadTaskAward", OnGrowUpRoadTaskAward);
        EventDispatcher.GameWorld.UnRegist("GrowUpRoadTaskAwardInfo", OnGrowUpRoadTaskAwardInfo);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    /// <summary>
    /// The road is built once per panel instance; later refreshes only restyle the existing items.
    /// </summary>
    void Start()
    {
        InitRoad();
    }

    void OnCloseClick(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Scrolls one item to the right by moving content left, clamped so the last item stays at the
    /// view's right edge. Example: 10 items and a 500-wide view give maxX = 1100 - 500 = 600, so
    /// from x = -550 the next click's -660 is clamped to -600.
    /// </summary>
    void OnRight()
    {
        Vector3 pos = ScrollView.transform.localPosition;
        float posX = pos.x - ROAD_ITEM_WIDTH;
        float maxX = m_nRoadLevelCount * ROAD_ITEM_WIDTH - ScrollView.panel.GetViewSize().x;
        if (posX < -maxX)
        {
            posX = -maxX;
        }
        pos = new Vector3(posX, pos.y);
        MoveRoad(pos);
    }
    /// <summary>
    /// Moves content right by one item width, with x capped at 0.
    /// </summary>
    void OnLeft()
    {
        Vector3 pos = ScrollView.transform.localPosition;
        float posX = pos.x + ROAD_ITEM_WIDTH;
        if (posX > 0)
        {
            posX = 0;
        }
        pos = new Vector3(posX, pos.y);
        MoveRoad(pos);
    }
    
    /// <summary>
    /// Reuses the SpringPanel already on the scroll view or adds one. Setting its target and
    /// enabling it makes NGUI animate the panel's local position toward pos instead of jumping
    /// there.
    /// </summary>
    void MoveRoad(Vector3 pos)
    {
        SpringPanel springPanel = ScrollView.transform.GetComponent<SpringPanel>();
        if(springPanel == null)
        {
            springPanel = ScrollView.gameObject.AddComponent<SpringPanel>();
        }
        springPanel.target = pos;
        springPanel.enabled = true;
    }

    /// <summary>
    /// Closes this panel when any other panel is shown, except itself, the item info panel and the
    /// common award panel, which may appear over it.
    /// </summary>
    object OnShowUIEvent(params object[] objs)
    {
        int id = EventDispatcher.GetParamValue<int>(0, objs);
        if (id == CUIIDDefine.UI_GROW_UP_ROAD_PANEL || id == CUIIDDefine.UI_ITEM_INFO_PANEL || id == CUIIDDefine.UI_COMM_AWARD_PANEL)
            return null;
        CUIManager.singleton.PopUIPanel(gameObject);
        return null;
    }

    /// <summary>
    /// Only this panel's own load triggers the query; the reply comes back as the
    /// GrowUpRoadTaskListQuery event handled below.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int id = EventDispatcher.GetParamValue<int>(0, objs);
        if (id != CUIIDDefine.UI_GROW_UP_ROAD_PANEL)
            return null;
        CData.taskData.QueryTaskList(CTaskTemplateConfig.TASK_TYPE_GROW);
        return null;
    }

    /// <summary>
    /// If there is no current task the panel is left as it is and not activated. Otherwise the
    /// selection resets to the award task, dropping any road item the player had clicked, and
    /// everything is redrawn.
    /// </summary>
    object OnGrowUpRoadTask(params object[] objs)
    {
        m_curDoTaskData = CData.taskData.GetCurGrowUpRoadTask();
        m_curAwardTaskData = CData.taskData.GetAwardGrowUpRoadTask();
        if (m_curDoTaskData == null)
            return null;

        m_nCurShowTaskID = m_curAwardTaskData.nTaskTemplateID;
        
        UpdateUI();
        gameObject.SetActive(true);
        return null;
    }

    /// <summary>
    /// After a claim, the list is queried again so OnGrowUpRoadTask redraws with the claimed state.
    /// </summary>
    object OnGrowUpRoadTaskAward(params object[] objs)
    {
        CData.taskData.QueryTaskList(CTaskTemplateConfig.TASK_TYPE_GROW);
        return null;
    }

    /// <summary>
    /// Merges this event's awards into m_dicAward by type. Example: with an expected count of 2,
    /// {5:100} then {5:50, 7:1} give {5:150, 7:1}. On the second arrival the counter resets to 0
    /// and the merged set is shown. The dictionary is cleared only in onBtnAwardAll, before the
    /// request.
    /// </summary>
    object OnGrowUpRoadTaskAwardInfo(params object[] objs)
    {
        List<AwardInfo> AwardInfoList = EventDispatcher.GetParamValue<List<AwardInfo>>(0, objs);
        for(int i=0; i< AwardInfoList.Count ;i++)
        {
            if(m_dicAward.ContainsKey(AwardInfoList[i].awardTypeID))
            {
                m_dicAward[AwardInfoList[i].awardTypeID] += AwardInfoList[i].awardValue;
            }
            else
            {
                m_dicAward.Add(AwardInfoList[i].awardTypeID, AwardInfoList[i].awardValue);
            }
        }
        m_nCurAwardCount++;
        if (m_nMaxAwardCount == m_nCurAwardCount)
        {
            m_nCurAwardCount = 0;
            ShowGetAward();
        }
        return null;
    }

    
    /// <summary>
    /// If there is no config list or no award task, it returns before creating any items. A
    /// template ID of 0 falls back to the first config as the selection. The background spans the
    /// item centres plus 20, e.g. 10 items give 9 * 110 + 20 = 1010.
    /// </summary>
    void InitRoad()
    {
        List<CTaskTemplateUnitConfig> taskConfigList = CConfig.Task.GetTaskByTaskType(CTaskTemplateConfig.TASK_TYPE_GROW);
        if (taskConfigList == null)
            return;

        m_curAwardTaskData = CData.taskData.GetAwardGrowUpRoadTask();
        if (m_curAwardTaskData == null)
            return;
        m_nCurShowTaskID = m_curAwardTaskData.nTaskTemplateID;

        if(m_nCurShowTaskID == 0)
        {
            m_nCurShowTaskID = taskConfigList[0].nID;
        }

        m_nRoadLevelCount = taskConfigList.Count;
        itembg.width = (m_nRoadLevelCount - 1) * ROAD_ITEM_WIDTH + 20;
        for (int i = 0; i < m_nRoadLevelCount; i++)
        {
            GameObject go = NGUITools.AddChild(ScrollView.gameObject, levelItem);
            go.SetActive(true);
            go.transform.localPosition = new Vector3(basePos.x + i * ROAD_ITEM_WIDTH, basePos.y);
            ExButton btn = go.GetComponent<ExButton>();
            // Every item starts gray; ShowRoad later ungrays the ones reached.
            btn.isGrayModel = true;
            UIEventListener.Get(go).onClick = onRoadItem;
            m_itemList.Add(go.transform);

            UILabel labID = go.transform.FindChild("id").GetComponent<UILabel>();
            // The task template ID lives only in this label's text; ShowRoad and onRoadItem read
            // it back with int.Parse, so the label must keep a plain integer.
            labID.text = taskConfigList[i].nID.ToString();
            UILabel labLevel = go.transform.FindChild("level").GetComponent<UILabel>();
            // The level text is the localized "comm_level_city" format filled with the config's
            // nTriggerTask2.
            labLevel.text = string.Format(CConfig.CString.GetStr("comm_level_city"), taskConfigList[i].nTriggerTask2);
            GameObject select = go.transform.FindChild("select").gameObject;
            select.SetActive(false);
            if (taskConfigList[i].nID == m_nCurShowTaskID)
                select.SetActive(true);
            else
                select.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the merged totals into a list in dictionary enumeration order and opens the shared
    /// award panel with no title string.
    /// </summary>
    void ShowGetAward()
    {
        List<AwardInfo> _awardInfoList = new List<AwardInfo>();
        foreach (KeyValuePair<int, int> kvp in m_dicAward)
        {
            AwardInfo _awardInfo = new AwardInfo();
            _awardInfo.awardTypeID = kvp.Key;
            _awardInfo.awardValue = kvp.Value;
            _awardInfoList.Add(_awardInfo);
        }
        CUIPanelContral.ShowAwardPanelByCustom(_awardInfoList, string.Empty);
    }

    /// <summary>
    /// Restyles each item from its live task data; items without data are skipped and keep whatever
    /// state they had. Ungraying happens only for finished tasks at or before the current step, and
    /// this method never sets gray back.
    /// </summary>
    void ShowRoad()
    {
        for (int i = 0; i < m_nRoadLevelCount; i++)
        {
            UILabel labID = m_itemList[i].FindChild("id").GetComponent<UILabel>();
            int nTaskTemplateID = int.Parse(labID.text);
            CTaskUnitData roadTaskData = CData.taskData.GetGrowUpRoadTask(nTaskTemplateID);
            if (roadTaskData == null)
                continue;
            ExButton btn = m_itemList[i].GetComponent<ExButton>();
            if (roadTaskData.isFinish && roadTaskData.nStep <= m_curDoTaskData.nStep)
            {
                btn.isGrayModel = false;
            }
            UISprite itemImg = m_itemList[i].GetComponent<UISprite>();
            // An odd nData3 (see isAwardBase) marks the base award as claimed, shown as an opened
            // box.
            if (isAwardBase(roadTaskData))
            {
                itemImg.spriteName = "boxOpen";
            }
            UISprite progress = m_itemList[i].FindChild("progress").GetComponent<UISprite>();
            // Strictly earlier finished steps show the progress sprite; the current step does not,
            // even when finished.
            if (roadTaskData.isFinish && roadTaskData.nStep < m_curDoTaskData.nStep)
            {
                progress.gameObject.SetActive(true);
            }
            else
            {
                progress.gameObject.SetActive(false);
            }

            GameObject select = m_itemList[i].FindChild("select").gameObject;
            if (roadTaskData.nTaskTemplateID == m_nCurShowTaskID)
                select.SetActive(true);
            else
                select.SetActive(false);
        }
    }

    /// <summary>
    /// Click handler set on every road item in InitRoad. It clears the select mark on all other
    /// items, marks the clicked one, reads its task ID from the label and redraws for that task.
    /// </summary>
    void onRoadItem(GameObject go)
    {
        for (int i = 0; i < m_nRoadLevelCount; i++)
        {
            if (m_itemList[i].gameObject != go)
            {
                GameObject nonSelect = m_itemList[i].transform.FindChild("select").gameObject;
                nonSelect.SetActive(false);
            }
            else
            {
                GameObject select = m_itemList[i].transform.FindChild("select").gameObject;
                select.SetActive(true);
                UILabel labID = go.transform.FindChild("id").GetComponent<UILabel>();
                m_nCurShowTaskID = int.Parse(labID.text);
                UpdateUI();
            }
        }
    }

    /// <summary>
    /// Shows the task's description and progress from the config. When there is no live data for
    /// the task, a fresh CTaskUnitData supplies the current value. The bracketed hex codes are NGUI
    /// colour tags. Example: current 3 and required 5 give "(3/5)" and a bar value of 0.6.
    /// </summary>
    void ShowTarget()
    {
        CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(m_nCurShowTaskID);
        if (taskConfig == null)
            return;
        CTaskUnitData curShowTask = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        if (curShowTask == null)
        {
            curShowTask = new CTaskUnitData();
        }
        string title = "[5fd1ff]" + taskConfig.strDesc;
        title += "[ffd97d](" + curShowTask.nData2.ToString() + "/" + taskConfig.nData2.ToString() + ")";
        txtTitleTarget.text = title;
        targetProgressBar.value = (float)curShowTask.nData2 / (float)taskConfig.nData2;
    }

    /// <summary>
    /// Sends the player to another panel chosen by the shown task's require type, via
    /// Utils.JumpPanel. Require types not listed here do nothing, and so does a task with no live
    /// data.
    /// </summary>
    void onGoBtn()
    {
        CTaskUnitData taskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        if (taskData == null)
            return;
        switch (taskData.nRequireType)
        {
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GENERALS_QUALITY:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GENERALS_STAR:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GENERALSFATE:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GENERALS_LEV:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GENERALS_RANK:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_ITEM_STRENGTH:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_ITEM_QUALITY:
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_ITEM_STAR:
                Utils.JumpPanel(9, 0);
                break;
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_GOD_HEART:
                Utils.JumpPanel(11, 0);
                break;
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_LUCKY_DRAW_GENERALS:
                Utils.JumpPanel(1, 0);
                break;
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_ITEM_DRAW:
                Utils.JumpPanel(2, 0);
                break;
            case (int)CTaskTemplateConfig.ACHIEVE_REQUIRE_TYPE.GROW_TASK_REQUIRE_TYPE_TITLE:
                Utils.JumpPanel(202, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Every step reads m_nCurShowTaskID. ShowRoad, UpdateBtnAward and ShowLimitAward also read
    /// m_curDoTaskData.nStep, so that must be set first.
    /// </summary>
    void UpdateUI()
    {
        ShowRoad();
        ShowTarget();
        ShowBaseAward();
        ShowLimitAward();
        UpdateBtnAward();
    }

    /// <summary>
    /// Tasks beyond the current step are treated as blank, so they show as not finished. The states
    /// are: finished and unclaimed gives an enabled, colour button with the receive text. Finished
    /// with the base claimed gives a gray button and sets isHaveAward. Unfinished gives a gray
    /// button. Gray is what onBtnAwardAll checks before claiming.
    /// </summary>
    void UpdateBtnAward()
    {
        CTaskUnitData taskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        if (taskData == null || taskData.nStep > m_curDoTaskData.nStep)
        {
            taskData = new CTaskUnitData();
        }

        isHaveAward = false;
        if(taskData.isFinish)
        {
            btnAwardAll.isEnabled = true;
            btnAwardAll.isGrayModel = false;
            txtAward.text = CConfig.CString.FormatStr("vip_gift_shop_item_receive");
            if (isAwardBase(taskData))
            {
                btnAwardAll.isGrayModel = true;
                isHaveAward = true;
                txtAward.text = CConfig.CString.FormatStr("peerage_buff_get");
            }
        }
        else
        {
            btnAwardAll.isGrayModel = true;
            txtAward.text = CConfig.CString.FormatStr("vip_gift_shop_item_receive");
        }
    }

    /// <summary>
    /// Fills the three limit slots from award0..2 of the config; with no config it returns and the
    /// slots keep their previous data. The timer shows nothing once the task is finished with
    /// nData4 == 1. It shows the over-time label once a nonzero completion time has passed. With a
    /// nonzero future time it counts down the difference, e.g. completion 1000 at server time 940
    /// counts 60. A zero time hides the timer.
    /// </summary>
    void ShowLimitAward()
    {
        CAwardUnitConfig limitConfig = CConfig.Award.GetUniqueAwardByTypeID(LIMIT_AWARD_TYPE_ID, m_nCurShowTaskID);
        if (limitConfig == null)
            return;

        AwardInfo data1 = new AwardInfo();
        data1.awardTypeID = limitConfig.award0;
        data1.awardValue = limitConfig.awardValue0;
        goLimitItem1.SetData(data1, true, false, false, false);

        AwardInfo data2 = new AwardInfo();
        data2.awardTypeID = limitConfig.award1;
        data2.awardValue = limitConfig.awardValue1;
        goLimitItem2.SetData(data2, true, false, false, false);

        AwardInfo data3 = new AwardInfo();
        data3.awardTypeID = limitConfig.award2;
        data3.awardValue = limitConfig.awardValue2;
        goLimitItem3.SetData(data3, true, false, false, false);

        CTaskUnitData limitTaskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        if (limitTaskData == null || limitTaskData.nStep > m_curDoTaskData.nStep)
        {
            limitTaskData = new CTaskUnitData();
        }
        if(limitTaskData.isFinish && limitTaskData.nData4 == 1)
        {
            txtLimitTime.gameObject.SetActive(false);
        }
        else
        {
            if(limitTaskData.nCompleteTime != 0 && limitTaskData.nCompleteTime < Utils.GetServerTimeStamp())
            {
                txtLimitTime.gameObject.SetActive(false);
                txtOverTime.gameObject.SetActive(true);
            }
            else
            {
                if (limitTaskData.nCompleteTime != 0)
                {
                    txtLimitTime.gameObject.SetActive(true);
                    string format = m_strLimitTime;
                    int time = limitTaskData.nCompleteTime - Utils.GetServerTimeStamp();
                    txtLimitTime.text = format;
                    leftTime.SetValue(time, true);
                }
                else
                {
                    txtLimitTime.gameObject.SetActive(false);
                }
                txtOverTime.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Requests the limit award for the shown task's live taskID.
    /// </summary>
    void onLimitAwardBtn()
    {
        CTaskUnitData taskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        CData.taskData.AwardGrowUpRoadLimit(taskData.taskID);
    }

    void onLimitIncompleteBtn()
    {

    }

    /// <summary>
    /// A gray button only shows a tip: already received if isHaveAward, otherwise cannot receive.
    /// Otherwise it expects one award-info event, or two when nData4 == 1, and resets the
    /// accumulator before requesting. This lets OnGrowUpRoadTaskAwardInfo merge only this claim's
    /// results.
    /// </summary>
    void onBtnAwardAll()
    {
        if(btnAwardAll.isGrayModel)
        {
            if(isHaveAward)
            {
                CUIPanelContral.ShowTipByKey("peerage_buff_get");
            }
            else
            {
                CUIPanelContral.ShowTipByKey("city_task_cannot_receive_reward");
            }
            return;
        }
        CTaskUnitData taskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        m_nMaxAwardCount = 1;
        if (taskData.nData4 == 1)
            m_nMaxAwardCount = 2;

        m_dicAward.Clear();
        m_nCurAwardCount = 0;
        CData.taskData.AwardGrowUpRoadBase(taskData.taskID);
    }

    /// <summary>
    /// Fills the three base slots from award0..2 of the config for the shown task; with no config
    /// the slots keep their previous data.
    /// </summary>
    void ShowBaseAward()
    {
        CAwardUnitConfig baseConfig = CConfig.Award.GetUniqueAwardByTypeID(BASE_AWARD_TYPE_ID, m_nCurShowTaskID);
        if (baseConfig == null)
            return;

        AwardInfo data1 = new AwardInfo();
        data1.awardTypeID = baseConfig.award0;
        data1.awardValue = baseConfig.awardValue0;
        goBaseItem1.SetData(data1, true, false, false, false);

        AwardInfo data2 = new AwardInfo();
        data2.awardTypeID = baseConfig.award1;
        data2.awardValue = baseConfig.awardValue1;
        goBaseItem2.SetData(data2, true, false, false, false);

        AwardInfo data3 = new AwardInfo();
        data3.awardTypeID = baseConfig.award2;
        data3.awardValue = baseConfig.awardValue2;
        goBaseItem3.SetData(data3, true, false, false, false);
    }
    
    /// <summary>
    /// Requests the base award directly; unlike onBtnAwardAll, it leaves m_dicAward and the
    /// expected count as they are.
    /// </summary>
    void onBaseAwardBtn()
    {
        CTaskUnitData taskData = CData.taskData.GetGrowUpRoadTask(m_nCurShowTaskID);
        CData.taskData.AwardGrowUpRoadBase(taskData.taskID);
    }

    void onBaseIncompleteBtn()
    {

    }

    /// <summary>
    /// Reads the low bit of nData3 as the base award's claimed flag: 3 gives true, 2 gives false.
    /// </summary>
    bool isAwardBase(CTaskUnitData task)
    {
        int result = task.nData3 % 2;
        if (result == 1)
            return true;
        else
            return false;
    }

    bool isAwardLimit(CTaskUnitData task)
    {
        int result = task.nData3 / 2;
        if (result == 1 && task.nData4 == 1)
            return true;
        else
            return false;
    }
}
