/*
 * Shows one task-driven reward row: the title and progress come from a CTaskUnitData, the icons
 * from an award config. Awake caches the child widgets and clones the inactive item template into
 * up to seven icon slots. UpdateUI stores the task and fills the title and icons. UpdateAwardState
 * then uses the task's finished and rewarded flags to choose among the claimed marker, the claim
 * button and the goto button. Claiming sends a task-complete query for the task id. Goto opens a
 * panel or runs a callback registered for the task's require type.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActivePanelSubLayoutItem45 : MonoBehaviour
{
    
    //最大展示的奖励数量
    private const int MAX_AWARD_ITEM_AMOUNT = 7;
    //奖品格子之间的间距
    private const int AWARD_ITEM_WIDTH = 75;

    //活动标题
    UILabel lblTitle;

    //事件标题
    UILabel lblProcess;
    //领取成功标识
    ExDragButton goSuccessFlag;
    //奖品列表容器
    GameObject goAwardLayer;
    /// <summary>
    /// Deactivated in Awake and used only as the clone source for the icon slots.
    /// </summary>
    GameObject goAwardCell;
    
    //领取按钮
    ExButton btnAward;
    //前往按钮
    ExButton btnGoto;

    //底部虚线
    GameObject goBGLine;

    /// <summary>
    /// Fixed pool of icon slots built in Awake; UpdateUI refills and toggles them by index.
    /// </summary>
    List<ItemIconObject> awardList = new List<ItemIconObject>();
    
    bool bGetAward = false;
    bool bCanGetAward = false;


    /// <summary>
    /// Set by UpdateUI. Until then UpdateAwardState returns early and leaves the flags false.
    /// </summary>
    CTaskUnitData m_taskData;

    //============================================================================================================

    private bool m_bActive = true;
    
    //是否可用
    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            m_bActive = value;

            // Alpha hides the row while keeping its layout slot. The value is reapplied in
            // OnEnable if the widget was not yet found.
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }
    
    void OnEnable()
    {
        // Finds the widget on first enable, then applies the stored bActive flag.
        if (m_widget == null)
        {
            Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform, null, false, true);
        }

        if (m_widget != null)
        {
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }

    private UIWidget m_widget;

    // Use this for initialization
    void Awake()
    {
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        lblProcess = transform.FindChild("txtProcess").GetComponent<UILabel>();
        goSuccessFlag = transform.FindChild("btnHaveAward").GetComponent<ExDragButton>();
        goSuccessFlag.onClickEvent = delegate() { CUIPanelContral.ShowTipByKey("str_active_get_text1"); };

        goSuccessFlag.gameObject.SetActive(false);

        //奖品列表容器
        goAwardLayer = transform.FindChild("AwardList").gameObject;

        //奖品模板
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;

        // Clones copy the template's inactive state, so slots stay hidden until UpdateUI fills
        // them.
        goAwardCell.SetActive(false);

        //领取按钮
        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));

        btnGoto = transform.FindChild("btnGoto").GetComponent<ExButton>();
        // The goto button is bound to OnBtnAwardFeeClickEvent, which performs the jump.
        btnGoto.onClick.Add(new EventDelegate(OnBtnAwardFeeClickEvent));

        //底部虚线
        Transform trAlertBG = this.transform.FindChild("sprBackground");
        if (trAlertBG != null)
        {
            goBGLine = trAlertBG.gameObject;
        }

        //初始化奖励
        Vector3 pos = goAwardCell.transform.localPosition;
        // Slot i is placed i * AWARD_ITEM_WIDTH right of the template, so slot 2 is at template x
        // + 150.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            ItemIconObject iconObject = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<ItemIconObject>();
            if (iconObject != null)
            {
                iconObject.transform.localScale = goAwardCell.transform.localScale;
                iconObject.transform.localPosition = new Vector3(pos.x + i * AWARD_ITEM_WIDTH, pos.y, pos.z);

                awardList.Add(iconObject);
            }
        }
    }

    //是否显示底部虚线
    public bool showEndLine
    {
        set
        {
            if (goBGLine != null)
            {
                goBGLine.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Returns without changes when any argument is null. The task supplies the title text; the
    /// award config supplies only the icons.
    /// </summary>
    public void UpdateUI(CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig, CTaskUnitData taskData)
    {
        if (activityType == null)
        {
            return;
        }

        if (awardConfig == null)
        {
            return;
        }

        if (taskData == null)
        {
            return;
        }

        m_taskData = taskData;

        //活动标题
        lblTitle.text = m_taskData.strDesc;

        lblProcess.gameObject.SetActive(true);
        //奖品
        List<AwardInfo> awards = awardConfig.GetAwardList(false);

        // With 4 awards, slots 0 to 3 show and slots 4 to 6 hide. Extra awards beyond the slot
        // count are dropped.
        for (int i = 0; i < awardList.Count; i++)
        {
            if (i < awards.Count)
            {
                awardList[i].gameObject.SetActive(true);
                awardList[i].SetData(awards[i].awardTypeID, 0, awards[i].awardValue, false, false);

                int nEffectID = CConfig.ItemEffect.GetEffectByItemTypeID(awards[i].awardTypeID);
                awardList[i].SetIconEffect(nEffectID, false);
            }
            else
            {
                awardList[i].gameObject.SetActive(false);
            }
        }

        // Sets the button, marker and progress text from the task just stored.
        UpdateAwardState();
    }

    void OnBtnAwardClickEvent()
    {
        // A finished but already rewarded task ignores the click; the tip shows only when the task
        // is unfinished.
        if (!bGetAward && bCanGetAward)//达成条件可以领取
        {
            CData.taskData.CompleteTaskQuery(m_taskData.taskID);
        }
        else if (!bCanGetAward)
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text2");
        }
    }

    void OnBtnAwardFeeClickEvent()
    {
        CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(m_taskData.nTaskTemplateID);

        // Jumps only when the task template exists and its task type is in TaskSpecificTimeSet;
        // otherwise the click does nothing.
        if (config == null || !CTaskTemplateConfig.TaskSpecificTimeSet.Contains(config.nTaskType))
        {
            return;
        }

        JumpTo(m_taskData.nRequireType);    
    }

    void JumpTo(int requireType)
    {
        // Legion war tasks open the legion menu with the task's nData1. Other require types run
        // the callback registered in jumpToActionDic, and nothing happens when none is registered.
        if (requireType == (int)ETaskCompleteType.LegionWar)
        {
            Utils.JumpPanel((int)Utils.EOperateMenuType.Operate_Legion, m_taskData.nData1);
        }
        else
        {
            EventDelegate.Callback callback;

            if (CData.taskData.jumpToActionDic.TryGetValue(requireType, out callback))
            {
                callback();
            }
        }
        
    }

    void UpdateAwardState()
    {
        if (m_taskData == null)
        {
            return;
        }

        //达成条件可以领取
        bCanGetAward = m_taskData.isFinish;

        bGetAward = m_taskData.isGetReward;

        // Finished tasks show the marker if rewarded or the claim button if not. The progress
        // label is hidden only in the rewarded case, although its text is still refreshed.
        if (bCanGetAward)
        {
            if (bGetAward)
            {
                goSuccessFlag.gameObject.SetActive(true);
                btnGoto.gameObject.SetActive(false);
                btnAward.gameObject.SetActive(false);
                lblProcess.cachedGameObject.SetActive(false);
            }
            else
            {
                goSuccessFlag.gameObject.SetActive(false);
                btnAward.gameObject.SetActive(true);
                btnGoto.gameObject.SetActive(false);
                lblProcess.cachedGameObject.SetActive(true);
            }
            lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", m_taskData.nCurrCount, m_taskData.nNeedCount);
        }
        else
        {
            // Unfinished tasks show only the goto button and a gray step count; for example,
            // nCurrCount 2 and nNeedCount 5 pass "2/5" to comm_step.
            btnGoto.gameObject.SetActive(true);
            btnAward.gameObject.SetActive(false);
            goSuccessFlag.gameObject.SetActive(false);
            lblProcess.cachedGameObject.SetActive(true);

            lblProcess.text = "[747474]" + CConfig.CString.FormatStr("comm_step", m_taskData.nCurrCount.ToString() + "/" + m_taskData.nNeedCount);
        }
    }

    public void UpdateEffect(bool bShow)
    {
        // Affects every pooled slot, hidden ones included.
        for (int i = 0; i < awardList.Count; i++)
        {
            awardList[i].SetEffectVisible(bShow);
        }
    }
}
