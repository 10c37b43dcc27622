/*
 * Handles a world-map monster in FixedUpdate, which does its work at most once per
 * HALF_SECOND_UPDATE_LIMIT_TIME. While the controlled role exists, the monster plays a random
 * animation at set intervals and turns toward that role when it is near. It dispatches
 * "strWorldMonsterGoComplete" with its roleID when the role, with moveType 0, comes within
 * OBJECT_ACTION_DISTANCE_LIMIT. m_roleIn tracks inside and outside, so the event fires only when
 * the role moves from outside to inside. Init adds the agent and reads the z-test flag.
 * UpdateAnimator uses that flag to swap shaders and marks initialization complete, which
 * CanActivationFalse and IsAllInitComplete report.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CSocialActivityMonster : CStageAnimator
{
    public int roleID;                                                               //role id
    public int roleVisualID;                                                         //model id
    public int roleType;                                                             //role type
    public int lookRoleFlag;                                                         //look role flag
    public int roleAnimationFlag;                                                    //role animation flag
    public float roleAnimationIntervalTime;                                          //role animation间隔
    public List<string> animationList = new List<string>();                          //role animation列表 

    public int status;                                                               //状态

    private float m_lastUpdateTime = 0f;                                             //时间
    private float m_lastRoleAnimationTime = 0f;                                      //动画时间
    protected Animator m_animator = null;                                            //动画组件
    private NavMeshAgent m_navMeshAgent = null;                                      //组件
    private bool m_roleZTestFlag = false;                                            //是否显示遮挡
    /// <summary>
    /// Starts true, so a role already in range at spawn raises no event until it leaves or
    /// SetRoleOut clears this.
    /// </summary>
    bool m_roleIn = true;
    bool m_allInitComplete = false;

    //动画播放
    private void RandomRoleAnimation()
    {
        if (m_animator != null && animationList.Count > 0)
        {
            // The int overload excludes the upper bound: with three names it returns 0, 1 or 2.
            int value = UnityEngine.Random.Range(0, animationList.Count);
            // Restarts the chosen state on layer 0 from time 0 even if it is already playing.
            m_animator.Play(animationList[value], 0, 0.0f);
        }
    }

    public void Init()
    {
        // The null check keeps repeated Init calls from adding more agents.
        if (m_navMeshAgent == null)
        {
            m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
            m_navMeshAgent.radius = 0.0f;
        }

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
        // Throttle: with a limit of 0.5, a last run at 10.0 and a current time of 10.6, the body
        // runs and the stored time becomes 10.6.
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;

            //副本中不刷怪
            if (CData.social.GetCurrentMapID() == CSocialData.DEFAULT_WORLD_MAP_ID
                && Singleton<CSceneManager>.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
            {
                return;
            }

            if (CSocialRole.controlRole != null)
            {
                //随机动作
                if (roleAnimationFlag != 0 && roleAnimationIntervalTime > 0f)
                {
                    // The interval is measured from the last random animation;
                    // m_lastRoleAnimationTime starts at 0, so the first one plays once Time.time
                    // reaches the interval.
                    if (Time.time - m_lastRoleAnimationTime >= roleAnimationIntervalTime)
                    {
                        m_lastRoleAnimationTime = Time.time;
                        RandomRoleAnimation();
                    }
                }

                //朝向
                if (lookRoleFlag != 0)
                {
                    if (Vector3.Distance(transform.position, CSocialRole.controlRole.transform.position) < CStageDefine.SOCIAL_ROLE_OBJECT_LOOK_AT_DISTANCE_LIMIT)
                    {
                        // The look target uses this object's own y, so it only turns horizontally
                        // over 0.5 seconds.
                        iTween.LookTo(gameObject, new Vector3(CSocialRole.controlRole.transform.position.x, transform.position.y, CSocialRole.controlRole.transform.position.z), 0.5f);
                    }
                }

                //触发
                if (CSocialRole.controlRole.moveType == 0)
                {
                    float distance = Vector3.Distance(transform.position, CSocialRole.controlRole.transform.position);
                    // Strictly less than the limit; a role exactly at the limit counts as outside.
                    if (distance < CStageDefine.OBJECT_ACTION_DISTANCE_LIMIT)
                    {
                        //进入圈中
                        if (false == m_roleIn)
                        {
                            m_roleIn = true;
                            // Sent once per entry; staying inside raises nothing more until the
                            // role is counted as outside again.
                            EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterGoComplete", new object[] { roleID });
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
            // Shaders are swapped only when both the global flag and this visual's flag are on;
            // Renderer.material gives this renderer its own material instance.
            if (m_animator != null && CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag)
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

        // Set even when no Animator was found, so it only records that UpdateAnimator ran.
        m_allInitComplete = true;
    }


    //Region 客户端更新区域
    public void UpdateStatus(int value)
    {
        status = value;
    }

    //随机获取动作位置
    public Vector3 GetRandomPosition()
    {
        // Range(0, 2D) minus D gives an offset in [-D, D]: with D = 3 a draw of 4.5 yields 1.5; y
        // is left at the current height.
        float x = UnityEngine.Random.Range(0.0f, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2.0f) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
        float z = UnityEngine.Random.Range(0.0f, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2.0f) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
        return new Vector3(transform.position.x + x, transform.position.y, transform.position.z + z);
    }

    public void SetEnabled(bool isEnabled)
    {
        if (m_animator != null)
        {
            m_animator.enabled = isEnabled;
        }
        // Disabling this component also stops FixedUpdate, so triggers and random animations
        // pause.
        enabled = isEnabled;
    }

    public void SetRoleOut()
    {
        m_roleIn = false;
    }

    public bool CanActivationFalse()
    {
        if (m_allInitComplete)
        {
            return true;
        }
        return false;
    }

    public bool IsAllInitComplete()
    {
        return m_allInitComplete;
    }

    public void DestroySelf()
    {
        // Removes the object at once instead of at the end of the frame, so it is gone for any
        // later code in the same frame.
        DestroyImmediate(gameObject);
    }
}
