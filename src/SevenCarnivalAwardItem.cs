/*
 * Draws one reward row of an activity list: a title built from the activity type's description and
 * the award config's packed data, up to seven reward icons, a progress label, a claimed flag, and
 * either a free or a paid claim button. Awake builds the icon pool from a hidden template.
 * UpdateUI stores the activity ID, the award's two data values and the draw type, fills in the
 * title, icons and fee, and then calls UpdateAwardState. UpdateAwardState reads the activity's
 * progress from CData.active to decide whether the row is claimed or claimable. Both buttons send
 * QueryActiveAward with the stored ID and first data value, but only when the award is claimable
 * and not yet claimed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 七日扩展活动数据表格
/// </summary>
public class SevenCarnivalAwardItem : MonoBehaviour
{
    ///  一个奖励最大数量
    private const int MAX_AWARD_ITEM_AMOUNT = 7;
    /// 单个道具 奖励的偏移值
    private const int AWARD_ITEM_WIDTH = 85;

    /// Tip按钮
    private UISprite m_sprite;

    /// 详细描述
    private UILabel lblTitle;
    /// 过程描述
    private UILabel lblProcess;
    /// 已经领取的标签
    private UISprite m_spriteFlag;

    /// 奖励货币主层
    private GameObject goAwardLayer;

    /// 奖励货币处理
    private GameObject goAwardCell;

    /// 领取按钮
    private ExButton btnAward;

    /// 领取按钮含有消耗金额
    private ExButton btnAwardFee;

    /// 领取金额
    private UILabel lblAwardFee;

    /// 折扣
    private UILabel labelDiscount;

    /// 分割线
    private GameObject goBGLine;

    /// 是否已经领取
    private bool bGetAward = false;

    /// 是否可以领取
    private bool bCanGetAward = false;

    /// 服务器ID
    private int nActiveID;

    /// <summary>
    /// Copied from the award config in UpdateUI. data0 is sent with claim requests and passed to
    /// IsAward; data1 is passed to IsCanAward and decoded for the title and progress text.
    /// </summary>
    private int nActiveData0;
    private int nActiveData1;

    /// 消耗的米币
    private int nFee;
    /// 领取类型
    private int nDrawType;
    /// Item缓存管理
    private List<ItemIconObject> awardList = new List<ItemIconObject>();

    /// <summary>
    /// Backing field for bActive.
    /// </summary>
    private bool m_bActive;

    void OnEnable()
    {
        
    }

    void Awake()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_sprite, transform);
        
        lblTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        lblProcess = transform.FindChild("txtProcess").GetComponent<UILabel>();

        Utils.AttachComponentByPath<UISprite>(ref m_spriteFlag, transform,"sprFlag");
        // The claimed flag stays invisible until UpdateAwardState finds the award claimed.
        m_spriteFlag.alpha = 0;

        goAwardLayer = transform.FindChild("AwardList").gameObject;
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;
        // The template stays hidden; only its clones are used.
        goAwardCell.SetActive(false);
        btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));
        btnAwardFee = transform.FindChild("btnAwardFee").GetComponent<ExButton>();
        btnAwardFee.onClick.Add(new EventDelegate(OnBtnAwardFeeClickEvent));

        lblAwardFee = btnAwardFee.transform.Find("fee").GetComponent<UILabel>();

        Transform trans = this.transform.FindChild("sprBackground");
        // The background line is optional, and showEndLine does nothing when it is missing.
        if (trans != null)
        {
            goBGLine = trans.gameObject;
        }

        Vector3 vecFirstItem = goAwardCell.transform.localPosition;
        // Builds a fixed pool of seven icons spaced 85 units apart, so the last one sits at the
        // template x plus 510. An award list with more entries shows only its first seven.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; ++i)
        {
            ItemIconObject itemObj = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<ItemIconObject>();
            if (itemObj != null)
            {
                itemObj.transform.localScale = goAwardCell.transform.localScale;
                itemObj.transform.localPosition = new Vector3(vecFirstItem.x + i * AWARD_ITEM_WIDTH, vecFirstItem.y, vecFirstItem.z);
                awardList.Add(itemObj);
            }
        }
    }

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

    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            m_bActive = value;
            if (m_sprite != null)
            {
                // Shows or hides the sprite through alpha rather than by deactivating it.
                m_sprite.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        // If either argument is null, nothing changes and the row keeps its previous content.
        if (activityType != null && awardConfig != null)
        {
            
            //详细描述
            nActiveID = activityType.nID;
            nActiveData0 = awardConfig.data0;
            nActiveData1 = awardConfig.data1;
            nDrawType = activityType.nDrawType;
            // NGUI color prefix; the description formatted below is appended to it.
            lblTitle.text = "[5fd1ff]";
            // Types 221 to 243 pack two values into data1; for example, 50004 gives nNum 5 and
            // nData 4.
            if (activityType.nActivityType >= 221 && activityType.nActivityType <= 243)
            {
                int nNum = awardConfig.data1 / 10000;
                int nData = awardConfig.data1 % 10000;
                if(activityType.nActivityType == 222||
                   activityType.nActivityType == 232||
                   activityType.nActivityType == 242)
                {
                    string strQuality = CStringUtils.GetNameByQuality(nData);
                    lblTitle.text += string.Format(activityType.strDesc,nNum,strQuality);
                }
                else if (activityType.nActivityType == 234)
                {
                    // nData packs a rank and a level: 312 gives level 12 and rank 3, shown as +12.
                    // Level 0 adds no suffix.
                    int nLevel = nData % 100;
                    nData = nData / 100;
                    string strColor = CStringUtils.GetStringColorByRoleRank(nData);
                    string strLevel = "+" + nLevel.ToString();
                    if (nLevel == 0)
                    {
                        strLevel = string.Empty;
                    }
                    lblTitle.text += string.Format(activityType.strDesc,nNum,strColor,strLevel);
                }
                else if(activityType.nActivityType == 237)
                {
                    string strApt = CStringUtils.GetRoleAptitudeName(nData);
                    lblTitle.text += string.Format(activityType.strDesc, nNum, strApt);
                }
                else if(activityType.nActivityType == 224||
                    activityType.nActivityType == 225)
                {
                    lblTitle.text += string.Format(activityType.strDesc, awardConfig.data1);
                }
                else
                {
                    lblTitle.text += string.Format(activityType.strDesc, nNum, nData);
                }
            }
            // The type checks below are separate ifs, but their sets overlap neither each other
            // nor 221 to 243, so at most one appends to the title. Any other type shows only the
            // color prefix.
            if (activityType.nActivityType == 211 ||
                 activityType.nActivityType == 244 ||
                 activityType.nActivityType == 274)
            {
                lblTitle.text += string.Format(activityType.strDesc, awardConfig.data1);
            }
            if (activityType.nActivityType == 251||
                activityType.nActivityType == 252||
                activityType.nActivityType == 253)
            {
                string strDuplicate = CConfig.DuplicateType.GetDuplicateNameByID(awardConfig.data1);
                lblTitle.text += string.Format(activityType.strDesc, strDuplicate);
            }
            if (activityType.nActivityType == 212 ||
                activityType.nActivityType == 213)
            {
                // Decodes data1 into two numbers shown as a-b. For example, 1234567 keeps 34567,
                // drops the last digit to get 3456, then yields 56 and 34, shown as 34-56. The
                // full data1 is still used for the name lookup.
                int nData = awardConfig.data1 % 100000;
                nData = nData / 10;
                int nStarData = nData % 100;
                nData = nData / 100;
                string strDuplicate = CConfig.DuplicateType.GetDuplicateNameByID(awardConfig.data1);
                string strStar = nData.ToString() +"-"+ nStarData.ToString();
                lblTitle.text += string.Format(activityType.strDesc, strDuplicate,strStar);
            }

            if (activityType.nActivityType == 273)
            {
                lblTitle.text += string.Format(activityType.strDesc, awardConfig.data1);
            }



            //奖励
            List<AwardInfo> lstAward = awardConfig.GetAwardList(false);
            // Icons past the award count are hidden so that icons from an earlier call do not
            // remain.
            for (int nAward = 0; nAward < awardList.Count; ++nAward)
            {
                if (nAward < lstAward.Count)
                {
                    awardList[nAward].gameObject.SetActive(true);
                    awardList[nAward].SetData(lstAward[nAward].awardTypeID, 0, lstAward[nAward].awardValue);
                    int nEffectID = CConfig.ItemEffect.GetEffectByItemTypeID(lstAward[nAward].awardTypeID);
                    awardList[nAward].SetIconEffect(nEffectID, true);
                }
                else
                {
                    awardList[nAward].gameObject.SetActive(false);
                }
            }

            //费用
            nFee = 0;
            lblAwardFee.text = string.Empty;
            // The fee is reset on each call. If no request config is found for a paid type, it
            // stays 0 and the fee label stays empty.
            if (activityType.nDrawType != 0)
            {
                //会员打折
                CActivityAwardReqUnitConfig reqConfig = CConfig.ActivityAwardReq.FindConfigByAwardReqType(nDrawType, awardConfig.data0);
                if (reqConfig != null)
                {
                    nFee = reqConfig.nEmoneyCost;

                    lblAwardFee.text = nFee.ToString();
                }
            }

          
            // The buttons and progress depend on the fields set above, so this runs last.
            UpdateAwardState();
        }
    }

    /// <summary>
    /// 按钮响应
    /// </summary>
    void OnBtnAwardClickEvent()
    {
        // Requests the claim only when UpdateAwardState found it claimable and not yet claimed.
        if (!bGetAward && bCanGetAward)
        {
            CData.active.QueryActiveAward(nActiveID, nActiveData0);
        }
    }

    void OnBtnAwardFeeClickEvent()
    {
        if (!bGetAward && bCanGetAward)
        {
            // With too little currency, the pay tips open instead of the confirm dialog. Otherwise
            // the request is sent only after the player confirms, and cancel does nothing.
            if (CData.playerInfo.nEMoney < nFee)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }

            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("activeLayoutPayEMoneyForReward", nFee), delegate()
            {
                CData.active.QueryActiveAward(nActiveID, nActiveData0);
            }, null);




        }
    }

    public void UpdateAwardState()
    {
        // Both flags are reset first, so with no activity data the row counts as unclaimed and not
        // claimable, and its progress stays invisible at alpha 0.
        bCanGetAward = false;
        bGetAward = false;
        lblProcess.alpha = 0;
        CActiveUnitData activeData = CData.active.GetActiveDataByID(nActiveID);

        Utils.SetActiveSafety(lblProcess, true);

        if (activeData != null)
        {
            // Claimability is checked with data1 and the claimed state with data0.
            bCanGetAward = activeData.IsCanAward(nActiveData1);
            bGetAward = activeData.IsAward(nActiveData0);
            
            lblProcess.alpha = 1;

            // Default progress is nData over 1, overwritten by the type-specific cases below.
            lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", activeData.nData.ToString(), "1");

            if (activeData.nActiveTypeID >= 221 && activeData.nActiveTypeID <= 243)
            { 
                if(activeData.nActiveTypeID == 224||
                   activeData.nActiveTypeID == 225)
                {
                    // These types show the raw data1 as the target.
                    lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", activeData.m_nHaveCount, nActiveData1);
                }
                else
                {
                    int nProcess = activeData.m_nHaveCount;
                    // The target is the packed count from data1; for example, 50004 gives 5.
                    int nTotal = nActiveData1 / 10000;
                    lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nProcess.ToString(), nTotal.ToString());
                }
            }

            if (activeData.nActiveTypeID == 211 || 
                activeData.nActiveTypeID == 273)
            {
                int nProcess = activeData.nData;
                lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nProcess.ToString(), nActiveData1.ToString());
            }
            if (activeData.nActiveTypeID == 274)
            {
                int nProcess = activeData.nData;
                if (nProcess != 0)
                {
                    // Shows the rank when it is nonzero, otherwise the no-rank text.
                    lblProcess.text = CConfig.CString.FormatStr("active_history_rank") + nProcess.ToString();
                }
                else
                {
                    lblProcess.text = CConfig.CString.FormatStr("active_history_rank") + CConfig.CString.FormatStr("comm_key_no");
                }
            }

            if (activeData.nActiveTypeID == 212 || 
                activeData.nActiveTypeID == 213)
            {
                int nProcess = activeData.nData;
                // Shown as a single step: 1/1 once nData reaches data1, else 0/1.
                if (nProcess >= nActiveData1)
                {
                    lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", "1", "1");
                }
                else
                {
                    lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", "0", "1");
                }

            }

            if (activeData.nActiveTypeID == 251 || 
                activeData.nActiveTypeID == 252)
            {
                // Only the last two digits of progress and target are used.
                int nProcess = activeData.nData%100;
                int nTotal = nActiveData1%100;
                lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nProcess.ToString(), nTotal.ToString());
            }
            if(activeData.nActiveTypeID == 253)
            {
                int nProcess = activeData.nData % 100;
                int nTotal = nActiveData1 % 100;
                // Halves with rounding up, so progress 7 and target 10 show as 4/5.
                nProcess = (nProcess + 1) / 2;
                nTotal = (nTotal + 1) / 2;
                lblProcess.text = CConfig.CString.FormatStr("activeLayout2Process", nProcess.ToString(), nTotal.ToString());
            }
            
            
        }

        // A claimed row shows the flag and hides both buttons and the progress.
        if (bGetAward)
        {
            m_spriteFlag.alpha = 1;

            Utils.SetActiveSafety(btnAward, false);
            Utils.SetActiveSafety(btnAwardFee, false);
            Utils.SetActiveSafety(lblProcess, false);
        }
        else
        {
            m_spriteFlag.alpha = 0;

            btnAward.isGrayModel = !bCanGetAward;
            btnAwardFee.isGrayModel = !bCanGetAward;

            // Exactly one button is active: the free one when the draw type is 0, the paid one
            // otherwise.
            Utils.SetActiveSafety(btnAward, nDrawType == 0);
            Utils.SetActiveSafety(btnAwardFee, nDrawType != 0);
        }
    }

    public void UpdateEffect(bool bShow)
    {
        // Applies to every pooled icon, including ones hidden for this award.
        for (int nAward = 0; nAward < awardList.Count; ++nAward)
        {
            awardList[nAward].SetEffectVisible(bShow);
        }
    }

}
