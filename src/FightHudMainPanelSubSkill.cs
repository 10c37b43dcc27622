/*
 * Drives the combat HUD's attack button and four skill buttons for the role currently under
 * control. Awake caches the child objects, hides the attack effect and the five GQContainer
 * overlays, and registers handlers on the GameWorld dispatcher that OnDestroy removes again.
 * Fight-stage events show or hide skill buttons and open overlays, and a CTimer per skill slot
 * lets Update hide a skill overlay once its time is over. The lock handlers, CheckNewbieState and
 * CheckNewbieMaskShow all share nNewbieMaskState, which can hold input back until one chosen
 * button is pressed. While the attack button is held, Update repeats ControlAttack at a fixed
 * interval until the button is released or the component is disabled.
 */
using UnityEngine;

public class FightHudMainPanelSubSkill : MonoBehaviour
{
    private GameObject m_goAttack;
    private GameObject m_fxAttack;
    private FightHudMainPanelSubSkillItem m_uiSkillItem1;
    private FightHudMainPanelSubSkillItem m_uiSkillItem2;
    private FightHudMainPanelSubSkillItem m_uiSkillItem3;
    private FightHudMainPanelSubSkillItem m_uiSkillItem4;


    /// <summary>
    /// Overlays on each button. The show handlers turn them on; a click, an attack, the slot's
    /// timer or the hide handler turns them off again.
    /// </summary>
    private GameObject m_goGQContainerAttack;
    private GameObject m_goGQContainerSkill1;
    private GameObject m_goGQContainerSkill2;
    private GameObject m_goGQContainerSkill3;
    private GameObject m_goGQContainerSkill4;

    /// <summary>
    /// One countdown per skill slot, started in seconds by OnFighDataShowSkill. Update polls
    /// TimeOver to hide the matching overlay.
    /// </summary>
    private CTimer m_timerSkill1 = new CTimer();
    private CTimer m_timerSkill2 = new CTimer();
    private CTimer m_timerSkill3 = new CTimer();
    private CTimer m_timerSkill4 = new CTimer();

    /// <summary>
    /// m_fTimeAttackLast holds the Time.time of the last attack that passed the newbie check.
    /// m_bAttackPress stays true from press until release or OnDisable.
    /// </summary>
    private float m_fTimeAttackLast;
    private bool m_bAttackPress;
    /// <summary>
    /// Holds a NEWBIE_MASK_STATE value as an int: 0 means nothing is locked, 1–4 a skill slot, 5
    /// the attack button, 6 every button.
    /// </summary>
    private int nNewbieMaskState = 0;
    /// <summary>
    /// Values 1–5 equal the goNewbieMaskState index plus one, which CheckNewbieMaskShow relies on.
    /// ALL (6) matches no button, so every mask shows.
    /// </summary>
    public enum NEWBIE_MASK_STATE
    {
        NEWBIE_MASK_STATE_NONE = 0,
        NEWBIE_MASK_STATE_SKILL1 = 1,
        NEWBIE_MASK_STATE_SKILL2,
        NEWBIE_MASK_STATE_SKILL3,
        NEWBIE_MASK_STATE_SKILL4,
        NEWBIE_MASK_STATE_ATTACK,
        NEWBIE_MASK_STATE_ALL,
    };

    /// <summary>
    /// Indexes 0–3 are the Skill1–Skill4 masks and index 4 is the Attack mask, so index i pairs
    /// with state i+1.
    /// </summary>
    GameObject[] goNewbieMaskState = new GameObject[5];

    private void Awake()
    {
        // Every child path looked up here must exist in the prefab. Otherwise the .gameObject or
        // GetComponent access on the missing child fails.
        m_goAttack = transform.FindChild("Attack").gameObject;
        UIEventListener.Get(m_goAttack).onPress = OnAttackPress;
        // The press effect stays hidden until the first press turns it on.
        m_fxAttack = Utils.FindChildByPath(m_goAttack, "UI_PuGongAnNiu", false);
        if (m_fxAttack)
        {
            m_fxAttack.SetActive(false);
        }

        m_uiSkillItem1 = transform.FindChild("Skill1").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem2 = transform.FindChild("Skill2").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem3 = transform.FindChild("Skill3").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem4 = transform.FindChild("Skill4").GetComponent<FightHudMainPanelSubSkillItem>();

        m_goGQContainerAttack = transform.FindChild("Attack/GQContainer").gameObject;
        m_goGQContainerSkill1 = transform.FindChild("Skill1/GQContainer").gameObject;
        m_goGQContainerSkill2 = transform.FindChild("Skill2/GQContainer").gameObject;
        m_goGQContainerSkill3 = transform.FindChild("Skill3/GQContainer").gameObject;
        m_goGQContainerSkill4 = transform.FindChild("Skill4/GQContainer").gameObject;
        // All overlays start hidden; only the show events reveal them.
        m_goGQContainerAttack.SetActive(false);
        m_goGQContainerSkill1.SetActive(false);
        m_goGQContainerSkill2.SetActive(false);
        m_goGQContainerSkill3.SetActive(false);
        m_goGQContainerSkill4.SetActive(false);

        goNewbieMaskState[0] = transform.FindChild("Skill1/newbiemask").gameObject;
        goNewbieMaskState[1] = transform.FindChild("Skill2/newbiemask").gameObject;
        goNewbieMaskState[2] = transform.FindChild("Skill3/newbiemask").gameObject;
        goNewbieMaskState[3] = transform.FindChild("Skill4/newbiemask").gameObject;
        goNewbieMaskState[4] = transform.FindChild("Attack/newbiemask").gameObject;

        // The handlers stay registered while the object is merely disabled, which is why some
        // handlers check activeInHierarchy themselves.
        EventDispatcher.GameWorld.Regist("fightDataControlRoleChange", OnFighDataControlRoleChange);
        EventDispatcher.GameWorld.Regist("operaUIShowSkill", OnFighDataShowSkill);
        EventDispatcher.GameWorld.Regist("operaUIHideSkill", OnFighDataHideSkill);
        EventDispatcher.GameWorld.Regist("operaUIShowEffectAttack", OnFighDataShowEffectAttack);
        EventDispatcher.GameWorld.Regist("fightHudPanelUIClickSkill", OnFighDataUIClickSkill);
        EventDispatcher.GameWorld.Regist("operaUILockAttack", OnFighDataLockAttack);
        EventDispatcher.GameWorld.Regist("operaUILockAllAttack", OnFighDataLockAllAttack);
        EventDispatcher.GameWorld.Regist("operaUIUnLockAllAttack", OnFighDataUnLockAllAttack);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataControlRoleChange", OnFighDataControlRoleChange);
        EventDispatcher.GameWorld.UnRegist("operaUIShowSkill", OnFighDataShowSkill);
        EventDispatcher.GameWorld.UnRegist("operaUIHideSkill", OnFighDataHideSkill);
        EventDispatcher.GameWorld.UnRegist("operaUIShowEffectAttack", OnFighDataShowEffectAttack);
        EventDispatcher.GameWorld.UnRegist("fightHudPanelUIClickSkill", OnFighDataUIClickSkill);
        EventDispatcher.GameWorld.UnRegist("operaUILockAttack", OnFighDataLockAttack);
        EventDispatcher.GameWorld.UnRegist("operaUILockAllAttack", OnFighDataLockAllAttack);
        EventDispatcher.GameWorld.UnRegist("operaUIUnLockAllAttack", OnFighDataUnLockAllAttack);
    }

    private void OnDisable()
    {
        // Clears the held state so the repeat attack in Update does not resume on re-enable if the
        // release was never received.
        m_bAttackPress = false;
    }

    private void Update()
    {
        // Repeats attacks while the button is held. If the interval were 0.5 s, a press at 10.0
        // attacks at once, then at 10.5, 11.0 and so on. When the newbie check blocks the attack,
        // m_fTimeAttackLast is not updated, so the check runs again every frame.
        if (m_bAttackPress && Time.time - m_fTimeAttackLast >= CStageDefine.DEFAULT_NORMAL_ATTACK_INTERVAL)
        {
            // 攻击间隔时间到立刻触发下一次攻击
            ControlAttack();
        }

        // Hides a skill overlay once its timer reports time over.
        if (m_timerSkill1.TimeOver() && m_goGQContainerSkill1.activeSelf)
        {
            m_goGQContainerSkill1.SetActive(false);
        }

        if (m_timerSkill2.TimeOver() && m_goGQContainerSkill2.activeSelf)
        {
            m_goGQContainerSkill2.SetActive(false);
        }

        if (m_timerSkill3.TimeOver() && m_goGQContainerSkill3.activeSelf)
        {
            m_goGQContainerSkill3.SetActive(false);
        }

        if (m_timerSkill4.TimeOver() && m_goGQContainerSkill4.activeSelf)
        {
            m_goGQContainerSkill4.SetActive(false);
        }
    }

    private object OnFighDataControlRoleChange(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// Parameters are the slot (1–4), a nonzero flag that opens the timed overlay, the remaining
    /// time in milliseconds, and optional label text. Any other slot value changes nothing.
    /// </summary>
    private object OnFighDataShowSkill(params object[] objs)
    {
        // 自动战斗不控制技能按钮交互
        if (CFightStage.singleton.autoFightType != CFightStage.AUTO_FIGHT_TYPE_NULL)
        {
            return null;
        }

        int nSkillSlotPos = EventDispatcher.GetParamValue<int>(0, objs);
        int nEffectTimeOpen = EventDispatcher.GetParamValue<int>(1, objs);
        int nTimeRemain = EventDispatcher.GetParamValue<int>(2, objs);
        string szTimeRemain = EventDispatcher.GetParamValue<string>(3, objs);

        switch(nSkillSlotPos)
        {
            case 1:
                {
                    m_uiSkillItem1.bActive = true;

                    break;
                }
            case 2:
                {
                    m_uiSkillItem2.bActive = true;
                 
                    break;
                }
            case 3:
                {
                    m_uiSkillItem3.bActive = true;

                    break;
                }
            case 4:
                {
                    m_uiSkillItem4.bActive = true;

                    break;
                }
        }

        // Only opens the overlay and restarts the countdown when the flag is nonzero; otherwise
        // only the button is enabled.
        if (nEffectTimeOpen != 0)
        {
            GameObject teTimeOpen = null;
            CTimer timerSkill = null;
            switch (nSkillSlotPos)
            {
                case 1:
                    {
                        teTimeOpen = m_goGQContainerSkill1;
                        timerSkill = m_timerSkill1;
                        break;
                    }
                case 2:
                    {
                        teTimeOpen = m_goGQContainerSkill2;
                        timerSkill = m_timerSkill2;
                        break;
                    }
                case 3:
                    {
                        teTimeOpen = m_goGQContainerSkill3;
                        timerSkill = m_timerSkill3;
                        break;
                    }
                case 4:
                    {
                        teTimeOpen = m_goGQContainerSkill4;
                        timerSkill = m_timerSkill4;
                        break;
                    }
            }
            if (teTimeOpen != null)
            {
                teTimeOpen.SetActive(true);
                // label
                if (!string.IsNullOrEmpty(szTimeRemain))
                {
                    UILabel labelTimeRemain = teTimeOpen.GetComponentInChildren<UILabel>();
                    if (labelTimeRemain != null)
                    {
                        labelTimeRemain.text = szTimeRemain;
                    }
                }
            }
            if (timerSkill != null)
            {
                // The old countdown is cleared before a new one starts. A remaining time of 0
                // starts no new countdown.
                timerSkill.Clear();
                if (nTimeRemain != 0)
                {
                    // Milliseconds to seconds, e.g. 3000 becomes 3.0 s.
                    timerSkill.Startup(nTimeRemain * 0.001f);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Fully resets the slot: disables the button, hides its overlay and drops its countdown.
    /// Unknown slot values do nothing.
    /// </summary>
    private object OnFighDataHideSkill(params object[] objs)
    {
        int nSkillSlotPos = EventDispatcher.GetParamValue<int>(0, objs);

        switch (nSkillSlotPos)
        {
            case 1:
                {
                    m_uiSkillItem1.bActive = false;
                    m_goGQContainerSkill1.SetActive(false);
                    m_timerSkill1.Clear();
                    break;
                }
            case 2:
                {
                    m_uiSkillItem2.bActive = false;
                    m_goGQContainerSkill2.SetActive(false);
                    m_timerSkill2.Clear();
                    break;
                }
            case 3:
                {
                    m_uiSkillItem3.bActive = false;
                    m_goGQContainerSkill3.SetActive(false);
                    m_timerSkill3.Clear();
                    break;
                }
            case 4:
                {
                    m_uiSkillItem4.bActive = false;
                    m_goGQContainerSkill4.SetActive(false);
                    m_timerSkill4.Clear();
                    break;
                }
        }

        return null;
    }

    /// <summary>
    /// The attack overlay has no timer; it stays until ControlAttack hides it.
    /// </summary>
    private object OnFighDataShowEffectAttack(params object[] objs)
    {
        // 自动战斗不控制技能按钮交互
        if (CFightStage.singleton.autoFightType != CFightStage.AUTO_FIGHT_TYPE_NULL)
        {
            return null;
        }

        string szLabelTime = EventDispatcher.GetParamValue<string>(0, objs);
        m_goGQContainerAttack.SetActive(true);
        if (!string.IsNullOrEmpty(szLabelTime))
        {
            UILabel labelTimeRemain = m_goGQContainerAttack.GetComponentInChildren<UILabel>();
            if (labelTimeRemain != null)
            {
                labelTimeRemain.text = szLabelTime;
            }
        }

        return null;
    }

    /// <summary>
    /// Runs the newbie gate for skill slots 1–4 before sending the skill. A click on a slot other
    /// than the locked one is swallowed. A click on the locked slot resumes the fight and clears
    /// the mask. Subtypes outside 1–4 skip the gate and go straight to the fight stage.
    /// </summary>
    private object OnFighDataUIClickSkill(params object[] objs)
    {
        // 自动战斗时该UI界面不可用
        if (transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            !gameObject.activeInHierarchy)
        {
            return null;
        }

        long nTargetIDRough = EventDispatcher.GetParamValue<long>(0, objs);
        int eSkillSubType = EventDispatcher.GetParamValue<int>(1, objs);

        switch(eSkillSubType)
        {
            case 1:
                {
                    if(CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_SKILL1) == false)
                    {
                        return null;
                    }
                    m_goGQContainerSkill1.SetActive(false);
                    break;
                }
            case 2:
                {
                    if(CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_SKILL2) == false)
                    {
                        return null;
                    }
                    m_goGQContainerSkill2.SetActive(false);
                    break;
                }
            case 3:
                {
                    if(CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_SKILL3) == false)
                    {
                        return null;
                    }
                    m_goGQContainerSkill3.SetActive(false);
                    break;
                }
            case 4:
                {
                    if(CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_SKILL4) == false)
                    {
                        return null;
                    }
                    m_goGQContainerSkill4.SetActive(false);
                    break;
                }
        }

        CFightStage.singleton.SetControlSkillAttack(nTargetIDRough, eSkillSubType, true);

        return null;
    }

    /// <summary>
    /// Under auto fight the step is marked done at once and no mask is shown. Otherwise the value
    /// is clamped to 0–5, so ALL can only be set by OnFighDataLockAllAttack. The fight is paused
    /// before the mask goes up, and CheckNewbieState resumes it when the matching button is
    /// pressed.
    /// </summary>
    private object OnFighDataLockAttack(params object[] objs)
    {
        // 自动战斗时该界面不受用户控制
        if (CFightStage.singleton.autoFightType != CFightStage.AUTO_FIGHT_TYPE_NULL)
        {
            CFightStage.singleton.ActionDone();
            return null;
        }

        int val = EventDispatcher.GetParamValue<int>(0, objs);
        if (val > 5 || val < 0)
            val = 0;
        CFightStage.singleton.ActionFightPause();
        nNewbieMaskState = val;
        CheckNewbieMaskShow();
        return null;
    }
    /// <summary>
    /// With state 6, CheckNewbieState rejects every button, because none of their types equals 6.
    /// Only the unlock event or UpdateUI clears it.
    /// </summary>
    private object OnFighDataLockAllAttack(params object[] objs)
    {
        nNewbieMaskState = (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_ALL;
        CheckNewbieMaskShow();
        return null;
    }
    private object OnFighDataUnLockAllAttack(params object[] objs)
    {
        nNewbieMaskState = 0;
        CheckNewbieMaskShow();
        return null;
    }
    /// <summary>
    /// Returns 1–3 for whichever control slot holds the same roleID as controlRole, checking in
    /// that order. Returns 0 when controlRole is null or matches none.
    /// </summary>
    private int GetRoleIndex()
    {
        if(CFightRole.controlRole != null &&
           CFightRole.controlRole1 != null &&
            CFightRole.controlRole.roleID == CFightRole.controlRole1.roleID)
        {
            return 1;
        }
        if (CFightRole.controlRole != null &&
          CFightRole.controlRole2 != null &&
          CFightRole.controlRole.roleID == CFightRole.controlRole2.roleID)
        {
            return 2;
        }
        if (CFightRole.controlRole != null &&
          CFightRole.controlRole3 != null &&
          CFightRole.controlRole.roleID == CFightRole.controlRole3.roleID)
        {
            return 3;
        }
        return 0;
    }
    /// <summary>
    /// The fourth button gets slot 4 with skill ID 0 and the extra flag, while buttons 1–3 get the
    /// role's skillID1–3. The mask reset below runs even when controlRole is null.
    /// </summary>
    public void UpdateUI()
    {
        // 自动战斗时该界面不可用
        if (transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            !gameObject.activeInHierarchy)
        {
            return;
        }

        if (CFightRole.controlRole != null)
        {
            int index = GetRoleIndex();
            m_uiSkillItem1.UpdateUI(index, CFightRole.controlRole.roleID, 1, CFightRole.controlRole.skillID1);
            m_uiSkillItem2.UpdateUI(index, CFightRole.controlRole.roleID, 2, CFightRole.controlRole.skillID2);
            m_uiSkillItem3.UpdateUI(index, CFightRole.controlRole.roleID, 3, CFightRole.controlRole.skillID3);
            m_uiSkillItem4.UpdateUI(index, CFightRole.controlRole.roleID, 4, 0, true);
        }

        // 每次切换控制角色后应该可以释放攻击或技能
        nNewbieMaskState = 0;
        CheckNewbieMaskShow();
    }

    /// <summary>
    /// On press, the effect is toggled off then on so an already active effect is re-enabled rather
    /// than left as is. The attack is sent immediately, and Update takes over the repeats.
    /// </summary>
    void OnAttackPress(GameObject go, bool state)
    {
        if (state)
        {
            m_bAttackPress = true;

            if (m_fxAttack != null)
            {
                m_fxAttack.SetActive(false);
                m_fxAttack.SetActive(true);
            }

            ControlAttack();
            EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUIAttackPress");//发出按下攻击的事件
        }
        else
        {
            m_bAttackPress = false;
            EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUIAttackRelease");
        }
    }

    /// <summary>
    /// The time is recorded only after the attack is actually sent, so the repeat interval counts
    /// from the last real attack.
    /// </summary>
    private void ControlAttack()
    {
        if (CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_ATTACK) == false)
        {
            return;
        }
        if (m_goGQContainerAttack.activeSelf)
        {
            m_goGQContainerAttack.SetActive(false);
        }
        CFightStage.singleton.SetControlAttack();
        m_fTimeAttackLast = Time.time;
    }

    /// <summary>
    /// If nothing is locked, or the caller passes NONE, the result is true. A different locked
    /// button gives false. The matching button resumes the fight, marks the step done, clears the
    /// mask and gives true. Example: with state 5 a Skill2 click gives false, while an attack press
    /// resumes the fight and gives true.
    /// </summary>
    private bool CheckNewbieState(NEWBIE_MASK_STATE nClickType)
    {
        if (nNewbieMaskState == (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE || nClickType == NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE)
            return true;
        else if (nNewbieMaskState != (int)nClickType)
            return false;
        else
        {
            CFightStage.singleton.ActionFightContinue();
            CFightStage.singleton.ActionDone();
            nNewbieMaskState = (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE;
            CheckNewbieMaskShow();
            return true;
        }
    }
    /// <summary>
    /// State 0 hides all five masks. State m hides only its own button's mask and shows the rest.
    /// Example: state 2 hides the Skill2 mask and shows the Skill1, Skill3, Skill4 and Attack
    /// masks. State 6 shows all five.
    /// </summary>
    private void CheckNewbieMaskShow()
    {
        for (int i = 0; i < 5; ++i)
        {
            int m = i + 1;
            var newbieMaskState = goNewbieMaskState[i];
            if(null != newbieMaskState)
            {
                if (nNewbieMaskState == (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE)
                    newbieMaskState.SetActive(false);
                else if(nNewbieMaskState == m)
                    newbieMaskState.SetActive(false);
                else
                    newbieMaskState.SetActive(true);
            }
        }
    }
}
