/*
 * Shows a single recharge activity page: a background picture, an activity period or a permanent
 * label, a description, one reward icon, and one action. That action is a go button that opens the
 * pay panel, a claim button, or a claimed flag. Show rebuilds everything from the activity data
 * for the inherited nActiveID. Show runs from the UpdateActive override and from the query-success
 * and award-success events, but only while this object is active itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActiveRecharge : OperateActivePanelSubLayout
{
    UITexture m_uiTextureBG;
    UILabel m_uiLabelTime;
    UILabel m_uiLabelContent;
    ExButton m_btnGO;
    ExButton m_btnAward;
    CActivityTypeUnitConfig m_activityType;
    /// <summary>
    /// data0 of the first award config, sent with the claim request; it stays 0 until Show finds an
    /// award config.
    /// </summary>
    int m_nActiveData0;
    GameObject m_goFlag;
    CommonAward m_award;

    void Awake()
    {
        m_uiTextureBG = transform.FindChild("Texture").GetComponent<UITexture>();
        m_uiLabelTime = transform.FindChild("Time/txtTime").GetComponent<UILabel>();
        m_uiLabelContent = transform.FindChild("Content/txtContent").GetComponent<UILabel>();
        m_btnGO = transform.FindChild("btnGO").GetComponent<ExButton>();
        // Assigning onClick through UIEventListener replaces any handler set before, rather than
        // adding one.
        UIEventListener.Get(m_btnGO.gameObject).onClick = onBtnGO;
        m_btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
        // The claim button and flag start hidden until Show decides the state.
        m_btnAward.gameObject.SetActive(false);
        UIEventListener.Get(m_btnAward.gameObject).onClick = onBtnAward;
        m_goFlag = transform.FindChild("SprFlag").gameObject;
        m_goFlag.gameObject.SetActive(false);
        m_award = transform.FindChild("AwardList/UICommonAward").GetComponent<CommonAward>();

        // Both events lead to the same refresh, and both are removed in OnDestroy.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateUI);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateUI);
    }

    public override void UpdateActive()
    {
        base.UpdateActive();
        // activeSelf checks only this object's own flag, so a page under an inactive parent still
        // refreshes.
        if (gameObject.activeSelf)
        {
            Show();
        }
    }

    object OnUpdateActiveState(params object[] objs)
    {
        if (gameObject.activeSelf)
        {
            Show();
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        if (gameObject.activeSelf)
        {
            Show();
        }
        return null;
    }

    void Show()
    {
        CActiveUnitData actionData = CData.active.GetActiveDataByID(nActiveID);
        // Missing activity data or config returns early and keeps the previous display.
        if (actionData == null)
        {
            return;
        }
        m_activityType = actionData.config;
        if (m_activityType == null)
            return;
        CResManager.singleton.LoadSpecialActiveUIRes(m_uiTextureBG, m_activityType.nPicture);
        // An nEndDay of 0 is shown as permanent. Otherwise the begin and end seconds from
        // GetActivityInfo are shown as "begin - end" month-day dates.
        if (m_activityType.nEndDay == 0)
        {
            m_uiLabelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
        }
        else
        {
            string strTimes = string.Empty;
            bool bForever = false;
            int nTimeBegin = 0, nTimeEnd = 0;
            int nAwardBegin = 0;
            CData.active.GetActivityInfo(m_activityType.nID, ref bForever, ref nTimeBegin, ref nTimeEnd, ref nAwardBegin);

            //时间
            strTimes = Utils.getMonthDayFormatTimeBySec(nTimeBegin);
            strTimes += " - ";
            strTimes += Utils.getMonthDayFormatTimeBySec(nTimeEnd);
            m_uiLabelTime.text = strTimes;
        }
        m_uiLabelContent.text = m_activityType.strDesc;



        // Only the first award config of nAwardType0 and its first award entry are used.
        List<CAwardUnitConfig> award = CConfig.Award.GetAwardByTypeID(m_activityType.nAwardType0);
        CActiveUnitData data = actionData;
        if (award.Count > 0 && data != null)
        {
            m_nActiveData0 = award[0].data0;
            bool bGetAward = data.IsAward(award[0].data0);
            bool bCanGetAward = data.IsCanAward(award[0].data1);
            // The three checks cover separate cases: claimed shows the flag, reachable but
            // unclaimed shows the claim button, and anything else shows the go button. With no
            // award config, the buttons keep their previous state.
            if (bGetAward)
            {
                Utils.SetActiveSafety(m_goFlag, true);
                Utils.SetActiveSafety(m_btnGO.gameObject, false);
                Utils.SetActiveSafety(m_btnAward.gameObject, false);
            }
            if (bCanGetAward && !bGetAward)
            {
                Utils.SetActiveSafety(m_goFlag, false);
                Utils.SetActiveSafety(m_btnGO.gameObject, false);
                Utils.SetActiveSafety(m_btnAward.gameObject, true);
            }
            if (!bCanGetAward && !bGetAward)
            {
                Utils.SetActiveSafety(m_goFlag, false);
                Utils.SetActiveSafety(m_btnGO.gameObject, true);
                Utils.SetActiveSafety(m_btnAward.gameObject, false);
            }
            List<AwardInfo> awardInfo = award[0].GetAwardList(false);
            if (awardInfo.Count > 0)
            {
                m_award.InitAward(awardInfo[0].awardTypeID, awardInfo[0].awardValue, false, false);
                int effectID = CConfig.ItemEffect.GetEffectByItemTypeID(awardInfo[0].awardTypeID);
                m_award.SetIconEffect(effectID, true);
            }
        }
    }
    void onBtnGO(GameObject go)
    {
        // Leads the player to recharge while the reward is not yet reachable.
        CUIPanelContral.ShowPayPanel();
    }
    void onBtnAward(GameObject go)
    {
        // Sends the request without checking the state again here; the button is visible only
        // while the reward is reachable and unclaimed.
        CData.active.QueryActiveAward(nActiveID, m_nActiveData0);
    }
}
