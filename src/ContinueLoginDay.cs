/*
 * Builds one day row of the first continuous-login award list and handles claiming it. InitData
 * wires up the row's controls and fills up to four award slots for the day. It then works out,
 * from the player's sign-in count and claimed check, whether to show a live claim button, a grey
 * button or the claimed marker. The flags m_isHaveAward and m_isCannotAward set there are what
 * onBtnAward reads to pick a tip or send the claim. Unlike the child rows, m_nIndex is the day
 * number itself, used with no +1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContinueLoginDay : MonoBehaviour
{
    UILabel m_uiLabelDay = null;
    ExButton m_btnAward = null;
    GameObject m_goClaimed = null;

    List<CommonAward> m_lstItem = new List<CommonAward>();

    int m_nIndex = 0;
    bool m_isHaveAward = false;
    bool m_isCannotAward = false;

    void CreatUI()
    {
        m_uiLabelDay = transform.FindChild("Day").GetComponent<UILabel>();
        m_btnAward = transform.FindChild("BtnAward").GetComponent<ExButton>();
        m_btnAward.onClick.Add(new EventDelegate(this.onBtnAward));
        m_goClaimed = transform.FindChild("Claimed").gameObject;
        m_goClaimed.gameObject.SetActive(false);
        // The slots are children named UICommonAward1 to UICommonAward4.
        for (int i = 1; i < 5; i++)
        {
            string key = "UICommonAward" + i;
            CommonAward item = transform.FindChild(key).GetComponent<CommonAward>();
            m_lstItem.Add(item);
        }

    }
    void onBtnAward()
    {
        if (m_isHaveAward)
        {
            CUIPanelContral.ShowTipByKey("sign_award_have_get");
            return;
        }

        if (CData.playerInfo.CheckSignContinueDays(m_nIndex) || m_isCannotAward)
        {
            // The tip text is formatted with the day number.
            string str = CConfig.CString.FormatStr("sign_award_today_cannot_get", m_nIndex);
            CUIPanelContral.ShowTip(str);
            return;
        }
        // After sending the day number, it asks for fresh sign info.
        CData.playerInfo.DaysContinueSign((byte)m_nIndex);
        CData.playerInfo.QuerySignInfo();
    }
    public void InitData(int nIndex)
    {
        CreatUI();
        m_isHaveAward = false;
        m_isCannotAward = false;
        m_nIndex = nIndex;
        m_uiLabelDay.text = CConfig.CString.FormatStr("sign_sign_day", m_nIndex);

        List<AwardInfo> lst = CConfig.Award.GetFirstContinueLoginAwardListByDay(m_nIndex);
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            if (i < lst.Count)
            {
                m_lstItem[i].InitAward(lst[i].awardTypeID, lst[i].awardValue, true, false);
                // Awards with type ID 7 also look up a role type config and, when one is found,
                // show its quality on the slot.
                if (lst[i].awardTypeID == 7)
                {
                    CRoleTypeUnitConfig cfg = CConfig.RoleType.GetRoleTypeByID(lst[i].awardValue);
                    if (cfg != null)
                    {
                        m_lstItem[i].SetRoleDisplayQuality(cfg.nQuality);
                    }
                }
            }
            else
            {
                m_lstItem[i].gameObject.SetActive(false);
            }
        }
        bool isCanGetAward = false;
        int nSignContinueDay = CData.playerInfo.GetSignContinueDay();

        // Days past the sign-in count end with isCanGetAward false, so the button is grey and
        // clicks only give the cannot-get tip.
        if (m_nIndex > nSignContinueDay)
        {
            if (m_nIndex > CData.playerInfo.nServerRunDay)
            {
                isCanGetAward = false;
            }
        }
        else
        {
            bool isAlreadyGettedReward = CData.playerInfo.CheckSignContinueDays(m_nIndex);

            // The lock is only read in this class. While it is set, isCanGetAward stays false and
            // the button is grey.
            if (CGlobalData.bContinueDayLock)
            {
                
            }
            else
            {
                // The label and flag set here are overwritten by the claimed check below. That
                // check alone decides the final label, m_isHaveAward, and whether the button or
                // the marker is shown.
                isCanGetAward = !isAlreadyGettedReward;
                if (isCanGetAward)
                {
                    m_btnAward.txtLabel.text = CConfig.CString.FormatStr("peerage_buff_get");
                    m_isHaveAward = true;
                }
            }
            if (isAlreadyGettedReward)
            {
                m_btnAward.txtLabel.text = CConfig.CString.FormatStr("peerage_buff_get");
                m_isHaveAward = true;
                m_goClaimed.gameObject.SetActive(true);
                m_btnAward.gameObject.SetActive(false);
            }
            else
            {
                m_btnAward.txtLabel.text = CConfig.CString.FormatStr("vip_gift_shop_item_receive");
                m_isHaveAward = false;
                m_goClaimed.gameObject.SetActive(false);
                m_btnAward.gameObject.SetActive(true);
            }


        }
        // The grey state and the click guard follow the same value. A reached, unclaimed day with
        // the lock clear gets a live button.
        m_btnAward.isGrayModel = !isCanGetAward;
        m_isCannotAward = !isCanGetAward;

    }

    // 处理领取连续登陆天数
    public void DealSignContinueDays()
    {
        m_btnAward.isGrayModel = true;
        m_btnAward.txtLabel.text = CConfig.CString.FormatStr("peerage_buff_get");
        m_isHaveAward = true;
        m_goClaimed.gameObject.SetActive(true);
        m_btnAward.gameObject.SetActive(false);
    }

    public void ShowEffect()
    {
        // Clears both the grey state and the guard so the next click sends the claim.
        // m_isHaveAward is left as it is.
        m_btnAward.isGrayModel = false; 
        m_isCannotAward = false;
    }
}
