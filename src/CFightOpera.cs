/*
 * Holds the scripted story triggers for the current fight duplicate and decides which one becomes
 * the current trigger. Init builds up to ten triggers from the duplicate config's event/trigger
 * pairs, then picks one that can run at the start. Later the "fightDataRoleDie" event and
 * SetFightWin pick others, and each pick removes the trigger from the pending list so it cannot be
 * picked from there again. RunOpera advances the current trigger and passes this object so the
 * trigger can set pause or break deadlines. Update calls RunOpera again once Time.time reaches the
 * break deadline or, when no break is set, the pause deadline.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightOpera
{
    /// <summary>
    /// Time.time at which a paused opera resumes, with zero meaning no pause is pending. Update
    /// only looks at it while no break deadline is set.
    /// </summary>
    protected float m_pauseEndTime = 0f;
    /// <summary>
    /// Time.time at which a break ends, with zero meaning none. While it is above zero, IsOperaRun
    /// reports false and Update ignores the pause deadline.
    /// </summary>
    protected float m_breakEndTime = 0f;

    /// <summary>
    /// Trigger currently being played, or null. A start, role-death, win or explicit event replaces
    /// it even if the previous one is still running.
    /// </summary>
    protected CFightOperaTrigger m_pCurrentTigger = null;
    /// <summary>
    /// Triggers not yet selected. A trigger leaves this list at the moment it becomes current.
    /// </summary>
    protected List<CFightOperaTrigger> m_operaTriggerList = new List<CFightOperaTrigger>();
    /// <summary>
    /// Becomes true when SetFightWin is called, whether or not a win trigger matched, and is
    /// reported by IsWinOperaRun.
    /// </summary>
    protected bool m_isWinOperaRun = false;
    /// <summary>
    /// Tracks whether OnRoleDie is registered, so Clear, Init and the finalizer register or
    /// unregister it only once.
    /// </summary>
    private bool m_isRoleDieRegisted = false;

    public CFightOpera()
    {
        // Registration happens at construction, so a new instance already reacts to role deaths
        // before Init runs.
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnRoleDie);
        m_isRoleDieRegisted = true;
    }

    /// <summary>
    /// Clear removes the handler; the finalizer removes it only if it is still registered.
    /// </summary>
    ~CFightOpera()
    {
        if (m_isRoleDieRegisted)
        {
            EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnRoleDie);
        }
    }

    /// <summary>
    /// Drops pending and current triggers and unregisters the death handler. Deadlines and the win
    /// flag are left as they are. Calling Init again registers the handler and reloads the
    /// triggers.
    /// </summary>
    public void Clear()
    {
        m_operaTriggerList.Clear();
        m_pCurrentTigger = null;
        if (m_isRoleDieRegisted)
        {
            EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnRoleDie);
            m_isRoleDieRegisted = false;
        }
    }

	/// <summary>
	/// Reads parameter 0 as the role object ID, 1 as the role type, 2 as the step and 5 as the
	/// summon flag. Deaths of monster-summoned roles never select an opera.
	/// </summary>
	object OnRoleDie(params object[] objs)
    {
		long iRoleObjID = EventDispatcher.GetParamValue<long>(0, objs);
		int iRoleType = EventDispatcher.GetParamValue<int>(1, objs);
		int iStep = EventDispatcher.GetParamValue<int>(2, objs);
		bool bMonsterSummon = EventDispatcher.GetParamValue<bool>(5, objs);
		
        if (!bMonsterSummon)
        {
            SetRoleDieOpera(iRoleObjID, iRoleType, iStep);
        }

		return null;
    }

    /// <summary>
    /// Takes the first pending trigger, in the config's event 1 to 10 order, whose
    /// StartTriggerCanRun is true. At most one is selected per call. Breaking right after RemoveAt
    /// keeps the index from skipping the shifted element.
    /// </summary>
    protected virtual void SetStartOpera()
    {
        for (int i = 0; i < m_operaTriggerList.Count; i++)
        {
            if (m_operaTriggerList[i].StartTriggerCanRun())
            {
                m_pCurrentTigger = m_operaTriggerList[i];
                m_operaTriggerList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Selection here only sets the current trigger and does not run it. Matching goes through
    /// RoleDieCanRun with the step and role ID.
    /// </summary>
    protected virtual void SetRoleDieOpera(long roleID, int roleTypeID, int step)
    {
        for (int i = 0; i < m_operaTriggerList.Count; i++)
        {
            if (m_operaTriggerList[i].RoleDieCanRun(step, roleID))
            {
                m_pCurrentTigger = m_operaTriggerList[i];
                m_operaTriggerList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Must be called every frame. The break deadline is checked first. Example: break 12.0 and
    /// pause 10.0; at Time.time 11 nothing happens, and at 12 the break fires RunOpera, which also
    /// clears the pause deadline.
    /// </summary>
    public void Update()
    {
        if (m_breakEndTime > 0)
        {
            if (Time.time >= m_breakEndTime)
            {
                m_breakEndTime = 0f;

                RunOpera();
            }
        }
        else if (m_pauseEndTime > 0)
        {
            if (Time.time >= m_pauseEndTime)
            {
                m_pauseEndTime = 0f;

                RunOpera();
            }
        }
    }

    /// <summary>
    /// Hook for subclasses to supply a derived trigger type. Init builds its triggers through it,
    /// while RunTriggerEvent constructs the base class directly.
    /// </summary>
    protected virtual CFightOperaTrigger CreateOperaTigger()
    {
        return new CFightOperaTrigger();
    }

    public virtual void Init()
    {
        // The guard prevents a second handler when Init follows the constructor, and lets Init
        // re-register after Clear.
        if (!m_isRoleDieRegisted)
        {
            EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnRoleDie);
            m_isRoleDieRegisted = true;
        }
        // Looked up by the current fight's duplicate ID. Without a config no trigger is added and
        // no start opera is chosen.
        CDuplicateTypeUnitConfig duplicateCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (duplicateCfg != null)
        {
            do 
            {
                // A pair is skipped when either value is zero or less. A trigger whose Init leaves
                // eventTriggerCfg null is dropped. The ten blocks that follow differ only in which
                // field pair they read.
                if (duplicateCfg.nEvent1 > 0 && duplicateCfg.nEventTrigger1 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent1;
                    trigger.Init(duplicateCfg.nEventTrigger1);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent2 > 0 && duplicateCfg.nEventTrigger2 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent2;
                    trigger.Init(duplicateCfg.nEventTrigger2);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent3 > 0 && duplicateCfg.nEventTrigger3 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent3;
                    trigger.Init(duplicateCfg.nEventTrigger3);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent4 > 0 && duplicateCfg.nEventTrigger4 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent4;
                    trigger.Init(duplicateCfg.nEventTrigger4);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent5 > 0 && duplicateCfg.nEventTrigger5 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent5;
                    trigger.Init(duplicateCfg.nEventTrigger5);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent6 > 0 && duplicateCfg.nEventTrigger6 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent6;
                    trigger.Init(duplicateCfg.nEventTrigger6);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent7 > 0 && duplicateCfg.nEventTrigger7 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent7;
                    trigger.Init(duplicateCfg.nEventTrigger7);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent8 > 0 && duplicateCfg.nEventTrigger8 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent8;
                    trigger.Init(duplicateCfg.nEventTrigger8);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent9 > 0 && duplicateCfg.nEventTrigger9 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent9;
                    trigger.Init(duplicateCfg.nEventTrigger9);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            do
            {
                if (duplicateCfg.nEvent10 > 0 && duplicateCfg.nEventTrigger10 > 0)
                {
                    CFightOperaTrigger trigger = CreateOperaTigger();
                    trigger.eventID = duplicateCfg.nEvent10;
                    trigger.Init(duplicateCfg.nEventTrigger10);
                    if (trigger.eventTriggerCfg != null)
                    {
                        m_operaTriggerList.Add(trigger);
                    }
                }
            }
            while (false);

            // Start selection runs only after all pairs are loaded, so any of the ten can be
            // chosen.
            SetStartOpera();
        }
    }

    /// <summary>
    /// True only when a current trigger exists and it still reports an opera.
    /// </summary>
    public bool HaveOpera()
    {
        if (m_pCurrentTigger != null && m_pCurrentTigger.HaveOpera())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Bypasses the pending list: it replaces the current trigger with a fresh base trigger for
    /// eventID, initialised with trigger ID 0, and runs it immediately.
    /// </summary>
    public void RunTriggerEvent(int eventID)
    {
        m_pCurrentTigger = new CFightOperaTrigger();
        m_pCurrentTigger.eventID = eventID;
        m_pCurrentTigger.Init(0);
        RunOpera();
    }

    /// <summary>
    /// Compared with Time.time in Update, so this takes an absolute game time, not a duration. Zero
    /// disarms it.
    /// </summary>
    public void SetPauseEndTime(float fTime)
    {
        m_pauseEndTime = fTime;
    }

    /// <summary>
    /// Also an absolute Time.time value. While it is above zero it blocks IsOperaRun and takes
    /// priority over the pause deadline.
    /// </summary>
    public void SetBreakEndTime(float fTime)
    {
        m_breakEndTime = fTime;        
    }

    public virtual void RunOpera()
    {
        // Both deadlines are cleared before the trigger runs, so a pause or break that the trigger
        // sets during this call survives.
        m_breakEndTime = 0;
        m_pauseEndTime = 0;

        // When the trigger reports false it is dropped, so HaveOpera and IsOperaRun turn false
        // until another trigger is selected.
        if (m_pCurrentTigger != null && m_pCurrentTigger.RunOpera(this) == false)
        {
            m_pCurrentTigger = null;
        }
    }

    /// <summary>
    /// Only selects the first pending trigger whose WinCanRun is true. Running it is left to a
    /// later RunOpera call.
    /// </summary>
    public virtual void SetFightWin()
    {
        m_isWinOperaRun = true;

        for (int i = 0; i < m_operaTriggerList.Count; i++)
        {
            if (m_operaTriggerList[i].WinCanRun())
            {
                m_pCurrentTigger = m_operaTriggerList[i];
                m_operaTriggerList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Same answer as HaveOpera, except that it is false while a break deadline is pending.
    /// </summary>
    public bool IsOperaRun()
    {
        if (m_breakEndTime > 0)
        {
            return false;
        }

        if (m_pCurrentTigger != null)
        {
            return m_pCurrentTigger.HaveOpera();
        }

        return false;
    }

    /// <summary>
    /// False when there is no current trigger. Otherwise the current trigger's answer.
    /// </summary>
    public bool IsOperaNextExit()
    {
        if (m_pCurrentTigger != null)
        {
            return m_pCurrentTigger.IsOperaNextExit();
        }

        return false;
    }

    /// <summary>
    /// False when there is no current trigger. Otherwise the current trigger's answer.
    /// </summary>
    public bool IsOperaNextEventWait()
    {
        if (m_pCurrentTigger != null)
        {
            return m_pCurrentTigger.IsOperaNextEventWait();
        }

        return false;
    }

    public bool IsWinOperaRun()
    {
        return m_isWinOperaRun;
    }
}
