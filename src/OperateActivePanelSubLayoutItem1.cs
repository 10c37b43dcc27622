/*
 * Shows one award row for an operations activity: a title built from the activity's description,
 * up to seven item icons, and either a free claim button, a paid one, or a claimed marker. Awake
 * clones the hidden icon template seven times in a horizontal strip. UpdateUI fills the title by
 * activity type, shows as many icons as the award lists, works out the fee and discount, then
 * calls UpdateAwardState. Clicks send CData.active.QueryActiveAward with the activity ID and the
 * award's data0, and bActive hides the row through widget alpha rather than deactivation.
 */
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayoutItem1 : MonoBehaviour
{
    private UILabel lblTitle;
    private ExDragButton goSuccessFlag;
    private GameObject goAwardLayer;
    private GameObject goAwardCell;
    private ExButton btnAward;
    private ExButton btnAwardFee;
    private UILabel lblAwardFee;
    private UILabel labelDiscount;
    private GameObject goBGLine;

    /// <summary>
    /// Number of icon slots created in Awake; awards beyond this count get no icon.
    /// </summary>
    private const int MAX_AWARD_ITEM_AMOUNT = 7;    
    /// <summary>
    /// Horizontal step between icons; a template at x 0 gives slots at 0, 75, up to 450.
    /// </summary>
    private const int AWARD_ITEM_WIDTH = 75;

    /// <summary>
    /// Set by UpdateAwardState: bGetAward from IsAward(data0) and bCanGetAward from
    /// IsCanAward(data1).
    /// </summary>
    private bool bGetAward;
    private bool bCanGetAward;
    private int nActiveID;
    private int nActiveData0;
    private int nActiveData1;
    private int nFee;
    /// <summary>
    /// A nonzero draw type switches the row to the paid button and a fee lookup.
    /// </summary>
    private int nDrawType;
    private UIWidget m_widget;
    private CActiveUnitData m_data;

    private List<ItemIconObject> awardList = new List<ItemIconObject>();

    private bool m_bActive = true;
    /// <summary>
    /// Changes visibility only through alpha 1 or 0, so the object keeps running. If set before the
    /// widget is found, OnEnable applies the stored value.
    /// </summary>
    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            m_bActive = value;
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    void OnEnable()
    {
        if (m_widget == null)
        {
            // The widget is fetched here, on first enable, rather than in Awake.
            Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform, null, false, true);
        }
        if (m_widget != null)
        {
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }

    void Awake()
    {        
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        goSuccessFlag = transform.FindChild("btnHaveAward").GetComponent<ExDragButton>();
        // The claimed marker is a drag button whose click only shows a tip; it stays hidden until
        // UpdateAwardState finds the award claimed.
        goSuccessFlag.onClickEvent = delegate()
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text1");
        };
        goSuccessFlag.gameObject.SetActive(false);

        goAwardLayer = transform.FindChild("AwardList").gameObject;
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;
        // The template icon stays hidden; only its clones are shown.
        goAwardCell.SetActive(false);

        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));
        btnAwardFee = transform.FindChild("btnAwardFee").GetComponent<ExButton>();
        btnAwardFee.onClick.Add(new EventDelegate(OnBtnAwardFeeClickEvent));
        lblAwardFee = btnAwardFee.transform.Find("fee").GetComponent<UILabel>();

        labelDiscount = Utils.FindChildComponentByPath<UILabel>(gameObject, "discount");
        labelDiscount.gameObject.SetActive(false);

        Transform bg = transform.FindChild("sprBackground");
        if (bg != null)
        {
            goBGLine = bg.gameObject;
        }

        Vector3 first = goAwardCell.transform.localPosition;
        // Clones are parented to the award layer, copy the template's scale, and step right by
        // AWARD_ITEM_WIDTH on the template's y and z.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            ItemIconObject item = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<ItemIconObject>();
            if (item != null)
            {
                item.transform.localScale = goAwardCell.transform.localScale;
                item.transform.localPosition = new Vector3(first.x + i * AWARD_ITEM_WIDTH, first.y, first.z);
                awardList.Add(item);
            }
        }
    }

    /// <summary>
    /// Write-only; does nothing if the row has no sprBackground child.
    /// </summary>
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

    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        // Any null argument leaves the row unchanged.
        if (active == null || activityType == null || awardConfig == null)
        {
            return;
        }

        m_data = active;
        nActiveID = active.nActiveID;
        // data0 identifies the award for claim state and requests; data1 feeds the title and the
        // claimable check.
        nActiveData0 = awardConfig.data0;
        nActiveData1 = awardConfig.data1;
        nDrawType = activityType.nDrawType;

        switch (active.nActiveTypeID)
        {
            case (int)EFuncOperateActiveType.FOATI_ARENA_RANK:
            {
                int nRank = nActiveData1;
                // The rank passed in is the tier's rank threshold.
                string strRank = CConfig.CString.FormatStr("activeLayout1TitleArenaRank", string.Empty, nRank);
                lblTitle.text = string.Format(activityType.strDesc, strRank);
            }
            break;
            case (int)EFuncOperateActiveType.FOATI_PEERAGE:
                {
                    string strPeerage = string.Empty;
                    // When no peerage config is found, the title argument stays empty.
                    CPeerageTypeUnitConfig unitPeerage = CConfig.PeerageType.GetPeerageUnitConfig(nActiveData1);
                    if (unitPeerage != null)
                    {
                        strPeerage = CConfig.CString.FormatStr("activeLayout1TitlePeerage", unitPeerage.star, unitPeerage.strName);
                    }
                    lblTitle.text = string.Format(activityType.strDesc, strPeerage);
                }
                break;
            case (int)EFuncOperateActiveType.FOATI_DUPLICATE_STEP:
                {
                    // Example: data1 123456 gives (123456 % 100000) / 1000 = 23 and (123456 %
                    // 1000) / 10 = 45 as the two format arguments.
                    string strStep = CConfig.CString.FormatStr("activeLayout1TitleDuplicateStep", (nActiveData1 % 100000) / 1000, (nActiveData1 % 1000) / 10);
                    lblTitle.text = string.Format(activityType.strDesc, strStep);
                }
                break;
            default:
                // Other activity types format data1 directly into the description.
                lblTitle.text = string.Format(activityType.strDesc, nActiveData1);
                break;
        }

        List<AwardInfo> awardInfoList = awardConfig.GetAwardList();
        // Slots past the award count are hidden, so a reused row drops icons left over from a
        // previous award.
        for (int i = 0; i < awardList.Count; i++)
        {
            if (i < awardInfoList.Count)
            {
                awardList[i].gameObject.SetActive(true);
                awardList[i].SetData(awardInfoList[i].awardTypeID, 0, awardInfoList[i].awardValue, false, false, 0, false, true);
                int nEffID = CConfig.ItemEffect.GetEffectByItemTypeID(awardInfoList[i].awardTypeID);
                // The effect is attached per item type; UpdateEffect switches its visibility
                // later.
                awardList[i].SetIconEffect(nEffID, true);
            }
            else
            {
                awardList[i].gameObject.SetActive(false);
            }
        }        

        // Fee and discount are reset first because rows are reused between awards.
        labelDiscount.gameObject.SetActive(false);
        nFee = 0;
        lblAwardFee.text = string.Empty;
        if (activityType.nDrawType != 0)
        {
            // The fee is looked up by draw type and the award's data0; without a match the fee
            // stays 0 and its label stays empty.
            CActivityAwardReqUnitConfig csv = CConfig.ActivityAwardReq.FindConfigByAwardReqType(nDrawType, awardConfig.data0);
            if (csv != null)
            {
                nFee = csv.nEmoneyCost;
                lblAwardFee.text = nFee.ToString();

                // A nonzero original cost shows the discount label with that cost.
                if (csv.nOriginalEmoneyCost != 0)
                {
                    labelDiscount.gameObject.SetActive(true);
                    labelDiscount.text = CConfig.CString.FormatStr("active_layout_discount", csv.nOriginalEmoneyCost);
                }
            }
        }

        UpdateAwardState();
    }

    private void OnBtnAwardClickEvent()
    {
        // Sends a request only for an unclaimed, claimable award; an award that cannot be claimed
        // shows a tip instead.
        if (!bGetAward && bCanGetAward)
        {
            CData.active.QueryActiveAward(nActiveID, nActiveData0);
        }
        else if (!bCanGetAward)
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text2");
        }
    }

    private void OnBtnAwardFeeClickEvent()
    {
        if (!bGetAward && bCanGetAward)
        {
            // Currency is checked before the confirmation dialog opens, and the confirm callback
            // sends the same request as the free button.
            if (CData.playerInfo.nEMoney < nFee)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }

            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("activeLayoutPayEMoneyForReward", nFee),
                delegate()
            {
                CData.active.QueryActiveAward(nActiveID, nActiveData0);
            }, null);
        }
    }

    public void UpdateAwardState()
    {
        // Both flags are reset first, so a row with no data reads as neither claimable nor
        // claimed.
        bCanGetAward = false;
        bGetAward = false;

        CActiveUnitData activeUnit = m_data;
        if (activeUnit != null)
        {
            bCanGetAward = activeUnit.IsCanAward(nActiveData1);
            bGetAward = activeUnit.IsAward(nActiveData0);
        }

        // Claimed takes priority over claimable: only the marker shows.
        if (bGetAward)
        {
            goSuccessFlag.gameObject.SetActive(true);
            btnAward.gameObject.SetActive(false);
            btnAwardFee.gameObject.SetActive(false);
        }
        else
        {
            goSuccessFlag.gameObject.SetActive(false);
            // For an unclaimed row, both buttons are grayed when it cannot be claimed. The free
            // button shows when nDrawType is 0, the paid one otherwise.
            btnAward.isGrayModel = !bCanGetAward;
            btnAwardFee.isGrayModel = !bCanGetAward;
            btnAward.gameObject.SetActive(nDrawType == 0);
            btnAwardFee.gameObject.SetActive(nDrawType != 0);
        }
    }

    public void UpdateEffect(bool bShow)
    {
        for (int i = 0; i < awardList.Count; ++i)
        {
            // Every slot is switched, hidden ones included.
            awardList[i].SetEffectVisible(bShow);
        }
    }
}
