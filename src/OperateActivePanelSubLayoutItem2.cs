/*
 * Shows one reward row of an activity panel with a progress readout, bound to a CActiveUnitData
 * entry and an award config. Awake caches the child widgets and clones the inactive item template
 * into up to seven icon slots. UpdateUI stores the ids and fills the title, both progress labels,
 * the icons and the fee. It then calls UpdateAwardState, which sets the claimable and claimed
 * flags that the click handlers read and picks the visible progress label and button. bActive
 * hides the row through its widget alpha, so the row keeps its place.
 */
using UnityEngine;
using System.Collections.Generic;

// 活动界面 - 活动签到界面 - 每日签到奖励记录子界面（档位领取类型）
public class OperateActivePanelSubLayoutItem2 : MonoBehaviour
{
    
    //最大展示的奖励数量
    private const int MAX_AWARD_ITEM_AMOUNT = 7;
    //奖品格子之间的间距
    private const int AWARD_ITEM_WIDTH = 75;


    //活动标题
    UILabel lblTitle;
    //事件标题
    UILabel lblProcess;
    /// <summary>
    /// Gray step text that replaces lblProcess while the reward is not claimable yet.
    /// </summary>
    UILabel lblProcess2;
    //领取成功标识
    ExDragButton goSuccessFlag;
    //奖品列表容器
    GameObject goAwardLayer;
    /// <summary>
    /// Item template; it is deactivated in Awake and used only as the source for the icon clones.
    /// </summary>
    GameObject goAwardCell;
    
    //领取按钮
    ExButton btnAward;
    //付费领取按钮
    ExButton btnAwardFee;
    /// <summary>
    /// Fee text on the paid button; UpdateUI empties it, and it stays empty when no fee config
    /// matches.
    /// </summary>
    UILabel lblAwardFee;
    

    //折扣文字
    UILabel labelDiscount;

    //底部虚线
    GameObject goBGLine;



    /// <summary>
    /// Icon slots created once in Awake; UpdateUI later only shows, hides and refills them.
    /// </summary>
    List<ItemIconObject> awardList = new List<ItemIconObject>();
    

    bool bGetAward = false;
    bool bCanGetAward = false;
    /// <summary>
    /// Filled by UpdateUI. data0 keys the claimed check and the claim query. data1 is the target
    /// passed to IsCanAward and shown in both progress labels.
    /// </summary>
    int nActiveID;
    int nActiveData0;
    int nActiveData1;
    /// <summary>
    /// Zeroed on every UpdateUI. A missing fee config therefore leaves it at 0, which passes the
    /// balance check in the paid handler.
    /// </summary>
    int nFee = 0;
    /// <summary>
    /// Chooses between the free button (zero) and the paid button (nonzero); a nonzero value is
    /// also the fee lookup key.
    /// </summary>
    int nDrawType = 0;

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

            // Uses alpha so the row stays in its layout. Without a widget yet, the value is kept
            // and applied in OnEnable.
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }
    
    void OnEnable()
    {
        // Finds the widget on first enable and reapplies the stored alpha flag.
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
    



    /// <summary>
    /// Null until UpdateUI. In that state UpdateAwardState treats the row as neither claimable nor
    /// claimed.
    /// </summary>
    CActiveUnitData m_data;
    // Use this for initialization
    void Awake()
    {
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        lblProcess = transform.FindChild("txtProcess").GetComponent<UILabel>();
        lblProcess2 = transform.FindChild("txtProcess2").GetComponent<UILabel>();

        goSuccessFlag = transform.FindChild("btnHaveAward").GetComponent<ExDragButton>();
        goSuccessFlag.onClickEvent = delegate() { CUIPanelContral.ShowTipByKey("str_active_get_text1"); };

        goSuccessFlag.gameObject.SetActive(false);

        //奖品列表容器
        goAwardLayer = transform.FindChild("AwardList").gameObject;

        //奖品模板
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;

        // An inactive template yields inactive clones, so unused slots stay hidden until UpdateUI
        // enables them.
        goAwardCell.SetActive(false);

        //领取按钮
        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));

        //付费领取按钮
        btnAwardFee = transform.FindChild("btnAwardFee").GetComponent<ExButton>();
        btnAwardFee.onClick.Add(new EventDelegate(OnBtnAwardFeeClickEvent));

        lblAwardFee = btnAwardFee.transform.Find("fee").GetComponent<UILabel>();

        labelDiscount = Utils.FindChildComponentByPath<UILabel>(gameObject, "discount");
        labelDiscount.gameObject.SetActive(false);

        //底部虚线
        Transform trAlertBG = this.transform.FindChild("sprBackground");
        if ( trAlertBG != null )
        {
            goBGLine = trAlertBG.gameObject;            
        }

        //初始化奖励
        Vector3 pos = goAwardCell.transform.localPosition;
        // Each clone is offset by i * AWARD_ITEM_WIDTH from the template; for example, slot 6
        // lands at template x + 450. Clones without an ItemIconObject are not pooled.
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
    /// Does nothing when any argument is null, so the previous contents stay on screen.
    /// </summary>
    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        if (active == null)
        {
            return;
        }

        if (activityType == null)
        {
            return;
        }

        if (awardConfig == null)
        {
            return;
        }
        
        //活动信息
        m_data = active;

        nActiveID = active.nActiveID;
        nActiveData0 = awardConfig.data0;
        nActiveData1 = awardConfig.data1;
        nDrawType = activityType.nDrawType;

        //活动标题
        lblTitle.text = string.Format(activityType.strDesc, nActiveData1);

        // Both labels show current nData against data1. For nData 3 and data1 5,
        // activeLayout2Process gets "3" and "5", and comm_step gets the single string "3/5".
        int nData = active.nData;
        lblProcess.gameObject.SetActive(true);
        lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nData.ToString(), nActiveData1.ToString());

        // The bracketed hex prefix is NGUI color markup and applies to the whole step text.
        lblProcess2.text = "[747474]" + CConfig.CString.FormatStr("comm_step", nData + "/" + nActiveData1);
        
        //奖品
        List<AwardInfo> awards = awardConfig.GetAwardList(false);
        
        // Slots pair with awards by index. Surplus slots are hidden, and awards beyond the slot
        // count are not displayed.
        for (int i = 0; i < awardList.Count; i++)
        {
            if (i < awards.Count)
            {
                awardList[i].gameObject.SetActive(true);
                awardList[i].SetData(awards[i].awardTypeID, 0, awards[i].awardValue, false, false);

                int nEffectID = CConfig.ItemEffect.GetEffectByItemTypeID(awards[i].awardTypeID);
                awardList[i].SetIconEffect(nEffectID);
            }
            else
            {
                awardList[i].gameObject.SetActive(false); 
            }
        }

        //优惠文字
        labelDiscount.gameObject.SetActive(false);

        //领取价格
        nFee = 0;
        lblAwardFee.text = string.Empty;

        // Only paid rows look up a fee. A nonzero original cost also turns on the discount label.
        if (activityType.nDrawType != 0)
        {
            CActivityAwardReqUnitConfig req = CConfig.ActivityAwardReq.FindConfigByAwardReqType(nDrawType, awardConfig.data0);

            if (req != null)
            {
                nFee = req.nEmoneyCost;
                lblAwardFee.text = nFee.ToString();

                if (req.nOriginalEmoneyCost != 0)
                {
                    labelDiscount.gameObject.SetActive(true);
                    labelDiscount.text = CConfig.CString.FormatStr("active_layout_discount", req.nOriginalEmoneyCost);
                }
            }
        }

        // Must come after the fields above are set, because it reads them.
        UpdateAwardState();
    }

    void OnBtnAwardClickEvent()
    {
        // If the reward is both claimed and claimable, the click is ignored; the tip shows only
        // when the condition is not met.
        if (!bGetAward && bCanGetAward)//达成条件可以领取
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
        // Silent when the reward is not claimable or already claimed. An e-money balance below
        // nFee opens the pay tips panel instead of claiming.
        if (!bGetAward && bCanGetAward)//达成条件可以领取
        {
            if (CData.playerInfo.nEMoney < nFee)//没钱了
            {
                CUIPanelContral.ShowPayTipsPanel();
            }
            else
            {
                CData.active.QueryActiveAward(nActiveID, nActiveData0);
            }
        }
    }

    public void UpdateAwardState()
    {
        bCanGetAward = false;
        bGetAward = false;

        CActiveUnitData active = m_data;
        if (active != null)
        {
            // Unlike a zero-data guard, IsCanAward is asked directly, even when nData is 0.
            bCanGetAward = active.IsCanAward(nActiveData1);
            bGetAward = active.IsAward(nActiveData0);
        }

        // A claimed row hides both progress labels and both buttons. An unclaimed row shows one
        // button, grayed when not claimable, plus exactly one progress label.
        if (bGetAward)
        {
            goSuccessFlag.gameObject.SetActive(true);
            lblProcess.gameObject.SetActive(false);
            lblProcess2.gameObject.SetActive(false);
            btnAward.gameObject.SetActive(false);
            btnAwardFee.gameObject.SetActive(false);
        }
        else
        {
            goSuccessFlag.gameObject.SetActive(false);
            lblProcess.gameObject.SetActive(true);

            btnAward.isGrayModel = !bCanGetAward;
            btnAwardFee.isGrayModel = !bCanGetAward;

            btnAward.gameObject.SetActive(nDrawType == 0);
            btnAwardFee.gameObject.SetActive(nDrawType != 0);

            // Claimable rows show the formatted progress; the rest show the gray step text.
            if (bCanGetAward)
            {
                lblProcess.gameObject.SetActive(true);
                lblProcess2.gameObject.SetActive(false);
            }
            else
            {
                lblProcess.gameObject.SetActive(false);
                lblProcess2.gameObject.SetActive(true);
            }
        }
    }

    public void UpdateEffect(bool bShow)
    {
        // Toggles effects on all pooled slots, including hidden ones.
        for (int i = 0; i < awardList.Count; i++)
        {
            awardList[i].SetEffectVisible(bShow);
        }
    }
}
