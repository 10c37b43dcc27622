/*
 * Scripted fight role that holds stat fields and carries out opera commands: move, teleport, turn,
 * animate and destroy. It reports finished actions through CFightStage.ActionDone. Init adds a
 * disabled NavMeshAgent and a Rigidbody locked in rotation and height. Destination enables the
 * agent for a path and StopDestination disables it again. ActionMove only records parameters:
 * LateUpdate starts the move, and Update detects arrival, so a waiting move reports done in the
 * same frame's LateUpdate after the agent arrives.
 */
using UnityEngine;

public class COperaFightRole : CStageAnimator
{
    public const int LAYER_MIN = 20;
    public const int LAYER_MAX = 31;

    public const int DEFAULT_SELECT_SKILL_ID = 997;

    public static long ID = 1;
    /// <summary>
    /// GetLayerID advances this before returning it, so starting at LAYER_MIN the first call
    /// returns 21.
    /// </summary>
    public static int LAYER_ID = LAYER_MIN;

	public long roleID = 0;
	public int roleTypeID = 0;
    public int layerID = -1;

	public int level = 0;

	public int life = 0;
	public int maxLife = 0;

	public int physicalAttack = 0;
	public int magicAttack = 0;
	public int physicalDefend = 0;
	public int magicDefend = 0;

	public float attackSpeed = 0.0f;
	public int moveSpeed = 0;
	public float attackRange = 0.0f;
	public float visionRange = 0.0f;
	public float pursueRange = 0.0f;

	public int crit = 0;
	public int critDamage = 0;
	public int hit = 0;
	public int dodge = 0;

	public int skillID1 = 0;
	public int skillID2 = 0;
	public int skillID3 = 0;

	public int attendantTypeID = 0;
    /// <summary>
    /// Zero leaves the model's scale as loaded.
    /// </summary>
    public float scale = 0;
	public int foreverHaloEffect = 0;

	/// <summary>
	/// Set for a move that reports done only on arrival.
	/// </summary>
	private bool bMoveing = false;
	/// <summary>
	/// Set for a selection move, which restores vRotateSelectRole on arrival and reports nothing.
	/// </summary>
	private bool bSelectRoleMoveing = false;
	/// <summary>
	/// Deferred done flag that LateUpdate consumes, giving one ActionDone per set.
	/// </summary>
	private bool bActionDone = false;

    /// <summary>
    /// Played once on the first UpdateAnimator and then cleared, so later model reloads keep their
    /// default state.
    /// </summary>
    public string strInitAction = string.Empty;
    public string strSelectAction = string.Empty;

    public float foreverHaloEffectScale = 1.0f;
    private GameObject m_foreverHalo = null;

    private Animator m_animator = null;
    private NavMeshAgent m_navMeshAgent = null;
    private Rigidbody m_rigidbody = null;

    private Vector3 vRotateSelectRole = Vector3.zero;

    public void AnimatorPlay(string stateName)
    {
        if (m_animator != null)
        {
            // Blends into the state over 0.1 of normalized time. Nothing happens before a model is
            // loaded.
            m_animator.CrossFade(stateName, 0.1f);
        }
    }

	private void Destination(Vector3 pos)
	{
        if (m_navMeshAgent != null)
        {
			// The agent stays disabled between moves, so it must be enabled before SetDestination.
			m_navMeshAgent.enabled = true;

            m_navMeshAgent.SetDestination(pos);
        }
    }

    private void StopDestination()
    {
        if (m_navMeshAgent != null)
        {
			if(m_navMeshAgent.hasPath){
				m_navMeshAgent.Stop();
			}

            m_navMeshAgent.enabled = false;
        }
    }

	/// <summary>
	/// Called when a model is ready. Every call ends with ActionDone, so each model load counts as
	/// one finished action.
	/// </summary>
	public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null,Renderer riderRender = null, bool addCreate = false)
	{
		if (animator != null)
		{
			m_animator = animator.GetComponent<Animator>();
			if (m_animator != null && scale != 0)
			{
				m_animator.transform.localScale = new Vector3(scale, scale, scale);
			}
		}

        if (!string.IsNullOrEmpty(strInitAction))
        {
            if (m_animator != null)
            {
                m_animator.Play(strInitAction);
                // Stepping the animator right after Play shows the initial pose at once instead of
                // a frame late.
                m_animator.Update(Time.deltaTime);
            }

            strInitAction = string.Empty;
        }

		if (foreverHaloEffect > 0 && foreverHaloEffectScale > 0)
		{
			// The halo is rebuilt on every call, and the previous one is destroyed first.
			ClearForeverHalo();
			m_foreverHalo = new GameObject();
		    m_foreverHalo.name = "foreverHalo";
		    m_foreverHalo.transform.parent = transform;
		    m_foreverHalo.transform.localPosition = Vector3.zero;
		    m_foreverHalo.transform.localScale = Vector3.one;
		    m_foreverHalo.transform.localRotation = Quaternion.identity;

            CStageLightingEffectLoader lightingEffect = m_foreverHalo.AddComponent<CStageLightingEffectLoader>();
            lightingEffect.Create(foreverHaloEffect, 1.0f, foreverHaloEffectScale, -1);
		}

		CFightStage.singleton.ActionDone();
	}

    /// <summary>
    /// Arrival means the agent is enabled, has a complete, non-pending path and has no distance
    /// left. Stand is played every frame that holds. The two move flags are handled independently.
    /// </summary>
    void Update()
    {
        if (m_navMeshAgent != null) 
		{
			if(m_navMeshAgent.enabled){
				if(!m_navMeshAgent.pathPending && m_navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete){
					if(m_navMeshAgent.remainingDistance <= 0)
					{
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						if (bMoveing)
						{
							StopDestination();
							bMoveing = false;
							
							bActionDone = true;
						}
						
						if (bSelectRoleMoveing)
						{
							StopDestination();
							bSelectRoleMoveing = false;
							transform.localEulerAngles = vRotateSelectRole;
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// The deferred done is sent before a newly recorded move starts, so a move recorded this frame
    /// begins here after Update has run.
    /// </summary>
    void LateUpdate()
    {
        if (bActionDone)
        {
			bActionDone = false;         
            CFightStage.singleton.ActionDone();
        }

		if (bActionMove)
		{
			bActionMove = false;
			OnActionMove();
		}
    }

    /// <summary>
    /// Must run before OnActionMove or ActionSelectRoleMove, which use the agent directly. The
    /// agent starts disabled with zero radius, and the Rigidbody has no gravity and a frozen Y
    /// position.
    /// </summary>
    public void Init()
    {
		bMoveing = false;

        m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        m_navMeshAgent.angularSpeed = 360f;
        m_navMeshAgent.radius = 0f;
        m_navMeshAgent.acceleration = 100f;
        m_navMeshAgent.enabled = false;

        m_rigidbody = gameObject.AddComponent<Rigidbody>();
        m_rigidbody.mass = CStageDefine.ROLE_RIGIDBODY_MASS;
        m_rigidbody.drag = CStageDefine.ROLE_RIGIDBODY_DRAG;
        m_rigidbody.useGravity = false;
        m_rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        m_rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
    }
	
	public void ClearForeverHalo()
	{
		if(m_foreverHalo != null)
		{
			Destroy(m_foreverHalo);
		}
	}

	public void Dead()
	{
		ClearForeverHalo();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_DEAD);
    }
	
	private bool bActionMove = false;
    private float xPosMove = 0.0f;
    private float yPosMove = 0.0f;
    private float zPosMove = 0.0f;
    private float speedMove = 0.0f;
    private int rightNowDoneMove = 0;
	private string strActionMove = string.Empty;
    /// <summary>
    /// Only records the request. OnActionMove runs from the next LateUpdate, so several calls in
    /// one frame keep only the last.
    /// </summary>
    public void ActionMove(float xPos, float yPos, float zPos, float speed, int rightNowDone,string strAction)
    {
		bActionMove = true;
        xPosMove = xPos;
        yPosMove = yPos;
        zPosMove = zPos;
        speedMove = speed;
        rightNowDoneMove = rightNowDone;
		strActionMove = strAction;
    }
    public void OnActionMove()
    {
        // Speed is scaled by the fight frame rate. Example: speed 0.1 at rate 30 gives an agent
        // speed of 3.
        m_navMeshAgent.speed = speedMove * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
        
        StopDestination();		

        NavMeshHit sampleHit;
        // The target is snapped to the navmesh within INIT_SAMPLE_POSITION_DISTANCE on area mask
        // 1.
        if (!NavMesh.SamplePosition(new Vector3(xPosMove, yPosMove, zPosMove), out sampleHit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, 1))
        {
            // With no navmesh point near the target, the move ends where the role stands.
            bMoveing = false;
            bActionDone = true;
            return;
        }

        // Zero waits for arrival before reporting done. Any other value reports done in the next
        // LateUpdate while the role keeps moving.
        if (rightNowDoneMove == 0)
        {
            bMoveing = true;
        }
        else
        {
            bMoveing = false;
        }

        Destination(sampleHit.position);
		
		if(string.IsNullOrEmpty(strActionMove))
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

	/// <summary>
	/// Teleports instantly with Y forced to 0 and plays stand. No ActionDone is reported here.
	/// </summary>
	public void ActionPortal(float xPos, float zPos, float yDir)
	{
		StopDestination();
		
		transform.position = new Vector3(xPos, 0, zPos);
        transform.localEulerAngles = new Vector3(0, yDir, 0);
		
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	public void ActionPlayAnimator(string strAction)
    {   
        StopDestination();
        AnimatorPlay(strAction);
    }

    public void ActionDirection(float yDir)
    {
        StopDestination();

        // Turns smoothly over 0.5 seconds while stand plays immediately. No ActionDone is reported
        // here.
        TweenRotationEx.Begin(gameObject, 0.5f, Quaternion.Euler(0, yDir, 0));
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
    }

    public void ActionDestroy()
    {
        StopDestination();

        if (m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = false;
        }

        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Targets within 0.1 units are ignored. This move never reports ActionDone and restores
    /// vRotateSelectRole on arrival.
    /// </summary>
    public void ActionSelectRoleMove(Vector3 vPos, float speed)
    {
        if (Vector3.Distance(vPos, transform.position) <= 0.1f)
        {
            return;
        }

        m_navMeshAgent.speed = speed * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
        
        StopDestination();		

        NavMeshHit sampleHit;
        NavMesh.SamplePosition(vPos, out sampleHit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, 1);
		
		bSelectRoleMoveing = true;
        Destination(sampleHit.position);
		
		if(string.IsNullOrEmpty(strSelectAction))
		{
        	AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
		}
		else
		{
			AnimatorPlay(strSelectAction);
		}
    }

    public bool IsSelectRoleMoveing()
    {
        return bSelectRoleMoveing;
    }
	
	/// <summary>
	/// Cycles through layers 21 to 31, then 20, 21 and onward. Example: with LAYER_ID at 31 the
	/// increment gives 32, which exceeds LAYER_MAX, so 20 is returned.
	/// </summary>
	public static int GetLayerID()
	{
		LAYER_ID++;
		if(LAYER_ID > LAYER_MAX)
		{
			LAYER_ID = LAYER_MIN;
		}
		return LAYER_ID;
	}
}
