/*
 * Draws one recoverable-resource row and sends the recovery request when its button is pressed.
 * SetData stores the function ID, remaining times and mode, then looks up the recovery config for
 * the player's current level. It fills the title, up to six award slots, and either a cost button
 * or a finished marker. The click handler repeats the lookup from the stored values and checks the
 * player's currency for the cost type. It refuses when any award would top up strength or
 * proactive points already at their limit, and otherwise sends a perfect or normal request by the
 * config's type.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResRecoverSubCellItem : MonoBehaviour
{
    UILabel m_labelTitle = null;
    ExButton m_btnExchange = null;
    UILabel m_labelCost = null;
    UISprite m_sprCostIcon = null;
    GameObject m_goSuccess = null;

    bool m_bCreateUI = false;
    /// <summary>
    /// These are kept for the exchange click, which reads the config again from them.
    /// </summary>
    int m_nSaveFunOpenID = 0;
    int m_nSaveLastTime = 0;
    // 读档奖励列表
    List<CommonAward> m_awardList = new List<CommonAward>();

    bool m_bPerfectModel = true;

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(int nFunOpenID, int nLastTimes, bool isPerfectModel)
    {
        m_nSaveFunOpenID = nFunOpenID;
        m_nSaveLastTime = nLastTimes;
        m_bPerfectModel = isPerfectModel;
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        // The player level is read on every call. When no config matches, the row keeps whatever
        // it showed before.
        CBackAwardUnitConfig cfgBackAwardUnit = CConfig.BackAward.GetUnitByFunOpenID(nFunOpenID, CData.playerInfo.nLev, isPerfectModel);
        if (cfgBackAwardUnit != null)
        {
            // The name is wrapped in an NGUI colour tag. The remaining-times text is appended only
            // when times remain.
            string str = Utils.FormatString("[ffd97d]", cfgBackAwardUnit.strName, "[-]");
            string totalName = nLastTimes > 0 ? CConfig.CString.FormatStr("back_award_title_last_time", nLastTimes) : string.Empty;
            m_labelTitle.text = Utils.FormatString(str, totalName);

            CAwardUnitConfig cfgAwardUnit = CConfig.Award.GetBackAward(cfgBackAwardUnit.nID);
            List<AwardInfo> lstAwardInfo = new List<AwardInfo>();
            if (cfgAwardUnit != null)
            {
                // A missing award config leaves the list empty, which hides every slot below.
                lstAwardInfo = cfgAwardUnit.GetAwardList(false);
            }
            for (int i = 0; i < m_awardList.Count; i++)
            {
                if (i < lstAwardInfo.Count)
                {
                    m_awardList[i].gameObject.SetActive(true);
                    m_awardList[i].InitAward(lstAwardInfo[i].awardTypeID, lstAwardInfo[i].awardValue, false, false);
                }
                else
                {
                    m_awardList[i].gameObject.SetActive(false);
                }
            }
            // Remaining times decide between the cost button and the finished marker.
            if (nLastTimes > 0)
            {
                m_btnExchange.gameObject.SetActive(true);
                m_goSuccess.SetActive(false);
                m_sprCostIcon.gameObject.SetActive(true);
                // Cost type 2 is paid from nEMoney in the click handler and any other type from
                // nMoney; the icon follows the same split.
                if (cfgBackAwardUnit.nCostType == 2)
                {
                    m_sprCostIcon.spriteName = "sIcon4";
                }
                else
                {
                    m_sprCostIcon.spriteName = "sIcon3";
                }
                m_labelCost.text = cfgBackAwardUnit.nCost.ToString();

                //算出位置
                Vector3 pos = m_labelCost.transform.localPosition;
                // Labels wider than 20 move left by half the extra width, using integer division.
                // Width 60 gives x -20, width 25 gives -2, and a width of 20 or less stays at 0.
                int posX = m_labelCost.width > 20 ? -(m_labelCost.width - 20) / 2 : 0;
                m_labelCost.transform.localPosition = new Vector3(posX, pos.y, pos.z);
            }
            else
            {
                m_btnExchange.gameObject.SetActive(false);
                m_sprCostIcon.gameObject.SetActive(false);
                m_goSuccess.SetActive(true);
            }
        }
    }

    public void UpdateStatus()
    {

    }
    /// <summary>
    /// 创建UI
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        // Each attach is checked, so a missing child leaves its field null and skips its default.
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelTitle, this.transform, "txtTitle"))
        {
            m_labelTitle.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<ExButton>(ref m_btnExchange, this.transform, "BtnExchange"))
        {
            m_btnExchange.onClick.Add(new EventDelegate(this.OnBtnExchangeClickEvent));
            m_btnExchange.gameObject.SetActive(false);
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCost, this.transform, "BtnExchange/txtCost"))
        {
            m_labelCost.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UISprite>(ref m_sprCostIcon, this.transform, "BtnExchange/txtCost/sprMoney"))
        {
            m_sprCostIcon.gameObject.SetActive(false);
        }
        if (Utils.AttachGameObjectByPath(ref m_goSuccess, this.transform, "sprSuccess"))
        {
            m_goSuccess.SetActive(false);
        }
        // Slots are collected only once, from AwardList/UICommonAward_1 to _6, and start hidden.
        if (m_awardList.Count == 0)
        {
            for (int i = 1; i <= 6; i++)
            {
                string key = "AwardList/UICommonAward_" + i;
                CommonAward comp = this.transform.FindChild(key).GetComponent<CommonAward>();
                if (comp != null)
                {
                    comp.gameObject.SetActive(false);
                    m_awardList.Add(comp);
                }
            }
        }
    }

    /// <summary>
    /// 兑换按钮点击事件
    /// </summary>
    void OnBtnExchangeClickEvent()
    {
       // The lookup uses the current level and mode, which may differ from those when SetData ran.
       CBackAwardUnitConfig cfgBackAwardUnit = CConfig.BackAward.GetUnitByFunOpenID(m_nSaveFunOpenID, CData.playerInfo.nLev, m_bPerfectModel);
        // With no remaining times there is nothing to claim, so the click does nothing.
        if (cfgBackAwardUnit != null && m_nSaveLastTime > 0)
        {
            if (cfgBackAwardUnit.nCostType == 2)
            {
                //点卷
                if (CData.playerInfo.nEMoney < cfgBackAwardUnit.nCost)
                {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                    return;
                }
            }
            else {
                if (CData.playerInfo.nMoney < cfgBackAwardUnit.nCost)
                {
                    CUIPanelContral.ShowMoneyBuyPanel();
                    return;
                }
            }            
            //体力点卷是否已满
            CBackAwardUnitConfig cfg = CConfig.BackAward.GetUnitByFunOpenID(cfgBackAwardUnit.nFunOpenID, CData.playerInfo.nLev, m_bPerfectModel);
            if (cfgBackAwardUnit != null)
            {
                CAwardUnitConfig cfgAwardUnit = CConfig.Award.GetBackAward(cfgBackAwardUnit.nID);
                List<AwardInfo> lstAwardInfo = new List<AwardInfo>();
                if (cfgAwardUnit != null)
                {
                    lstAwardInfo = cfgAwardUnit.GetAwardList(false);
                }

                // Any single award that would add to a value already at its maximum stops the
                // whole exchange with a tip.
                for (int i = 0; i < lstAwardInfo.Count; i++)
                {
                    // Awards that have an item type are checked by its page type; others are
                    // compared with the award type IDs directly.
                    var goodItem = CConfig.ItemType.GetItemTypeByID(lstAwardInfo[i].awardTypeID);
                    if (null != goodItem)
                    {
                        if (goodItem.nPageType == (int)ENPageType.Strength)
                        {
                            if (CData.playerInfo.nStrength >= CConfig.Config.strengthMaxLimit)
                            {
                                CUIPanelContral.ShowTipByKey("err_buy_strength_max");
                                return;
                            }
                        }
                        else if (goodItem.nPageType == (int)ENPageType.Force)
                        {
                            if (CData.playerInfo.nProactivePoint >= CConfig.Config.proactiveMaxLimit)
                            {
                                CUIPanelContral.ShowTipByKey("err_buy_proactive_point_max");
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (lstAwardInfo[i].awardTypeID == (int)CAwardTypeConfig.ENTYPE_ID.SENTRATH)
                        {
                            if (CData.playerInfo.nStrength >= CConfig.Config.strengthMaxLimit)
                            {
                                CUIPanelContral.ShowTipByKey("err_buy_strength_max");
                                return;
                            }
                        }
                        else if (lstAwardInfo[i].awardTypeID == (int)CAwardTypeConfig.ENTYPE_ID.SHAS)
                        {
                            if (CData.playerInfo.nProactivePoint >= CConfig.Config.proactiveMaxLimit)
                            {
                                CUIPanelContral.ShowTipByKey("err_buy_proactive_point_max");
                                return;
                            }
                        }
                    }


                    
                }

               
            }



            // The request kind follows the config's nType: 1 sends the perfect request and any
            // other value sends the normal one.
            if (cfgBackAwardUnit.nType == 1)
            {
                //完美
                CData.active.SendGetBackAwardByPrefect(m_nSaveFunOpenID);
            }
            else
            {
                //正常
                CData.active.SendGetBackAwardByNormal(m_nSaveFunOpenID);
            }

        }
    }
}
