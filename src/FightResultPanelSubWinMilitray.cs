/*
 * Shows the win result for a militray duplicate. The award slots are filled from the award list,
 * and then a loading panel stays up until the game world raises eventQueryMilitrayDuplicateStep;
 * that handler hides the panel and fills the next-fight section. Awake must run first, since it
 * binds the child objects, the four award slots and the button handlers, and registers that event;
 * OnDestroy unregisters it. The next-fight section starts hidden and only the event handler shows
 * it. The handler either fills it from the next duplicate and boss configs or, when there is no
 * further step, hides its details and the continue and role-select buttons and centres the exit
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 军团粮草战
public class FightResultPanelSubWinMilitray : MonoBehaviour
{
    /// <summary>
    /// Number of award slots: Awake looks up children AwardItem1 to AwardItem4, and arrAwardItem is
    /// sized by this value.
    /// </summary>
    private const int MAX_AWARD_ITEM_AMOUNT = 4;

    // public functions
    public void UpdateUI(List<AwardInfo> lstAwardInfo)
    {
        // Awards are drawn before the loading panel appears; the panel is hidden again in
        // OnEventQueryMilitrayDuplicateStep once the step query event arrives.
        UpdateAward(lstAwardInfo);
        CUIManager.singleton.ShowPanelLoadingPanel();
        return;
    }

    // private functions
    private void Awake()
    {
        Utils.AttachGameObjectByPath(ref m_goTitle, transform, "AwardItemTitle");
        Utils.AttachGameObjectByPath(ref m_goNoTitle, transform, "NoAwardItemTitle");
        Utils.AttachGameObjectByPath(ref m_goBtnExit, transform, "BtnExit");
        Utils.AttachGameObjectByPath(ref m_goNextFight, transform, "NextFight");
        Utils.AttachGameObjectByPath(ref m_goBtnContinue, transform, "BtnContinue");
        Utils.AttachGameObjectByPath(ref m_goBtnSelectRoles, transform, "BtnSelectRoles");
        Utils.AttachComponentByPath<UILabel>(ref m_labelNext, transform, "NextFight/LabeNext");
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce, transform, "NextFight/LabelForce");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "NextFight/LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelLevel, transform, "NextFight/LabelLevel");
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleIcon, transform, "NextFight/UIRoleIconObject");
        Utils.AttachGameObjectByPath(ref m_goNextTitle, transform, "NextFight/Sprite");
        Utils.SetActiveSafety(m_goNextFight, false);

        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            // The d format of i + 1 yields AwardItem1 to AwardItem4; the FindChild result is used
            // directly, so each of these children must exist.
            string str = string.Format("AwardItem{0:d}", i + 1);
            arrAwardItem[i] = transform.FindChild(str).GetComponent<FightResultPanelSubWinAwardItem>();
        }
        Utils.UIOnClick(m_goBtnExit, OnClickBtnExit);
        Utils.UIOnClick(m_goBtnContinue, OnClickBtnContinue);
        Utils.UIOnClick(m_goBtnSelectRoles, OnClickBtnSelectRoles);

        
        Utils.SetActiveSafety(m_goNextFight, false);

        // Registered here and removed in OnDestroy, so the handler only runs while this panel
        // exists.
        EventDispatcher.GameWorld.Regist("eventQueryMilitrayDuplicateStep", OnEventQueryMilitrayDuplicateStep);
        return;
    }
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("eventQueryMilitrayDuplicateStep", OnEventQueryMilitrayDuplicateStep);
        return;
    }

    /// <summary>
    /// Hides all four slots first so slots from an earlier call do not linger. A null or empty list
    /// then shows the no-award title; otherwise the award title and one slot per award are shown,
    /// and awards past the fourth are not shown.
    /// </summary>
    private void UpdateAward(List<AwardInfo> lstAwardInfo)
    {
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            arrAwardItem[i].gameObject.SetActive(false);
        }

        if (null == lstAwardInfo || lstAwardInfo.Count <= 0)
        {
            Utils.SetActiveSafety(m_goTitle, false);
            Utils.SetActiveSafety(m_goNoTitle, true);
            return;
        }
        Utils.SetActiveSafety(m_goTitle, true);
        Utils.SetActiveSafety(m_goNoTitle, false);

        int nStartX = -144;
        int nIntervalX = 96;
        int nTotal = 0;
        nTotal += lstAwardInfo.Count;
        int nNextX = nStartX + (MAX_AWARD_ITEM_AMOUNT - (nTotal > MAX_AWARD_ITEM_AMOUNT ? MAX_AWARD_ITEM_AMOUNT : nTotal)) * nIntervalX / 2;
        for (int j = 0; j < nTotal && j < MAX_AWARD_ITEM_AMOUNT; j++)
        {
            arrAwardItem[j].gameObject.SetActive(true);

            if (j < lstAwardInfo.Count)
            {
                arrAwardItem[j].SetData(lstAwardInfo[j], false, true, false);
            }
            nNextX += nIntervalX;
        }
        return;
    }

    /// <summary>
    /// Handler for the step query event; its arguments are ignored and it returns null.
    /// </summary>
    private object OnEventQueryMilitrayDuplicateStep(params object[] objs)
    {
        CUIManager.singleton.HidePanelLoadingPanel();
        UpdateNextFight();
        return null;
    }

    private void UpdateNextFight()
    {
        Utils.SetActiveSafety(m_goNextFight, true);
    
        // The next fight is offered only when a config exists and nMilitrayDuplicateNextStep
        // differs from nMilitrayDuplicateStep; equal steps are treated the same as having no
        // config.
        CDuplicateTypeUnitConfig cfg = CData.duplicate.GetNextMilitrayDuplicateConfig();
        if(null != cfg)
        {
            if(CData.duplicate.nMilitrayDuplicateNextStep != CData.duplicate.nMilitrayDuplicateStep)
            {
                UpdateNextFightInfo(cfg);
            }
            else
            {
                UpdateNoNextFight();
            }
        }
        else
        {
            UpdateNoNextFight();
        }
    }

    /// <summary>
    /// Boss name, level and icon are written only when a boss config exists; otherwise those
    /// widgets keep their previous content. The level text comes from the comm_level_en format
    /// string.
    /// </summary>
    private void UpdateNextFightInfo(CDuplicateTypeUnitConfig cfg)
    {
        m_labelNext.text = cfg.strName;
        m_labelForce.text = cfg.nNeedForce.ToString();
        CMonsterDataUnitConfig bossCfg = CData.duplicate.GetNextMilitrayDuplicateBossConfig();
        if( null != bossCfg )
        {
            m_labelName.text = bossCfg.strName;
            m_labelLevel.text = CConfig.CString.FormatStr("comm_level_en", bossCfg.nLevel);
            m_roleIcon.lookFace = bossCfg.nLookface;
        }
    }

    /// <summary>
    /// Leaves exit as the only visible button and moves it to kCenterPosition, hiding every
    /// next-fight detail along with continue and role-select.
    /// </summary>
    private void UpdateNoNextFight()
    {
        Utils.SetActiveSafety(m_labelNext, false);
        Utils.SetActiveSafety(m_labelForce, false);
        Utils.SetActiveSafety(m_labelName, false);
        Utils.SetActiveSafety(m_labelLevel, false);
        Utils.SetActiveSafety(m_roleIcon, false);
        Utils.SetActiveSafety(m_goNextTitle, false);
        Utils.SetActiveSafety(m_goBtnContinue, false);
        Utils.SetActiveSafety(m_goBtnSelectRoles, false);
        m_goBtnExit.transform.localPosition = kCenterPosition;
    }

    /// <summary>
    /// Leaving goes through the game world event rather than a direct scene change.
    /// </summary>
    private void OnClickBtnExit(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
        return;
    }

    private void OnClickBtnSelectRoles(GameObject go)
    {
        CUIPanelContral.ShowMilitrayDuplicateRoleSelectPanel();
        return;
    }

    private void OnClickBtnContinue(GameObject go)
    {
        // Enters the step stored as the next step, the same value UpdateNextFight compared to
        // decide whether this button stays visible.
        CData.duplicate.EnterMilitrayDuplicate(CData.duplicate.nMilitrayDuplicateNextStep);
        return;
    }

    GameObject m_goTitle = null;
    GameObject m_goNoTitle = null;

    GameObject m_goBtnExit= null;
    GameObject m_goBtnContinue = null;
    GameObject m_goBtnSelectRoles = null;

    GameObject m_goNextFight = null;
    UILabel m_labelNext = null;
    UILabel m_labelForce = null;
    UILabel m_labelName = null;
    UILabel m_labelLevel= null;
    UIRoleIconObject  m_roleIcon= null;
    GameObject m_goNextTitle= null;

    FightResultPanelSubWinAwardItem[] arrAwardItem = new FightResultPanelSubWinAwardItem[MAX_AWARD_ITEM_AMOUNT];
    /// <summary>
    /// Local position the exit button is moved to when there is no next fight.
    /// </summary>
    readonly Vector3 kCenterPosition = new Vector3(0, -193.4f);
}
