/*
 * Shows a boss marker whose FixedUpdate runs at most once per HALF_SECOND_UPDATE_LIMIT_TIME. It
 * dispatches "CorpBossShowPanel" when the controlled role, with moveType 0, comes within
 * SOCIAL_ROLE_ACTION_DISTANCE_LIMIT after being counted as outside. m_roleIn holds that inside or
 * outside state, so each entry fires once. Init adds a NavMeshAgent and reads the z-test flag from
 * the visual config. UpdateAnimator then plays the stand state and, when flagged, swaps shaders.
 */
using UnityEngine;

public class CSocialFamilyBossObject : CStageAnimator
{
    public int duplicateID;                     //副本id
    public int roleVisualID;                    //model id

    private float m_lastUpdateTime = 0f;                        //时间
    private Animator m_animator = null;                         //动画组件
    private NavMeshAgent m_navMeshAgent = null;                 //组件
    private bool m_roleZTestFlag = false;                       //是否显示遮挡
    /// <summary>
    /// Starts true, so a role already in range when the boss appears does not open the panel until
    /// it leaves and returns.
    /// </summary>
    private bool m_roleIn = true;

    public void Init()
    {
        m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        // Radius 0 so the boss does not push other agents.
        m_navMeshAgent.radius = 0.0f;

        if (roleVisualID > 0)
        {
            CRoleVisualUnitConfig visual = CConfig.RoleVisual.GetData(roleVisualID);
            if (visual != null)
            {
                m_roleZTestFlag = visual.nZTestFightFlag > 0 ? true : false;
            }
        }
    }

    public void FixedUpdate()
    {
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;

            if (CData.social.GetCurrentMapID() == CSocialData.DEFAULT_WORLD_MAP_ID
                && Singleton<CSceneManager>.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            {
                // Marking the role as inside while in the default world map without the world HUD
                // means that, once the world HUD is back, a role already in range must leave and
                // return before the panel opens.
                m_roleIn = true;
                return;
            }

            if (CSocialRole.controlRole != null)
            {
                //触发
                if (CSocialRole.controlRole.moveType == 0)
                {
                    float distance = Vector3.Distance(transform.position, CSocialRole.controlRole.transform.position);
                    // Strictly less than the limit; exactly at the limit counts as outside.
                    if (distance < CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
                    {
                        //进入圈中
                        if (false == m_roleIn)
                        {
                            m_roleIn = true;
                            // Fires only on the outside-to-inside change, not every check while
                            // inside.
                            EventDispatcher.GameWorld.DispatchEvent("CorpBossShowPanel");
                        }
                    }
                    else
                    {
                        //退出圈外
                        if (true == m_roleIn)
                        {
                            m_roleIn = false;
                        }
                    }
                }
                else
                {
                    //退出圈外
                    if (true == m_roleIn)
                    {
                        // A nonzero moveType counts as outside, so returning to moveType 0 within
                        // range opens the panel again.
                        m_roleIn = false;
                    }
                }
            }
        }
    }

    public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
    {
        if (animator != null)
        {
            m_animator = animator.GetComponent<Animator>();
            if (m_animator != null)
            {
                // The stand state plays as soon as the Animator is bound.
                m_animator.Play(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);

                // Both the global shader flag and this visual's own flag must be on.
                if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag)
                {
                    if (bodyRender != null)
                    {
                        bodyRender.material.shader = CStageDefine.ZTD_SHADER;
                    }

                    if (riderRender != null)
                    {
                        riderRender.material.shader = CStageDefine.ZTD_SHADER;
                    }
                }
            }
        }
    }

    public void DestroySelf()
    {
        // Removal happens at the end of the current frame.
        Destroy(gameObject);
    }
}
