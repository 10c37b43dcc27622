/*
 * Shows one day of the sign-in calendar with its award, and lets the player claim it from the
 * award or from a separate GetAward button. InitSignDayChild sets the 1-based day label and the
 * award. It then uses the player's sign-in count and claimed check to show or hide the claimed
 * sprite and light a reached unclaimed day. The shared CGlobalData.bSignDaysLock flag, set by that
 * day, keeps later children initialised after it unlit. DealSignContinueDays and ShowEffect update
 * the row after a claim or when it becomes the next day to claim.
 */
using UnityEngine;

public class SignDayChild : MonoBehaviour
{
    int m_iIndex = 0;
    UILabel m_labDays = null;
    CommonAward m_scriptAward = null;
    UISprite m_spriteHaveGet = null;   // 已经领取过
    ExDragButton m_exdragbtnAward = null;   // 可以领取
    GameObject m_goEffect = null;       // 可以领取
    GameObject m_goGetAward = null;         //点击领取

    void Awake()
    {
        // 获取组件
        m_labDays = transform.FindChild("DayLabel").GetComponent<UILabel>();
        m_scriptAward = transform.FindChild("Award").GetComponent<CommonAward>();
        Utils.AttachComponentByPath(ref m_spriteHaveGet, transform, "HaveGetSprite");
        m_exdragbtnAward = transform.FindChild("Award").GetComponent<ExDragButton>();
        m_goGetAward = transform.FindChild("GetAward").gameObject;
        UIEventListener.Get(m_goGetAward).onClick = OnClickGetAward;
        Utils.SetActiveSafety(m_goGetAward, false);
        m_goEffect = transform.FindChild("UI_LianXuQiangDao").gameObject;
        NGUITools.RegisterUIEffect(m_goEffect);

        // The claimed marker is hidden by its alpha rather than by deactivating it.
        m_spriteHaveGet.alpha = 0.0f;
        Utils.SetActiveSafety(m_goEffect, false);
    }

    void OnDestroy()
    {

    }

    public void InitSignDayChild(int iIndex, CAwardUnitConfig configSignDayhAward)
    {
        // A null config leaves the row untouched.
        if (configSignDayhAward == null)
        {
            return;
        }
        m_iIndex = iIndex;   // 第几天，从0开始

        int nSignContinueDay = CData.playerInfo.GetSignContinueDay();

        m_labDays.text = CConfig.CString.FormatStr("sign_sign_day", m_iIndex + 1);

        // The award is set only when both its type and value are non-zero; otherwise the slot
        // keeps its previous content.
        if (configSignDayhAward.award0 != 0 && configSignDayhAward.awardValue0 != 0)
        {
            m_scriptAward.InitAward(configSignDayhAward.award0, configSignDayhAward.awardValue0, false, false);
        }



        // With a sign-in count of 2, indexes 0 and 1 are reached, and index 2 onward stays blank.
        if (m_iIndex >= nSignContinueDay)
        {
            m_spriteHaveGet.alpha = 0;
            Utils.SetActiveSafety(m_goEffect, false);
        }
        else
        {
            bool isGetReward = CData.playerInfo.CheckSignContinueDays(m_iIndex + 1);

            if (CGlobalData.bSignDaysLock)
            {
                Utils.SetActiveSafety(m_goEffect, false);
            }
            else
            {
                Utils.SetActiveSafety(m_goEffect, !isGetReward);
            }

            if (isGetReward)
            {
                m_spriteHaveGet.alpha = 1;
            }
            else
            {
                m_spriteHaveGet.alpha = 0;
                // Set by the first reached unclaimed day initialised while the lock is clear.
                CGlobalData.bSignDaysLock = true;
            }
        }


        //m_exdragbtnAward   点击可领取
        if (m_goEffect.activeSelf)
        {
            // Both click paths exist only while the effect is lit.
            m_exdragbtnAward.showTips = false;

            m_exdragbtnAward.onClickEvent = new VoidDelegateEventHandler(OnClickGetRewardBtn);

            Utils.SetActiveSafety(m_goGetAward, true);
        }
        else
        {
            m_exdragbtnAward.showTips = true;

            m_exdragbtnAward.onClickEvent = null;

            Utils.SetActiveSafety(m_goGetAward, false);
        }
    }




    void OnClickGetRewardBtn()
    {
        // True means day m_iIndex+1 was already claimed, so the click only shows a tip.
        bool canGetReward = CData.playerInfo.CheckSignContinueDays(m_iIndex + 1);
        if (canGetReward)
        {
            CUIPanelContral.ShowTipByKey("not_engough_condition");
            return;
        }
        CData.playerInfo.DaysContinueSign((byte)(m_iIndex + 1));
    }

    void OnClickGetAward(GameObject go)
    {
        this.OnClickGetRewardBtn();
    }

    // 处理领取连续登陆天数
    public void DealSignContinueDays()
    {
        // 显示领取过图标
        m_spriteHaveGet.alpha = 1;

        m_exdragbtnAward.showTips = true;

        m_exdragbtnAward.onClickEvent = null;

        // 隐藏可领取
        Utils.SetActiveSafety(m_goEffect, false);
        Utils.SetActiveSafety(m_goGetAward, false);
    }

    public void ShowEffect()
    {

        // Unlike InitSignDayChild, this leaves the GetAward button as it is.
        Utils.SetActiveSafety(m_goEffect, true);

        m_exdragbtnAward.showTips = false;

        m_exdragbtnAward.onClickEvent = new VoidDelegateEventHandler(OnClickGetRewardBtn);
    }
}
