/*
 * Drives one row of a recruit activity list: a target role's icon and title, up to five reward
 * icons, a recruited/not-recruited state label, and either a recruit button or a claim button.
 * Awake builds a pool of reward icons from a hidden template. The owning list then calls UpdateUI
 * with the activity data, its type config and one award config. UpdateUI decides from role
 * ownership and claim status which button and flag show, and caches the ids the claim click sends.
 * The row is hidden through its widget alpha (via bActive) while its GameObject stays active, and
 * UpdateEffect toggles icon effects for the whole row.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActiveRecruitItem : MonoBehaviour
{
    const int AWARD_ITEM_WIDTH = 75;

    UILabel m_uiLabelTitle;
    UIRoleIconObject m_roleIcon;
    UILabel m_uiLabelRoleName;
    UILabel m_uiLabelState;
    ExButton m_btnAward;
    ExButton m_btnRecruit;

    GameObject goAwardLayer;
    GameObject goAwardCell;
    List<ItemIconObject> m_awardList = new List<ItemIconObject>();

    bool m_bGetAward = false;
    bool m_bCanAward = false;
    int m_nActiveID = 0;
    int m_nActiveData0 = 0;
    int m_nActiveData1 = 0;

    GameObject m_goFlag;

    UIWidget m_widget;

    /// <summary>
    /// Kept apart from the widget so that a value set before the widget is found can still be
    /// applied later in OnEnable.
    /// </summary>
    private bool m_bActive = true;

    /// <summary>
    /// Shows or hides the row by setting the widget's alpha to 1 or 0 while the GameObject stays
    /// active; while m_widget is still unset only the flag is stored.
    /// </summary>
    public bool bActive
    {
        set
        {
            m_bActive = value;

            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }

        get
        {
            return m_bActive;
        }
    }

    void OnEnable()
    {
        // The lookup is only tried while m_widget is unset; the stored bActive value is then
        // applied, so a hide requested before the first enable still takes effect.
        if (m_widget == null)
        {
            Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform);
        }

        if (m_widget != null)
        {
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }

    void Awake()
    {
        m_uiLabelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        m_uiLabelState = transform.FindChild("txtState").GetComponent<UILabel>();
        m_roleIcon = transform.FindChild("AwardList/UIRoleIconObject").GetComponent<UIRoleIconObject>();

        m_goFlag = transform.FindChild("SprFlag").gameObject;
        m_goFlag.SetActive(false);

        goAwardLayer = transform.FindChild("AwardList").gameObject;
        goAwardCell = goAwardLayer.transform.FindChild("ItemPrefab").gameObject;
        // The template stays hidden and only serves as the source of the clones below.
        goAwardCell.SetActive(false);

        m_btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        m_btnAward.onClick.Add(new EventDelegate(OnBtnAwardClickEvent));

        m_btnRecruit = transform.FindChild("btnRecriut").GetComponent<ExButton>();
        m_btnRecruit.onClick.Add(new EventDelegate(OnBtnRecruit));


        Vector3 pos = goAwardCell.transform.localPosition;
        // Up to five clones are laid out in a row from the template's position, each
        // AWARD_ITEM_WIDTH (75) further right: slot 0 at x and slot 4 at x + 300. Only clones that
        // carry an ItemIconObject join the list, so it may hold fewer than five.
        for (int i = 0; i < 5; i++)
        {
            ItemIconObject comp = NGUITools.AddChild(goAwardLayer, goAwardCell).GetComponent<ItemIconObject>();
            if (comp != null)
            {
                comp.transform.localScale = goAwardCell.transform.localScale;
                comp.transform.localPosition = new Vector3(pos.x + i * AWARD_ITEM_WIDTH, pos.y, pos.z);
                m_awardList.Add(comp);
            }
        }
    }

    /// <summary>
    /// Starts from the recruit button with no flag or claim button. That default stays when any
    /// argument is null or when no role type is found for awardConfig.data1, because both blocks
    /// below are then skipped. The early return also leaves the title, icons and state from the
    /// previous call.
    /// </summary>
    public void UpdateUI(CActiveUnitData active, CActivityTypeUnitConfig activityType, CAwardUnitConfig awardConfig)
    {
        Utils.SetActiveSafety(m_goFlag, false);
        Utils.SetActiveSafety(m_btnAward, false);
        Utils.SetActiveSafety(m_btnRecruit, true);

        if (active != null && awardConfig != null && activityType != null)
        {
            m_data = active;

            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeUnitConfigByPartnerType(awardConfig.data1);
            if(roleType == null)
            {
                return;
            }
            m_roleIcon.roleType = roleType.nID;
            m_roleIcon.SetIconEffect(false);
            //显示标题
            string strTitle = roleType.strName;
            // Overrides the plain name with the name coloured by its quality; the activity description
            // must hold a {0} placeholder for it.
            strTitle = CStringUtils.GetRoleName(roleType.nID, 3);
            strTitle = string.Format(activityType.strDesc, strTitle);
            m_uiLabelTitle.text = strTitle;
            //显示奖励
            List<AwardInfo> awardList = awardConfig.GetAwardList();
            // Slots past the award count are hidden, and awards past the last slot are not shown:
            // with 3 awards, slots 0 to 2 are filled and slots 3 and 4 are hidden.
            for (int i = 0; i < m_awardList.Count; i++)
            {
                if (i < awardList.Count)
                {                    
                    m_awardList[i].gameObject.SetActive(true);
                    m_awardList[i].SetData(awardList[i].awardTypeID, 0, awardList[i].awardValue, false, false);
                    int nEffect = CConfig.ItemEffect.GetEffectByItemTypeID(awardList[i].awardTypeID);
                    m_awardList[i].SetIconEffect(nEffect, true);
                }
                else
                {
                    m_awardList[i].gameObject.SetActive(false);
                }
            }
            CRoleUnitData roledata = CData.role.GetRoleByTypeID(awardConfig.data1);
            m_uiLabelState.gameObject.SetActive(true);
            // Ownership of the role decides the row: if the role is not owned, the recruit button
            // stays and claiming is blocked; if it is owned, the claim button replaces it and
            // claiming is allowed.
            if (roledata == null)
            {
                m_uiLabelState.text = "[747474]" + CConfig.CString.FormatStr("active_no_recruit");
                Utils.SetActiveSafety(m_goFlag, false);
                Utils.SetActiveSafety(m_btnAward, false);
                Utils.SetActiveSafety(m_btnRecruit, true);
                m_bCanAward = false;
            }
            else
            {
                m_uiLabelState.text = "[a2ff00]" + CConfig.CString.FormatStr("active_have_recruit");
                Utils.SetActiveSafety(m_goFlag, false);
                Utils.SetActiveSafety(m_btnAward, true);
                Utils.SetActiveSafety(m_btnRecruit, false);
                m_bCanAward = true;
            }
        }

        // Tests the recruit button state set just above, so this block runs only when the role is
        // owned. It then refreshes the claim status of awardConfig.data0 and the ids used by the
        // claim click.
        if (active != null && !m_btnRecruit.gameObject.activeSelf && awardConfig != null)
        {
            m_bGetAward = active.IsAward(awardConfig.data0);
            m_nActiveID = active.nActiveID;
            m_nActiveData0 = awardConfig.data0;
            if (m_bGetAward)
            {
                m_btnAward.isGrayModel = true;
                m_btnAward.label = CConfig.CString.FormatStr("peerage_buff_get");
                Utils.SetActiveSafety(m_goFlag, true);
                Utils.SetActiveSafety(m_btnAward, false);
                // Once claimed, the state label is turned off; it is turned on again above when the
                // state text is set on refresh.
                m_uiLabelState.gameObject.SetActive(false);
            }
            else
            {
                m_btnAward.isGrayModel = false;
                m_btnAward.label = CConfig.CString.FormatStr("vip_gift_shop_item_receive");
                Utils.SetActiveSafety(m_goFlag, false);
                Utils.SetActiveSafety(m_btnAward, true);
            }
        }
    }
    CActiveUnitData m_data = new CActiveUnitData();
    /// <summary>
    /// Sends the claim request only for an owned, unclaimed reward; an unowned role gets a tip
    /// instead, and an already claimed reward does nothing.
    /// </summary>
    void OnBtnAwardClickEvent()
    {
        if (!m_bGetAward && m_bCanAward)
        {
            CData.active.QueryActiveAward(m_nActiveID, m_nActiveData0);
        }
        else if (!m_bCanAward)
        {
            CUIPanelContral.ShowTipByKey("str_active_get_text2");
        }
    }

    void OnBtnRecruit()
    {
        Utils.JumpPanel((int)DROP_UI_TYPE.DROP_UI_TYPE_LOTTERY, 0);
    }

    /// <summary>
    /// Applies to the role icon and to every pooled reward slot, including slots hidden for this
    /// row.
    /// </summary>
    public void UpdateEffect(bool bShow)
    {
        m_roleIcon.SetEffectVisible(bShow);

        for (int i = 0; i < m_awardList.Count; i++)
        {
            m_awardList[i].SetEffectVisible(bShow);
        }
    }
}
