/*
 * Drives one day cell of the monthly sign-in grid. InitSignMonthChild is called by the panel after
 * cloning; it stores the day index and award ID and fills the award icon, quality frame and count.
 * It then derives the cell's state from player sign data: a signed stamp, a highlight for the day
 * to sign now, or a makeup button. That state lives in m_bEffect, in the active flags of the
 * highlight and makeup objects, and in ExDragButton.showTips, which together decide what a tap on
 * the award does. The panel later changes it through UpdateEffect, SetHaveSignStatus and
 * SetReplenishStatus.
 */
using UnityEngine;

public class SignMonthChild : MonoBehaviour
{
    private int m_iIndex = 0;

    private UILabel m_labDays = null;

    private GameObject m_goItem = null;
    private UITexture m_textureItem = null;
    private UISprite m_spriteItemQuality = null;
    private UILabel m_labItemNum = null;

    private GameObject m_goReplenish = null; //待签按钮

    private GameObject m_goHaveSign = null; //已签标记
    private GameObject m_goCurrentLight = null; //当前待领取提示

    private ExDragButton m_exdragBtnTips = null;

    private int m_iCfgID = 0;
    /// <summary>
    /// True only while this cell is the day to sign next; a tap on the award then signs instead of
    /// showing tips.
    /// </summary>
    private bool m_bEffect = false;

    private bool isAwake = false;

    void Awake()
    {
        // InitSignMonthChild calls Awake directly so references exist before use; this flag turns
        // the second run into a no-op.
        if (isAwake)
        {
            return;
        }

        m_labDays = transform.FindChild("SignMothAward/DayLabel").GetComponent<UILabel>();

        m_goItem = transform.FindChild("SignMothAward/Item").gameObject;
        m_textureItem = transform.FindChild("SignMothAward/Item/IconTexture").GetComponent<UITexture>();
        m_spriteItemQuality = transform.FindChild("SignMothAward/Item/QualitySprite").GetComponent<UISprite>();
        m_labItemNum = transform.FindChild("SignMothAward/Item/NumLabel").GetComponent<UILabel>();

        m_goReplenish = transform.FindChild("ReplenishBtn").gameObject;

        m_goHaveSign = transform.FindChild("SignMothAward/HaveSignSprite").gameObject;
        m_goCurrentLight = transform.FindChild("UI_LianXuQiangDao").gameObject;

        m_exdragBtnTips = transform.FindChild("SignMothAward").GetComponent<ExDragButton>();

        NGUITools.RegisterUIEffect(m_goCurrentLight);

        UIEventListener.Get(transform.FindChild("SignMothAward").gameObject).onClick = OnClickSignMonthAward;
        UIEventListener.Get(m_goReplenish).onClick = OnClickReplenish;

        //隐藏模板
        m_goItem.SetActive(false);

        m_goReplenish.SetActive(false);
        m_goHaveSign.SetActive(false);
        m_goCurrentLight.SetActive(false);

        //默认不能点击
        m_bEffect = false;

        isAwake = true;
    }

    void OnDestroy()
    {

    }

    public void InitSignMonthChild(int iIndex, int iCfgID, int iCfgValue, int iParam)
    {
        m_iIndex = iIndex;
        m_iCfgID = iCfgID;

        Awake();

        // The label is given index + 1, so index 0 formats as day 1.
        m_labDays.text = CConfig.CString.FormatStr("sign_sign_day", m_iIndex + 1);

        //显示新头像不变的Icon
        if (1 == iCfgID
            || 2 == iCfgID
            || 3 == iCfgID
            || 4 == iCfgID
            || 5 == iCfgID
            || 6 == iCfgID
            || 8 == iCfgID
            || 9 == iCfgID
            || 10 == iCfgID
            || CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT == iCfgID
            || 11 == iCfgID
            || (CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID <= iCfgID && CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID >= iCfgID) //900-1000特殊显示
            )
        {
            // Listed IDs, role fragments and the luck-draw ID range load the icon straight from
            // the award ID and always show the count. Any other ID above AWARD_TYPE_ITEM_BEGIN is
            // an item type resolved through its config. An ID matching neither, or an unknown item
            // type, leaves the item hidden as Awake left it.
            m_goItem.SetActive(true);

            CResManager.singleton.LoadItemUIRes(m_textureItem, iCfgID);

            if (CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID <= iCfgID && CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID >= iCfgID)
            {
                m_spriteItemQuality.gameObject.SetActive(true);
            }
            else
            {
                m_spriteItemQuality.gameObject.SetActive(true);
                m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(0);
            }

            m_labItemNum.gameObject.SetActive(true);
            m_labItemNum.text = Utils.NumberToString(iCfgValue);
        }
        else if (CommonDefine.AWARD_TYPE_ITEM_BEGIN < iCfgID)
        {
            CItemTypeUnitConfig pItemTypeConfig = CConfig.ItemType.GetItemTypeByID(iCfgID);
            if (null != pItemTypeConfig)
            {
                /// 时装
                if (1 == pItemTypeConfig.nPageType)
                {
                    // For page type 1 the count label is hidden.
                    m_goItem.SetActive(true);

                    CResManager.singleton.LoadItemUIRes(m_textureItem, pItemTypeConfig.nLookFace);
                    m_spriteItemQuality.gameObject.SetActive(true);
                    m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(pItemTypeConfig.quality);
                    m_labItemNum.gameObject.SetActive(false);
                }
                else
                {
                    m_goItem.SetActive(true);

                    CResManager.singleton.LoadItemUIRes(m_textureItem, pItemTypeConfig.nLookFace);

                    m_spriteItemQuality.gameObject.SetActive(true);
                    m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(pItemTypeConfig.quality);

                    m_labItemNum.gameObject.SetActive(true);
                    m_labItemNum.text = Utils.NumberToString(iCfgValue);
                }
            }
        }

        UpdateSignMothStatus();
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    void UpdateSignMothStatus()
    {
        //先复位需要的变量
        m_bEffect = false;

        int nMothDayIndex = 0;
        int nRealDayIndex = 0;
        // nRealDayIndex bounds the days that can be signed or made up; only days below it are
        // scanned.
        CData.playerInfo.GetSignMothRealDay(ref nMothDayIndex, ref nRealDayIndex);
        int nMax = nRealDayIndex;

        bool isSignToday = CData.playerInfo.SignMonthToday();

        if (CData.playerInfo.CheckSignMothTodaySign(this.m_iIndex))
        {
            m_goHaveSign.SetActive(true);
        }
        else
        {
            m_goHaveSign.SetActive(false);
        }

        //隐藏挡板
        m_goCurrentLight.SetActive(false);

        m_bEffect = false;

        m_exdragBtnTips.showTips = true;

        //播放动画
        if (!isSignToday)
        {
            // While today is unsigned, the earliest unsigned day below nMax is highlighted, and
            // only if it is this cell. Example with nMax 5 and days 0, 1 and 3 signed: day 2
            // lights up and ends the scan, and day 4 stays plain.
            for (int i = 0; i < nMax; ++i)
            {
                if (false == CData.playerInfo.CheckSignMothTodaySign(i))
                {
                    if (i == this.m_iIndex)
                    {
                        m_goCurrentLight.SetActive(true);
                        m_bEffect = true;
                        m_exdragBtnTips.showTips = false;
                    }

                    break;
                }
            }
        }

        bool showReplenish = false;

        if (isSignToday)
        {
            // Once today is signed, that same earliest unsigned day gets the makeup button
            // instead, so only one cell in the month offers makeup at a time.
            for (int i = 0; i < nMax; i++)
            {
                if (false == CData.playerInfo.CheckSignMothTodaySign(i))
                {
                    if (i == this.m_iIndex)
                    {
                        showReplenish = true;
                    }

                    break;
                }
            }
        }

        m_goReplenish.SetActive(showReplenish);

        if (showReplenish)
        {
            // The makeup button takes the day label's place.
            m_labDays.gameObject.SetActive(!showReplenish);
        }
    }

    /// <summary>
    /// 点击签到领奖
    /// </summary>
    /// <param name="go"></param>
    public void OnClickSignMonthAward(GameObject go)
    {
        // With tips on, the tap shows the award's item tips. The highlighted cell has tips off, so
        // its tap signs its 1-based day instead. A cell with tips off and no highlight ignores the
        // tap.
        if (m_exdragBtnTips.showTips)
        {
            CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, m_iCfgID, 0, -1, 0, 0, 0, 1), true, false);
        }
        else if (m_bEffect)
        {
            CData.playerInfo.DaysSign((byte)(m_iIndex + 1));
        }
    }

    /// <summary>
    /// 点击补签
    /// </summary>
    /// <param name="go"></param>
    private void OnClickReplenish(GameObject go)
    {
        if (m_goReplenish.activeSelf)
        {
            // The cost comes from config and is checked against nEMoney before the confirm panel
            // opens. OnSureReplenish runs only on confirm, and a short balance opens the pay
            // prompt instead.
            int nNeed = CConfig.Config.signFillCost;
            if (CData.playerInfo.nEMoney >= nNeed)
            {
                CUIPanelContral.ShowCostPanel(nNeed, OnSureReplenish, CConfig.CString.GetStr("sign_replenish_tips"));
            }
            else
            {
                //钻石不足
                CUIPanelContral.ShowPayTipsPanel();
            }
        }
    }

    public void OnSureReplenish()
    {
        // Uses the same 1-based day numbering as DaysSign.
        CData.playerInfo.DaysReplenishSign((byte)(m_iIndex + 1));
    }

    public void OnCancleReplenish()
    {

    }

    public void UpdateEffect(bool bShow)
    {
        // Only the highlighted cell reacts, so scrolling cannot light any other cell.
        if (m_bEffect)
        {
            m_goCurrentLight.SetActive(bShow);
        }
    }
    public bool GetShowEffectStatus()
    {
        return m_bEffect;
    }

    public void SetHaveSignStatus()
    {
        // Returns the cell to the signed state after a sign or makeup: highlight and makeup off,
        // tips and day label back on.
        m_bEffect = false;
        m_goCurrentLight.SetActive(false);
        m_exdragBtnTips.showTips = true;
        m_goHaveSign.SetActive(true);
        m_goReplenish.SetActive(false);
        m_labDays.gameObject.SetActive(true);
    }

    public bool GetReplenishStatus()
    {
        return m_goReplenish.activeSelf;
    }

    public void SetReplenishStatus(bool bShow)
    {
        // Showing makeup hides the day label and turns tips off, so a tap on the award no longer
        // opens tips; hiding it restores both.
        m_goReplenish.SetActive(bShow);
        m_labDays.gameObject.SetActive(!bShow);
        m_exdragBtnTips.showTips = !bShow;
    }
}
