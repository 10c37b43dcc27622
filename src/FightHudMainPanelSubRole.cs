/*
 * Keeps three fixed HUD slots, Role1 to Role3, in step with the player's control roles by
 * listening for fight events and forwarding them to the slot items. Init and control-role updates
 * rebuild the slots from CFightRole.controlRole1..3, store their role IDs, and then pick one ID to
 * highlight. Per-role events such as life change, death and rescue go to all three items, and each
 * item ignores IDs it does not hold. A lock event pauses the fight and records which slot must be
 * clicked next. A click on that slot resumes the fight and clears the lock, and clicks on other
 * slots are rejected until then.
 */
using UnityEngine;

public class FightHudMainPanelSubRole : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 3 match the slot index sent with a click, so m_nNewbieMaskState is compared with
    /// them as an int; NONE means no slot is locked.
    /// </summary>
    public enum NEWBIE_MASK_STATE
    {
        NEWBIE_MASK_STATE_NONE = 0,
        NEWBIE_MASK_STATE_ROLE1,
        NEWBIE_MASK_STATE_ROLE2,
        NEWBIE_MASK_STATE_ROLE3,
    }

    FightHudMainPanelSubRoleItem m_uiRoleItem1;
    FightHudMainPanelSubRoleItem m_uiRoleItem2;
    FightHudMainPanelSubRoleItem m_uiRoleItem3;

    /// <summary>
    /// Role ID shown in each slot, or 0 when the slot has no control role. UpdateUI sets these;
    /// they are the targets of slot clicks and the fallback when the highlighted role is chosen.
    /// </summary>
    long m_nRoleID1;
    long m_nRoleID2;
    long m_nRoleID3;

    /// <summary>
    /// Slot index the player is forced to click, or 0 when no lock is active. OnFighDataLockRole
    /// sets it and CheckNewbieState clears it.
    /// </summary>
    int m_nNewbieMaskState;

	/// <summary>
	/// The items are attached before any handler is registered, because every handler below
	/// dereferences them. INIT_COMPLETE and CONTROL_ROLE_UPDATE share the same rebuild handler.
	/// </summary>
	void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_INIT_COMPLETE, OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_CONTROL_ROLE_UPDATE, OnFighDataInitComplete);
		EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_LIFE_CHANGE, OnFighDataLifeChange);
		EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE, OnFighDataRoleDie);
		EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_CONTROL_ROLE_CHANGE, OnFighDataControlRoleChange);
		EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_UPDATE_CONTROL_ROLE, OnFighDataUpdateControlRole);
		EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_WAIT_RESCUE, OnFighDataRoleWaitRescue);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_RESCUE, OnFighDataRoleRescue);

        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_OPERA_UI_SHOW_EFFECT_SELECT_ROLE, OnFighDataShowSelectRole);
        // This event is registered under a literal name rather than a dispatcher constant, so
        // OnDestroy must unregister it with the same string.
        EventDispatcher.GameWorld.Regist("operaUILockRole", OnFighDataLockRole);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_HUD_PANEL_UI_CLICK_ROLE, OnFighDataUIClickRole);

        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_HUD_BATTLE_FIELD_BUFF_ANIM_FINISH, OnEventBattleFieldBuffUIAnimFinish);
	}

    /// <summary>
    /// Each registration made in Awake is removed here with the same event and handler, including
    /// both events bound to OnFighDataInitComplete.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_INIT_COMPLETE, OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_CONTROL_ROLE_UPDATE, OnFighDataInitComplete);
		EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_LIFE_CHANGE, OnFighDataLifeChange);
		EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE, OnFighDataRoleDie);
		EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_CONTROL_ROLE_CHANGE, OnFighDataControlRoleChange);
		EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_UPDATE_CONTROL_ROLE, OnFighDataUpdateControlRole);
		EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_WAIT_RESCUE, OnFighDataRoleWaitRescue);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_RESCUE, OnFighDataRoleRescue);
        
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_OPERA_UI_SHOW_EFFECT_SELECT_ROLE, OnFighDataShowSelectRole);
        EventDispatcher.GameWorld.UnRegist("operaUILockRole", OnFighDataLockRole);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_HUD_PANEL_UI_CLICK_ROLE, OnFighDataUIClickRole);

        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_HUD_BATTLE_FIELD_BUFF_ANIM_FINISH, OnEventBattleFieldBuffUIAnimFinish);
    }

    /// <summary>
    /// Each ref field is filled from the child named Role1, Role2 or Role3. This also runs on every
    /// init event, before the slots are rebuilt.
    /// </summary>
    void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_uiRoleItem1, transform, "Role1", false, true);
        Utils.AttachComponentByPath(ref m_uiRoleItem2, transform, "Role2", false, true);
        Utils.AttachComponentByPath(ref m_uiRoleItem3, transform, "Role3", false, true);
    }

	object OnFighDataInitComplete(params object[] objs)
	{
        CreateUI();
        UpdateUI();

        return null;
	}

	/// <summary>
	/// The role ID is read from parameter index 1, whereas the die and rescue handlers read index
	/// 0. An ID of 0 is ignored. Only the item whose stored ID matches refreshes its bar.
	/// </summary>
	object OnFighDataLifeChange(params object[] objs)
	{
		long nRoleID = EventDispatcher.GetParamValue<long>(1, objs);
		if (nRoleID == 0)
			return null;

        m_uiRoleItem1.UpdateLife(nRoleID);
        m_uiRoleItem2.UpdateLife(nRoleID);
        m_uiRoleItem3.UpdateLife(nRoleID);

		return null;
	}

	object OnFighDataRoleDie(params object[] objs)
	{
		long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
		if (nRoleID == 0)
			return null;

        m_uiRoleItem1.RoleDie(nRoleID);
        m_uiRoleItem2.RoleDie(nRoleID);
        m_uiRoleItem3.RoleDie(nRoleID);

		return null;
	}

	/// <summary>
	/// Only the highlight is recomputed here; the slot contents and stored IDs stay as they were.
	/// </summary>
	object OnFighDataControlRoleChange(params object[] objs)
	{
        CheckAndSelectRole();

		return null;
	}

	object OnFighDataUpdateControlRole(params object[] objs)
	{
		UpdateUI();

		return null;
	}

	/// <summary>
	/// Shows the rescue marker on whichever slot holds this role; an ID of 0 is dropped before the
	/// items are called.
	/// </summary>
	object OnFighDataRoleWaitRescue(params object[] objs)
	{
		long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
		if (nRoleID == 0)
			return null;

        m_uiRoleItem1.RoleWaitRescue(nRoleID);
        m_uiRoleItem2.RoleWaitRescue(nRoleID);
        m_uiRoleItem3.RoleWaitRescue(nRoleID);

		return null;
	}

	object OnFighDataRoleRescue(params object[] objs)
	{
		long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
		if (nRoleID == 0)
			return null;

        m_uiRoleItem1.RoleRescue(nRoleID);
        m_uiRoleItem2.RoleRescue(nRoleID);
        m_uiRoleItem3.RoleRescue(nRoleID);

		return null;
	}

    object OnFighDataShowSelectRole(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_0, objs);
        int nTime = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_1, objs);
        string strTip = EventDispatcher.GetParamValue<string>(EventDispatcher.EVENT_PARAM_INDEX_2, objs);

        return null;
    }

    /// <summary>
    /// Slot clicks arrive here with the item's index. For indices 1 to 3, the stored role ID of
    /// that slot goes to CheckNewbieState, which performs the control switch as a side effect. Its
    /// result only triggers an early return, and both paths return null. Any other index does
    /// nothing.
    /// </summary>
    object OnFighDataUIClickRole(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_0, objs);
        switch (nIndex)
        {
            case 1:
                if (!CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_ROLE1, m_nRoleID1))
                    return null;
                break;
            case 2:
                if (!CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_ROLE2, m_nRoleID2))
                    return null;
                break;
            case 3:
                if (!CheckNewbieState(NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_ROLE3, m_nRoleID3))
                    return null;
                break;
            default:
                break;
        }
        
        return null;
    }

    /// <summary>
    /// Any index outside 1 to 3 becomes 0 (NONE). The fight is still paused and attacks still
    /// locked, but no slot is required, so the next click takes the unlocked path in
    /// CheckNewbieState.
    /// </summary>
    object OnFighDataLockRole(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_0, objs);
        if (nIndex > 3 || nIndex < 1)
            nIndex = 0;

        // The pause and the attack lock are undone together in CheckNewbieState when the required
        // slot is clicked.
        CFightStage.singleton.ActionFightPause();
        EventDispatcher.GameWorld.DispatchEvent(EventDispatcher.EVENT_OPERA_UI_LOCK_ALL_ATTACK);
        m_nNewbieMaskState = nIndex;
        return null;
    }

    /// <summary>
    /// The status type comes from parameter index 2 and is cast to STATUS_TYPE. Each item filters
    /// out NONE and slots that have never been filled.
    /// </summary>
    object OnEventBattleFieldBuffUIAnimFinish(params object[] objs)
    {
        int nType = EventDispatcher.GetParamValue<int>(EventDispatcher.EVENT_PARAM_INDEX_2, objs);

        m_uiRoleItem1.UpdateBattleFieldBuff((CSingleStatusConfig.STATUS_TYPE)nType);
        m_uiRoleItem2.UpdateBattleFieldBuff((CSingleStatusConfig.STATUS_TYPE)nType);
        m_uiRoleItem3.UpdateBattleFieldBuff((CSingleStatusConfig.STATUS_TYPE)nType);

        return null;
    }

    /// <summary>
    /// Returns false when the click must be ignored. With no lock active, or a NONE click type, the
    /// click switches control unless an opera is running. With a lock active, only the locked slot
    /// is accepted. For example, state 2 with a ROLE2 click resumes the fight, unlocks attacks,
    /// sets control, calls ActionDone and clears the lock. A ROLE1 click under state 2 returns
    /// false and changes nothing.
    /// </summary>
    bool CheckNewbieState(NEWBIE_MASK_STATE nClickType, long nRoleID)
    {
        if (m_nNewbieMaskState == (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE || (int)nClickType == (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE)
        {
            if (CFightStage.singleton.IsOperaRun())
                return false;

            CFightStage.singleton.SetControlRole(nRoleID, false);
        }
        else
        {
            if (m_nNewbieMaskState != (int)nClickType)
                return false;

            // The fight is resumed and attacks unlocked before control changes. The lock is
            // cleared last, so later clicks take the unlocked path.
            CFightStage.singleton.ActionFightContinue();
            EventDispatcher.GameWorld.DispatchEvent(EventDispatcher.EVENT_OPERA_UI_UNLOCK_ALL_ATTACK);
            CFightStage.singleton.SetControlRole(nRoleID, false);
            CFightStage.singleton.ActionDone();
            m_nNewbieMaskState = (int)NEWBIE_MASK_STATE.NEWBIE_MASK_STATE_NONE;
        }
        return true;
    }

    /// <summary>
    /// For each slot, a present control role stores its ID, shows the item and fills it, while an
    /// absent one zeroes the ID and hides the item. The duplicate type is read once and passed to
    /// all three items.
    /// </summary>
    void UpdateUI()
    {
        int nDuplicateType = CData.fight.GetDuplicateType();

        if (CFightRole.controlRole1 != null)
        {
            m_nRoleID1 = CFightRole.controlRole1.roleID;
            Utils.SetActiveSafety(m_uiRoleItem1, true);
            m_uiRoleItem1.UpdateUI(1, CFightRole.controlRole1, nDuplicateType);

            // This must follow the item's UpdateUI, which hides the rescue marker; roles with the
            // rescue ability get it shown again here.
            if (CFightRole.controlRole1.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
                m_uiRoleItem1.RoleWaitRescue(CFightRole.controlRole1.roleID);
        }
        else
        {
            m_nRoleID1 = 0;
            Utils.SetActiveSafety(m_uiRoleItem1, false);
        }

        if (CFightRole.controlRole2 != null)
        {
            m_nRoleID2 = CFightRole.controlRole2.roleID;
            Utils.SetActiveSafety(m_uiRoleItem2, true);
            m_uiRoleItem2.UpdateUI(2, CFightRole.controlRole2, nDuplicateType);

            if (CFightRole.controlRole2.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
                m_uiRoleItem2.RoleWaitRescue(CFightRole.controlRole2.roleID);
        }
        else
        {
            m_nRoleID2 = 0;
            Utils.SetActiveSafety(m_uiRoleItem2, false);
        }

        if (CFightRole.controlRole3 != null)
        {
            m_nRoleID3 = CFightRole.controlRole3.roleID;
            Utils.SetActiveSafety(m_uiRoleItem3, true);
            m_uiRoleItem3.UpdateUI(3, CFightRole.controlRole3, nDuplicateType);

            if (CFightRole.controlRole3.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
                m_uiRoleItem3.RoleWaitRescue(CFightRole.controlRole3.roleID);
        }
        else
        {
            m_nRoleID3 = 0;
            Utils.SetActiveSafety(m_uiRoleItem3, false);
        }

        // The highlight is chosen only after all three IDs are stored, because its fallback reads
        // them.
        CheckAndSelectRole();
    }

    /// <summary>
    /// Picks the ID to highlight: the current control role if there is one, otherwise the first
    /// non-zero ID of slot 1, 2, then 3. For example, no control role, m_nRoleID1 = 0 and
    /// m_nRoleID2 = 42 gives 42.
    /// </summary>
    void CheckAndSelectRole()
    {
        long nRoleID = 0;
        if (null != CFightRole.controlRole)
            nRoleID = CFightRole.controlRole.roleID;

        if (nRoleID == 0 && m_nRoleID1 != 0)
            nRoleID = m_nRoleID1;

        if (nRoleID == 0 && m_nRoleID2 != 0)
            nRoleID = m_nRoleID2;

        if (nRoleID == 0 && m_nRoleID3 != 0)
            nRoleID = m_nRoleID3;

        // For the duplicate types listed in this switch the ID is forced to 0, which removes the
        // highlight from every item whose stored ID is non-zero.
        int nDuplicateType = CData.fight.GetDuplicateType();
        switch (nDuplicateType)
        {
            case 10:
            case 14:
            case 15:
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
                nRoleID = 0;
                break;
            default:
                break;
        }

        // Every item receives the same ID and decides for itself whether it is the selected one.
        m_uiRoleItem1.SelectRole(nRoleID);
        m_uiRoleItem2.SelectRole(nRoleID);
        m_uiRoleItem3.SelectRole(nRoleID);
    }
}
