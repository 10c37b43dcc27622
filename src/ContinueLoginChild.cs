/*
 * Shows one day's reward in a sign-in row and lets the player claim it. Awake caches the award
 * view, the claimed marker and the highlight effect, and hides both markers. InitData fills the
 * award, then uses the player's continuous sign-in count and the per-day claimed check to decide
 * whether the day is claimed, claimable or neither. The shared CGlobalData.bContinueDayLock flag
 * is set by whichever reached unclaimed day is initialised first. Later children initialised while
 * it is set stay unlit until ShowEffect.
 */
using UnityEngine;


public class ContinueLoginChild : MonoBehaviour
{
    int m_nIndex = 0;  // 第几天，从0开始
    int m_nCfgID = 0;
    CommonAward m_scriptCommonAward = null;
    GameObject m_goHaveGet = null;      // 已经领取过
    GameObject m_goEffect = null;       // 可以领取
    ExDragButton m_exdragbtnAward = null;   // 可以领取

    void Awake()
    {
        // 获取组件
        m_scriptCommonAward = transform.GetComponent<CommonAward>();
        m_goHaveGet = transform.FindChild("HaveGetSprite").gameObject;
        m_goEffect = transform.FindChild("UI_LianXuQiangDao").gameObject;
        m_exdragbtnAward = transform.GetComponent<ExDragButton>();

        NGUITools.RegisterUIEffect(m_goEffect);

        m_goHaveGet.SetActive(false);
        m_goEffect.SetActive(false);
    }

    void OnDestroy()
    {
        
    }

    public void InitData(int nIndex, int nCfgID, int nCount)
    {
        m_nIndex = nIndex;    // 第几天，从0开始
        m_nCfgID = nCfgID;

        m_scriptCommonAward.InitAward(m_nCfgID, nCount, false, false);

        int nSignContinueDay = CData.playerInfo.GetSignContinueDay();

        // Days at or beyond the sign-in count are not reached yet. With a count of 3, indexes 3
        // and up show neither marker.
        if (m_nIndex >= nSignContinueDay)
        {
            m_goHaveGet.SetActive(false);
            m_goEffect.SetActive(false);
        }
        else
        {
            // The check takes a 1-based day, so index 0 asks about day 1. True means that day was
            // already claimed.
            bool isGetReward = CData.playerInfo.CheckSignContinueDays(m_nIndex + 1);

            if (CGlobalData.bContinueDayLock)
            {
                m_goEffect.SetActive(false);
            }
            else
            {
                m_goEffect.SetActive(!isGetReward);
            }

            if (isGetReward)
            {
                m_goHaveGet.SetActive(true);
            }
            else
            {
                m_goHaveGet.SetActive(false);
                // Locking here keeps later unclaimed days dark. With day 0 claimed and days 1 and
                // 2 unclaimed, day 1 lights up and day 2 sees the lock.
                CGlobalData.bContinueDayLock = true;
            }
        }


        //m_exdragbtnAward   点击可领取
        if (m_goEffect.activeSelf)
        {
            // The click handler exists only while the effect is lit; otherwise the button just
            // shows the award tip.
            m_exdragbtnAward.showTips = false;

            m_exdragbtnAward.onClickEvent = new VoidDelegateEventHandler(OnClickGetRewardBtn);
        }
        else
        {
            m_exdragbtnAward.showTips = true;
            m_exdragbtnAward.onClickEvent = null;
        }
    }

    // 处理领取连续登陆天数
    public void DealSignContinueDays()
    {
        // 显示领取过图标
        m_goHaveGet.SetActive(true);

        m_exdragbtnAward.showTips = true;

        m_exdragbtnAward.onClickEvent = null;

        // 隐藏可领取
        m_goEffect.SetActive(false);
    }

    void OnClickGetRewardBtn()
    {
        bool canGetReward = CData.playerInfo.CheckSignContinueDays(m_nIndex + 1);

        if (canGetReward)
        {
            CUIPanelContral.ShowTipByKey("not_engough_condition");

            return;
        }

        // Sends the 1-based day number, narrowed to a byte.
        CData.playerInfo.DaysContinueSign((byte)(m_nIndex + 1));
    }

    public void ShowEffect()
    {
        m_goEffect.SetActive(true);

        m_exdragbtnAward.showTips = false;

        m_exdragbtnAward.onClickEvent = new VoidDelegateEventHandler(OnClickGetRewardBtn);
    }
}
