/*
 * Displays one reward tier as a row with a title, up to seven item icons and a free or paid claim
 * button. Unlike the progress variant, this row has no progress label. UpdateUI returns the summed
 * value of the shown award entries whose type id is 2. Awake builds the icon slots from the hidden
 * ItemPrefab template, and UpdateUI then fills the stored ids, icons and fee before calling
 * UpdateAwardState. UpdateAwardState sets the claimed and reachable flags that gate both click
 * handlers and decide which button or marker is visible.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 9类型 充值抽奖
/// </summary>
public class OperateActivePanelSubLayoutItem9 : MonoBehaviour {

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
    /// 完成状态
    /// </summary>
    ExDragButton goSuccessFlag;

    /// <summary>
    /// 奖励列表
    /// </summary>
    List<ItemIconObject> awardList = new List<ItemIconObject>();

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
    /// 是否已经领取
    /// </summary>
    bool bGetAward;

    //条件已达到
    bool bCanGetAward;
    //活动ID
    int nActiveID;
    /// <summary>
    /// Award config data0: used as the claimed-state key, the request argument and the fee lookup
    /// key.
    /// </summary>
    int nActiveData0;

    /// <summary>
    /// Award config data1: the threshold given to IsCanAward and used as {0} in the title.
    /// </summary>
    int nActiveData1;

    /// <summary>
    /// Cost compared with the player's emoney before a paid claim; it is 0 if no fee config is
    /// found.
    /// </summary>
    int nFee;
    /// <summary>
    /// A zero value shows the free button; any other value shows the paid button.
    /// </summary>
    int nDrawType;

    //活动数据
    CActiveUnitData m_data = new CActiveUnitData();
    /// <summary>
    /// Remembered so that OnEnable can apply the alpha if the widget was not yet attached when
    /// bActive was set.
    /// </summary>
    private bool m_bActive = true;

    //透明度由外部进行控制节点
    UIWidget m_widget;
    /// <summary>
    /// The row is hidden by setting alpha 0 rather than deactivating it. The widget search is
    /// retried on each enable until it is found.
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
            // If the widget is still null, only the field changes, and OnEnable applies it later.
            m_bActive = value;
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// A missing required child makes GetComponent on a null Transform throw. sprBackground alone
    /// may be absent.
    /// </summary>
    void Awake()
    {
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();

        goSuccessFlag = transform.FindChild("btnHaveAward").GetComponent<ExDragButton>();
        goSuccessFlag.onClickEvent = delegate() { CUIPanelContral.ShowTipByKey("str_active_get_text1"); };
        goSuccessFlag.gameObject.SetActive(false);

        goAwardLayer= transform.FindChild("AwardList").gameObject;
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;
        // Clones copy the template's inactive state and stay hidden until UpdateUI activates the
        // slots it fills.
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
        // Slot i is placed at template x + i * 75, so slot 6 sits 450 units right of the template.
        // Only clones carrying ItemIconObject join awardList.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            ItemIconObject commonAward = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<ItemIconObject>();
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
            // This setter does nothing when there is no sprBackground child.
            if (goBGLine != null)
            {
                goBGLine.SetActive(value);
            }
        }
    }

    public int UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        //计算元宝
        int nEmoney = 0;
        // If any argument is null, the method returns 0 and leaves the displayed tier unchanged.
        if (active != null && activityType != null && awardConfig != null)
        {
            m_data = active;
            nActiveID = active.nActiveID;
            nActiveData0 = awardConfig.data0;
            nActiveData1 = awardConfig.data1;
            nDrawType = activityType.nDrawType;

            lblTitle.text = string.Format(activityType.strDesc, nActiveData1);

            //领取奖励
            List<AwardInfo> awardInfoList = awardConfig.GetAwardList(false);
            // Only entries that fit in a slot are shown and summed. For example, type 2 entries
            // worth 100 and 50 in slots 0 and 1 return 150, and an entry past the last slot is
            // ignored.
            for (int i = 0; i < awardList.Count; ++i)
            {
                if (i < awardInfoList.Count)
                {
                    awardList[i].gameObject.SetActive(true);
                    awardList[i].SetData(awardInfoList[i].awardTypeID, 0L, awardInfoList[i].awardValue, false, false, 0, false, true);
                    int effectID = CConfig.ItemEffect.GetEffectByItemTypeID(awardInfoList[i].awardTypeID);
                    awardList[i].SetIconEffect(effectID);

                    if (awardInfoList[i].awardTypeID == 2)
                    {
                        nEmoney += awardInfoList[i].awardValue;
                    }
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
                    // The discount label appears only when an original cost is configured, and it
                    // shows that cost.
                    if (unit.nOriginalEmoneyCost != 0)
                    {
                        labelDiscount.gameObject.SetActive(true);
                        labelDiscount.text = CConfig.CString.FormatStr("active_layout_discount", unit.nOriginalEmoneyCost);
                    }
                }
            }
            // Runs after all fields are set, because it reads them to pick the button state.
            UpdateAwardState();
        }
        return nEmoney;
    }
    /// <summary>
    /// 判读是否有奖励可领取
    /// </summary>
    void OnBtnAwardClickEvent()
    {
        // A request is sent only for an unclaimed, reachable tier. An unreachable tier shows a
        // tip, and a claimed tier is ignored.
        if (!bGetAward && bCanGetAward)
        {
            CData.active.QueryActiveAward(nActiveID, nActiveData0);
        }
        else if (!bCanGetAward)
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text2");
        }
    }

    void OnBtnAwardFeeClickEvent()
    {
        // An unreachable or claimed tier is silently ignored. Too little emoney opens the pay tips
        // instead of sending the request.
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
        bGetAward = false;
        CActiveUnitData unit = m_data;
        if (unit != null)
        {
            // A zero nData always counts as unreachable, whatever IsCanAward would return for the
            // threshold.
            if (unit.nData == 0)
            {
                bCanGetAward = false;
            }
            else
            {
                bCanGetAward = unit.IsCanAward(nActiveData1);
            }
            bGetAward = unit.IsAward(nActiveData0);
        }
        // There is no progress label here, so a claimed tier only swaps the buttons for the
        // marker.
        if (bGetAward)
        {
            goSuccessFlag.gameObject.SetActive(true);
            btnAward.gameObject.SetActive(false);
            btnAwardFee.gameObject.SetActive(false);
        }
        else
        {
            goSuccessFlag.gameObject.SetActive(false);
            // The buttons are grayed rather than hidden when the tier is unreachable, and
            // nDrawType picks which one is visible.
            btnAward.isGrayModel = !bCanGetAward;
            btnAwardFee.isGrayModel = !bCanGetAward;
            btnAward.gameObject.SetActive(nDrawType == 0);
            btnAwardFee.gameObject.SetActive(nDrawType != 0);
        }
    }
}
