/*
 * Treasure box that asks CData.duplicate to open it once its unlock condition is met, and plays
 * its open animation when the success event comes back. Unlock type 1 is checked in a
 * half-second-throttled Update by distance to the controlled role, while types 2 and 3 are checked
 * on the "fightDataRoleDie" event. WantOpen sets m_isOpen so the request goes out only once. Open
 * runs only on "OpenDuplicateTreasureBoxSucc" with matching ids. Init supplies the config that all
 * of this reads, and UpdateAnimator scales the model from it.
 */
using UnityEngine;

/// <summary>
/// 机关ai
/// </summary>
public class CFightTreasure : CStageAnimator
{
    public int id;
    private Animator m_animator = null;
    private UnityEngine.NavMeshAgent m_navMeshAgent = null;

    private float m_lastUpdateTime = 0;
    private float m_scale = 1;
    private CDuplicateTreasureUnitConfig m_treasureCfg;
    private bool m_isOpen;

    /// <summary>
    /// Uses the animator's dead state as the open animation, and when nEffect is positive it spawns
    /// nOpenEffect at the box's position and rotation.
    /// </summary>
    private void Open()
    {
        if (m_treasureCfg != null)
        {
            if (m_animator != null)
            {
                m_animator.Play(CStageDefine.ROLE_ANIMATOR_STATUS_DEAD);
            }
            if (m_treasureCfg.nEffect > 0)
            {
                CFightStage.singleton.CreateLightingEffect(m_treasureCfg.nOpenEffect, transform.position, transform.rotation, null, 0.1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Setting m_isOpen before the request stops Update and the death handler from sending it
    /// again.
    /// </summary>
    private void WantOpen()
    {
        if (!m_isOpen)
        {
            m_isOpen = true;
            CData.duplicate.OpenDuplicateTreasureBox(CData.fight.GetDuplicateID(), CData.fight.GetBattleID(), id);
        }
    }

    #region 事件消息

    /// <summary>
    /// Parameter 0 is compared with CData.fight.GetDuplicateID() and parameter 1 with this box's
    /// id, so only the matching box counts the open and animates.
    /// </summary>
    private object OnFightDataTreasureOpen(params object[] objs)
    {
        if (m_treasureCfg != null)
        {
            int battleID = EventDispatcher.GetParamValue<int>(0, objs);
            int treasureID = EventDispatcher.GetParamValue<int>(1, objs);
            if (battleID == CData.fight.GetDuplicateID() && treasureID == id)
            {
                CFightStage.singleton.fightStatistics.AddTreasureTimes();
                Open();
            }
        }
        return null;
    }

    /// <summary>
    /// Event parameters 0, 2 and 3 are the dying role's id, owner id and type id. Type 2 opens when
    /// the dead role's type equals nData2. Type 3 opens when the owner equals nData3 and the stage
    /// reports no other enemy of that owner besides the dying role.
    /// </summary>
    private object OnFighDataRoleDie(params object[] objs)
    {
        if (m_treasureCfg != null)
        {
            if (!m_isOpen)
            {
                long roleID = EventDispatcher.GetParamValue<long>(0, objs);
                int ownerid = EventDispatcher.GetParamValue<int>(2, objs);
                int dieRoleTypeID = EventDispatcher.GetParamValue<int>(3, objs);
                if (m_treasureCfg.nUnlockType == 2)
                {
                    if (dieRoleTypeID == m_treasureCfg.nData2)
                    {
                        WantOpen();
                    }
                }
                else if (m_treasureCfg.nUnlockType == 3)
                {
                    if (ownerid == m_treasureCfg.nData3)
                    {
                        if (!CFightStage.singleton.HaveStepEnemyRoleExcept(ownerid, roleID))
                        {
                            WantOpen();
                        }
                    }
                }
            }
        }

        return null;
    }
    #endregion

    /// <summary>
    /// Adds a zero-radius NavMeshAgent, keeps the config, and attaches a looping idle effect child
    /// when nEffect is positive.
    /// </summary>
    public void Init(CDuplicateTreasureUnitConfig cfg)
    {
        m_navMeshAgent = gameObject.AddComponent<UnityEngine.NavMeshAgent>();
        m_navMeshAgent.radius = 0;
        m_treasureCfg = cfg;

        if (m_treasureCfg != null && m_treasureCfg.nEffect > 0)
        {
            GameObject tmpObject = new UnityEngine.GameObject();
            tmpObject.name = "effect";
            tmpObject.transform.parent = transform;
            tmpObject.transform.localPosition = UnityEngine.Vector3.zero;
            tmpObject.transform.rotation = Quaternion.identity;
            CStageLightingEffectLoader tmpScript = tmpObject.AddComponent<CStageLightingEffectLoader>();
            tmpScript.Create(m_treasureCfg.nEffect, 1f, 1f, -1);
        }
    }

    public void Update()
    {
        if (m_isOpen || m_treasureCfg == null)
        {
            return;
        }

        // Skips work until CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME has passed since the last
        // check.
        if ((Time.time - m_lastUpdateTime) < CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            return;
        }
        m_lastUpdateTime = Time.time;

        if (m_treasureCfg != null)
        {
            if (m_treasureCfg.nUnlockType == 1)
            {
                if (CFightRole.controlRole != null)
                {
                    float distance = Vector3.Distance(CFightRole.controlRole.transform.position, transform.position);
                    // nData1 is in thousandths, so 3000 opens the box when the controlled role
                    // comes within 3 units.
                    if (distance <= m_treasureCfg.nData1 * 0.001f)
                    {
                        WantOpen();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scales the model from nModelSize in thousandths, so 1500 gives 1.5; without a config it uses
    /// scale 1.
    /// </summary>
    public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
    {
        if (animator != null)
        {
            m_animator = animator.GetComponent<Animator>();
            if (m_animator != null)
            {
                if (m_treasureCfg != null)
                {
                    float scale = m_treasureCfg.nModelSize * 0.001f;
                    m_animator.transform.localScale = new Vector3(scale, scale, scale);
                }
                else
                {
                    m_animator.transform.localScale = Vector3.one;
                }
            }
        }
    }

    public void DestroySelf()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Both handlers are registered in Awake and removed in OnDestroy.
    /// </summary>
    public void Awake()
    {
        EventDispatcher.GameWorld.Regist("OpenDuplicateTreasureBoxSucc", OnFightDataTreasureOpen);
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnFighDataRoleDie);
    }

    public void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("OpenDuplicateTreasureBoxSucc", OnFightDataTreasureOpen);
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnFighDataRoleDie);
        CFightStage.singleton.DestroyTreasure(id);
    }
}
