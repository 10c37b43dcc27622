/*
 * Drives one player role on the social map. Init adds and tunes a NavMeshAgent and resolves visual
 * IDs from role-type and skin config. UpdateAnimator binds the loaded model and marks setup
 * complete. The MoveTo variants or SetControlMove start movement and record a move type;
 * FixedUpdate then detects arrival, reports positions to CData.social and stops the role, while
 * Update refreshes the animation. Only the instance whose roleID matches the static controlRole
 * sends positions and triggers the stage's range checks. Effect children for rank, family fire and
 * mine digging are created on demand and destroyed immediately.
 */
using System;
using UnityEngine;

public class CSocialRole : CStageActivityUnit {
	public int layerID = -1;
	public long roleID;
	public int status;
	public string roleName = string.Empty;
	public int roleTypeID;
	public int roleSkinID;
	public int vipLevel;
	public int lev;
	public int title;
	public int mountID;
	public long coprsID;
	public string corpsName = string.Empty;
	public int roleVisualID;
	public int roleVisualEffectID;
	/// <summary>
	/// The move-type field is set with the literals 0 to 4, which match these constants. A value of
	/// 0 means no tracked move, and FixedUpdate only does arrival and position reporting while the
	/// type is non-zero.
	/// </summary>
	public const int MOVE_TYPE_NULL = 0;
	public const int MOVE_TYPE_NORMAL = 1;
	public const int MOVE_TYPE_TASK = 2;
	public const int MOVE_TYPE_ACTIVITY_MONSTER = 3;
	public const int MOVE_TYPE_CITY_MINE = 4;
	private bool m_lockMove;
	private int m_moveType;
	/// <summary>
	/// Only meaningful while m_moveType is 4; FixedUpdate passes it to the city menu event on
	/// arrival.
	/// </summary>
	private int m_moveTargetCityMineID;
	/// <summary>
	/// Timestamps compared against Time.time to throttle FixedUpdate, Update and the periodic
	/// position sends.
	/// </summary>
	private float m_lastFixedUpdateTime;
	private float m_lastUpdateTime;
	private float m_lastSendCurrentPositionTime;
	private Vector3 m_moveTargetPosition = Vector3.zero;
	/// <summary>
	/// Position at the last report; a mid-move send requires the role to have moved at least the
	/// configured distance from here.
	/// </summary>
	private Vector3 m_lastSendMovePosition = Vector3.zero;
	private GameObject m_rankEffect;
	private GameObject m_fireEffect;
	private GameObject m_mineDigEffect;
	private GameObject m_collider;
	private NavMeshAgent m_navMeshAgent;
	/// <summary>
	/// Set at the end of UpdateAnimator; SetEnabled does nothing until it is true.
	/// </summary>
	private bool m_allInitComplete;
	/// <summary>
	/// Shared by all roles; this class matches it by roleID rather than by reference.
	/// </summary>
	public static CSocialRole controlRole = null;

	public CSocialRole()
	{
	}

	protected void FlashComplete()
	{
	    // Applies the ZTD shader without the ROLE_ZTEST_SHADER_FLAG check that SetSocialShader
	    // makes.
	    if (this.m_bodyRender != null)
	    {
	        this.m_bodyRender.material.shader = CStageDefine.ZTD_SHADER;
	    }
	}

	private void CancelAllDelay()
	{
	}

	private NavMeshPath GetNavMeshPath(Vector3 pos)
	{
	    NavMeshPath navMeshPath = new NavMeshPath();
	    // The return value of CalculatePath is not read; callers judge success by whether the path
	    // has any corners.
	    this.m_navMeshAgent.CalculatePath(pos, navMeshPath);
	    return navMeshPath;
	}

	private void Destination(Vector3 pos)
	{
	    if (this.m_navMeshAgent != null)
	    {
	        this.m_navMeshAgent.SetDestination(pos);
	    }
	}

	private void StopDestination()
	{
	    // Stop is called only when the agent holds a path; in the MoveTo variants a new
	    // SetDestination follows it.
	    if (this.m_navMeshAgent != null && this.m_navMeshAgent.hasPath)
	    {
	        this.m_navMeshAgent.Stop();
	    }
	}

	private void SendMoveCurrentPosition()
	{
	    // For any role other than the controlled one this returns without sending, so call sites
	    // need no check of their own. Coordinates go out as integer thousandths truncated toward
	    // zero: x = 12.3456 becomes 12345. The yaw is the local Y Euler angle cast to short.
	    if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == this.roleID)
	    {
	        this.m_lastSendMovePosition = base.transform.position;
	        CData.social.MapPlayerMove(CData.social.GetCurrentMapID(), (int)(base.transform.position.x * 1000f), (int)(base.transform.position.y * 1000f), (int)(base.transform.position.z * 1000f), (short)base.transform.localEulerAngles.y);
	    }
	}

	private void ShowRankEffect()
	{
	    // The effect is created only when the role has world-tour data with a config entry and no
	    // effect exists yet, so repeated calls add at most one child.
	    CWorldTourUnitData dataByPlayerID = CData.worldTour.GetDataByPlayerID(this.roleID);
	    if (dataByPlayerID != null)
	    {
	        CWorldTourUnitConfig data = CConfig.WorldTour.GetData(dataByPlayerID.id);
	        if (data != null && this.m_rankEffect == null)
	        {
	            this.m_rankEffect = new GameObject();
	            this.m_rankEffect.name = "rankEffect";
	            this.m_rankEffect.transform.parent = base.transform;
	            this.m_rankEffect.transform.localPosition = Vector3.zero;
	            this.m_rankEffect.transform.localRotation = Quaternion.identity;
	            CStageLightingEffectLoader cStageLightingEffectLoader = this.m_rankEffect.AddComponent<CStageLightingEffectLoader>();
	            cStageLightingEffectLoader.Create(data.nRoleEffect, 1f, 1f, -1);
	        }
	    }
	}

	private void ClearRankEffect()
	{
	    if (this.m_rankEffect != null)
	    {
	        // DestroyImmediate makes the field compare equal to null at once under Unity's object
	        // equality, so a later ShowRankEffect recreates it. The fire and mine effects work the
	        // same way.
	        UnityEngine.Object.DestroyImmediate(this.m_rankEffect);
	    }
	}

	private void ShowFireEffect()
	{
	    if (this.m_fireEffect == null)
	    {
	        this.m_fireEffect = new GameObject();
	        this.m_fireEffect.name = "fireEffect";
	        this.m_fireEffect.transform.parent = base.transform;
	        this.m_fireEffect.transform.localPosition = Vector3.zero;
	        this.m_fireEffect.transform.localRotation = Quaternion.identity;
	        CStageLightingEffectLoader cStageLightingEffectLoader = this.m_fireEffect.AddComponent<CStageLightingEffectLoader>();
	        cStageLightingEffectLoader.Create(CConfig.Config.nFamilyFireRoleEffect, 1f, 1f, -1);
	    }
	}

	private void ClearFireEffect()
	{
	    if (this.m_fireEffect != null)
	    {
	        UnityEngine.Object.DestroyImmediate(this.m_fireEffect);
	    }
	}

	private void ShowMineDigEffect(int digType)
	{
	    if (this.m_mineDigEffect == null)
	    {
	        // Looks up the effect ID for this dig type; a non-positive result means no effect, and
	        // nothing is created.
	        int mineDigEffect = CConfig.Config.GetMineDigEffect(digType);
	        if (mineDigEffect > 0)
	        {
	            this.m_mineDigEffect = new GameObject();
	            this.m_mineDigEffect.name = "mineDigEffect";
	            this.m_mineDigEffect.transform.parent = base.transform;
	            this.m_mineDigEffect.transform.localPosition = Vector3.zero;
	            this.m_mineDigEffect.transform.localRotation = Quaternion.identity;
	            CStageLightingEffectLoader cStageLightingEffectLoader = this.m_mineDigEffect.AddComponent<CStageLightingEffectLoader>();
	            cStageLightingEffectLoader.Create(mineDigEffect, 1f, 1f, -1);
	        }
	    }
	}

	private void ClearMineDigEffect()
	{
	    if (this.m_mineDigEffect != null)
	    {
	        UnityEngine.Object.DestroyImmediate(this.m_mineDigEffect);
	    }
	}

	private void SetSocialShader()
	{
	    if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && this.m_bodyRender != null)
	    {
	        this.m_bodyRender.material.shader = CStageDefine.ZTD_SHADER;
	    }
	}

	public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
	{
		// The shadow loader is added only while no shadow object is known; UpdateShadow is what
		// later caches a roleShadow child into m_shadow.
		if (this.m_shadow == null) {
			base.gameObject.AddComponent<CStageRoleShadowLoader> ().Create (-1);
		}
		// The previous animator is torn down before the new one is bound.
		this.DestroyAnimator ();
		if (animator != null) {
			this.m_animator = animator.GetComponent<Animator> ();
			if (this.m_animator != null) {
				this.m_bodyRender = bodyRender;
				this.m_riderRender = riderRender;
				// The status is flipped before AnimatorPlay receives the state the old value maps
				// to: 1 replays RUN, anything else plays STAND. SetEnabled and SetAnimatorEnabled
				// use the same flip for 0 and 1, so keep the three in step.
				if (this.m_animationStatus == 1) {
					this.m_animationStatus = 0;
					this.AnimatorPlay (CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
				} else {
					this.m_animationStatus = 1;
					this.AnimatorPlay (CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
				}
			}
		}
		if (this.m_collider == null) {
			// The collider child is looked up once and cached; SetEnabled toggles it along with
			// the model.
			Transform colliderTrans = base.transform.FindChild ("collider");
			if (colliderTrans != null) {
				this.m_collider = colliderTrans.gameObject;
			}
		}
		this.UpdateRankEffect ();
		this.UpdateFireEffect ();
		this.SetSocialShader ();
		// Set last, after effects and shader are applied, so SetEnabled never acts on a half-bound
		// model.
		this.m_allInitComplete = true;
	}

	public void UpdateMount(GameObject mount)
	{
	    this.DestroyMount();
	    if (mount != null)
	    {
	        this.m_mount = mount;
	        if (this.m_animator != null)
	        {
	            // The mount is parented under each child named ROLE_WING in turn, so with several
	            // matches the last one found keeps it. Nothing is attached while no animator is
	            // bound, though m_mount is still stored.
	            foreach (Transform current in base.gameObject.GetComponentsInChildren<Transform>())
	            {
	                if (current.name == ROLE_WING)
	                {
	                    this.m_mount.transform.parent = current.transform;
	                    this.m_mount.transform.localScale = UnityEngine.Vector3.one;
	                    this.m_mount.transform.localPosition = UnityEngine.Vector3.zero;
	                }
	            }
	        }
	    }
	}

	public void UpdateShadow()
	{
	    if (this.m_shadow == null)
	    {
	        Transform shadowTrans = base.transform.FindChild("roleShadow");
	        if (shadowTrans != null)
	        {
	            this.m_shadow = shadowTrans.gameObject;
	            // The scale is reset only when the shadow is first found. ShowShadow(true) runs on
	            // every call, which undoes the hiding done by SetEnabled.
	            this.m_shadow.transform.localScale = this.m_defaultShadowScale;
	        }
	    }
	    this.ShowShadow(true);
	}

	public void MoveTo(Vector3 pos)
	{
	    if (this.m_lockMove)
	    {
	        return;
	    }
	    // Movement needs the agent that Init creates; a locked role has already returned above.
	    if (this.m_navMeshAgent != null)
	    {
	        NavMeshPath navMeshPath = this.GetNavMeshPath(pos);
	        // An empty corner list means no path. The last corner is the reachable end point and
	        // becomes both the tracked target and the agent destination, so FixedUpdate's arrival
	        // test compares against where the agent can actually go.
	        if (navMeshPath.corners.Length > 0)
	        {
	            this.m_moveType = 1;
	            this.m_moveTargetPosition = navMeshPath.corners[navMeshPath.corners.Length - 1];
	            this.StopDestination();
	            this.Destination(navMeshPath.corners[navMeshPath.corners.Length - 1]);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	        else
	        {
	            NavMeshHit navMeshHit;
	            // As a fallback, takes the nearest navmesh point within
	            // ROLE_SAMPLE_POSITION_DISTANCE on area mask 1. The move starts only when no
	            // coordinate of the hit is positive infinity; otherwise the role keeps its current
	            // state.
	            NavMesh.SamplePosition(pos, out navMeshHit, CStageDefine.ROLE_SAMPLE_POSITION_DISTANCE, 1);
	            if (navMeshHit.position.x != float.PositiveInfinity && navMeshHit.position.y != float.PositiveInfinity && navMeshHit.position.z != float.PositiveInfinity)
	            {
	                this.m_moveType = 1;
	                this.m_moveTargetPosition = navMeshHit.position;
	                this.StopDestination();
	                this.Destination(navMeshHit.position);
	                this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	            }
	        }
	    }
	}

	public void TaskMoveTo(Vector3 pos)
	{
	    if (this.m_lockMove)
	    {
	        return;
	    }
	    if (this.m_navMeshAgent != null)
	    {
	        float fDistance = Vector3.Distance(base.transform.position, pos);
	        // Aims 0.5 units short of the target: at a distance of 10 the factor is 9.5 / 10 =
	        // 0.95, a point 9.5 units along. Vector3.Lerp clamps the factor to 0..1, so a target
	        // closer than 0.5 yields the current position.
	        Vector3 stopPos = Vector3.Lerp(base.transform.position, pos, (fDistance - 0.5f) / fDistance);
	        NavMeshPath navMeshPath = this.GetNavMeshPath(stopPos);
	        if (navMeshPath.corners.Length > 0)
	        {
	            this.m_moveType = 2;
	            this.m_moveTargetPosition = navMeshPath.corners[navMeshPath.corners.Length - 1];
	            this.StopDestination();
	            this.Destination(navMeshPath.corners[navMeshPath.corners.Length - 1]);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	        else
	        {
	            // This fallback samples the original pos, not the shortened point, and uses the
	            // hit position as it comes back.
	            this.m_moveType = 2;
	            NavMeshHit navMeshHit;
	            NavMesh.SamplePosition(pos, out navMeshHit, CStageDefine.ROLE_SAMPLE_POSITION_DISTANCE, 1);
	            this.m_moveTargetPosition = navMeshHit.position;
	            this.StopDestination();
	            this.Destination(navMeshHit.position);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	    }
	}

	public void ActivityMonsterMoveTo(Vector3 pos)
	{
	    if (this.m_lockMove)
	    {
	        return;
	    }
	    if (this.m_navMeshAgent != null)
	    {
	        float fDistance = Vector3.Distance(base.transform.position, pos);
	        // Uses the same 0.5-unit approach as TaskMoveTo; only the recorded move type 3
	        // differs.
	        Vector3 stopPos = Vector3.Lerp(base.transform.position, pos, (fDistance - 0.5f) / fDistance);
	        NavMeshPath navMeshPath = this.GetNavMeshPath(stopPos);
	        if (navMeshPath.corners.Length > 0)
	        {
	            this.m_moveType = 3;
	            this.m_moveTargetPosition = navMeshPath.corners[navMeshPath.corners.Length - 1];
	            this.StopDestination();
	            this.Destination(navMeshPath.corners[navMeshPath.corners.Length - 1]);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	        else
	        {
	            this.m_moveType = 3;
	            NavMeshHit navMeshHit;
	            NavMesh.SamplePosition(pos, out navMeshHit, CStageDefine.ROLE_SAMPLE_POSITION_DISTANCE, 1);
	            this.m_moveTargetPosition = navMeshHit.position;
	            this.StopDestination();
	            this.Destination(navMeshHit.position);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	    }
	}

	public void CityMineMoveTo(int cityID, Vector3 pos)
	{
	    if (this.m_lockMove)
	    {
	        return;
	    }
	    if (this.m_navMeshAgent != null)
	    {
	        // Walks to the full target rather than a shortened point, and records cityID so that
	        // arrival can open that city's menu.
	        NavMeshPath navMeshPath = this.GetNavMeshPath(pos);
	        if (navMeshPath.corners.Length > 0)
	        {
	            this.m_moveType = 4;
	            this.m_moveTargetCityMineID = cityID;
	            this.m_moveTargetPosition = navMeshPath.corners[navMeshPath.corners.Length - 1];
	            this.StopDestination();
	            this.Destination(navMeshPath.corners[navMeshPath.corners.Length - 1]);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	        else
	        {
	            this.m_moveType = 4;
	            this.m_moveTargetCityMineID = cityID;
	            NavMeshHit navMeshHit;
	            NavMesh.SamplePosition(pos, out navMeshHit, CStageDefine.ROLE_SAMPLE_POSITION_DISTANCE, 1);
	            this.m_moveTargetPosition = navMeshHit.position;
	            this.StopDestination();
	            this.Destination(navMeshHit.position);
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	    }
	}

	public void Init()
	{
	    // The starting target is the current position, so a distance check before any move reads
	    // as arrived.
	    this.m_moveTargetPosition = base.transform.position;
	    if (this.m_navMeshAgent == null)
	    {
	        this.m_navMeshAgent = base.gameObject.AddComponent<NavMeshAgent>();
	        // The scene speed is per frame, so multiplying by the frame rate gives units per
	        // second: 0.1 per frame at 30 frames is 3 units per second. SetControlMove divides it
	        // back into a per-frame step.
	        this.m_navMeshAgent.speed = CSocialStage.singleton.GetSceneMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_NORMAL);
	        this.m_navMeshAgent.angularSpeed = 360f;
	        this.m_navMeshAgent.radius = 0f;
	        this.m_navMeshAgent.acceleration = 100f;
	    }
	    // The type config gives the default visual and effect; a positive skin ID with a matching
	    // skin config overrides both. If neither config is found, the previous values stay.
	    CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(this.roleTypeID);
	    if (roleTypeByID != null)
	    {
	        this.roleVisualID = roleTypeByID.nRoleVisualID;
	        this.roleVisualEffectID = roleTypeByID.nRoleVisualEffectID;
	    }
	    if (this.roleSkinID > 0)
	    {
	        CRoleSkinUnitConfig roleSkinConfig = CConfig.RoleSkin.GetRoleTypeByID(this.roleTypeID, this.roleSkinID);
	        if (roleSkinConfig != null)
	        {
	            this.roleVisualID = roleSkinConfig.nSkinVisual;
	            this.roleVisualEffectID = roleSkinConfig.nSkinVisualFightEffect;
	        }
	    }
	}

	/// <summary>
	/// Stores the new IDs and re-resolves visuals with the same rules as Init; the agent and the
	/// loaded model are left untouched.
	/// </summary>
	public void ResetRoleVisualData(int typeID, int skinID)
	{
	    this.roleTypeID = typeID;
	    this.roleSkinID = skinID;
	    CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(this.roleTypeID);
	    if (roleTypeByID != null)
	    {
	        this.roleVisualID = roleTypeByID.nRoleVisualID;
	        this.roleVisualEffectID = roleTypeByID.nRoleVisualEffectID;
	    }
	    if (this.roleSkinID > 0)
	    {
	        CRoleSkinUnitConfig roleSkinConfig = CConfig.RoleSkin.GetRoleTypeByID(this.roleTypeID, this.roleSkinID);
	        if (roleSkinConfig != null)
	        {
	            this.roleVisualID = roleSkinConfig.nSkinVisual;
	            this.roleVisualEffectID = roleSkinConfig.nSkinVisualFightEffect;
	        }
	    }
	}

	public void Update()
	{
	    // Runs at most once per HALF_SECOND_UPDATE_LIMIT_TIME, and only after a model is bound.
	    if (this.m_animator != null && UnityEngine.Time.time - this.m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
	    {
	        this.m_lastUpdateTime = UnityEngine.Time.time;
	        if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == this.roleID)
	        {
	            CSocialStage.singleton.ActivationActivityMonster();
	        }
	        // A role whose status is 1 gets RUN replayed on every tick.
	        if (this.m_animationStatus == 1)
	        {
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	    }
	}

	public void FixedUpdate()
	{
	    // Throttled by NORMAL_UPDATE_LIMIT_TIME. The stage range checks run only from the
	    // controlled role's instance, once per tick.
	    if (UnityEngine.Time.time - this.m_lastFixedUpdateTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
	    {
	        this.m_lastFixedUpdateTime = UnityEngine.Time.time;
	        if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == this.roleID)
	        {
	            CSocialStage.singleton.CheckTooFarRole();
	            CSocialStage.singleton.CheckTooFarTour();
	            CSocialStage.singleton.CheckTooFarTreasure();
				CSocialStage.singleton.CheckCreateStageRole();
	        }
	        // Arrival and reporting happen only while a tracked move is in progress and the agent
	        // is enabled.
	        if (this.m_navMeshAgent != null && this.m_navMeshAgent.enabled && this.m_moveType != 0)
	        {
	            // Within 0.01 units the move counts as finished: the final position is sent, a
	            // city-mine move opens that city's menu, and the role stands.
	            if (Vector3.Distance(this.m_moveTargetPosition, base.transform.position) <= 0.01f)
	            {
	                this.SendMoveCurrentPosition();
	                if (this.m_moveType == 4)
	                {
	                    CSocialStage.singleton.DispatcherPopCityMenuEvent(this.m_moveTargetCityMineID);
	                }
	                this.m_moveType = 0;
	                this.StopToStand();
	            }
	            else if (UnityEngine.Time.time - this.m_lastSendCurrentPositionTime >= CConfig.Config.socialRoleSendMoveTimeLimit && Vector3.Distance(this.m_lastSendMovePosition, base.transform.position) >= CConfig.Config.socialRoleSendMoveDistanceLimit)
	            {
	                // A mid-move report needs both the configured time and the configured distance
	                // since the last send. The time stamp advances only here, while the position
	                // stamp advances on every real send.
	                this.m_lastSendCurrentPositionTime = UnityEngine.Time.time;
	                this.SendMoveCurrentPosition();
	            }
	        }
	    }
	}

	private void LookTo(Vector3 pos)
	{
	    base.transform.LookAt(pos);
	}

	public void SetControlMove(float joyPositionX, float joyPositionY)
	{
	    if (this.m_lockMove)
	    {
	        return;
	    }
	    // Type 1 lets FixedUpdate report positions while the stick is held; m_moveTargetPosition
	    // is not updated here.
	    this.m_moveType = 1;
	    this.StopDestination();
	    // The joystick vector is turned into camera space and pushed 100000 units out, so LookAt
	    // at that far point faces along the stick direction almost regardless of where the role
	    // stands. y is zeroed to keep the target on the ground plane.
	    Vector3 lookTarget = CSocialStage.singleton.GetCamera().transform.rotation * new Vector3(joyPositionX, 0f, joyPositionY) * 100000f;
	    lookTarget.y = 0f;
	    this.LookTo(lookTarget);
	    // Moves one frame's worth directly on the transform, bypassing the agent path: agent speed
	    // divided by the frame rate, scaled by Time.timeScale. An agent speed of 3 at 30 frames
	    // moves 0.1 units per call at time scale 1.
	    base.transform.position += base.transform.forward * this.m_navMeshAgent.speed / (float)CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_NORMAL) * UnityEngine.Time.timeScale;
	    this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	}

	public void SetControlMoveStop()
	{
	    this.StopToStand();
	    this.m_moveType = 0;
	}

	public void SetLockMove(bool isLock)
	{
	    // Locking cancels any move, stands the role and reports its position once. Unlocking only
	    // clears the flag and does not resume a move.
	    this.m_lockMove = isLock;
	    if (this.m_lockMove)
	    {
	        this.m_moveType = 0;
	        this.StopToStand();
	        this.SendMoveCurrentPosition();
	    }
	}

	public void SetEnabled(bool isEnabled)
	{
	    // Ignored until UpdateAnimator has completed.
	    if (this.m_allInitComplete)
	    {
	        if (this.m_animator != null)
	        {
	            this.m_animator.gameObject.SetActive(isEnabled);
	        }
	        // The shadow is hidden even when isEnabled is true; UpdateShadow is what shows it again.
	        this.ShowShadow(false);
	        if (this.m_collider != null)
	        {
	            this.m_collider.SetActive(isEnabled);
	        }
	        if (isEnabled)
	        {
	            if (this.m_animationStatus == 0)
	            {
	                this.m_animationStatus = 1;
	                this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	            }
	            else if (this.m_animationStatus == 1)
	            {
	                this.m_animationStatus = 0;
	                this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	            }
	        }
	        // Listeners receive the role ID and the new enabled state, in that order.
	        EventDispatcher.GameWorld.DispatchEvent("socialRoleEnabled", new object[]
	        {
	            this.roleID,
	            isEnabled
	        });
	    }
	}

	public void ShowShadow(bool isShow)
	{
	    if (this.m_shadow != null)
	    {
	        this.m_shadow.SetActive(isShow);
	    }
	}

	public void SetAnimatorEnabled(bool isEnabled)
	{
	    // Toggles only the Animator component, leaving the model object, shadow and collider as
	    // they are.
	    if (this.m_animator != null)
	    {
	        this.m_animator.enabled = isEnabled;
	    }
	    if (isEnabled)
	    {
	        if (this.m_animationStatus == 0)
	        {
	            this.m_animationStatus = 1;
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	        }
	        else if (this.m_animationStatus == 1)
	        {
	            this.m_animationStatus = 0;
	            this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
	        }
	    }
	}

	public void UpdateRankEffect()
	{
	    // Rank effects are managed only on map type 1; on other maps an existing effect is left as
	    // it is.
	    int currentMapType = CData.social.GetCurrentMapType();
	    if (currentMapType != 1)
	    {
	        return;
	    }
	    if (CData.worldTour.HaveRole(this.roleID))
	    {
	        this.ShowRankEffect();
	    }
	    else
	    {
	        this.ClearRankEffect();
	    }
	}

	public void UpdateFireEffect()
	{
	    // Fire effects are managed only on map type 3, and only while the family fire function is
	    // unlocked; otherwise the current effect is left alone.
	    int currentMapType = CData.social.GetCurrentMapType();
	    if (currentMapType != 3)
	    {
	        return;
	    }
	    if (CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_FAMILY_FIRE))
	    {
	        return;
	    }
	    if (CData.corps.IsFamilyFireOpenNow())
	    {
	        this.ShowFireEffect();
	    }
	    else
	    {
	        this.ClearFireEffect();
	    }
	}

	public void StopToStand()
	{
	    this.m_moveType = 0;
	    this.StopDestination();
	    this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	public void ConstraintStopToStand()
	{
	    this.m_moveType = 0;
	    this.StopDestination();
	    this.AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	public bool HaveMount()
	{
	    // Based on the configured mountID, not on whether a mount object is attached.
	    return this.mountID > 0;
	}

	public void Dismount()
	{
	    this.DestroyMount();
	}

	public void SetStartMineDig(int digType)
	{
	    // Clearing first lets a new dig type replace the old effect, since ShowMineDigEffect only
	    // creates one when none exists.
	    this.ClearMineDigEffect();
	    this.ShowMineDigEffect(digType);
	}

	public void SetStopMineDig()
	{
	    this.ClearMineDigEffect();
	}

	public void DestroySelf()
	{
	    this.CancelAllDelay();
	    // Destroy is deferred to the end of the frame, unlike the immediate destroys used for the
	    // effects.
	    UnityEngine.Object.Destroy(base.gameObject);
	}

	public int animationStatus
	{
		get
		{
			return this.m_animationStatus;
		}
	}

	/// <summary>
	/// Read by task and world-boss objects to tell whether the controlled role is standing still.
	/// </summary>
	public int moveType
	{
		get
		{
			return this.m_moveType;
		}
	}

	public bool allInitComplete
	{
		get
		{
			return this.m_allInitComplete;
		}
	}
}
