/*
 * Runs a configured stage trap that fires CFightStage.singleton.RunAction with trapCfg when its
 * trigger condition holds. Init reads the trigger type from trapCfg: area-entry traps poll in
 * Update at a throttled rate for roles inside a rectangle or circle, timer traps fire once per
 * configured interval, and monster-death traps fire from the "fightDataRoleDie" event registered
 * in Awake. The Update-driven triggers run only while m_open is set, which Open and Close toggle
 * along with their visual effects. Each firing counts toward nTriggerMaxTimes, after which the
 * object destroys itself, and OnDestroy unregisters the event and tells the stage to drop the trap
 * by id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 陷阱ai
/// </summary>
public class CFightTrap : MonoBehaviour
{
    /// <summary>
    /// Values of trapCfg.nArea; a rectangle uses nSize1 and nSize2, a circle uses nSize1 as its
    /// radius, both given in thousandths of a unit.
    /// </summary>
    public const int AREA_TYPE_RECT = 1;
    public const int AREA_TYPE_ROUND = 2;

    /// <summary>
    /// Values of trapCfg.nTriggerUnit, choosing which roles set off an area-entry trap in Update.
    /// </summary>
    public const int TRIGGER_ROLE_TYPE_ALL = 0;//所有
    public const int TRIGGER_ROLE_TYPE_SELF_CONTROL = 1;//己方操作角色
    public const int TRIGGER_ROLE_TYPE_SELF_OTHER = 2;//己方其他
    public const int TRIGGER_ROLE_TYPE_ENEMY = 3;//敌方所有
    public const int TRIGGER_ROLE_TYPE_ENEMY_TYPE_ID = 4;//敌方自定义目标

    /// <summary>
    /// Values of trapCfg.nTriggerType; Init reads trapCfg.nTriggerPara differently for each one.
    /// </summary>
    public const int TRIGGER_TYPE_IN_TIMER = 0;//进入区域
    public const int TRIGGER_TYPE_TIMER = 1;//定时
    public const int TRIGGER_TYPE_MONSTER_DEAD = 2;//特定怪死亡后激活

    public int id;
    public CDuplicateTrapUnitConfig trapCfg;
    /// <summary>
    /// Role type id whose death fires the trap; it stays 0 unless the trigger type is monster
    /// death, which keeps the event handler idle.
    /// </summary>
    private float m_deadMonsterTypeID = 0;
    /// <summary>
    /// Seconds between timer firings, from nTriggerPara in milliseconds; 0 or less stops the timer
    /// branch from firing.
    /// </summary>
    private float m_intervalTime = 0;
    private float m_intervalInTime = 0;
    /// <summary>
    /// Time of the last check or firing, shared by both Update branches for throttling; starting at
    /// 0 means the first check can happen at once.
    /// </summary>
    private float m_lastTime = 0;
    private List<CFightRoleCheckTimeUnit> m_checkList = new List<CFightRoleCheckTimeUnit>();
    private bool m_open = false;
    /// <summary>
    /// Firings counted so far; only counted when m_runMaxTimes is positive, so 0 or less means
    /// unlimited.
    /// </summary>
    private int m_runTimes;
    private int m_runMaxTimes;
    private GameObject m_openEffect;
    private GameObject m_closeEffect;

    /// <summary>
    /// Added in Init with radius 0.
    /// </summary>
    private UnityEngine.NavMeshAgent m_navMeshAgent = null;
    /// <summary>
    /// Linear scan of m_checkList that returns true on the first entry with a matching roleID.
    /// </summary>
    private bool IsRoleInCheckList(long roleID)
    {
        for (int i = 0; i < m_checkList.Count; ++i)
        {
            if (m_checkList[i].roleID == roleID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Linear scan of the given list that returns true on the first role with a matching roleID.
    /// </summary>
    private bool IsRoleInList(long roleID, List<CFightRole> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].roleID == roleID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Queries own-side roles in the trap area and returns true if any of them is a controlled role
    /// 1 to 3 that is still alive. Sizes are scaled from thousandths, so nSize1 2500 gives 2.5
    /// units. An nArea that is neither rectangle nor circle leaves the list empty, so the result is
    /// false.
    /// </summary>
    private bool HaveControlSelfRoleIn()
    {
        List<CFightRole> objs = new List<CFightRole>();
        if (trapCfg.nArea == AREA_TYPE_RECT)
        {
            objs = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_SELF);
        }
        else if (trapCfg.nArea == AREA_TYPE_ROUND)
        {
            objs = CFightStage.singleton.GetRoleInRoundArea(transform.position, trapCfg.nSize1 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_SELF);
        }
        for (int i = 0; i < objs.Count; ++i)
        {
            if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0 && CFightRole.controlRole1.roleID == objs[i].roleID)
            {
                return true;
            }
            if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0 && CFightRole.controlRole2.roleID == objs[i].roleID)
            {
                return true;
            }
            if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0 && CFightRole.controlRole3.roleID == objs[i].roleID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true on the first own-side role in the area that is not among the living controlled
    /// roles. Controlled roles with life 0 or less are not added to selfRole, so if the area query
    /// still returns one, it counts here as another role.
    /// </summary>
    private bool HaveNoControlSelfRoleIn()
    {
        List<CFightRole> objs = new List<CFightRole>();
        if (trapCfg.nArea == AREA_TYPE_RECT)
        {
            objs = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_SELF);
        }
        else if (trapCfg.nArea == AREA_TYPE_ROUND)
        {
            objs = CFightStage.singleton.GetRoleInRoundArea(transform.position, trapCfg.nSize1 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_SELF);
        }

        if (objs.Count > 0)
        {
            List<long> selfRole = new List<long>();
            if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0)
            {
                selfRole.Add(CFightRole.controlRole1.roleID);
            }
            if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0)
            {
                selfRole.Add(CFightRole.controlRole2.roleID);
            }
            if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0)
            {
                selfRole.Add(CFightRole.controlRole3.roleID);
            }

            bool isSelfRole = false;
            for (int i = 0; i < objs.Count; ++i)
            {
                isSelfRole = false;
                for (int j = 0; j < selfRole.Count; ++j)
                {
                    if (selfRole[j] == objs[i].roleID)
                    {
                        isSelfRole = true;
                    }
                }
                if (!isSelfRole)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when the area query finds any enemy-side role, whatever its type.
    /// </summary>
    private bool HaveEnemyRoleIn()
    {
        List<CFightRole> objs = new List<CFightRole>();
        if (trapCfg.nArea == AREA_TYPE_RECT)
        {
            objs = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_ENEMY);
        }
        else if (trapCfg.nArea == AREA_TYPE_ROUND)
        {
            objs = CFightStage.singleton.GetRoleInRoundArea(transform.position, trapCfg.nSize1 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_ENEMY);
        }

        return objs.Count > 0;
    }

    /// <summary>
    /// Matches enemy roles in the area against nTriggerPara as a role type id. For an area-entry
    /// trap, Init also reads this same field as a time.
    /// </summary>
    private bool HaveEnemyTypeIDRoleIn()
    {
        List<CFightRole> objs = new List<CFightRole>();
        if (trapCfg.nArea == AREA_TYPE_RECT)
        {
            objs = CFightStage.singleton.GetRoleInRectArea(transform.position, transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_ENEMY);
        }
        else if (trapCfg.nArea == AREA_TYPE_ROUND)
        {
            objs = CFightStage.singleton.GetRoleInRoundArea(transform.position, trapCfg.nSize1 * 0.001f, TRIGGER_ROLE_TYPE_ALL, CFightRole.ROLE_FRONT_ENEMY);
        }
        for (int i = 0; i < objs.Count; ++i)
        {
            if (objs[i].roleTypeID == trapCfg.nTriggerPara)
            {
                return true;
            }
        }
        return false;
    }

    #region 事件相关

    /// <summary>
    /// Parameter 1 of the event is the dead role's type id. This path does not check m_open, so a
    /// monster-death trap fires even while closed.
    /// </summary>
    private object OnFighDataRoleDie(params object[] objs)
    {
        if (m_deadMonsterTypeID > 0)
        {
            int dieRoleTypeID = EventDispatcher.GetParamValue<int>(1, objs);
            if (dieRoleTypeID == m_deadMonsterTypeID)
            {
                TrapRun();
            }
        }

        return null;
    }



    #endregion
    /// <summary>
    /// Every firing path goes through here, so the action always runs before the count that may
    /// destroy the trap.
    /// </summary>
    private void TrapRun()
    {
        CFightStage.singleton.RunAction(this, trapCfg);

        AddCheckTimes();
    }

    /// <summary>
    /// With nTriggerMaxTimes 3, the third firing makes m_runTimes 3 and destroys the object;
    /// Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    private void AddCheckTimes()
    {
        if (m_runMaxTimes > 0)
        {
            m_runTimes++;
            if (m_runTimes >= m_runMaxTimes)
            {
                DestroySelf();
            }
        }
    }

    /// <summary>
    /// Creates the open-effect child once on first use and afterwards only reactivates it. When
    /// nOpenVisual is 0 or less, nothing is shown and an existing close effect is left as it is.
    /// </summary>
    private void ShowOpenEffect()
    {
        if (trapCfg != null && trapCfg.nOpenVisual > 0)
        {
            if (m_openEffect == null)
            {
                m_openEffect = new GameObject();
                m_openEffect.name = "openEffect";
                m_openEffect.transform.parent = transform;
                m_openEffect.transform.localPosition = Vector3.zero;
                CStageLightingEffectLoader tmpScr = m_openEffect.AddComponent<CStageLightingEffectLoader>();
                tmpScr.Create(trapCfg.nOpenVisual, 1f, 1f, -1);
            }

            if (m_openEffect != null)
            {
                m_openEffect.SetActive(true);
                if (m_closeEffect != null)
                {
                    m_closeEffect.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Always hides the open effect first, then lazily creates or reactivates the close effect when
    /// nCloseVisual is positive.
    /// </summary>
    private void ShowCloseEffect()
    {

        if (m_openEffect != null)
        {
            m_openEffect.SetActive(false);
        }
        if (trapCfg != null && trapCfg.nCloseVisual > 0)
        {
            if (m_closeEffect == null)
            {
                m_closeEffect = new GameObject();
                m_closeEffect.name = "closeEffect";
                m_closeEffect.transform.parent = transform;
                m_closeEffect.transform.localPosition = Vector3.zero;
                CStageLightingEffectLoader tmpScr = m_closeEffect.AddComponent<CStageLightingEffectLoader>();
                tmpScr.Create(trapCfg.nCloseVisual, 1f, 1f, -1);
            }

            if (m_closeEffect != null)
            {
                m_closeEffect.SetActive(true);
            }
        }
    }

    #region
    /// <summary>
    /// Must be called after trapCfg is assigned; without a config the trap destroys itself. Timing
    /// parameters are milliseconds, so a timer trap with nTriggerPara 2000 fires every 2 seconds. A
    /// nonzero nOpenFlag opens the trap here; otherwise it stays inert until Open is called.
    /// </summary>
    public void Init()
    {
        m_navMeshAgent = gameObject.AddComponent<UnityEngine.NavMeshAgent>();
        m_navMeshAgent.radius = 0;
        if (trapCfg != null)
        {
            if (trapCfg.nTriggerType == TRIGGER_TYPE_IN_TIMER)
            {
                m_intervalInTime = trapCfg.nTriggerPara * 0.001f;
            }
            else if (trapCfg.nTriggerType == TRIGGER_TYPE_TIMER)
            {
                m_intervalTime = trapCfg.nTriggerPara * 0.001f;
            }
            else if (trapCfg.nTriggerType == TRIGGER_TYPE_MONSTER_DEAD)
            {
                m_deadMonsterTypeID = trapCfg.nTriggerPara;
            }

            if (trapCfg.nOpenFlag != 0)
            {
                Open();
            }
            m_runMaxTimes = trapCfg.nTriggerMaxTimes;
        }
        else
        {
            DestroySelf();
        }

    }

    /// <summary>
    /// Drives the area-entry and timer triggers; monster-death traps are handled only by the event.
    /// </summary>
    public void Update()
    {
        if (trapCfg != null && m_open)
        {
            if (trapCfg.nTriggerType == TRIGGER_TYPE_IN_TIMER)
            {
                // Area queries run at most once per CStageDefine.NORMAL_UPDATE_LIMIT_TIME, and
                // m_lastTime is reset whether or not the trap fires.
                if ((Time.time - m_lastTime) >= CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
                {
                    m_lastTime = Time.time;
                    if (trapCfg.nTriggerUnit == TRIGGER_ROLE_TYPE_ALL)
                    {
                        // Short-circuits left to right, so the cheaper controlled-role check can
                        // skip the two later area queries.
                        if (HaveControlSelfRoleIn() || HaveNoControlSelfRoleIn() || HaveEnemyRoleIn())
                        {
                            TrapRun();
                        }
                    }
                    else if (trapCfg.nTriggerUnit == TRIGGER_ROLE_TYPE_SELF_CONTROL)
                    {
                        if (HaveControlSelfRoleIn())
                        {
                            TrapRun();
                        }
                    }
                    else if (trapCfg.nTriggerUnit == TRIGGER_ROLE_TYPE_SELF_OTHER)
                    {
                        if (HaveNoControlSelfRoleIn())
                        {
                            TrapRun();
                        }
                    }
                    else if (trapCfg.nTriggerUnit == TRIGGER_ROLE_TYPE_ENEMY)
                    {
                        if (HaveEnemyRoleIn())
                        {
                            TrapRun();
                        }
                    }
                    else if (trapCfg.nTriggerUnit == TRIGGER_ROLE_TYPE_ENEMY_TYPE_ID)
                    {
                        if (HaveEnemyTypeIDRoleIn())
                        {
                            TrapRun();
                        }
                    }
                }
            }
            else if (trapCfg.nTriggerType == TRIGGER_TYPE_TIMER)
            {
                // Because m_lastTime starts at 0, a 2-second timer opened at Time.time 5 fires on
                // its first frame, then every 2 seconds after that.
                if (m_intervalTime > 0 && ((Time.time - m_lastTime) >= m_intervalTime))
                {
                    m_lastTime = Time.time;
                    TrapRun();
                }
            }
        }
    }

    public void Open()
    {
        m_open = true;
        ShowOpenEffect();
    }

    public void Close()
    {
        m_open = false;
        ShowCloseEffect();
    }

    public void DestroySelf()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Registration happens in Awake, before Init, so the handler is live as soon as the component
    /// exists.
    /// </summary>
    public void Awake()
    {
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnFighDataRoleDie);
    }

    /// <summary>
    /// Pairs with Awake's registration and also removes the trap from the stage's records under id.
    /// </summary>
    public void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnFighDataRoleDie);

        CFightStage.singleton.DestroyTrap(id);
    }
    #endregion
}
