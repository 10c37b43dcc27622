/*
 * Makes a task object on the social map react to the locally controlled role. Init adds a
 * zero-radius NavMeshAgent, and UpdateAnimator binds the model and starts STAND. FixedUpdate,
 * throttled to HALF_SECOND_UPDATE_LIMIT_TIME, plays random animations, turns toward a nearby role
 * and reports arrival. Arrival raises strActionTaskGoComplete once, when the role stands still
 * within OBJECT_ACTION_DISTANCE_LIMIT. m_roleIn resets when the role moves or leaves, so a later
 * return raises the event again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSocialTaskObject : CStageAnimator {
	public long taskID;
	public string objectName = string.Empty;
	public int objectType;
	public List<string> animationList = new List<string>();
	public int lookRoleFlag;
	public int roleAnimationFlag;
	public float roleAnimationIntervalTime;
	protected Animator m_animator;
	private NavMeshAgent m_navMeshAgent;
	private float m_lastUpdateTime;
	private float m_lastRoleAnimationTime;
	private bool m_roleIn;

	public CSocialTaskObject()
	{
	}

	private void RandomRoleAnimation()
	{
	    if (this.m_animator != null && this.animationList.Count > 0)
	    {
	        // Range with integer bounds excludes the upper bound, so the index runs from 0 to
	        // Count - 1. Play restarts the chosen state from time 0 on layer 0.
	        int index = UnityEngine.Random.Range(0, this.animationList.Count);
	        this.m_animator.Play(this.animationList[index], 0, 0f);
	    }
	}

    public void Init()
	{
	    this.m_navMeshAgent = base.gameObject.AddComponent<NavMeshAgent>();
	    this.m_navMeshAgent.radius = 0f;
	}

	public void FixedUpdate()
	{
	    if (UnityEngine.Time.time - this.m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
	    {
	        this.m_lastUpdateTime = UnityEngine.Time.time;
	        if (CSocialRole.controlRole != null)
	        {
	            // Needs both a non-zero flag and a positive interval. The interval is checked only
	            // at throttled ticks, so a play can lag it by up to one tick.
	            if (this.roleAnimationFlag != 0 && this.roleAnimationIntervalTime > 0f && UnityEngine.Time.time - this.m_lastRoleAnimationTime >= this.roleAnimationIntervalTime)
	            {
	                this.m_lastRoleAnimationTime = UnityEngine.Time.time;
	                RandomRoleAnimation();
	            }
	            if (this.lookRoleFlag != 0 && Vector3.Distance(base.transform.position, CSocialRole.controlRole.transform.position) < CStageDefine.SOCIAL_ROLE_OBJECT_LOOK_AT_DISTANCE_LIMIT)
	            {
	                // The look target takes the object's own height, so the object turns only
	                // around the vertical axis, over 0.5 seconds.
	                iTween.LookTo(base.gameObject, new Vector3(CSocialRole.controlRole.transform.position.x, base.transform.position.y, CSocialRole.controlRole.transform.position.z), 0.5f);
	            }

	            // A moving role never counts as arrived, even when it is close.
	            if (CSocialRole.controlRole.moveType == 0)
	            {
	                float distanceFromRole = Vector3.Distance(transform.position, CSocialRole.controlRole.transform.position);
	                if (distanceFromRole < CStageDefine.OBJECT_ACTION_DISTANCE_LIMIT)
	                {
	                    if (!m_roleIn)
	                    {
	                        m_roleIn = true;
	                        EventDispatcher.GameWorld.DispatchEvent("strActionTaskGoComplete", new object[]
	                        {
	                            this.taskID
	                        });
	                    }
	                }
	                else if (this.m_roleIn)
	                {
	                    this.m_roleIn = false;
	                }
	            }
	            else if (this.m_roleIn)
	            {
	                this.m_roleIn = false;
	            }
	        }
	    }
	}

	public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
	{
	    if (animator != null)
	    {
	        this.m_animator = animator.GetComponent<Animator>();
	        if (this.m_animator != null)
	        {
	            this.m_animator.Play(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	            // The body and rider shaders are swapped only when the global z-test flag is
	            // positive; null renderers are skipped.
	            if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0)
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

	public Vector3 GetRandomPosition()
	{
	    // Range(0, 2R) minus R gives an offset in [-R, R]: with R = 2, a draw of 3.1 gives 1.1.
	    // The height stays that of the object.
	    float fOffsetX = UnityEngine.Random.Range(0f, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2f) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
	    float fOffsetZ = UnityEngine.Random.Range(0f, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2f) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
	    return new Vector3(base.transform.position.x + fOffsetX, base.transform.position.y, base.transform.position.z + fOffsetZ);
	}

	public void DestroySelf()
	{
	    // Listeners receive the task ID before the object is destroyed at the end of the frame.
	    EventDispatcher.GameWorld.DispatchEvent("strSocialTaskObjectDestroy", new object[]
	    {
	        this.taskID
	    });
	    UnityEngine.Object.Destroy(base.gameObject);
	}
}
