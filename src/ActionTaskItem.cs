/*
 * Renders one task row from a CTaskUnitData. Setting data looks up the task template and fills the
 * stars, cost label, name, Go or Award button and award grid, then loads the task image. The icon
 * load either finishes at once or, when needDelayShow is set, waits for a per-instance event whose
 * handler makes the row visible and sets the done flag. The buttons turn clicks into global events
 * or task-data calls keyed by the stored task ID. OnDestroy removes the load listener.
 */
using UnityEngine;
using System.Collections.Generic;
using MyExtensionMethod;

public class ActionTaskItem : MonoBehaviour {

    private UILabel txtTaskName;        //任务名字
    //任务星级
    private List<UISprite> starList = new List<UISprite>();

    private UITexture imgTaskBG;
    //任务奖励list
    [SerializeField]
    private GameObject goAwardItemCell;
    private UIGrid m_awardGrid;
    /// <summary>
    /// Fills the award grid with ItemIcon cells from an AwardInfo list, given the grid object and
    /// goAwardItemCell.
    /// </summary>
    ComponentList<ItemIcon, AwardInfo> awardList;
    
    private GameObject goEPNeed;
    private UILabel txtEPNeed;          //[20]所需要

    private ExButton btnAward;
    private ExButton btnGo;
    private GameObject sprTaskDoneFlag; //完成任务，等待领奖flag

    /// <summary>
    /// The last icon ID loaded. The non-delayed path compares against it so it can skip reloading
    /// the same image when data is set again.
    /// </summary>
    private int m_taskIcon = 0;

    private CTaskUnitData saveData;

    public bool needDelayShow = false;

    /// <summary>
    /// Stays empty until a delayed load registers a name. OnDestroy unregisters whatever name it
    /// holds.
    /// </summary>
    private string m_iconLoadEvent = string.Empty;

    //游戏功能初始化
    private void Awake() {
        txtTaskName = transform.FindChild("txtTaskName").GetComponent<UILabel>();
        imgTaskBG = transform.FindChild("taskImage").GetComponent<UITexture>();
        goEPNeed = transform.FindChild("sprNeed").gameObject;
        txtEPNeed = goEPNeed.transform.FindChild("txtValue").GetComponent<UILabel>();
        sprTaskDoneFlag = transform.FindChild("sprDoneFlag").gameObject;
        sprTaskDoneFlag.SetActive(false);

        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(onBtnAward));
        btnAward.gameObject.SetActive(false);
        btnGo = transform.FindChild("btnGo").GetComponent<ExButton>();
        btnGo.onClick.Add(new EventDelegate(onBtnGo));
        btnGo.gameObject.SetActive(false);
        transform.FindChild("btnCancel").GetComponent<ExButton>().onClick.Add(new EventDelegate(onBtnCancelClickEvent));
        //任务完成度 星级
        for (int i = 1; i <= 5; i++) {
            string strTmpName = "StarList/Star" + i;
            UISprite m_starImg = transform.FindChild(strTmpName).GetComponent<UISprite>();
            starList.Add(m_starImg);
        }

        //任务大礼包
        m_awardGrid = transform.Find<UIGrid>("AwardList");
        awardList = new ComponentList<ItemIcon, AwardInfo>(m_awardGrid.gameObject, goAwardItemCell);
    }


    private void onBtnCancelClickEvent() {
        if (saveData != null) {
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskShowCancelPanel", saveData.taskID);
        }
    }

    void onBtnGo() {
        if (CSocialRole.controlRole != null) {
            CSocialRole.controlRole.SetLockMove(false);
        }

        CGlobalData.nowActionPanelOpenSubPage = 1;
        //自动寻路
        EventDispatcher.GameWorld.DispatchEvent("strActionTaskGo", saveData.taskID);
    }

    /// <summary>
    /// Completes the task only when the player's proactive points reach the template's nData6, the
    /// same value shown in the cost label. Otherwise it opens the buy panel. If the template is
    /// missing, the click does nothing.
    /// </summary>
    void onBtnAward() {
        CTaskTemplateUnitConfig template = CConfig.Task.GetTaskByID(saveData.nTaskTemplateID);
        if (template != null) {
            if (CData.playerInfo.nProactivePoint >= template.nData6) {
                CData.taskData.CompleteTaskQuery(saveData.taskID);
            }
            else {
                CUIPanelContral.ShowProactiveBuyPanel();
            }
        }

    }

    /// <summary>
    /// Returns true when there is no data, when a finished task's reward is already claimed, or
    /// when the template is missing. It returns false only when the template's nQuery is 1 and the
    /// reward is unclaimed. For example, an unfinished task with nQuery 1 gives false, and one with
    /// nQuery 2 gives true.
    /// </summary>
    public bool isCanUpdate {
        get {
            if (saveData != null) {
                if (saveData.isFinish && saveData.isGetReward) {
                    return true;
                }
                CTaskTemplateUnitConfig template = CConfig.Task.GetTaskByID(saveData.nTaskTemplateID);
                if (template != null) {
                    if (template.nQuery == 1 && !saveData.isGetReward) {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    //更新显示
    public CTaskUnitData data {
        set {
            saveData = value;
            if (saveData != null) {
                CTaskTemplateUnitConfig template = CConfig.Task.GetTaskByID(saveData.nTaskTemplateID);
                if (template != null) {
                    int m_nQuery = template.nQuery;
                    // Stars below index nQuery get "xx" and the rest get "xx2". With nQuery 3,
                    // stars 0 to 2 show "xx" and stars 3 and 4 show "xx2".
                    for (int i = 0; i < starList.Count; i++) {
                        if (i < m_nQuery) {
                            starList[i].spriteName = "xx";
                        }
                        else {
                            starList[i].spriteName = "xx2";
                        }
                    }

                    //任务显示
                    RegIconListener(template.nTaskIcon);

                    
                    //EP
                    goEPNeed.SetActive(true);
                    txtEPNeed.text = template.nData6.ToString();
                    
                    txtTaskName.text = CStringUtils.GetStringByQuality(template.strName, template.nQuery);

                    // Both buttons are hidden first so that at most one shows. Go shows for
                    // unfinished tasks, Award for finished tasks with an unclaimed reward, and
                    // neither once the reward is claimed.
                    btnGo.gameObject.SetActive(false);
                    btnAward.gameObject.SetActive(false);
                    //完成任务
                    if (saveData.isFinish) {
                        if (!saveData.isGetReward) {
                            btnAward.gameObject.SetActive(true);
                        }
                    } else {
                        btnGo.gameObject.SetActive(true);
                    }

                    //刷新大奖
                    CAwardUnitConfig awardTmpl = CConfig.Award.GetTaskAwardByID(template.nID);
                    if (awardTmpl != null) {
                        List<AwardInfo> m_list = awardTmpl.GetAwardList();
                        // Entries with awardTypeID 5 are left out of the grid.
                        m_list.RemoveAll(n => n.awardTypeID == 5);
                        awardList.UpdateData(m_list);
                        m_awardGrid.Reposition();
                    }
                }
            }
        }

        get {
            return saveData;
        }
    }

    /// <summary>
    /// In delayed mode it registers an event whose name includes GetInstanceID, so rows don't share
    /// a listener, and always passes that name to the loader. The done flag and visibility then
    /// wait for that event. Otherwise it reloads only when the icon ID changed and runs the handler
    /// right away.
    /// </summary>
    void RegIconListener(int taskIcon) {
        if (needDelayShow) {
            m_iconLoadEvent = Utils.FormatString("LoadUILoadIcon", "_", GetInstanceID());
            EventDispatcher.GameWorld.Regist(m_iconLoadEvent, OnIconLoadSuccessEvent);
            CResManager.singleton.LoadSpecialTaskUIRes(imgTaskBG, taskIcon, m_iconLoadEvent);
        } else {
            if (m_taskIcon != taskIcon) {
                CResManager.singleton.LoadSpecialTaskUIRes(imgTaskBG, taskIcon);
            }
        }

        if (!needDelayShow) {
            OnIconLoadSuccessEvent();
        }

        m_taskIcon = taskIcon;
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist(m_iconLoadEvent, OnIconLoadSuccessEvent);
    }

    /// <summary>
    /// Reads saveData, so it must only run after data has been set. The done flag shows for a
    /// finished task with an unclaimed reward and is hidden in every other case.
    /// </summary>
    object OnIconLoadSuccessEvent(params object[] objs) {
        this.gameObject.SetVisiable(true);
        if (saveData.isFinish) {
            sprTaskDoneFlag.SetActive(!saveData.isGetReward);
        } else {
            sprTaskDoneFlag.SetActive(false);
        }
        return null;
    }

    /// <summary>
    /// The null check lets callers use this before Awake has assigned the flag.
    /// </summary>
    public void HideEffect() {
        if (sprTaskDoneFlag != null) {
            sprTaskDoneFlag.SetActive(false);
        }
    }
}
