/*
 * Makes the world boss on the social map raise WorldBossShowPanel when the controlled role stops
 * within SOCIAL_ROLE_ACTION_DISTANCE_LIMIT of it. Init adds a zero-radius NavMeshAgent and reads
 * whether the boss visual wants the z-test shader, which UpdateAnimator then applies. m_roleIn
 * starts true, so the panel appears only after the role has first moved or been out of range and
 * then stopped near the boss.
 */
using System;
using UnityEngine;

public class CSocialWorldBossObject : CStageAnimator {
	public int roleVisualID;
	private NavMeshAgent m_navMeshAgent;
	private Animator m_animator;
	private float m_lastUpdateTime;
	private bool m_roleIn = true;
	private bool m_roleZTestFlag;

	public CSocialWorldBossObject()
	{
	}

	public void Init()
	{
	    this.m_navMeshAgent = base.gameObject.AddComponent<NavMeshAgent>();
	    this.m_navMeshAgent.radius = 0f;
	    if (this.roleVisualID > 0)
	    {
	        CRoleVisualUnitConfig data = CConfig.RoleVisual.GetData(this.roleVisualID);
	        if (data != null)
	        {
	            this.m_roleZTestFlag = (data.nZTestFightFlag > 0);
	        }
	    }
	}

	public void FixedUpdate()
	{
	    if (UnityEngine.Time.time - this.m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
	    {
	        this.m_lastUpdateTime = UnityEngine.Time.time;
	        // On the default world map while the HUD is not in world mode, m_roleIn is held true.
	        // No panel opens then, and after that mode ends the role must move or leave range
	        // before the panel can fire.
	        if (CData.social.GetCurrentMapID() == CSocialData.DEFAULT_WORLD_MAP_ID && Singleton<CSceneManager>.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
	        {
	            this.m_roleIn = true;
	        }
	        else if (CSocialRole.controlRole != null)
	        {
	            if (CSocialRole.controlRole.moveType == 0)
	            {
	                float fDistance = Vector3.Distance(base.transform.position, CSocialRole.controlRole.transform.position);
	                if (fDistance < CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
	                {
	                    if (!this.m_roleIn)
	                    {
	                        this.m_roleIn = true;
	                        EventDispatcher.GameWorld.DispatchEvent("WorldBossShowPanel", new object[0]);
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
	            // Needs both the global flag and this boss's own visual flag; Init must run first
	            // for the latter to be set.
	            if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && this.m_roleZTestFlag)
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
	    // Destroyed at once rather than at the end of the frame.
	    UnityEngine.Object.DestroyImmediate(base.gameObject);
	}
}
