/*
 * Drives the fight HUD's timed banners and effects from fight events. These are the pre-fight
 * countdown, boss appear and rage banners, the start-fight effect, tournament win or lose effects,
 * a warning for one duplicate type and the defend-step label. Each banner is shown, then hidden by
 * a delayed Invoke of a method named by string, and re-showing usually cancels the pending hide
 * first so the full duration restarts. The countdown is what calls StartFight for the listed
 * duplicate types. ReleaseInvoke cancels every named delay on destroy.
 */
using System;
using UnityEngine;

/// <summary>
/// 战场状态显示
/// </summary>
public class FightHudMainPanelSubBattleState : MonoBehaviour {

    /// <summary>
    /// Set once ShowFxStartFight runs and never cleared, so the start effect plays at most once per
    /// component.
    /// </summary>
    private bool m_bPlayFxStartFight;
    /// <summary>
    /// Same once-only guard for the NMRQ warning.
    /// </summary>
    private bool m_bShowNMRQWarning;
    private GameObject m_goBossAppear;
    private GameObject m_goBossRage;
    private UISprite m_spriteWaitTime;
    private GameObject m_goFxStartFight;
    private GameObject m_goFxBudokaiWin;
    private GameObject m_goFxBudokaiLose;
    private GameObject m_goNMRQWarning;
    private UILabel m_labelDefendStep;

    private const int BUDOKAI_STEP_WIN = 1;  // 武道会挑战胜利对应界面 特效显示
    private const int BUDOKAI_STEP_LOSE = 0; // 武道会挑战失败对应界面 特效显示

    private const float COUNT_DOWN_STEP = 1f;// 倒计时倒数 步幅

    /// <summary>
    /// Seconds left in the countdown and the number in the sprite name; PlayWaitTime shows it and
    /// OnCheckNextTime lowers it.
    /// </summary>
    private int nWaitTime = 3;


    private void Awake() {
        Utils.AttachGameObjectByPath(ref m_goBossAppear, transform, "BossAppear");
        // All display objects start hidden; each becomes visible only through its event handler.
        Utils.SetActiveSafety(m_goBossAppear, false);
        Utils.AttachGameObjectByPath(ref m_goBossRage, transform, "BossRage");
        Utils.SetActiveSafety(m_goBossRage, false);
        Utils.AttachComponentByPath(ref m_spriteWaitTime, transform, "SpriteWaitTime");
        Utils.SetActiveSafety(m_spriteWaitTime, false);
        Utils.AttachGameObjectByPath(ref m_goFxStartFight, transform, "FxStartFight");
        Utils.SetActiveSafety(m_goFxStartFight, false);
        Utils.AttachGameObjectByPath(ref m_goFxBudokaiWin, transform, "BudokaiStep/FxWin");
        Utils.SetActiveSafety(m_goFxBudokaiWin, false);
        Utils.AttachGameObjectByPath(ref m_goFxBudokaiLose, transform, "BudokaiStep/FxLose");
        Utils.SetActiveSafety(m_goFxBudokaiLose, false);
        Utils.AttachGameObjectByPath(ref m_goNMRQWarning, transform, "NMRQWarning");
        Utils.SetActiveSafety(m_goNMRQWarning, false);
        Utils.AttachComponentByPath(ref m_labelDefendStep, transform, "DefendStep/LabelDefendStep");
        Utils.SetActiveSafety(m_labelDefendStep, false);

        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist("fightDataBossComming", OnShowBossAppear);
        EventDispatcher.GameWorld.Regist("fightDataBossAngerComming", OnShowBossRage);
        EventDispatcher.GameWorld.Regist("fightDataStart", OnFightDataStart);
        EventDispatcher.GameWorld.Regist("fightBudokaiStepResult", OnFightDataBudokaiStepResult);
        EventDispatcher.GameWorld.Regist("fightDataDefendStepChange", OnEventFightDataDefendStepChange);
    }

    private void OnDestroy() {
        ReleaseInvoke();

        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist("fightDataBossComming", OnShowBossAppear);
        EventDispatcher.GameWorld.UnRegist("fightDataBossAngerComming", OnShowBossRage);
        EventDispatcher.GameWorld.UnRegist("fightDataStart", OnFightDataStart);
        EventDispatcher.GameWorld.UnRegist("fightBudokaiStepResult", OnFightDataBudokaiStepResult);
        EventDispatcher.GameWorld.UnRegist("fightDataDefendStepChange", OnEventFightDataDefendStepChange);
    }

    //延迟进入
    private object OnFighDataInitComplete(params object[] objs) {
        // Duplicate types not listed get neither countdown nor warning, and this component does
        // not start their fight.
        int nType = CData.fight.GetDuplicateType();
        switch (nType) {
            case EDuplicateType.CHAOS_CAMP:  //单机混战战场
            case EDuplicateType.NEW_CHAOS_CAMP:
            case EDuplicateType.ELITE_CAMP:  //单机精英战场
            case EDuplicateType.MULT_CAMP:   //多人战场
            case EDuplicateType.BUDOKAI:     //武道会
            case EDuplicateType.ANCIENT_TOWER://遗迹战
            case EDuplicateType.DUEL_CAMP:   //经典决斗
            case EDuplicateType.TRIAL_CAMP:   //试练战场
            case CDuplicateTypeConfig.DUPLICATE_TYPE_EXPEDITION:   // the expedition, fought as the arena
            case CDuplicateTypeConfig.DUPLICATE_TYPE_MINE:         // the mine's rob, likewise
            case CDuplicateTypeConfig.DUPLICATE_TYPE_CITY_GUARD:   // a city post's challenge, likewise
                // The mask shown here is hidden by OnCheckNextTime when the count reaches zero.
                PlayWaitTime();
                EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_show");
                break;
            case EDuplicateType.NMRQ:
                ShowNMRQWarning();
                break;
        }

        return null;
    }

    /// <summary>
    /// The strings must match the method names exactly; renaming a callback without updating its
    /// string here and at its Invoke leaves the delay uncancelled or unable to run.
    /// </summary>
    private void ReleaseInvoke() {
        CancelInvoke("OnBossStateApperHiddenDone");
        CancelInvoke("OnBossStateRageHiddenDone");
        CancelInvoke("OnCheckNextTime");
        CancelInvoke("OnShowFxStartFightDone");
        CancelInvoke("OnShowFxBudokaiStepDone");
        CancelInvoke("OnShowNMRQWarningDone");
        CancelInvoke("OnShowDefendStepChangeDone");
    }

    private object OnFightDataStart(params object[] objs) {
        // Requires the duplicate to ask for the start effect and the effect not to have played
        // yet.
        if (CData.fight.GetDuplicateStartUIEffect() && !m_bPlayFxStartFight) 
            ShowFxStartFight();

        return null;
    }

    private object OnShowBossAppear(params object[] objs) {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole rTmp = CFightStage.singleton.GetRole(roleID);
        if (rTmp == null) return null;

        CMonsterDataUnitConfig mdu = CConfig.MonsterData.GetMonsterTypeByID(rTmp.roleTypeID);
        // Only monsters whose config sets nShowLifeFlag get the banner; an unknown role or monster
        // type is ignored.
        if (mdu == null || mdu.nShowLifeFlag == 0)
            return null;

        // Cancelling first means a second boss event within 2.5 seconds extends the banner rather
        // than hiding it early.
        CancelInvoke("OnBossStateApperHiddenDone");
        Utils.SetActiveSafety(m_goBossAppear, true);
        Invoke("OnBossStateApperHiddenDone", 2.5f);

        return null;
    }

    private void OnBossStateApperHiddenDone() {
        Utils.SetActiveSafety(m_goBossAppear, false);
    }

    private object OnShowBossRage(params object[] objs) {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole rTmp = CFightStage.singleton.GetRole(roleID);
        if (rTmp == null) return null;

        CMonsterDataUnitConfig mdu = CConfig.MonsterData.GetMonsterTypeByID(rTmp.roleTypeID);
        if (mdu == null || mdu.nShowLifeFlag == 0)
            return null;

        CancelInvoke("OnBossStateRageHiddenDone");
        Utils.SetActiveSafety(m_goBossRage, true);
        Invoke("OnBossStateRageHiddenDone", 2.5f);
        return null;
    }

    private void OnBossStateRageHiddenDone() {
        Utils.SetActiveSafety(m_goBossRage, false);
    }

    private void PlayWaitTime() {
        CancelInvoke("OnCheckNextTime");
        // The sprite name is set only when SetActiveSafety reports success, giving "an3", "an2",
        // "an1" on successive ticks.
        if (Utils.SetActiveSafety(m_spriteWaitTime, true))
            m_spriteWaitTime.spriteName = "an" + nWaitTime;

        Invoke("OnCheckNextTime", COUNT_DOWN_STEP);
    }

    private void OnCheckNextTime() {
        // Trace from 3: at start it shows an3; after 1s the value is 2 and shows an2; after 2s it
        // is 1 and shows an1; after 3s it reaches 0, hides the sprite and mask and starts the
        // fight.
        --nWaitTime;
        if (nWaitTime > 0)
            PlayWaitTime();
        else {
            Utils.SetActiveSafety(m_spriteWaitTime, false);
            EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_hide");
            CFightStage.singleton.StartFight();
        }       
    }

    private void ShowFxStartFight() {
        CancelInvoke("OnShowFxStartFightDone");
        m_bPlayFxStartFight = true;
        Utils.SetActiveSafety(m_goFxStartFight, true);
        Invoke("OnShowFxStartFightDone", 2f);
    }

    private void OnShowFxStartFightDone() {
        Utils.SetActiveSafety(m_goFxStartFight, false);
    }

    private object OnFightDataBudokaiStepResult(params object[] objs) {
        Int32 nStep = EventDispatcher.GetParamValue<Int32>(0, objs);

        CancelInvoke("OnShowFxBudokaiStepDone");
        // Both effects are cleared before either is shown, so a new result replaces the old one; a
        // step other than win or lose just clears them.
        OnShowFxBudokaiStepDone();

        if (nStep == BUDOKAI_STEP_WIN) {
            Utils.SetActiveSafety(m_goFxBudokaiWin, true);
            Invoke("OnShowFxBudokaiStepDone", 2f);
        }
        else if (nStep == BUDOKAI_STEP_LOSE) {
            Utils.SetActiveSafety(m_goFxBudokaiLose, true);
            Invoke("OnShowFxBudokaiStepDone", 2f);
        }

        return null;
    }

    /// <summary>
    /// Shared hide for both outcomes, also called directly as the reset before a new result.
    /// </summary>
    private void OnShowFxBudokaiStepDone() {
        Utils.SetActiveSafety(m_goFxBudokaiWin, false);
        Utils.SetActiveSafety(m_goFxBudokaiLose, false);
    }

    private void ShowNMRQWarning() {
        // The guard makes the warning show once even if init completes again.
        if (!m_bShowNMRQWarning) {
            CancelInvoke("OnShowNMRQWarningDone");
            m_bShowNMRQWarning = true;
            Utils.SetActiveSafety(m_goNMRQWarning, true);
            Invoke("OnShowNMRQWarningDone", 2.5f);
        }
    }

    private void OnShowNMRQWarningDone() {
        Utils.SetActiveSafety(m_goNMRQWarning, false);
    }

    private object OnEventFightDataDefendStepChange(params object[] objs) {
        Int32 nStep = EventDispatcher.GetParamValue<Int32>(0, objs);
        // Only positive steps in the multi-camp or elite-camp battle types show the label;
        // everything else is ignored.
        if (nStep > 0) {
            switch (CData.fight.GetDuplicateBattleType()) {
                case (int)EDuplicateBattleType.MULT_CAMP:
                case (int)EDuplicateBattleType.ELITE_CAMP:
                    CancelInvoke("OnShowDefendStepChangeDone");
                    m_labelDefendStep.text = CConfig.CString.FormatStr("str_fight_hud_defend_step_tip", nStep);
                    Utils.SetActiveSafety(m_labelDefendStep, true);
                    // The int 3 converts to three seconds; the earlier hide is cancelled above, so
                    // each step change gets its full time.
                    Invoke("OnShowDefendStepChangeDone", 3);
                    break;
            }
        }

        return null;
    }

    private void OnShowDefendStepChangeDone() {
        Utils.SetActiveSafety(m_labelDefendStep, false);
    }
}
