/*
 * Shows one reward tier of an activity as a row: a title, a progress text, up to seven reward
 * icons, and either a free claim button or a paid one with a cost and an optional discount label.
 * Awake finds the child widgets and clones the hidden template cell into a horizontal row of
 * slots. UpdateUI must run afterwards: it copies the ids and thresholds from the activity and
 * award configs, fills the slots and the fee, and then calls UpdateAwardState. UpdateAwardState
 * works out whether the tier is claimed or reachable, and both click handlers read those flags
 * before sending QueryActiveAward.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 6类型 充值抽奖
/// </summary>
public class OperateActivePanelSubLayoutItem6 : MonoBehaviour {

    /// <summary>
    /// 显示的奖励最大数量
    /// </summary>
    const int MAX_AWARD_ITEM_AMOUNT = 7;

    /// <summary>
    /// 奖励显示的宽度
    /// </summary>
    const int AWARD_ITEM_WIDTH = 75;

    /// <summary>
    /// 活动标题
    /// </summary>
    UILabel lblTitle;

    /// <summary>
    /// 活动进度
    /// </summary>
    UILabel lblProcess;

    /// <summary>
    /// 完成状态
    /// </summary>
    ExDragButton goSuccessFlag;

    /// <summary>
    /// 奖励列表
    /// </summary>
    List<CommonAward> awardList = new List<CommonAward>();

    /// <summary>
    /// 奖励层
    /// </summary>
    GameObject goAwardLayer;

    /// <summary>
    /// 奖励列表cell
    /// </summary>
    GameObject goAwardCell;

    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    ExButton btnAward;

    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    ExButton btnAwardFee;

    //元宝消耗
    UILabel lblAwardFee;

    //折扣标记
    UILabel labelDiscount;

    /// <summary>
    /// 底线
    /// </summary>
    GameObject goBGLine;

    /// <summary>
    /// 是否领取奖励
    /// </summary>
    bool bGetAward;

    //条件已达到
    bool bCanGetAward;
    //活动ID
    int nActiveID;
    /// <summary>
    /// Award config data0: the key checked by IsAward, sent with QueryActiveAward and used for the
    /// fee lookup.
    /// </summary>
    int nActiveData0;

    /// <summary>
    /// Award config data1: the threshold passed to IsCanAward and shown in the title and progress
    /// texts.
    /// </summary>
    int nActiveData1;

    /// <summary>
    /// Emoney cost of the paid button; stays 0 when no fee config is found.
    /// </summary>
    int nFee;
    /// <summary>
    /// 0 selects the free button btnAward; any other value selects btnAwardFee and triggers the fee
    /// lookup.
    /// </summary>
    int nDrawType;

    //活动数据
    CActiveUnitData m_data = new CActiveUnitData();
    /// <summary>
    /// Kept so that OnEnable can apply the visibility if bActive was set before the widget was
    /// found.
    /// </summary>
    private bool m_bActive = true;

    //透明度由外部进行控制节点
    UIWidget m_widget;
    /// <summary>
    /// The widget lookup is retried on every enable while it is still null. The row stays active
    /// and only turns transparent (alpha 0) when bActive is false.
    /// </summary>
    private void OnEnable()
    {
        if (m_widget == null)
        {
            Utils.AttachComponentByPath(ref m_widget, transform, null, false, true);
        }
        if (null != m_widget)
        {
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }
    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            // The alpha only changes here if the widget is already attached; otherwise the stored
            // value is applied on the next OnEnable.
            m_bActive = value;
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Every child looked up with FindChild must exist, because GetComponent on a missing (null)
    /// Transform throws. Only sprBackground is optional.
    /// </summary>
    void Awake()
    {
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        lblProcess = transform.FindChild("txtProcess").GetComponent<UILabel>();

        goSuccessFlag = transform.FindChild("btnHaveAward").GetComponent<ExDragButton>();
        // The claimed marker is a button only so that tapping it shows a tip.
        goSuccessFlag.onClickEvent = delegate() { CUIPanelContral.ShowTipByKey("str_active_get_text1"); };
        goSuccessFlag.gameObject.SetActive(false);

        goAwardLayer = transform.FindChild("AwardList").gameObject;
        goAwardCell = goAwardLayer.transform.FindChild("UICommonAward").gameObject;
        // The template is hidden, and its clones copy that inactive state, so slots stay hidden
        // until UpdateUI turns on the ones in use.
        goAwardCell.SetActive(false);

        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));

        btnAwardFee = transform.FindChild("btnAwardFee").GetComponent<ExButton>();
        btnAwardFee.onClick.Add(new EventDelegate(OnBtnAwardFeeClickEvent));
        lblAwardFee = btnAwardFee.transform.Find("fee").GetComponent<UILabel>();
        //折扣
        labelDiscount = Utils.FindChildComponentByPath<UILabel>(gameObject, "discount", true);
        labelDiscount.gameObject.SetActive(false);

        Transform goLine = transform.FindChild("sprBackground");
        if (goLine != null)
        {
            goBGLine = goLine.gameObject;
        }
        //初始化奖励控件
        Vector3 v = goAwardCell.transform.localPosition;
        // Slot i sits at the template x plus i * 75, so slot 3 is 225 units to the right. Clones
        // without a CommonAward are skipped, so awardList can hold fewer than seven entries.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            CommonAward commonAward = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<CommonAward>();
            if (commonAward != null)
            {
                commonAward.transform.localScale = goAwardCell.transform.localScale;
                commonAward.transform.localPosition = new Vector3(v.x + i * AWARD_ITEM_WIDTH, v.y, v.z);
                awardList.Add(commonAward);
            }
        }
    }

    /// <summary>
    /// 设置底线
    /// </summary>
    public bool showEndLine
    {
        set
        {
            // The setter has no effect when the row has no sprBackground child.
            if (goBGLine != null)
            {
                goBGLine.SetActive(value);
            }
        }
    }

    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {

        // If any argument is null, nothing is changed and the row keeps its previous tier.
        if (active != null && activityType != null && awardConfig != null)
        {
            m_data = active;
            nActiveID = active.nActiveID;
            nActiveData0 = awardConfig.data0;
            nActiveData1 = awardConfig.data1;
            nDrawType = activityType.nDrawType;

            //活动标题
            int nActiveTypeID = active.nActiveTypeID;

            // strDesc is used as a format string, with data1 filled in as {0}.
            lblTitle.text = string.Format(activityType.strDesc, nActiveData1);
            //活动数值
            int nValue = active.nData;
            lblProcess.gameObject.SetActive(true);
            // The current value nData is shown against the threshold data1.
            lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nValue.ToString(), nActiveData1.ToString());

            //领取奖励
            List<AwardInfo> awardInfoList = awardConfig.GetAwardList(false);
            // Award entries beyond the slot count are not shown, and unused slots are hidden. For
            // example, with 3 entries slots 0 to 2 are shown and slots 3 to 6 are hidden.
            for (int i = 0; i < awardList.Count; ++i)
            {
                if (i < awardInfoList.Count)
                {
                    awardList[i].gameObject.SetActive(true);
                    awardList[i].InitAward(awardInfoList[i].awardTypeID, awardInfoList[i].awardValue, false, false);
                    int effectID = CConfig.ItemEffect.GetEffectByItemTypeID(awardInfoList[i].awardTypeID);
                    awardList[i].SetIconEffect(effectID);
                }
                else
                {
                    awardList[i].gameObject.SetActive(false);
                }
            }

            //每次刷新的进度清除
            labelDiscount.gameObject.SetActive(false);
            nFee = 0;
            lblAwardFee.text = string.Empty;
            //次数类型
            if (activityType.nDrawType != 0)
            {
                //根据抽奖方式
                //读取排行榜抽奖费用
                CActivityAwardReqUnitConfig unit = CConfig.ActivityAwardReq.FindConfigByAwardReqType(nDrawType, awardConfig.data0);
                if (unit != null)
                {
                    nFee = unit.nEmoneyCost;
                    lblAwardFee.text = nFee.ToString();
                    // A nonzero original cost turns on the discount label and shows that original
                    // price.
                    if (unit.nOriginalEmoneyCost != 0)
                    {
                        labelDiscount.gameObject.SetActive(true);
                        labelDiscount.text = CConfig.CString.FormatStr("active_layout_discount", unit.nOriginalEmoneyCost);
                    }
                }
            }
            // This must come last, because it reads m_data, nActiveData0, nActiveData1 and
            // nDrawType as set above.
            UpdateAwardState();
        }
    }
    /// <summary>
    /// 判读是否有奖励可领取
    /// </summary>
    void OnBtnAwardClickEvent()
    {
        // A request is sent only when the tier is unclaimed and reachable. An unreachable tier
        // shows a tip, and an already claimed tier does nothing.
        if (!bGetAward && bCanGetAward)
        {
            CData.active.QueryActiveAward(nActiveID, nActiveData0);
        }
        else if(!bCanGetAward)
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text2");
        }
    }

    /// <summary>
    /// Unlike the free button, this shows no tip when the tier is unreachable. If the player's
    /// emoney is below nFee, it opens the pay tips and sends nothing. The request itself carries
    /// only the activity id and data0.
    /// </summary>
    void OnBtnAwardFeeClickEvent()
    {
        if (!bGetAward && bCanGetAward)
        {
            if (CData.playerInfo.nEMoney < nFee)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }
            CData.active.QueryActiveAward(nActiveID, nActiveData0);
        }
    }

    public void UpdateAwardState()
    {
        //刷新表现形式
        bCanGetAward = false;
        // Both flags start false, so a null unit leaves the tier unclaimed and unreachable.
        bGetAward = false;
        CActiveUnitData unit = m_data;
        if (unit != null)
        {
            bCanGetAward = unit.IsCanAward(nActiveData1);
            bGetAward = unit.IsAward(nActiveData0);
        }

        // A claimed tier shows only the marker and hides the progress text and both buttons.
        if (bGetAward)
        {
            goSuccessFlag.gameObject.SetActive(true);
            lblProcess.gameObject.SetActive(false);
            btnAward.gameObject.SetActive(false);
            btnAwardFee.gameObject.SetActive(false);

        }
        else
        {
            goSuccessFlag.gameObject.SetActive(false);
            lblProcess.gameObject.SetActive(true);
            // An unreachable tier keeps its button visible but grayed. Exactly one of the two
            // buttons is shown, chosen by nDrawType.
            btnAward.isGrayModel = !bCanGetAward;
            btnAwardFee.isGrayModel = !bCanGetAward;
            btnAward.gameObject.SetActive(nDrawType == 0);
            btnAwardFee.gameObject.SetActive(nDrawType != 0);
        }
    }
    public void UpdateEffect(bool bShow)
    {
        // Effects are toggled on every slot, including hidden ones.
        for (int i = 0; i < awardList.Count; ++i)
        {
            awardList[i].SetEffectVisible(bShow);
        }
    }
}
