/*
 * Drives one opera role through stage commands: move along the NavMesh, play or loop an animation,
 * turn, and be destroyed. Completion reaches CSocialStage.singleton.ActionDone mostly through the
 * bActionDone flag. Update or OnActionMove set that flag, and LateUpdate sends the report once and
 * clears it. ActionMove only stores its arguments, and the next LateUpdate runs OnActionMove with
 * them. Init must run first to add the NavMeshAgent, which stays disabled until a move enables it.
 * UpdateAnimator binds the Animator, applies scale, the initial action and the halo, then reports
 * done.
 */
using UnityEngine;
using System.IO;

public class COperaSocialRole : CStageAnimator
{
    public long roleID;				    //role id
    public int roleTypeID;				//role type id
    public int level;					//角色等级
    public int life;					//生命值
    public int maxLife;					//生命值上限
    public int physicalAttack;			//物理攻击
    public int magicAttack;				//魔法攻击
    public int physicalDefend;			//物理防御
    public int magicDefend;				//魔法防御
    public float attackSpeed;			//攻击速度
    public float moveSpeed;				//跑步速度
    public float attackRange;			//攻击范围
    public float visionRange;			//视野范围
    public float pursueRange;			//追击范围
    public int crit;                    //暴击
    public int critDamage;              //暴击伤害
    public int hit;            //命中
    public int dodge;           //闪避
    public int skillID1;                //技能1
    public int skillID2;                //技能2
    public int skillID3;                //技能3
    public int skillID4;                //技能4
    public int attendantTypeID;         //宠物id
    public float scale;                 //缩放
    public int foreverHaloEffect;       //光环特效
    public float foreverHaloEffectScale = 1.0f;         //光环特效缩放
    public string strInitAction = string.Empty;
    /// <summary>
    /// State name that Update replays from the start each time the current state passes its end
    /// while bLoopAction is set.
    /// </summary>
    private string strLoopAction = string.Empty;
    string strActionMove = string.Empty;

    private GameObject m_foreverHalo;				//永久光环特效
    private NavMeshAgent m_navMeshAgent;			//寻路组件

    private Animator m_animator;                    //动画组件

    private bool bMoveing = false;                  //是否移动中
    private bool bLoopAction = false;               //是否动作中
    /// <summary>
    /// Pending completion; LateUpdate turns each true value into exactly one ActionDone call.
    /// </summary>
    private bool bActionDone = false;               //移动到位

    /// <summary>
    /// Set by ActionMove; it and the fields below carry the request until LateUpdate hands it to
    /// OnActionMove.
    /// </summary>
    private bool bActionMove = false;
    float xPosMove = 0f;
    float yPosMove = 0f;
    float zPosMove = 0f;
    float speedMove = 0f;
    int rightNowDoneMove = 0;

    private void Update()
    {
        if (null != m_navMeshAgent && m_navMeshAgent.enabled)
        {
            // Arrival means the path is computed, complete and has no distance left.
            if (!m_navMeshAgent.pathPending && m_navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete && m_navMeshAgent.remainingDistance <= 0.0f)
            {
                // If the move was reported immediately (bMoveing false), the agent stays enabled
                // and this cross-fade is requested again each frame until another command stops
                // the agent.
                AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
                if(bMoveing)
                {
                    // Only a move started with rightNowDone 0 reports completion here, on arrival.
                    StopDestination();
                    bMoveing = false;
                    bActionDone = true;
                }
            }
        }

        //动作循环
        if(m_animator != null && bLoopAction)
        {
            AnimatorStateInfo sateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime counts plays, so a value of 1 or more means one pass has ended and
            // the state is restarted.
            if(sateInfo.normalizedTime >= 1.0f)
            {
                m_animator.Play(strLoopAction);
            } 
        }
    }

    private void LateUpdate()
    {
        if(bActionDone)
        {
            bActionDone = false;
            CSocialStage.singleton.ActionDone();
        }
        // The done check runs before the move, so a done set inside OnActionMove is sent on the
        // following frame's LateUpdate.
        if (bActionMove)
        {
            bActionMove = false;
            OnActionMove();
        } 
    }

    public void Init()
    {
        bMoveing = false;		
        // Clearing it here means strInitAction must be assigned after Init for UpdateAnimator to
        // play it.
        strInitAction = string.Empty;

        m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        m_navMeshAgent.angularSpeed = 360.0f;
        // Radius 0 lets roles overlap; the agent is left disabled so it does not take over the
        // position before a move.
        m_navMeshAgent.radius = 0.0f;
        m_navMeshAgent.acceleration = 100.0f;
        m_navMeshAgent.enabled = false;
    }

    public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
    {
        if (animator != null)
        {
            m_animator = animator.GetComponent<Animator>();
            // A scale of 0 keeps the model's own scale.
            if (m_animator != null && scale != 0.0f)
            {
                m_animator.transform.localScale = new Vector3(scale, scale, scale);
            }
        }

        if (!string.IsNullOrEmpty(strInitAction))
        {
            if (m_animator != null)
            {
                m_animator.Play(strInitAction);
            }
            // Cleared so the initial action plays only on the first UpdateAnimator after it is
            // set.
            strInitAction = string.Empty;
        }

        // A halo needs both a positive effect id and a positive scale; any earlier halo is
        // destroyed before the new one is made.
        if (foreverHaloEffect > 0 && foreverHaloEffectScale > 0.0f)
        {
            ClearForeverHalo();
            m_foreverHalo = new GameObject();
            m_foreverHalo.name = "foreverHalo";
            m_foreverHalo.transform.parent = transform;
            m_foreverHalo.transform.localPosition = Vector3.zero;
            m_foreverHalo.transform.localScale = Vector3.one;
            m_foreverHalo.transform.localRotation = Quaternion.identity;
            m_foreverHalo.AddComponent<CStageLightingEffectLoader>().Create(foreverHaloEffect, 1.0f, foreverHaloEffectScale, -1);
        }

        // Reported even when no Animator was found.
        CSocialStage.singleton.ActionDone();
    }

    //角色移动
    public void ActionMove(float xPos, float yPos, float zPos, float speed, int rightNowDone, string strAction)
    {
        bActionMove = true;
        // Stops the loop replay in Update at once, before the move itself starts in LateUpdate.
        bLoopAction = false;
        xPosMove = xPos;
        yPosMove = yPos;
        zPosMove = zPos;
        speedMove = speed;
        rightNowDoneMove = rightNowDone;
        strActionMove = strAction;
    }
    void OnActionMove()
    {
        // Speed is multiplied by the normal frame rate: speedMove 0.1 with a returned rate of 30
        // gives an agent speed of 3.
        m_navMeshAgent.speed = speedMove * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_NORMAL);

        StopDestination();

        NavMeshHit hit;
        // Finds the nearest NavMesh point within INIT_SAMPLE_POSITION_DISTANCE; area mask 1 allows
        // only area 0.
        if (!NavMesh.SamplePosition(new Vector3(xPosMove, yPosMove, zPosMove), out hit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, 1))
        {
            // With no navmesh point near the target, the move ends where the role stands.
            bMoveing = false;
            bActionDone = true;
            return;
        }

        // Nonzero rightNowDone reports at once below and not on arrival; zero sets bMoveing so
        // Update reports when the agent arrives.
        if(rightNowDoneMove != 0)
        {
            bMoveing = false;
        }
        else
        {
            bMoveing = true;
        }

        Destination(hit.position);

        if (string.IsNullOrEmpty(strActionMove))
        {
            AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
        }
        else
        {
            AnimatorPlay(strActionMove);
        }
        
        if (rightNowDoneMove != 0)
        {
            bActionDone = true;
        }
    }

    //播放动画
    public void ActionPlayAnimator(int nLoop, string strAction)
    {
        StopDestination();
        AnimatorPlay(strAction);
        // Any nonzero nLoop turns on the replay in Update.
        bLoopAction = (nLoop == 0 ? false : true);
        strLoopAction = strAction;
    }

    //调整朝向
    public void ActionDirection(float yDir)
    {
        StopDestination();
        bLoopAction = false;
        // Turns about the y axis to yDir over 0.5 seconds.
        TweenRotationEx.Begin(gameObject, 0.5f, Quaternion.Euler(0.0f, yDir, 0.0f));
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
    }

    public void ActionDestroy()
    {
        StopDestination();
        if (m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = false;
        }
        Destroy(gameObject);
    }

    //动画播放
    public void AnimatorPlay(string stateName)
    {
        if (m_animator != null)
        {
            // A 0.1 second cross-fade, so back-to-back calls blend rather than snap.
            m_animator.CrossFade(stateName, 0.1f);
        }
    }

    //寻路开始
    private void Destination(Vector3 pos)
    {
        if (m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = true;
            m_navMeshAgent.SetDestination(pos);
        }
    }

    //停止寻路
    private void StopDestination()
    {
        if (m_navMeshAgent != null)
        {
            // Stop is called only when there is a path, and the agent is disabled in both cases.
            if (m_navMeshAgent.hasPath)
            {
                m_navMeshAgent.Stop();
            }
            m_navMeshAgent.enabled = false;
        }
    }

    //死亡
    private void Dead()
    {
        // The halo is cleared first so it does not stay on the dead role.
        ClearForeverHalo();
        StopDestination();
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_DEAD);
    }

    //清理持续特效
    private void ClearForeverHalo()
    {
        if (m_foreverHalo != null)
        {
            // Destroy takes effect at the end of the frame, and the field keeps its reference
            // until UpdateAnimator replaces it.
            Destroy(m_foreverHalo);
        }
    }
}
