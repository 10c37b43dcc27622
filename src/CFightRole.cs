/*
 * Drives one fight-stage combatant as a Unity component. Init loads its stats and visuals from
 * monster or role-type config. UpdateAnimator attaches the model and runs the open show. From then
 * on, Update and FixedUpdated tick sprint and hit-fly tracking, timers, overlap avoidance and an
 * AI routine picked by status, role kind, duplicate type and battle type. Player input enters
 * through SetControlMove, SetControlAttack and SetControlSkillAttack, which schedule hit and
 * completion callbacks by name with Invoke; CancelAllDelay drops most of them when an action is
 * interrupted. Up and Down change life, and static fields shared by every role hold counters, the
 * steered roles and formation offsets.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightRole : CStageActivityUnit 
{
	/// <summary>
	/// Sides stored in roleFront. GetEnemyFront maps 1 to 2 and every other value, ROLE_FRONT_NONE
	/// included, to 1, so a role with no side treats the player's side as its enemy.
	/// </summary>
	public const int ROLE_FRONT_NONE							= 0;
	public const int ROLE_FRONT_SELF							= 1;
	public const int ROLE_FRONT_ENEMY							= 2;

	/// <summary>
	/// Kinds of role. Init overwrites roleType from the monster config's nType for monster and
	/// action roles; other roles keep ROLE_TYPE_PLAYER. DESTROY_OBJ and CONSTRUCTION are skipped by
	/// AddStatus and the knock-back methods, and DESTROY_OBJ never gets an enabled nav agent.
	/// </summary>
	public const int ROLE_TYPE_PLAYER							= 0;
	public const int ROLE_TYPE_NORMAL							= 1;
	public const int ROLE_TYPE_ELITE							= 2;
	public const int ROLE_TYPE_DESTROY_OBJ						= 3;
	public const int ROLE_TYPE_BOSS								= 4;
	public const int ROLE_TYPE_CONSTRUCTION						= 5;

	/// <summary>
	/// Special duties a role can take in a duplicate, assigned by InitRoleAbility from the
	/// duplicate's role-ability config; ROLE_ABILITY_TYPE_NORMAL means no duty.
	/// </summary>
	public const int ROLE_ABILITY_TYPE_NORMAL					= 0;
	public const int ROLE_ABILITY_TYPE_PURSUIT					= 1;
	public const int ROLE_ABILITY_TYPE_GUARD					= 2;
	public const int ROLE_ABILITY_TYPE_RESCUE_ROLE				= 3;
	public const int ROLE_ABILITY_TYPE_RESCUE_NPC				= 4;
	public const int ROLE_ABILITY_TYPE_ESCORT					= 5;

	/// <summary>
	/// Enemy stance. In UpdateEnemyControl only an ACTIVE role searches its vision range for a new
	/// target when it has none; a STATIC one waits until something gives it a target.
	/// </summary>
	public const int ROLE_ATTACK_TYPE_STATIC					= 0;
	public const int ROLE_ATTACK_TYPE_ACTIVE					= 1;

	/// <summary>
	/// Damage kinds. In SetFightStatus a config value of 3 matches either kind. In
	/// GetReboundDamageStatusDamage the IGNORE kind always rebounds 0.
	/// </summary>
	public const int DAMAGE_TYPE_PHYSICAL						= 1;
	public const int DAMAGE_TYPE_MAGIC							= 2;
	public const int DAMAGE_TYPE_IGNORE							= 3;

	/// <summary>
	/// With COMBO_TYPE_NULL SetControlAttack only ever starts ATTACK_ONE; any other comboFlag lets
	/// a press inside the combo window chain to the second and third attacks.
	/// </summary>
	public const int COMBO_TYPE_NULL							= 0;
	public const int COMBO_TYPE_THREE							= 1;
														
	public const int KILL_FLAG_TYPE_NULL						= 0;
	public const int KILL_FLAG_TYPE_MUST						= 1;

	/// <summary>
	/// Pop-up kinds passed with the fightDataLifeChange event: Up sends DAMAGE or CRIT_DAMAGE, Down
	/// and SetOutOffFightLifeMax send CURE.
	/// </summary>
	public const int POP_LIFE_TYPE_DAMAGE						= 1;
	public const int POP_LIFE_TYPE_CRIT_DAMAGE					= 2;
	public const int POP_LIFE_TYPE_CURE							= 3;

	/// <summary>
	/// NEAR roles apply their normal-attack hit at once in ControlAttackHit; FAR roles launch an
	/// attack trajectory toward each target. SetFightStatus also treats a config value of 3 as
	/// matching both.
	/// </summary>
	public const int ATTACK_RANGE_TYPE_NEAR						= 1;
	public const int ATTACK_RANGE_TYPE_FAR						= 2;

	public const int ROLE_FOLLOW_POS							= 0;
	public const int MAX_ATTENDANT_AMOUNT						= 6;

	/// <summary>
	/// Attack steps of a normal combo. The step is added to ROLE_ANIMATOR_STATUS_ATTACK to pick the
	/// clip, and it indexes the per-step timings in roleAttack. m_attackIndex is 0 whenever no step
	/// is running.
	/// </summary>
	public const int ATTACK_ONE									= 1;
	public const int ATTACK_TWO									= 2;
	public const int ATTACK_THREE								= 3;

	/// <summary>
	/// Movement states kept in m_runStatus. Changes go through RunStatus and ClearRunStatus. While
	/// the state is not NORMAL, joystick moves are ignored and FixedUpdated skips overlap checks
	/// and AI for HIT_FLY, SKILL_SPRINTING and SKILL_MOVE_DAMAGE.
	/// </summary>
	public const int RUN_STATUS_NORMAL							= 0;
	public const int RUN_STATUS_HIT_FLY							= 1;
	public const int RUN_STATUS_SKILL_SPRINTING					= 2;
	public const int RUN_STATUS_SKILL_MOVE_DAMAGE				= 3;
	public const int RUN_STATUS_SKILL_REPEATEDLY_SPRINTING		= 4;

	/// <summary>
	/// Next value handed out by GetID. It is shared by every role and starts at 1.
	/// </summary>
	public static long ID 										= 1;
	/// <summary>
	/// Layer counters start at their minimum, and GetSelfLayerID and GetLayerID increment before
	/// returning, so the first value handed out is the minimum plus one.
	/// </summary>
	public static int SELF_LAYER_ID								= SELF_LAYER_MIN;
	public static int LAYER_ID									= LAYER_MIN;
	/// <summary>
	/// Roles shared by every instance. This class never assigns them; it compares their roleID with
	/// its own to learn whether it is the steered role, a follower or one of the three controllable
	/// roles.
	/// </summary>
	public static CFightRole controlRole						= null;
	public static CFightRole followRole1						= null;
	public static CFightRole followRole2						= null;
	public static CFightRole controlRole1						= null;
	public static CFightRole controlRole2						= null;
	public static CFightRole controlRole3						= null;
	public static CFightRole escortRole							= null;
	/// <summary>
	/// Formation offsets, in the control role's local frame, for followRole1 (index 0) and
	/// followRole2 (index 1). The first Init that finds the list empty fills it for the current
	/// duplicate type, and later roles reuse it.
	/// </summary>
	public static List<Vector3> followPosition					= new List<Vector3>();
	/// <summary>
	/// Offsets around attendantFollowRole, indexed by attendantIndex. They are loaded once, by the
	/// first Init of a role with attendantAmount above zero.
	/// </summary>
	public static List<Vector3> attendantFollowPosition			= new List<Vector3>();

	/// <summary>
	/// Layer ranges cycled by GetSelfLayerID (17 to 19) and GetLayerID (20 to 31). They sit just
	/// above the two layer counters that read them as initial values; being constants, they are set
	/// before those static fields are initialised.
	/// </summary>
	public const int SELF_LAYER_MIN								= 17;
	public const int SELF_LAYER_MAX								= 19;
	public const int LAYER_MIN									= 20;
	public const int LAYER_MAX									= 31;
	/// <summary>
	/// Used as a search radius wide enough to mean "any distance" in the arena and defend routines,
	/// and as the nav agent's acceleration so speed changes take effect at once.
	/// </summary>
	public const float MAX_RANGE								= 1000.0f;

	public int layerID											= -1;
	/// <summary>
	/// Lets the steered role, outside auto-fight, chase and attack a single target. When the flag
	/// is set, SetControlSkillAttack stores the first skill index pressed in
	/// oneTargetAutoFightAttackSkillIndex. SelfAutoAttack casts it later, and a successful cast
	/// resets the index to 0.
	/// </summary>
	public bool oneTargetAutoFightAttack						= false;
	public int oneTargetAutoFightAttackSkillIndex				= 0;
	/// <summary>
	/// Set by SetControlAttack(selfControl) when a target is found only within vision range, so
	/// UpdateSelfControl walks to it and attacks once. A joystick move clears it, and
	/// SelfAutoAttack clears it for the steered role after acting.
	/// </summary>
	public bool oneAutoFightAttack								= false;
	public long playerID										= 0;
	public int playerLevel										= 0;
	public int power											= 0;
	public long roleServerID									= 0;
	public long ownerRoleID										= 0;
	public int roleTypeID										= 0;
	public int roleSkinID										= 0;
	public int star												= 0;
	public int rank												= 0;
	public int step												= 0;
	public int level											= 0;
	/// <summary>
	/// A life of 0 makes Up, Down, ActionMove, ActionPortal and ChangeRoleToStand return early.
	/// CanBeEnemy also needs life above 0.
	/// </summary>
	public int life												= 0;
	public int maxLife											= 0;
	public int physicalAttack									= 0;
	public int magicAttack										= 0;
	public int physicalDefend									= 0;
	public int magicDefend										= 0;
	/// <summary>
	/// Thousandths used in Init for player roles. attackSpeed = nInitAttackSpeed / (1 -
	/// attackSpeedAddtion / 1000); for example, a base of 1000 with an addition of 200 gives 1000 /
	/// 0.8 = 1250.
	/// </summary>
	public float attackSpeedAddtion								= 0.0f;
	/// <summary>
	/// Stored in thousandths of a unit. GetMoveSpeed turns 3500 into 3.5 before statuses and
	/// attendant rules apply.
	/// </summary>
	public int moveSpeed										= 0;
	/// <summary>
	/// Compared with the edge-to-edge distance: centre distance minus both GetBodyRadius values. A
	/// target whose centre is 3 away, with radii 0.5 and 0.7, is in range of 1.8 or more. It also
	/// sets the trajectory time and the free-aim skill point.
	/// </summary>
	public float attackRange									= 0.0f;
	public float visionRange									= 0.0f;
	/// <summary>
	/// For enemies, the distance from m_initPosition at which UpdateEnemyControl gives up and walks
	/// home. For attendants, the farthest they may stray from attendantFollowRole while chasing.
	/// </summary>
	public float pursueRange									= 0.0f;
	public int crit												= 0;
	public int critDamage										= 0;
	public int hit												= 0;
	public int dodge											= 0;
	public int lifeRecovery										= 0;
	public int physicalPenetration								= 0;
	public int magicPenetration									= 0;
	public int physicalVampire									= 0;
	public int magicVampire										= 0;
	public int critDamageProtective								= 0;
	public int resistPhysicalPenetration						= 0;
	public int resistMagicPenetration							= 0;
	public int physicalRebound									= 0;
	public int magicRebound										= 0;
	public int resistCrit										= 0;
	public int skillID1											= 0;
	public int skillID2											= 0;
	public int skillID3											= 0;
	public int ambitSkillID1									= 0;
	public int ambitSkillID2									= 0;
	public int ambitSkillID3									= 0;
	public int ambitSkillID4									= 0;
	public int attendantTypeID									= 0;
	public int attendantStar									= 0;
	/// <summary>
	/// Model scale. A value of 0 is treated as 1 by GetBodyRadius and by the trajectory start
	/// height, and UpdateAnimator leaves the model's scale alone in that case.
	/// </summary>
	public float scale											= 1.0f;
	public float skillCDAddtion									= 0.0f;
	public float bodySize										= 0.0f;
	/// <summary>
	/// Compared with the duplicate's dead-monster flag in Up; an enemy whose markID matches is kept
	/// at 1 life instead of dying.
	/// </summary>
	public int markID											= 0;
	public int hideInfo											= 0;
	public int intitateIndex									= 0;
	public float intitateCastSkillCD							= 0.0f;
	public int roleVisualID										= 0;
	public int roleVisualEffectID								= 0;
	public int roleMotionTimeID									= 0;
	public int roleAttackSoundID								= 0;
	public int roleAttackEffectID								= 0;
	public int lookface											= 0;
	/// <summary>
	/// Defaults for player roles; Init replaces them from config.
	/// </summary>
	public int roleType											= ROLE_TYPE_PLAYER;
	public int roleAttackType									= ROLE_ATTACK_TYPE_STATIC;
	public float physicalScale									= 1.0f;
	public float magicScale										= 1.0f;
	public float attackDamageIndex1								= 1.0f;
	public float attackDamageIndex2								= 1.0f;
	public float attackDamageIndex3								= 1.0f;
	public int roleDamageType									= DAMAGE_TYPE_PHYSICAL;
	public int deadAction										= 0;
	public int drapFlag											= 0;
	public int killFlag											= KILL_FLAG_TYPE_NULL;
	public int comboFlag										= COMBO_TYPE_NULL;
	public int attackRangeType									= ATTACK_RANGE_TYPE_NEAR;
	public float attackSpeed									= 0.0f;
	public int defendParamA										= 0;
	public int defendParamB										= 0;
	/// <summary>
	/// Matched against FEATURE_UNMOVE, FEATURE_NON_INVINCIBLE and FEATURE_UNATTACK. RunTo refuses
	/// to move for the first two; SetAttackTargetRole and the attack entry points refuse to act for
	/// the last two.
	/// </summary>
	public int feature											= 0;
	public int immunePassiveMove								= 0;
	public int foreverHaloEffect								= 0;
	public float foreverHaloEffectScale							= 1.0f;
	/// <summary>
	/// When 0, LookTo does nothing, so the role keeps its facing.
	/// </summary>
	public int directionEnable									= 1;
	public int showSelectEffect									= 1;
	/// <summary>
	/// When 0, ShowShadow keeps the shadow hidden whatever it is asked.
	/// </summary>
	public int showShadow										= 1;
	public int skillOrderID										= 0;
	public int attackStatusEffect								= 0;
	/// <summary>
	/// A non-zero value makes CanActivationFalse return false.
	/// </summary>
	public int alwaysActivation									= 0;
	public int deadSkill										= 0;
	public int monsterOpenSound									= 0;
	public float monsterOpenSoundDelay							= 0.0f;
	public int monsterDeadEffect								= 0;
	/// <summary>
	/// In seconds (monster config thousandths times 0.001); handed to roleSurvivalTime in
	/// SetInitData.
	/// </summary>
	public float survivalTime									= 0.0f;
	public int showLifeFlag										= 0;
	/// <summary>
	/// Set by InitRoleAbility. The teammate and escort AI read it to decide whether to hunt
	/// enemies, follow the steered role or walk the escort route.
	/// </summary>
	public int roleAbility										= ROLE_ABILITY_TYPE_NORMAL;
	public long roleID											= 0;
	public int attendantAmount									= 0;
	public bool isMonsterData									= false;
	public bool isActionRole									= false;
	public bool isAttendant										= false;
	public bool isCallRole										= false;
	public bool isBossMeetRole									= false;
	/// <summary>
	/// The side this role belongs to. GetSelfRoleFront and GetEnemyRoleFront swap it while a
	/// glamour status is on.
	/// </summary>
	public int roleFront										= ROLE_FRONT_SELF;
	public int attendantIndex									= 0;
	public long attendantFollowRoleID							= 0;
	public CFightRole attendantFollowRole						= null;
	public float attendantAttackMoveSpeed						= 0.0f;
	public float attendantCallBackMoveSpeed						= 0.0f;
	/// <summary>
	/// roleID of the role that summoned this call role. UpdateCallRoleControl looks it up every
	/// tick to follow it.
	/// </summary>
	public long callRoleID										= 0;
	public int callRoleSkillID									= 0;
	public bool isGiveDamage									= false;
	public string roleName										= string.Empty;
	public Vector3 rolePursuitEscortStartPos					= Vector3.zero;
	public Vector3 rolePursuitEscortEndPos						= Vector3.zero;
	/// <summary>
	/// Where the summoning skill was aimed, saved by ControlSkillAttackHit for the call skill.
	/// </summary>
	public Vector3 callRolePos									= Vector3.zero;

	protected CSoundEffectUnitConfig m_soundEffectCfg			= null;
	/// <summary>
	/// Current step of the normal-attack combo (ATTACK_ONE to ATTACK_THREE), or 0. RunTo and
	/// ControlAttackComplete reset it to 0, which restarts the combo.
	/// </summary>
	protected int m_attackIndex									= 0;
	/// <summary>
	/// Hits of the current skill fired so far. PlayControlSkillAttackAnimation resets it and
	/// ControlSkillAttackHit increments it before acting, so the first hit sees 1.
	/// </summary>
	protected int m_currentSkillHitTimes						= 0;
	/// <summary>
	/// Time the last normal-attack clip started; the combo window is measured from it.
	/// </summary>
	protected float m_attackLastTime							= 0.0f;
	/// <summary>
	/// Time the last normal attack finished. A fresh first attack waits until roleAttack's interval
	/// has passed since then.
	/// </summary>
	protected float m_attackOverLastTime						= 0.0f;
	protected CFightRole m_attackTargetRole 					= null;
	/// <summary>
	/// Point a skill aims at, chosen when the skill is cast; used for look direction, jump,
	/// movement and area placement.
	/// </summary>
	protected Vector3 m_skillAttackTargetPos 					= Vector3.zero;
	/// <summary>
	/// Both are set in Init after the attendant snap. m_initPosition is moved by UpdateInitPostion
	/// on every joystick step and is the home an enemy returns to; m_beginPostion keeps the spawn
	/// point.
	/// </summary>
	protected Vector3 m_beginPostion							= Vector3.zero;
	protected Vector3 m_initPosition							= Vector3.zero;
	protected float m_initDirection								= 0.0f;
	/// <summary>
	/// True while an enemy that chased past pursueRange walks home. AddStatus is ignored and
	/// CanActivationFalse returns false until it is back.
	/// </summary>
	protected bool m_enemyPursueResetting						= false;
	protected bool m_unused										= false;
	/// <summary>
	/// Throttle for the AI routines: each Update*Control acts only when enough time has passed
	/// since this value. SetControlAttack pushes it into the future for attendants so they pause
	/// for one attack.
	/// </summary>
	protected float m_lastFixedUpdateTime						= 0.0f;
	protected float m_lastUpdateTime							= 0.0f;
	protected float m_lastCheckCastSkillTime					= 0.0f;
	protected float m_lastCheckSecondTime						= 0.0f;
	protected float m_lastCheckSkillCastTime					= 0.0f;
	/// <summary>
	/// Until this time FixedUpdated skips overlap checks and AI, so a sidestep started by
	/// OverLapMoveAside can finish.
	/// </summary>
	protected float m_checkOverLapLockFidexUpdateTime			= 0.0f;
	/// <summary>
	/// Consecutive overlap ticks; compared with CStageDefine.OVER_LAP_FORCE_MOVE_TIMES in
	/// FixedUpdated.
	/// </summary>
	protected int m_checkOverLapCount							= 0;
	protected Transform m_topStatusEffectTransform				= null;
	protected Transform m_zeroStatusEffectTransform				= null;
	protected GameObject m_foreverHalo							= null;
	/// <summary>
	/// Added in Init, so it is null before Init runs; several methods check for that.
	/// </summary>
	protected NavMeshAgent m_navMeshAgent						= null;
	protected GameObject m_destroyObjectObstacle				= null;
	/// <summary>
	/// False from the moment the steered role starts an attack, or a self-side role starts a skill.
	/// While false, joystick input cannot break attack or skill clips; ControlCancelComplete or a
	/// skill's last hit with nCancelAct set it back to true.
	/// </summary>
	protected bool m_controlRoleAttackMoveable					= true;
	/// <summary>
	/// True while a continue-run skill is active. The joystick may then move the role during the
	/// skill without switching to the run clip.
	/// </summary>
	protected bool m_continueSkillRun							= false;
	protected int m_runStatus									= RUN_STATUS_NORMAL;
	/// <summary>
	/// Height at which hit-fly started; Update ends hit-fly once the role falls below it.
	/// </summary>
	protected Vector3 m_saveHitFlyPos							= Vector3.zero;
	/// <summary>
	/// roleIDs already struck during the current sprint, so each target is damaged once per sprint.
	/// Cleared when the sprint ends or a repeated sprint restarts.
	/// </summary>
	protected List<long> m_sprintHitEnemyList					= new List<long>();
	protected float m_sprintRadius								= 0.0f;
	protected bool m_isWaitRescue								= false;
	protected GameObject m_rescueLightEffect					= null;
	protected GameObject m_waitRescueLightEffect				= null;
	protected int m_setRescueNextEventID						= 0;
	/// <summary>
	/// While true, SetHitFly, SetHitBack and SetPullPortalTo do nothing. It is set for a timed
	/// window by SetSkillAlarmImmune.
	/// </summary>
	protected bool m_skillAlarmImmune							= false;
	protected GameObject m_skillAlarmLightEffect				= null;
	protected bool m_roleZTestFlag								= false;
	/// <summary>
	/// Open-show settings. A non-zero flag plays the open-show clip; the effect is a lighting
	/// effect ID; the delay is in milliseconds.
	/// </summary>
	protected int m_openShowFlag								= 0;
	protected int m_openShowEffect								= 0;
	protected int m_openDelayShowTime							= 0;
	/// <summary>
	/// m_isOpenShowComplete gates Update and CanBeEnemy. m_allInitComplete gates control input and
	/// stand requests. InitForFightComplete sets both together.
	/// </summary>
	protected bool m_isOpenShowComplete							= false;
	protected bool m_allInitComplete							= false;

	public bool unused
	{
		get{ return m_unused; }
	}

	public int animationStatus
	{
		get{ return m_animationStatus; }
	}

	public bool pursueResetting
	{
		get{ return m_enemyPursueResetting; }
	}
	
	public Vector3 beginPostion
	{
		get{ return m_beginPostion; }
	}
	
	public float initDirection
	{
		get{ return m_initDirection; }
	}

	public bool allInitComplete
	{
		get{ return m_allInitComplete; }
	}

	public CFightRole attackTargetRole
	{
		get{ return m_attackTargetRole; }
	}

	/// <summary>
	/// Per-role helpers. Most receive this role in SetInitData or Init, and FixedUpdated ticks
	/// their timers through CheckSkillCastTime and CheckSecondTime.
	/// </summary>
	public CFightRoleAttack roleAttack							= new CFightRoleAttack();
	public CFightRoleSkill roleSkill							= new CFightRoleSkill();
	public CFightRoleAmbitSkill roleAmbitSkill					= new CFightRoleAmbitSkill();
	public CFightRoleStatus roleStatus							= new CFightRoleStatus();
	public CFightRoleDeadSkill roleDeadSkill					= new CFightRoleDeadSkill();
	public CFightRoleShapeshift roleShapeshift					= new CFightRoleShapeshift();
	public CFightRoleTransformVisual roleTransformVisual		= new CFightRoleTransformVisual();
	public CFightRoleAnger roleAnger							= new CFightRoleAnger();
	public CFightRoleSurvivalTime roleSurvivalTime				= new CFightRoleSurvivalTime();
	public CFightReplay fightReplay								= new CFightReplay();

	/// <summary>
	/// Hands out the current value, then advances it, so the first role gets 1, the next 2, and so
	/// on.
	/// </summary>
	public static long GetID()
	{
		long id = ID;
		++ID;
		return id; 
	}

	/// <summary>
	/// Pre-increments and wraps: starting from 17 the calls return 18, 19, then 20 exceeds 19 so it
	/// returns 17, and the cycle repeats.
	/// </summary>
	public static int GetSelfLayerID()
	{
		++SELF_LAYER_ID;
		if (SELF_LAYER_ID > SELF_LAYER_MAX)
		{
			SELF_LAYER_ID = SELF_LAYER_MIN;
		}
		return SELF_LAYER_ID; 
	}

	/// <summary>
	/// Same wrap as GetSelfLayerID over 20 to 31: the calls return 21 through 31, then 20.
	/// </summary>
	public static int GetLayerID()
	{
		++LAYER_ID;
		if (LAYER_ID > LAYER_MAX)
		{
			LAYER_ID = LAYER_MIN;
		}
		return LAYER_ID; 
	}

	public static int GetEnemyFront(int front)
	{
		if (front == ROLE_FRONT_SELF)
		{
			return ROLE_FRONT_ENEMY;
		}
		return ROLE_FRONT_SELF;
	}

	/// <summary>
	/// Puts back the body's fight shader: the z-test shader when the global flag is on and this
	/// model's visual asked for it, otherwise the low shader. SetFightDeadShader cancels a pending
	/// Invoke of this method by name.
	/// </summary>
	protected void FlashComplete()
	{
		if (m_bodyRender != null)
		{
			if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag)
			{
				m_bodyRender.material.shader = CStageDefine.ZTD_SHADER;
			}
			else
			{
				m_bodyRender.material.shader = CStageDefine.LOW_SHADER;
			}
		}
	}

	/// <summary>
	/// Stops the named Invokes that drive open show, attacks, skills, hit reaction and death, plus
	/// the alarm circle and the continue-run flag. Invoke names are plain strings, so renaming any
	/// of these methods silently breaks the cancel. Pending Invokes not listed here, such as
	/// SetRescueComplete, PlayMonsterOpenSound or DeadDisappearComplete, survive it.
	/// </summary>
	protected void CancelAllDelay()
	{
		CancelInvoke("InitOpenShowAnimator");
		CancelInvoke("OpenShowComplete");
		CancelInvoke("ControlAttackHit");
		CancelInvoke("ControlCancelComplete");
		CancelInvoke("ControlAttackComplete");
		CancelInvoke("ControlSkillAttackHit");
		CancelInvoke("ControlSkillAttackLastHit");
		CancelInvoke("ControlSkillAttackComplete");
		CancelInvoke("UnderAttackComplete");
		CancelInvoke("CastSkillAttackComplete");
		CancelInvoke("DeadDown");
		CancelInvoke("DeadDownComplete");

		ClearSkillAlarmLightEffect();
		m_continueSkillRun = false;
	}

	/// <summary>
	/// Time of flight equals distance × trajectory speed / attackRange. For example, a target 5
	/// away with attackRange 10 and speed 0.5 gives 5 / (10 / 0.5) = 0.25 seconds.
	/// </summary>
	protected float GetAttackTrajectoryTime(int attackIndex, Vector3 targetPos)
	{
		float tempDistance = Vector3.Distance(targetPos, transform.position);
		return tempDistance / (attackRange / roleAttack.GetTrajectorySpeed(attackIndex));
	}

	/// <summary>
	/// Formation slot of an attendant: its offset is rotated by the follow role's facing and added
	/// to its position. An offset of (1, 0, -2) behind an unrotated follow role at (10, 0, 10)
	/// gives (11, 0, 8). An index outside the list yields Vector3.zero.
	/// </summary>
	protected Vector3 GetAttentantSelfStandPos()
	{
		if (attendantFollowPosition.Count > attendantIndex)
		{
			return (attendantFollowRole.transform.rotation * attendantFollowPosition[attendantIndex]) + attendantFollowRole.transform.position;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// When the steered role moves, followers still in their open show are forced to finish it, so
	/// they do not lag behind.
	/// </summary>
	protected void UpdateOtherControlRoleOpenShowForceComplete()
	{
		if (controlRole != null && controlRole.roleID == roleID)
		{
			if (followRole1 != null)
			{
				followRole1.CheckControlRoleOpenShowForceComplete();
			}
			if (followRole2 != null)
			{
				followRole2.CheckControlRoleOpenShowForceComplete();
			}
		}
	}

	/// <summary>
	/// Turns only around the vertical axis by using the role's own height. The obstacle child of a
	/// destroyable object keeps zero local rotation.
	/// </summary>
	protected void LookTo(Vector3 pos)
	{
		if (directionEnable != 0)
		{
			transform.LookAt(new Vector3(pos.x, transform.position.y, pos.z));
			if (m_destroyObjectObstacle != null)
			{
				m_destroyObjectObstacle.transform.localEulerAngles = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Every AI chase and return goes through here. Movement is refused under an immune-move
	/// status, for unmoving features, and at zero speed. Starting a run also resets the animator
	/// speed and drops the combo step.
	/// </summary>
	protected void RunTo(Vector3 pos)
	{
		if (roleStatus.HaveImmuneMoveStatus())
		{
			return;
		}

		if (feature == FEATURE_UNMOVE || feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (GetMoveSpeed() <= 0.0f)
		{
			return;
		}

		Destination(pos);
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
		if (m_animator != null)
		{
			m_animator.speed = 1.0f;
		}
		m_attackIndex = 0;
	}

	/// <summary>
	/// Used by OverLapMoveAside to test a sidestep point before running to it; true when the
	/// calculated path has at least one corner.
	/// </summary>
	protected bool HaveNavMeshPath(Vector3 pos)
	{
		NavMeshPath path = new NavMeshPath();
		m_navMeshAgent.CalculatePath(pos, path);
		if (path.corners.Length > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Path requests are sent only while the fight container is active. ShowAgent first re-enables
	/// the agent, because hit-fly and teleports turn it off.
	/// </summary>
	protected void Destination(Vector3 pos)
	{
		if (CFightStage.singleton.GetFightContainer().activeSelf && m_navMeshAgent != null)
		{
			ShowAgent();
			m_navMeshAgent.SetDestination(pos);
		}
	}

	protected void StopDestination()
	{
		if (CFightStage.singleton.GetFightContainer().activeSelf && m_navMeshAgent != null && m_navMeshAgent.hasPath)
		{
			m_navMeshAgent.Stop();
		}
	}

	/// <summary>
	/// Toggles the agent off and on after the role is teleported, so the agent takes up the
	/// transform's new position.
	/// </summary>
	protected void UpdateAgent()
	{
		if (m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = false;
			ShowAgent();
		}
	}

	/// <summary>
	/// Destroyable objects are skipped so their agent stays off; they are pinned by the obstacle
	/// built in Init.
	/// </summary>
	protected void ShowAgent()
	{
		if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = true;
		}
	}

	protected void ShowGuardLightEffect()
	{
		int lightEffect = CConfig.Config.GetFightGuardNPCLightEffect();
		if (lightEffect > 0)
		{
			gameObject.AddComponent<CStageLightingEffectLoader>().Create(lightEffect, 1.0f, 1.0f, -1);
		}
	}

	protected void ShowPursuitLightEffect()
	{
		int lightEffect = CConfig.Config.GetFightPursuitNPCLightEffect();
		if (lightEffect > 0)
		{
			gameObject.AddComponent<CStageLightingEffectLoader>().Create(lightEffect, 1.0f, 1.0f, -1);
		}
	}

	/// <summary>
	/// Creates the waiting-for-rescue effect under the role only once; a second call while it
	/// exists does nothing.
	/// </summary>
	protected void ShowRescueOnLightEffect()
	{
		int lightEffect = CConfig.Config.GetFightRescueRoleOnLightEffect();
		if (lightEffect > 0 && m_waitRescueLightEffect == null)
		{
			m_waitRescueLightEffect = new GameObject();
			m_waitRescueLightEffect.name = "waitRescueLightEffect";
			m_waitRescueLightEffect.transform.parent = transform;
			m_waitRescueLightEffect.transform.localPosition = Vector3.zero;
			m_waitRescueLightEffect.AddComponent<CStageLightingEffectLoader>().Create(lightEffect, 1.0f, 1.0f, -1);
		}
	}

	/// <summary>
	/// Removes the waiting effect and adds the rescued effect; both are cleared by
	/// ClearRescueLightEffect when the rescue completes.
	/// </summary>
	protected void ShowRescueOffLightEffect()
	{
		if (m_waitRescueLightEffect != null)
		{
			Destroy(m_waitRescueLightEffect);
		}
		int lightEffect = CConfig.Config.GetFightRescueRoleOffLightEffect();
		if (lightEffect > 0 && m_rescueLightEffect == null)
		{
			m_rescueLightEffect = new GameObject();
			m_rescueLightEffect.name = "rescueLightEffect";
			m_rescueLightEffect.transform.parent = transform;
			m_rescueLightEffect.transform.localPosition = Vector3.zero;
			m_rescueLightEffect.AddComponent<CStageLightingEffectLoader>().Create(lightEffect, 1.0f, 1.0f, -1);
		}
	}

	protected void ClearRescueLightEffect()
	{
		if (m_waitRescueLightEffect != null)
		{
			Destroy(m_waitRescueLightEffect);
		}
		if (m_rescueLightEffect != null)
		{
			Destroy(m_rescueLightEffect);
		}
	}

	/// <summary>
	/// Warning circle shown before a skill lands. Skill type 0 centres it on the role and type 1 on
	/// m_skillAttackTargetPos. Its x and z scale are the radius, and y is flattened to 0. Any
	/// previous circle is destroyed first, so only one exists per role.
	/// </summary>
	protected void ShowSkillAlarmLightEffect(int skillType, int lightEffect, float radius)
	{
		if (m_skillAlarmLightEffect != null)
		{
			Destroy(m_skillAlarmLightEffect);
			m_skillAlarmLightEffect = null;
		}
		if (lightEffect > 0 && radius > 0.0f && m_skillAlarmLightEffect == null)
		{
			m_skillAlarmLightEffect = new GameObject();
			m_skillAlarmLightEffect.name = "skillAlarmLightEffect";
			m_skillAlarmLightEffect.transform.parent = CFightStage.singleton.GetFightSkillContainer().transform;
			// The circle is parented to the stage's skill container, so it stays in place if the
			// caster moves.
			if (skillType == 0)
			{
				m_skillAlarmLightEffect.transform.localPosition = transform.position;
			}
			else if (skillType == 1)
			{
				m_skillAlarmLightEffect.transform.localPosition = m_skillAttackTargetPos;
			}
			m_skillAlarmLightEffect.transform.localRotation = transform.rotation;
			m_skillAlarmLightEffect.transform.localScale = new Vector3(radius, 0.0f, radius);
			m_skillAlarmLightEffect.AddComponent<CStageLightingEffectLoader>().Create(lightEffect, 1.0f, 1.0f, -1);
		}
	}

	protected void ClearSkillAlarmLightEffect()
	{
		if (m_skillAlarmLightEffect != null)
		{
			Destroy(m_skillAlarmLightEffect);
			m_skillAlarmLightEffect = null;
		}
	}

	/// <summary>
	/// Advances skill cooldowns by a fixed step, so cooldowns move in steps of
	/// CStageDefine.NORMAL_UPDATE_LIMIT_TIME rather than by the real time elapsed.
	/// </summary>
	protected void CheckSkillCastTime()
	{
		if (Time.time - m_lastCheckCastSkillTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
		{
			m_lastCheckCastSkillTime = Time.time;
			roleSkill.CheckSkillCastTime(CStageDefine.NORMAL_UPDATE_LIMIT_TIME);
			roleAmbitSkill.CheckSkillCastTime(CStageDefine.NORMAL_UPDATE_LIMIT_TIME);
		}
	}

	/// <summary>
	/// Once-per-interval tick for status durations, shapeshift, visual transform, anger and
	/// survival time. A missed interval is not made up.
	/// </summary>
	protected void CheckSecondTime()
	{
		if (Time.time - m_lastCheckSecondTime >= CStageDefine.SECOND_UPDATE_LIMIT_TIME)
		{
			m_lastCheckSecondTime = Time.time;
			roleStatus.CheckStatusTime();
			roleShapeshift.CheckShapeshiftTime();
			roleTransformVisual.CheckTransformTime();
			roleAnger.CheckAngerTime();
			roleSurvivalTime.CheckSurvivalTime(CStageDefine.SECOND_UPDATE_LIMIT_TIME);
		}
	}

	/// <summary>
	/// Runs once per boss. The first controllable role that is alive and within
	/// CConfig.Config.bossMeetControlRoleDistanceLimit starts the boss's anger and raises
	/// fightDataBossComming. isBossMeetRole then stops further checks.
	/// </summary>
	protected void CheckBossMeetControlRole()
	{
		if (roleType == ROLE_TYPE_BOSS && !isBossMeetRole)
		{
			float distance = 0.0f;
			if (controlRole1 != null && controlRole1.CanBeEnemy())
			{
				distance = Vector3.Distance(transform.position, controlRole1.transform.position);
				if (distance < CConfig.Config.bossMeetControlRoleDistanceLimit)
				{
					isBossMeetRole = true;
					roleAnger.Start(this);
					EventDispatcher.GameWorld.DispatchEvent("fightDataBossComming", roleID);
					return;
				}
			}
			if (controlRole2 != null && controlRole2.CanBeEnemy())
			{
				distance = Vector3.Distance(transform.position, controlRole2.transform.position);
				if (distance < CConfig.Config.bossMeetControlRoleDistanceLimit)
				{
					isBossMeetRole = true;
					roleAnger.Start(this);
					EventDispatcher.GameWorld.DispatchEvent("fightDataBossComming", roleID);
					return;
				}
			}
			if (controlRole3 != null && controlRole3.CanBeEnemy())
			{
				distance = Vector3.Distance(transform.position, controlRole3.transform.position);
				if (distance < CConfig.Config.bossMeetControlRoleDistanceLimit)
				{
					isBossMeetRole = true;
					roleAnger.Start(this);
					EventDispatcher.GameWorld.DispatchEvent("fightDataBossComming", roleID);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Lets the skill helper auto-cast when the fight is on and no status forbids skills. It waits
	/// out every attack, skill, hit and transform clip. It never auto-casts for the steered role in
	/// manual mode (autoFightType 0), and it checks targets at most once per update interval.
	/// </summary>
	protected void CheckSkillCast()
	{
		if (CFightStage.singleton.isFighting && !roleStatus.HaveNoSkillAttackControlStatus())
		{
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
			{
				return;
			}

			if (controlRole != null && controlRole.roleID == roleID && CFightStage.singleton.autoFightType == 0)
			{
				return;
			}

			if (Time.time - m_lastCheckSkillCastTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
			{
				m_lastCheckSkillCastTime = Time.time;
				roleSkill.CheckHaveTargetToCast();
			}
		}
	}

	/// <summary>
	/// Sidestep when this role's path to its target is blocked by another role. The point is the
	/// blocker's position plus a side offset and a forward offset, both of moveDistance, turned to
	/// this role's facing; the second side is tried only when the first has no nav path. Attendants
	/// use their own distance and lock time.
	/// </summary>
	protected void OverLapMoveAside(CFightRole checkRole, Vector3 firstSide, Vector3 secondSide)
	{
		float moveDistance = CStageDefine.OVER_LAP_MOVE_DISTANCE;
		float lockTime = CStageDefine.OVER_LAP_LOCK_UPDATE_TIME;
		if (isAttendant)
		{
			moveDistance = CStageDefine.ATTENDANT_OVER_LAP_MOVE_DISTANCE;
			lockTime = CStageDefine.ATTENDANT_OVER_LAP_LOCK_UPDATE_TIME;
		}

		Vector3 movePos = checkRole.transform.position + transform.rotation * firstSide * moveDistance + transform.forward * moveDistance;
		if (HaveNavMeshPath(movePos))
		{
			m_checkOverLapLockFidexUpdateTime = Time.time + lockTime;
			RunTo(movePos);
			return;
		}

		movePos = checkRole.transform.position + transform.rotation * secondSide * moveDistance + transform.forward * moveDistance;
		if (HaveNavMeshPath(movePos))
		{
			m_checkOverLapLockFidexUpdateTime = Time.time + lockTime;
			RunTo(movePos);
		}
		else if (controlRole != null && controlRole.roleID == roleID)
		{
			m_checkOverLapLockFidexUpdateTime = Time.time + CStageDefine.OVER_LAP_LOCK_UPDATE_TIME;
			RunTo(movePos);
		}
	}

	/// <summary>
	/// Only for a role that is not the steered role, that has a target, and that is standing or
	/// running. The check result 1 sidesteps right first and 2 left first. When overLapMove is
	/// false it only reports the overlap, which FixedUpdated uses once its retry count is spent.
	/// </summary>
	protected bool CheckOverLap(bool overLapMove)
	{
		if (m_attackTargetRole != null && controlRole != null && controlRole.roleID != roleID)
		{
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_STAND_STATUS || m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
			{
				CFightCheckOverlapResult overlapResult = CFightCheckOverlap.Check(this, m_attackTargetRole);
				if (overlapResult.checkResult == 1)
				{
					if (overLapMove)
					{
						OverLapMoveAside(overlapResult.checkRole, Vector3.right, Vector3.left);
					}
					return true;
				}
				if (overlapResult.checkResult == 2)
				{
					if (overLapMove)
					{
						OverLapMoveAside(overlapResult.checkRole, Vector3.left, Vector3.right);
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Applies the duplicate's buff config at fight start. Each of its three slots is used only
	/// when its status ID is above 0, and the status goes to this role only if side, attack range
	/// and damage type all match. In each test a value of 3 means "any". For example, target 3,
	/// range 2 and damage 3 buffs every far-attacking role on both sides.
	/// </summary>
	protected void SetFightStatus()
	{
		CDuplicateBuffUnitConfig duplicateBuffCfg = CConfig.DuplicateBuff.GetData(CData.fight.GetDuplicateBuff());
		if (duplicateBuffCfg != null)
		{
			List<int> statusList = new List<int>(3);
			List<int> targetList = new List<int>(3);
			List<int> rangeTypeList = new List<int>(3);
			List<int> damageTypeList = new List<int>(3);
			statusList.Add(duplicateBuffCfg.nStatus1);
			statusList.Add(duplicateBuffCfg.nStatus2);
			statusList.Add(duplicateBuffCfg.nStatus3);
			targetList.Add(duplicateBuffCfg.nTarget1);
			targetList.Add(duplicateBuffCfg.nTarget2);
			targetList.Add(duplicateBuffCfg.nTarget3);
			rangeTypeList.Add(duplicateBuffCfg.nRangeType1);
			rangeTypeList.Add(duplicateBuffCfg.nRangeType2);
			rangeTypeList.Add(duplicateBuffCfg.nRangeType3);
			damageTypeList.Add(duplicateBuffCfg.nDamageType1);
			damageTypeList.Add(duplicateBuffCfg.nDamageType2);
			damageTypeList.Add(duplicateBuffCfg.nDamageType3);

			bool targetMatch = false;
			bool rangeMatch = false;
			bool damageMatch = false;
			CSingleStatusUnitConfig singleStatusCfg = null;
			for (int i = 0; i < statusList.Count; i++)
			{
				if (statusList[i] > 0)
				{
					targetMatch = false;
					if (targetList[i] == ROLE_FRONT_SELF && roleFront == ROLE_FRONT_SELF)
					{
						targetMatch = true;
					}
					else if (targetList[i] == ROLE_FRONT_ENEMY && roleFront == ROLE_FRONT_ENEMY)
					{
						targetMatch = true;
					}
					else if (targetList[i] == 3)
					{
						targetMatch = true;
					}

					if (targetMatch)
					{
						rangeMatch = false;
						if (rangeTypeList[i] == ATTACK_RANGE_TYPE_NEAR && attackRangeType == ATTACK_RANGE_TYPE_NEAR)
						{
							rangeMatch = true;
						}
						else if (rangeTypeList[i] == ATTACK_RANGE_TYPE_FAR && attackRangeType == ATTACK_RANGE_TYPE_FAR)
						{
							rangeMatch = true;
						}
						else if (rangeTypeList[i] == 3)
						{
							rangeMatch = true;
						}

						if (rangeMatch)
						{
							damageMatch = false;
							if (damageTypeList[i] == DAMAGE_TYPE_PHYSICAL && roleDamageType == DAMAGE_TYPE_PHYSICAL)
							{
								damageMatch = true;
							}
							else if (damageTypeList[i] == DAMAGE_TYPE_MAGIC && roleDamageType == DAMAGE_TYPE_MAGIC)
							{
								damageMatch = true;
							}
							else if (damageTypeList[i] == 3)
							{
								damageMatch = true;
							}

							if (damageMatch)
							{
								// Statuses go through AddStatus, so destroyable objects,
								// constructions and roles not yet able to fight get none.
								AddStatus(statusList[i], null, null);
								singleStatusCfg = CConfig.SingleStatus.GetData(statusList[i]);
								if (singleStatusCfg != null && singleStatusCfg.nIconEffectLight > 0)
								{
									CFightStage.singleton.CreateLightingEffect(singleStatusCfg.nIconEffectLight, transform.position, transform.rotation, transform, 0.1f, 1.0f, 1.0f);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts or restarts a timed immunity to knock-backs. Any pending end is cancelled first, so a
	/// later call replaces the earlier duration instead of stacking with it. Zero values leave the
	/// current flag as it is.
	/// </summary>
	protected void SetSkillAlarmImmune(int nImmune, float time)
	{
		CancelInvoke("SetSkillAlarmImmuneComplete");
		if (nImmune > 0 && time > 0.0f)
		{
			m_skillAlarmImmune = true;
			Invoke("SetSkillAlarmImmuneComplete", time);
		}
	}

	protected void SetSkillAlarmImmuneComplete()
	{
		CancelInvoke("SetSkillAlarmImmuneComplete");
		m_skillAlarmImmune = false;
	}

	/// <summary>
	/// Central target setter with its refusals. Roles that cannot attack keep their target. A
	/// taunted role ignores new targets unless the taunt itself sets them. Setting null when
	/// already null, or the same roleID again, does nothing. Some paths assign m_attackTargetRole
	/// directly and skip these rules.
	/// </summary>
	protected void SetAttackTargetRole(CFightRole role, bool isTauntSet = false)
	{
		if (feature == FEATURE_UNATTACK || feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (!isTauntSet && roleStatus.HaveTauntStatus())
		{
			return;
		}

		if (role == null && m_attackTargetRole == null)
		{
			return;
		}

		if (role != null && m_attackTargetRole != null && role.roleID == m_attackTargetRole.roleID)
		{
			return;
		}

		m_attackTargetRole = role;
	}
	
	/// <summary>
	/// Applies damage and returns how much life was actually taken. With life 100 and value 30
	/// after shielding, life becomes 70 and 30 is returned; with value 150, life becomes 0 and 100
	/// is returned. A dead role or a zero value returns 0 at once.
	/// </summary>
	public int Up(int actionType, int actionData, int value, long attackRoleID = 0, bool crit = false, int damageType = 0, bool isStatusChange = false, bool isPopLife = true)
	{
		if (life == 0)
		{
			return 0;
		}

		if (value == 0)
		{
			return 0;
		}

		// Life above maxLife, for example after maxLife dropped, is clipped before the damage is
		// applied.
		if (life > maxLife)
		{
			life = maxLife;
		}
				
		int initValue = value;
		int tempValue = value;
		// A positive damageType lets shield statuses absorb part of the hit first. Kill passes 0,
		// so kills bypass shields.
		if (damageType > 0)
		{
			value = roleStatus.GetStatusShieldDamage(value, damageType);
		}
		if (value > 0)
		{
			if (playerID == CData.playerInfo.nAccountID)
			{
				CFightStage.singleton.AppendFightRoleActionData((int)roleID, value * life);
				CFightStage.singleton.AppendFightRoleTimeData();
			}
			else if (roleType == ROLE_TYPE_BOSS)
			{
				CFightStage.singleton.AppendFightRoleActionData((int)roleID, value * life);
			}

			// Damage is capped at the life left, and the statistics record the capped amount.
			if (life >= value)
			{
				tempValue = value;
				life = life - value;
				CFightStage.singleton.AppendFightRoleDamageData(actionType, attackRoleID, roleID, actionData, value, crit);
			}
			else
			{
				tempValue = life;
				life = 0;
				CFightStage.singleton.AppendFightRoleDamageData(actionType, attackRoleID, roleID, actionData, tempValue, crit);
			}

			if (playerID == CData.playerInfo.nAccountID)
			{
				CFightStage.singleton.AppendFightRoleActionData((int)roleID, life * damageType);
				CFightStage.singleton.AppendFightRoleTimeData();
			}
			else if (roleType == ROLE_TYPE_BOSS)
			{
				CFightStage.singleton.AppendFightRoleActionData((int)roleID, life * damageType);
			}

			// At zero life the ambit skill gets the first say: when SetRoleDead returns true, none
			// of the death handling below runs.
			if (life == 0 && !roleAmbitSkill.SetRoleDead())
			{
				// In a replay the recorded outcome is enforced. A role on the winning side that
				// the record says did not die, or the last role of the winning side, is held at 1
				// life instead of dying.
				if (CData.fight.GetFightReplay() && !isAttendant)
				{
					bool removeDeadStatus = false;
					if (CData.fight.GetReplaySelfWin())
					{
						if (roleFront == ROLE_FRONT_SELF)
						{
							int state = CData.fight.CheckFightReplayDeadRole(roleServerID);
							if (state == 0)
							{
								removeDeadStatus = true;
							}
						}
					}
					else
					{
						if (roleFront == ROLE_FRONT_ENEMY)
						{
							int state = CData.fight.CheckFightReplayDeadRole(roleServerID);
							if (state == 0)
							{
								removeDeadStatus = true;
							}
						}
					}
					if (removeDeadStatus)
					{
						life = 1;
					}
					else
					{
						if (CFightStage.singleton.IsLastFrontRole(roleID, roleFront))
						{
							if (CData.fight.GetReplaySelfWin())
							{
								if (roleFront == ROLE_FRONT_SELF)
								{
									removeDeadStatus = true;
								}
							}
							else
							{
								if (roleFront == ROLE_FRONT_ENEMY)
								{
									removeDeadStatus = true;
								}
							}
						}
						if (removeDeadStatus)
						{
							life = 1;
						}
						else
						{
							CFightStage.singleton.SetRoleDead(roleID, attackRoleID);
						}
					}
				}
				else
				{
					// Outside replays, the duplicate can protect roles: flag 1, 2 or 3 protects
					// that controllable role, 4 protects all three, and an enemy whose markID
					// equals the monster flag is protected too. Protected roles stay at 1 life and
					// may get the global undead status.
					bool dead = true;
					if (roleFront == ROLE_FRONT_SELF)
					{
						if (CData.fight.GetDuplicateDeadSelfFlag() == 1)
						{
							if (controlRole1 != null && controlRole1.roleID == roleID)
							{
								dead = false;
							}
						}
						else if (CData.fight.GetDuplicateDeadSelfFlag() == 2)
						{
							if (controlRole2 != null && controlRole2.roleID == roleID)
							{
								dead = false;
							}
						}
						else if (CData.fight.GetDuplicateDeadSelfFlag() == 3)
						{
							if (controlRole3 != null && controlRole3.roleID == roleID)
							{
								dead = false;
							}
						}
						else if (CData.fight.GetDuplicateDeadSelfFlag() == 4)
						{
							if (controlRole1 != null && controlRole1.roleID == roleID)
							{
								dead = false;
							}
							if (controlRole2 != null && controlRole2.roleID == roleID)
							{
								dead = false;
							}
							if (controlRole3 != null && controlRole3.roleID == roleID)
							{
								dead = false;
							}
						}
					}
					else if (roleFront == ROLE_FRONT_ENEMY && CData.fight.GetDuplicateDeadMonsterFlag() != 0 && CData.fight.GetDuplicateDeadMonsterFlag() == markID)
					{
						dead = false;
					}
					
					if (dead)
					{
						CFightStage.singleton.SetRoleDead(roleID, attackRoleID);
					}
					else
					{
                        life = 1;
                        if (CConfig.Config.nFightRoleUndeadStatus > 0)
                        {
                            //全局死活状态
                            AddStatus(CConfig.Config.nFightRoleUndeadStatus, null, null);
                        }
					}
				}
			}

			// The pop-up shows initValue, the amount before shields, not the amount taken from
			// life.
			if (isPopLife)
			{
                if (crit)
                {
                    EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", attackRoleID, roleID, POP_LIFE_TYPE_CRIT_DAMAGE, initValue, isStatusChange, true);
                }
                else
                {
                    EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", attackRoleID, roleID, POP_LIFE_TYPE_DAMAGE, initValue, isStatusChange, true);
                }
            }
		}
		else
		{
            if (isPopLife)
            {
                if (crit)
                {
                    EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", attackRoleID, roleID, POP_LIFE_TYPE_CRIT_DAMAGE, initValue, isStatusChange, true);
                }
                else
                {
                    EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", attackRoleID, roleID, POP_LIFE_TYPE_DAMAGE, initValue, isStatusChange, true);
                }
            }
		}

		return tempValue;
	}

	/// <summary>
	/// Starts the clip for m_attackIndex at the current attack speed and schedules hit, cancel and
	/// completion. Config times are divided by the animator speed, so a 0.6-second hit point at
	/// speed 1.5 fires after 0.4 seconds. Every Invoke is cancelled first so a chained attack
	/// replaces the previous one's timing.
	/// </summary>
	public void PlayControlAttackAnimation()
	{
		if (m_animator != null)
		{
			m_attackLastTime = Time.time;
			m_animator.speed = GetAttackSpeed();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_ATTACK + m_attackIndex);
			CancelInvoke("ControlAttackHit");
			Invoke("ControlAttackHit", roleAttack.GetAttackHitTime(m_attackIndex) / m_animator.speed);
			CancelInvoke("ControlCancelComplete");
			float cancelTime = roleAttack.GetAttackCancelTime(m_attackIndex) / m_animator.speed;
			// A cancel time of 0 means this step never frees movement early;
			// m_controlRoleAttackMoveable stays false until something else resets it.
			if (cancelTime > 0)
			{
				Invoke("ControlCancelComplete", cancelTime);
			}
			CancelInvoke("ControlAttackComplete");
			Invoke("ControlAttackComplete", roleAttack.GetAttackOverTime(m_attackIndex) / m_animator.speed);
			int hitMove = roleAttack.GetAttackHitMove(m_attackIndex);
			if (hitMove > 0)
			{
				rigidbody.AddForce(transform.forward * hitMove);
			}

			// Cast effects play only for the steered role, bosses and elites.
			bool attackLightEffect = false;
			if (controlRole != null && controlRole.roleID == roleID)
			{
				attackLightEffect = true;
			}
			if (roleType == ROLE_TYPE_BOSS || roleType == ROLE_TYPE_ELITE)
			{
				attackLightEffect = true;
			}
			if (attackLightEffect)
			{
                CFightStage.singleton.CreateBelongLightingEffect(roleID, roleAttack.GetAttackCastEffectID(m_attackIndex), transform.position, transform.rotation, transform, 0.0f, m_animator.speed, 1.0f);
			}
			CSoundManager.singleton.PlayEffect(roleAttack.GetAttackCastSound(m_attackIndex), roleAttack.GetAttackVolume());
		}
	}

	/// <summary>
	/// Plays the skill clip at normal speed and schedules its hits from roleAttack's list for the
	/// skill slot. With nDamageTimes 3, list entries 0 and 1 call ControlSkillAttackHit and entry 2
	/// calls ControlSkillAttackLastHit. The list must hold at least nDamageTimes times.
	/// </summary>
	public void PlayControlSkillAttackAnimation()
	{
		if (m_animator != null)
		{
			m_animator.speed = 1.0f;

			CFightSkill fightSkill = roleSkill.GetSkill();
			if (fightSkill != null && fightSkill.Correct())
			{
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_ATTACK + roleSkill.GetSkillAttackIndex());
				CFightStage.singleton.SetRoleSkillSelfStatus(this, fightSkill.skillCfg);
				CancelInvoke("ControlSkillAttackHit");
				CancelInvoke("ControlSkillAttackLastHit");
				m_currentSkillHitTimes = 0;
				List<float> attackHitTimeList = roleAttack.GetSkillAttackHitTime(roleSkill.GetSkillAttackIndex());
				for (int i = 0; i < fightSkill.skillEffectCfg.nDamageTimes; i++)
				{
					if (i < fightSkill.skillEffectCfg.nDamageTimes - 1)
					{
						Invoke("ControlSkillAttackHit", attackHitTimeList[i]);
					}
					else if (i == fightSkill.skillEffectCfg.nDamageTimes - 1)
					{
						Invoke("ControlSkillAttackLastHit", attackHitTimeList[i]);
					}
				}
				CancelInvoke("ControlSkillAttackComplete");
				Invoke("ControlSkillAttackComplete", roleAttack.GetSkillAttackOverTime(roleSkill.GetSkillAttackIndex()));
                
                if (fightSkill.skillEffectCfg.nMagicLightAtRole != 0)
                {
                    CFightStage.singleton.CreateBelongLightingEffect(roleID, fightSkill.skillEffectCfg.nMagicLight, transform.position, transform.rotation, transform, 0.1f, 1.0f, 1.0f);
                }
                else
                {
                    CFightStage.singleton.CreateBelongLightingEffect(roleID, fightSkill.skillEffectCfg.nMagicLight, transform.position, transform.rotation, null, 0.1f, 1.0f, 1.0f);
                }
				
				CSkillSoundUnitConfig skillSoundCfg = roleSkill.GetSkillSoundCfg();
				if (skillSoundCfg != null)
				{
					if (skillSoundCfg.nSkillCast > 0)
					{
						CSoundManager.singleton.PlayEffect(skillSoundCfg.nSkillCast.ToString(), skillSoundCfg.nVolume);
					}
					if (skillSoundCfg.nSkillDialogue > 0)
					{
						CSoundManager.singleton.PlayEffect(skillSoundCfg.nSkillDialogue.ToString(), skillSoundCfg.nVolume);
					}
				}
				
				// The third skill's voice line plays for bosses; otherwise it plays in manual mode
				// only when the player clicked the skill, and in auto mode only for the steered
				// role.
				if (fightSkill.index == ROLE_SKILL_3_INDEX)
				{
					bool play = false;
					if (roleType == ROLE_TYPE_BOSS)
					{
						play = true;
					}
					else
					{
						if (CFightStage.singleton.autoFightType == 0)
						{
							if (fightSkill.controlClick)
							{
								play = true;
							}
						}
						else
						{
							if (controlRole != null && controlRole.roleID == roleID)
							{
								play = true;
							}
						}
					}
					if (play)
					{
						if (m_soundEffectCfg != null && m_soundEffectCfg.nSkill3 > 0)
						{
							CSoundManager.singleton.PlayEffect(m_soundEffectCfg.nSkill3.ToString());
						}
					}
				}

				// Self-side roles stay locked out of joystick movement until the cancel point or
				// ControlSkillAttackComplete.
				if (roleFront == ROLE_FRONT_SELF)
				{
					m_controlRoleAttackMoveable = false;
				}

				if (controlRole != null && controlRole.roleID == roleID && fightSkill.index == ROLE_SKILL_3_INDEX)
				{
					EventDispatcher.GameWorld.DispatchEvent("fightDataFinalSkillCast", controlRole.skillID3);
				}
			}
		}
	}
	
	/// <summary>
	/// Cast phase for skills with an alarm config. Immunity time, area size and delay come in
	/// milliseconds and are scaled by 0.001. The alarm circle shows and CastSkillAttackComplete
	/// fires after the delay to play the real skill.
	/// </summary>
	public void PlayControlCastSkillAttackAnimation()
	{
		if (m_animator != null)
		{
			CFightSkill fightSkill = roleSkill.GetSkill();
			if (fightSkill != null && fightSkill.Correct())
			{
				SetSkillAlarmImmune(fightSkill.skillAlarmCfg.nImmune, fightSkill.skillAlarmCfg.nImmuneTime * 0.001f);
				ShowSkillAlarmLightEffect(fightSkill.skillAlarmCfg.nSkillType, fightSkill.skillAlarmCfg.nAreaLight, fightSkill.skillAlarmCfg.nSkillSize * 0.001f);
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_CAST);
				Invoke("CastSkillAttackComplete", fightSkill.skillAlarmCfg.nDelayTime * 0.001f);
			}
		}
	}

	/// <summary>
	/// Called by name after the alarm delay; clears the circle, then plays the skill.
	/// </summary>
	public void CastSkillAttackComplete()
	{
		ClearSkillAlarmLightEffect();
		PlayControlSkillAttackAnimation();
	}

	/// <summary>
	/// Heals and returns the life actually restored. With life 50 of 100 and value 80, life becomes
	/// 100 and 50 is returned. At full life nothing changes and 0 is returned, but the cure pop-up
	/// still fires with the requested amount.
	/// </summary>
	public int Down(int actionType, int actionData, int value, long attackRoleID = 0, bool isStatusChange = false, bool isPopLife = true)
	{
		if (life == 0)
		{
			return 0;
		}

		if (value == 0)
		{
			return 0;
		}

		int initValue = value;
		int tempValue = 0;
		if (life != maxLife)
		{
			if (playerID == CData.playerInfo.nAccountID)
			{
				CFightStage.singleton.AppendFightRoleActionData((int)roleID, life * value);
			}
			
			if (maxLife - life >= value)
			{
				tempValue = value;
				life = life + value;
				// Heals are recorded in the damage statistics as negative damage.
				CFightStage.singleton.AppendFightRoleDamageData(actionType, attackRoleID, roleID, actionData, -1 * value, false);
			}
			else
			{
				tempValue = maxLife - life;
				life = maxLife;
				CFightStage.singleton.AppendFightRoleDamageData(actionType, attackRoleID, roleID, actionData, -1 * tempValue, false);
			}
		}

		EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", attackRoleID, roleID, POP_LIFE_TYPE_CURE, initValue, isStatusChange, isPopLife);
		return tempValue;
	}

	/// <summary>
	/// Attaches a new model. It searches the model for the ROLE_TOP and ROLE_ZERO anchors that
	/// status effects hang on, adds the visual effect, the halo and the scale, and resumes a run
	/// clip that was playing. The first time it also starts the open show.
	/// </summary>
	public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
	{
		if (m_shadow == null)
		{
			gameObject.AddComponent<CStageRoleShadowLoader>().Create(-1);
		}

		// The old model is destroyed before the new one is read, so anchors and renderers always
		// belong to the new model.
		DestroyAnimator();
		if (animator != null)
		{
			m_animator = animator.GetComponent<Animator>();
			if (m_animator != null)
			{
				m_bodyRender = bodyRender;
				m_riderRender = riderRender;
				Transform[] sourceTransforms = m_animator.GetComponentsInChildren<Transform>();
				foreach (Transform tran in sourceTransforms)
				{
					if (tran.name == ROLE_TOP)
					{
						m_topStatusEffectTransform = tran;
					}
					else if (tran.name == ROLE_ZERO)
					{
						m_zeroStatusEffectTransform = tran;
					}
				}
				if (roleVisualEffectID > 0)
				{
					gameObject.AddComponent<CFightRoleEffectLoader>().Create(roleVisualEffectID, -1);
				}
				if (m_zeroStatusEffectTransform != null && foreverHaloEffect > 0 && foreverHaloEffectScale > 0.0f)
				{
					m_foreverHalo = new GameObject();
					m_foreverHalo.name = "foreverHalo";
					m_foreverHalo.transform.parent = m_zeroStatusEffectTransform;
					m_foreverHalo.transform.localPosition = Vector3.zero;
					m_foreverHalo.transform.localScale = Vector3.one;
					m_foreverHalo.transform.localRotation = Quaternion.identity;
					m_foreverHalo.AddComponent<CStageLightingEffectLoader>().Create(foreverHaloEffect, 1.0f, foreverHaloEffectScale, -1);
				}
				if (scale != 0.0f)
				{
					m_animator.transform.localScale = new Vector3(scale, scale, scale);
				}
				// The recorded status is set to stand before requesting the run clip, so a role
				// that was running keeps its run animation on the new model.
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
				{
					m_animationStatus = CStageDefine.ROLE_ANIMATOR_STAND_STATUS;
					AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
				}
				// Open show happens once. Self-side roles and roles added mid-fight play it;
				// enemies present from the start skip straight to OpenShowComplete. Later model
				// swaps, such as shapeshifts, only reapply the fight shader.
				if (!m_allInitComplete)
				{
					if (addCreate || roleFront == ROLE_FRONT_SELF)
					{
						if (m_openShowEffect > 0)
						{
							CFightStage.singleton.CreateLightingEffect(m_openShowEffect, transform.position, transform.rotation, transform, 0.1f);
						}

						// With an open show the animator is frozen until InitOpenShowAnimator
						// runs; the delay is in milliseconds.
						if (m_openShowFlag != 0)
						{
							m_animator.enabled = false;
							if (m_openDelayShowTime > 0)
							{
								CancelInvoke("InitOpenShowAnimator");
								Invoke("InitOpenShowAnimator", m_openDelayShowTime * 0.001f);
							}
							else
							{
								InitOpenShowAnimator();
							}
						}
						else
						{
							InitNoOpenShowAnimator();
						}
					}
					else
					{
						OpenShowComplete();
					}
				}
				else
				{
					SetFightShader();
				}
			}
		}

		CFightStage.singleton.GetCamera().enabled = false;
		CFightStage.singleton.GetCamera().enabled = true;
	}
	
	/// <summary>
	/// Picks up the roleShadow child once and scales it with the role (scale 0 keeps the default),
	/// then shows it subject to showShadow.
	/// </summary>
	public void UpdateShadow()
	{
		if (m_shadow == null)
		{
			Transform tran = transform.FindChild("roleShadow");
			if (tran != null)
			{
				m_shadow = tran.gameObject;
				if (scale > 0.0f)
				{
					m_shadow.transform.localScale = m_defaultShadowScale * scale;
				}
				else
				{
					m_shadow.transform.localScale = m_defaultShadowScale;
				}
			}
		}
		ShowShadow(true);
	}
	
	/// <summary>
	/// Sets up one role. Order matters: statuses first, then the shared formations, the nav agent
	/// and rigidbody, and then config. SetInitData runs after config because it reads IDs that
	/// config fills. The start position and direction are recorded after an attendant snaps into
	/// place, and InitRoleAbility comes last because it uses m_initPosition.
	/// </summary>
	public void Init()
	{
		roleStatus.Init(this);
		
		if (followPosition.Count == 0)
		{
			followPosition = CConfig.RolePosition.GetGeneralsPosList(CData.fight.GetDuplicateType());
		}
		if (attendantAmount > 0 && attendantFollowPosition.Count == 0)
		{
			attendantFollowPosition = CConfig.RolePosition.GetArmyPosList(CData.fight.GetDuplicateType(), attendantAmount);
		}
		m_navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
		// The agent's speed is the per-frame move speed times the fight frame rate; the same
		// product is recomputed wherever speed statuses or sprints change it.
		m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
		m_navMeshAgent.angularSpeed = 360.0f;
		m_navMeshAgent.radius = 0.0f;
		m_navMeshAgent.acceleration = MAX_RANGE;
		m_navMeshAgent.enabled = true;

		m_rigidbody = gameObject.AddComponent<Rigidbody>();
		m_rigidbody.mass = CStageDefine.ROLE_RIGIDBODY_MASS;
		m_rigidbody.drag = CStageDefine.ROLE_RIGIDBODY_DRAG;
		m_rigidbody.useGravity = false;
		m_rigidbody.interpolation = RigidbodyInterpolation.None;
		// Height and all rotation are frozen so pushes only slide the role across the ground;
		// SetHitFly lifts the height freeze temporarily.
		m_rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | 
			RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;

		// Monster and action roles read monster config. Factors, sizes and times there are stored
		// in thousandths, so 1500 becomes 1.5.
		if (isMonsterData || isActionRole)
		{
			CMonsterDataUnitConfig monsterDataCfg = CConfig.MonsterData.GetMonsterTypeByID(roleTypeID);
			if (monsterDataCfg != null)
			{
				roleName = monsterDataCfg.strName;
				roleVisualID = monsterDataCfg.nRoleVisualID;
				roleMotionTimeID = monsterDataCfg.nRoleMotionTimeID;
				roleAttackSoundID = monsterDataCfg.nRoleAttackSoundID;
				roleAttackEffectID = monsterDataCfg.nRoleAttackEffectID;

				physicalScale = monsterDataCfg.nPowerTranferFactor * 0.001f;
				magicScale = monsterDataCfg.nIntelligenceTranferFactor * 0.001f;
				attackDamageIndex1 = monsterDataCfg.nAttackOneStepFactor * 0.001f;
				attackDamageIndex2 = monsterDataCfg.nAttackTwoStepFactor * 0.001f;
				attackDamageIndex3 = monsterDataCfg.nAttackThreeStepFactor * 0.001f;
				lookface = monsterDataCfg.nLookface;
				roleType = monsterDataCfg.nType;
				roleAttackType = monsterDataCfg.nAttackType;
				attackSpeed = monsterDataCfg.nAttackFrequency;
				roleDamageType = monsterDataCfg.nDamageType;
				deadAction = monsterDataCfg.nDeadAction;
				drapFlag = monsterDataCfg.nDropFlag;
				killFlag = monsterDataCfg.nClearFlag;
				comboFlag = monsterDataCfg.nComboFlag;
				attackRangeType = monsterDataCfg.nAttackRangeType;
				defendParamA = monsterDataCfg.nDefendParamA;
				defendParamB = monsterDataCfg.nDefendParamB;
				feature = monsterDataCfg.nFeature;
				immunePassiveMove = monsterDataCfg.nImmune;
				foreverHaloEffect = monsterDataCfg.nBossAura;
				foreverHaloEffectScale = monsterDataCfg.nSizeAura * 0.001f;
				skillOrderID = monsterDataCfg.nAIID;
				alwaysActivation = monsterDataCfg.nAlwaysActivation;
				deadSkill = monsterDataCfg.nDeathSkill;
				attackStatusEffect = monsterDataCfg.nThreeAttackEffect;
				directionEnable = monsterDataCfg.nDirectionEnable;
				showSelectEffect = monsterDataCfg.nAuraFlag;
				showShadow = monsterDataCfg.nShadowFlag;
				monsterOpenSound = monsterDataCfg.nOpenSound;
				monsterOpenSoundDelay = monsterDataCfg.nOpenSoundDelay * 0.001f;
				monsterDeadEffect = monsterDataCfg.nLightEffectDead;
				survivalTime = monsterDataCfg.nSummonTime * 0.001f;
				showLifeFlag = monsterDataCfg.nShowLifeFlag;
				m_openShowFlag = monsterDataCfg.nOpenShowAction;
				m_openShowEffect = monsterDataCfg.nOpenShowEffect;
				m_openDelayShowTime = monsterDataCfg.nOpenShowDelayTime;

				// Destroyable objects get no working agent; instead a scaled obstacle child, sized
				// by the config's width and length in thousandths, blocks movement around them.
				if (roleType == ROLE_TYPE_DESTROY_OBJ)
				{
					if (m_navMeshAgent != null)
					{
						m_navMeshAgent.enabled = false;
					}

					Object obj = Singleton<CModelManager>.singleton.GetStageObstacleModel();
					if (obj != null)
					{
						m_destroyObjectObstacle = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
						m_destroyObjectObstacle.transform.parent = transform;
						m_destroyObjectObstacle.transform.localPosition = Vector3.zero;
						m_destroyObjectObstacle.transform.localScale = new Vector3(monsterDataCfg.nObstacleWidth * 0.001f, 1.0f, monsterDataCfg.nObstacleLength * 0.001f);
						m_destroyObjectObstacle.transform.localEulerAngles = Vector3.zero;
						m_destroyObjectObstacle.name = "destroyObjectObstacle";
					}
				}
			}
		}
		else
		{
			CRoleTypeUnitConfig roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(roleTypeID);
			if (roleTypeCfg != null)
			{
				roleName = roleTypeCfg.strName;
				roleVisualID = roleTypeCfg.nRoleVisualID;
				roleVisualEffectID = roleTypeCfg.nRoleVisualEffectID;
				roleMotionTimeID = roleTypeCfg.nRoleMotionTimeID;
				roleAttackSoundID = roleTypeCfg.nRoleAttackSoundID;
				roleAttackEffectID = roleTypeCfg.nRoleAttackEffectID;
				
				physicalScale = roleTypeCfg.nPowerTranferFactor * 0.001f;
				magicScale = roleTypeCfg.nIntelligenceTranferFactor * 0.001f;
				attackDamageIndex1 = roleTypeCfg.nAttackOneStepFactor * 0.001f;
				attackDamageIndex2 = roleTypeCfg.nAttackTwoStepFactor * 0.001f;
				attackDamageIndex3 = roleTypeCfg.nAttackThreeStepFactor * 0.001f;
				lookface = roleTypeCfg.nLookFace;
				roleDamageType = roleTypeCfg.nAttackType;
				comboFlag = roleTypeCfg.nComboFlag;
				attackSpeed = roleTypeCfg.nInitAttackSpeed / (1 - attackSpeedAddtion * 0.001f);
				attackRangeType = roleTypeCfg.nAttackRangeType;
				defendParamA = roleTypeCfg.nDefendParamA;
				defendParamB = roleTypeCfg.nDefendParamB;
				skillOrderID = roleTypeCfg.nAIID;
				attackStatusEffect = roleTypeCfg.nThreeAttackEffect;

				// A skin replaces the model and the visual effect only; stats stay from the role
				// type.
				if (roleSkinID > 0)
				{
					CRoleSkinUnitConfig roleSkin = CConfig.RoleSkin.GetRoleTypeByID(roleTypeID, roleSkinID);
					if (roleSkin != null)
					{
						roleVisualID = roleSkin.nSkinVisual;
						roleVisualEffectID = roleSkin.nSkinVisualFightEffect;
					}
				}
				// Player-owned self-side roles take the open-show flag from the duplicate instead
				// of config.
				if (playerID != 0 && roleFront == ROLE_FRONT_SELF)
				{
					m_openShowFlag = CData.fight.GetDuplicateSelfRoleOpenShow();
				}
			}
		}
		
		SetInitData();
		if (isAttendant)
		{
			SetAttendantStandToFollowRole();
		}
		m_beginPostion = transform.position;
		m_initPosition = transform.position;
		m_initDirection = transform.localEulerAngles.y;

		InitRoleAbility();

		if (CData.fight.GetFightReplay())
		{
			fightReplay.Init(roleServerID);
		}

        EventDispatcher.GameWorld.DispatchEvent("fightDataRoleActivation", roleID);
	}

	/// <summary>
	/// Reads the z-test flag from the visual config and starts the attack, skill, ambit, dead-skill
	/// and survival helpers with values Init has loaded. The sound config is read last.
	/// </summary>
	public void SetInitData()
	{
		if (roleVisualID > 0)
		{
			CRoleVisualUnitConfig roleVisualCfg = CConfig.RoleVisual.GetData(roleVisualID);
			if (roleVisualCfg != null)
			{
				m_roleZTestFlag = roleVisualCfg.nZTestFightFlag > 0 ? true : false;
			}
		}

		roleAttack.Init(this, attackStatusEffect);
		roleSkill.Init(this, skillOrderID);
		roleAmbitSkill.Init(this);
		roleDeadSkill.Init(this, deadSkill);
		roleSurvivalTime.Init(this, survivalTime);
		m_soundEffectCfg = CConfig.SoundEffect.GetRoleSoundEffect(roleAttackSoundID);
	}

	/// <summary>
	/// Gives this role a duty when the duplicate's battle type matches the ability config. Guard,
	/// pursuit and escort roles are matched by roleTypeID. Pursuit and escort take their end point
	/// from nData2 to nData4 in thousandths. Rescue-teammate selects by nData1: 2 or 3 names that
	/// controllable role, 4 either.
	/// </summary>
	public void InitRoleAbility()
	{
		CDuplicateRoleAbilityUnitConfig duplicateRoleAbilityCfg = CData.fight.GetRoleAbilityCfg();
		if (duplicateRoleAbilityCfg != null)
		{
			if (CData.fight.GetDuplicateBattleType() == DUPLICATE_BATTLE_TYPE_GUARD)
			{
				if (duplicateRoleAbilityCfg.nType == ROLE_ABILITY_TYPE_GUARD && duplicateRoleAbilityCfg.nMonsterID == roleTypeID)
				{
					roleAbility = duplicateRoleAbilityCfg.nType;
					SetGuardNPC();
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == DUPLICATE_BATTLE_TYPE_PURSUIT)
			{
				if (duplicateRoleAbilityCfg.nType == ROLE_ABILITY_TYPE_PURSUIT && duplicateRoleAbilityCfg.nMonsterID == roleTypeID)
				{
					roleAbility = duplicateRoleAbilityCfg.nType;
					rolePursuitEscortStartPos = m_initPosition;
					rolePursuitEscortEndPos = new Vector3(
						duplicateRoleAbilityCfg.nData2 * 0.001f,
						duplicateRoleAbilityCfg.nData3 * 0.001f,
						duplicateRoleAbilityCfg.nData4 * 0.001f
					);
					SetPursuitNPC();
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == DUPLICATE_BATTLE_TYPE_ESCORT)
			{
				if (duplicateRoleAbilityCfg.nType == ROLE_ABILITY_TYPE_ESCORT && duplicateRoleAbilityCfg.nMonsterID == roleTypeID)
				{
					roleAbility = duplicateRoleAbilityCfg.nType;
					rolePursuitEscortStartPos = m_initPosition;
					rolePursuitEscortEndPos = new Vector3(
						duplicateRoleAbilityCfg.nData2 * 0.001f,
						duplicateRoleAbilityCfg.nData3 * 0.001f,
						duplicateRoleAbilityCfg.nData4 * 0.001f
					);
					SetEscortNPC();
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == DUPLICATE_BATTLE_TYPE_WAIT_RESCUE_TEAMMATE)
			{
				if (duplicateRoleAbilityCfg.nType == ROLE_ABILITY_TYPE_RESCUE_ROLE)
				{
					if (duplicateRoleAbilityCfg.nData1 == 2)
					{
						if (controlRole2 != null && controlRole2.roleID == roleID)
						{
							roleAbility = duplicateRoleAbilityCfg.nType;
							SetWaitRescue();
						}
					}
					else if (duplicateRoleAbilityCfg.nData1 == 3)
					{
						if (controlRole3 != null && controlRole3.roleID == roleID)
						{
							roleAbility = duplicateRoleAbilityCfg.nType;
							SetWaitRescue();
						}
					}
					else if (duplicateRoleAbilityCfg.nData1 == 4)
					{
						if (controlRole2 != null && controlRole2.roleID == roleID)
						{
							roleAbility = duplicateRoleAbilityCfg.nType;
							SetWaitRescue();
						}
						else if (controlRole3 != null && controlRole3.roleID == roleID)
						{
							roleAbility = duplicateRoleAbilityCfg.nType;
							SetWaitRescue();
						}
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == DUPLICATE_BATTLE_TYPE_WAIT_RESCUE_MONSTER)
			{
				if (duplicateRoleAbilityCfg.nType == ROLE_ABILITY_TYPE_RESCUE_NPC
				    && duplicateRoleAbilityCfg.nMonsterID == roleTypeID)
				{
					roleAbility = duplicateRoleAbilityCfg.nType;
					SetWaitRescue();
				}
			}
		}
	}
	
	/// <summary>
	/// Ends a pending open show at once for a role that already has a model.
	/// </summary>
	public void CheckControlRoleOpenShowForceComplete()
	{
		if (!m_allInitComplete && m_animator != null && !m_isOpenShowComplete)
		{
			InitForFightComplete();
		}
	}

	/// <summary>
	/// One joystick step for the steered role. Moves along the camera-relative stick direction by
	/// GetMoveSpeed divided by the ratio of stage FPS to fight frame rate, scaled by
	/// Time.timeScale. At 60 FPS, fight rate 30 and speed 3, a step moves 1.5 units.
	/// </summary>
	public void SetControlMove(float joyPositionX, float joyPositionY)
	{
		if (CFightStage.singleton.isPause)
		{
			return;
		}

		if (m_unused)
		{
			return;
		}

		// A role still in its open show is forced to finish so the player can move at once; a role
		// with no model yet ignores input.
		if (!m_allInitComplete)
		{
			if (m_animator != null && !m_isOpenShowComplete)
			{
				CheckControlRoleOpenShowForceComplete();
			}
			else
			{
				return;
			}
		}

		// While locked, the stick cannot cut attack, transform, skill or cast clips unless a
		// continue-run skill allows it; shapeshift and hit clips always block. When unlocked,
		// moving cancels all pending attack callbacks.
		if (!m_controlRoleAttackMoveable)
		{
			if (!m_continueSkillRun)
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}
			}
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
			{
				return;
			}
		}
		else
		{
			CancelAllDelay();
		}
		
		if (roleStatus.HaveImmuneControlMoveStatus())
		{
			return;
		}
		
		if (m_runStatus != RUN_STATUS_NORMAL)
		{
			return;
		}
		
		if (m_navMeshAgent != null)
		{
			ShowAgent();
			// Manual movement sets the transform directly, so any agent path is stopped first to
			// keep the agent from pulling the role back.
			if (m_navMeshAgent.hasPath)
			{
				m_navMeshAgent.Stop();
			}
		}
		
		float fps = CFightStage.singleton.GetFPS() / CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);

		// The stick vector is scaled far out so that LookTo, which aims at a world point, faces
		// along the stick regardless of where the role stands.
		Vector3 dir = CFightStage.singleton.GetCamera().transform.rotation * new Vector3(joyPositionX, 0, joyPositionY) * 100000.0f;
		dir.y = 0;
		LookTo(dir);
		transform.position += (transform.forward * (GetMoveSpeed() / fps)) * Time.timeScale;	
		
		if (!m_continueSkillRun)
		{
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_RUN);
		}
		// Moving drops the target and the one-shot attack, makes the current spot the new home,
		// pushes followers past their open show and stops camera shake.
		SetAttackTargetRole(null);
		oneAutoFightAttack = false;
		UpdateInitPostion();
		UpdateOtherControlRoleOpenShowForceComplete();	
		CFightStage.singleton.ClearShake();
	}

	/// <summary>
	/// Stops the steered role's run, but not in the middle of an attack or skill clip, and only
	/// after the role is fully set up.
	/// </summary>
	public void SetControlMoveStop()
	{
		if (m_unused)
		{
			return;
		}

		if (!m_allInitComplete)
		{
			return;
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
		{
			return;
		}
		
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// Normal attack entry for input and all AI. It picks a target, first the nearest in the
	/// forward cone, then the nearest within attackRange, and drops it when out of range. With
	/// selfControl and nothing in range it looks as far as visionRange and flags oneAutoFightAttack
	/// so the AI walks there instead.
	/// </summary>
	public void SetControlAttack(bool selfControl = false)
	{
		if (CFightStage.singleton.isPause)
		{
			return;
		}
		
		if (m_unused)
		{
			return;
		}
		
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
			return;
		}

		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleTransformVisual.IsTransform())
		{
			return;
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
		{
			return;
		}
		
		float attackTargetDistance = 0.0f;
		if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.life <= 0))
		{
			SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackForward(roleID, transform.position, 
				transform.forward, attackRange, GetEnemyRoleFront(), true));
			if (m_attackTargetRole == null)
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
					attackRange, GetEnemyRoleFront(), true));
			}
		}

		if (m_attackTargetRole != null)
		{
			attackTargetDistance = Vector3.Distance(transform.position, m_attackTargetRole.transform.position) - 
				GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
			if (attackTargetDistance > attackRange)
			{
				SetAttackTargetRole(null);
			}
			else
			{
				LookTo(m_attackTargetRole.transform.position);
			}
		}

		if (m_attackTargetRole == null && selfControl)
		{
			SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
				visionRange, GetEnemyRoleFront(), true));
			if (m_attackTargetRole != null)
			{
				oneAutoFightAttack = true;
				return;
			}
		}
		
		StopDestination();
		// Without combo, only the first step starts, from stand or run, once the attack interval
		// has passed since the last attack ended.
		if (comboFlag == COMBO_TYPE_NULL)
		{
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS || m_animationStatus == CStageDefine.ROLE_ANIMATOR_STAND_STATUS)
			{
				float overTimeDistance = Time.time - m_attackOverLastTime;
				if (overTimeDistance >= roleAttack.GetAttackIntervalTime())
				{
					m_attackIndex = ATTACK_ONE;
					PlayControlAttackAnimation();
				}
			}
		}
		else
		{
			float lastTimeDistance = Time.time - m_attackLastTime;
			float timeDistanceLimit = 0.0f;
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS || m_animationStatus == CStageDefine.ROLE_ANIMATOR_STAND_STATUS)
			{
				float overTimeDistance = Time.time - m_attackOverLastTime;
				if (overTimeDistance >= roleAttack.GetAttackIntervalTime())
				{
					m_attackIndex = ATTACK_ONE;
					PlayControlAttackAnimation();
				}
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
			{
				// Combo window: the next press must come after the scaled hit time plus
				// COMBO_LIMIT_TIME and before that plus the combo time. For example, hit 0.4
				// seconds at speed 1.25 gives 0.32; with a limit of 0.1 and a combo time of 0.5,
				// the press must fall between 0.42 and 0.92 seconds.
				timeDistanceLimit = roleAttack.GetAttackHitTime(ATTACK_ONE) / m_animator.speed 
					+ CStageDefine.COMBO_LIMIT_TIME;
				if (lastTimeDistance > timeDistanceLimit && lastTimeDistance < timeDistanceLimit + roleAttack.GetComboTime())
				{
					m_attackIndex = ATTACK_TWO;
					PlayControlAttackAnimation();
				}
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
			{
				timeDistanceLimit = roleAttack.GetAttackHitTime(ATTACK_TWO) / m_animator.speed 
					+ CStageDefine.COMBO_LIMIT_TIME;
				if (lastTimeDistance > timeDistanceLimit && lastTimeDistance < timeDistanceLimit + roleAttack.GetComboTime())
				{
					m_attackIndex = ATTACK_THREE;
					PlayControlAttackAnimation();
				}
			}
		}

		// Attendants push their AI tick back by the attack speed value, so they do not re-decide
		// during the swing.
		if (isAttendant)
		{
			m_lastFixedUpdateTime = Time.time + GetAttackSpeed();
		}

		if (controlRole != null && controlRole.roleID == roleID)
		{
			m_controlRoleAttackMoveable = false;
		}
	}
	
	/// <summary>
	/// Skill entry for input and AI. Attack clips are interrupted, and a cast that roleSkill
	/// accepts picks its aim. Free skills aim attackRange ahead. Role skills aim at the nearest
	/// enemy within nDistance (thousandths), forward cone first; with none, they aim at that
	/// distance straight ahead. Alarm skills go through the cast phase first.
	/// </summary>
	public void SetControlSkillAttack(int skillAttackIndex, bool controlClick = false)
	{
		if (CFightStage.singleton.isPause)
		{
			return;
		}
		
		if (m_unused)
		{
			return;
		}

		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
			return;
		}

		if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			return;
		}

		if (roleTransformVisual.IsTransform())
		{
			return;
		}

		// The wanted skill is remembered even when the animation check below rejects the press, so
		// SelfAutoAttack can cast it on the next chance.
		if (oneTargetAutoFightAttack && oneTargetAutoFightAttackSkillIndex == 0)
		{
			oneTargetAutoFightAttackSkillIndex = skillAttackIndex;
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
		{
			return;
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE || 
			m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO ||
			m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
		{
			CancelAllDelay();
		}

		if (roleSkill.CastSkill(skillAttackIndex))
		{
			CFightSkill fightSkill = roleSkill.GetSkill();
			if (fightSkill != null && fightSkill.Correct())
			{
				fightSkill.controlClick = controlClick;
				oneTargetAutoFightAttackSkillIndex = 0;
				StopDestination();
				if (fightSkill.skillEffectCfg.nOperateType == CFightSkillEffect.OPERATE_SELECT_TYPE_FREE)
				{
					m_skillAttackTargetPos = transform.position + (transform.forward * attackRange);
				}
				else if (fightSkill.skillEffectCfg.nOperateType == CFightSkillEffect.OPERATE_SELECT_TYPE_ROLE ||
				         fightSkill.skillEffectCfg.nOperateType == CFightSkillEffect.OPERATE_SELECT_TYPE_CHAIN_ROLE)
				{
					CFightRole tempRole = CFightStage.singleton.GetNearestRoleInAttackForward(roleID, 
						transform.position, transform.forward, fightSkill.skillEffectCfg.nDistance * 0.001f, 
						GetEnemyRoleFront(), true);
					if (tempRole == null)
					{
						tempRole = CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
							fightSkill.skillEffectCfg.nDistance * 0.001f, GetEnemyRoleFront(), true);
					}

					// Assigned directly, so taunt and feature rules in SetAttackTargetRole do not
					// stop a skill from choosing its target.
					m_attackTargetRole = tempRole;
					if (tempRole != null)
					{
						m_skillAttackTargetPos = tempRole.transform.position;
					}
					else
					{
						m_skillAttackTargetPos = transform.position + (transform.forward 
							* (fightSkill.skillEffectCfg.nDistance * 0.001f));
					}
					LookTo(m_skillAttackTargetPos);
				}
				// Any earlier alarm immunity ends before the new cast, which may start its own.
				SetSkillAlarmImmuneComplete();
				if (fightSkill.skillAlarmCfg != null)
				{
					PlayControlCastSkillAttackAnimation();
				}
				else
				{
					PlayControlSkillAttackAnimation();
				}
				EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleCastSkill", roleID, roleSkill.GetSkillAttackIndex());
			}
		}
		else if (controlClick)
		{
			EventDispatcher.GameWorld.DispatchEvent("fightDataCastSkillNoTarget");
		}
	}

	/// <summary>
	/// Hit reaction to a normal attack. Any sleep status is cleared first. Attacks by attendants
	/// cause no flinch, and only ROLE_TYPE_NORMAL roles flinch. A role already flinching keeps its
	/// current timer rather than restarting it.
	/// </summary>
	public void SetUnderAttack(CFightRole attackRole, int attackIndex)
	{
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}

		roleStatus.ClearControlStatusSleep();
		if (attackRole.isAttendant)
		{
			return;
		}

		if (roleType == ROLE_TYPE_NORMAL)
		{
			ClearRunStatus();
			if (m_animationStatus != CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
			{
				CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
				CancelAllDelay();
				StopDestination();
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_UNDERATTACK);
				Invoke("UnderAttackComplete", roleAttack.GetUnderAttackOverTime());
			}
		}
	}

	/// <summary>
	/// Same as SetUnderAttack for skill hits, except that attendant casters also make the target
	/// flinch.
	/// </summary>
	public void SetUnderSkillAttack(CFightRole attackRole, CWuSkillUnitConfig skillCfg)
	{
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}

		roleStatus.ClearControlStatusSleep();
		if (roleType == ROLE_TYPE_NORMAL)
		{
			ClearRunStatus();
			if (m_animationStatus != CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
			{
				CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
				CancelAllDelay();
				StopDestination();
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_UNDERATTACK);
				Invoke("UnderAttackComplete", roleAttack.GetUnderAttackOverTime());
			}
		}
	}

	/// <summary>
	/// Shapeshift and visual transform stop all movement and pending callbacks before the helper
	/// swaps the model, and the shader is restored first so the swap starts from the normal shader.
	/// </summary>
	public void SetRoleShapeshift(int shapeshiftID, float shapeshifeScale)
	{
		FlashComplete();
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		roleShapeshift.Shapeshife(this, shapeshiftID, shapeshifeScale);
	}

	public void SetRoleTransformVisual(int transformID, float transformScale)
	{
		FlashComplete();
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		roleTransformVisual.TransformVisual(this, transformID, transformScale);
	}
	
	/// <summary>
	/// Changing the feature also drops the target, because the new feature may forbid attacking or
	/// moving.
	/// </summary>
	public void SetFeature(int value)
	{
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		feature = value;
	}

	public void SetGuardNPC()
	{
		ShowGuardLightEffect();
	}

	public void SetPursuitNPC()
	{
		ShowPursuitLightEffect();
	}

	public void SetEscortNPC()
	{
	}

	/// <summary>
	/// A role waiting for rescue is marked unused. CanBeEnemy then fails, so it neither acts nor
	/// can be targeted until SetRescueComplete.
	/// </summary>
	public void SetWaitRescue()
	{
		SetUnused();
		m_isWaitRescue = true;
		ShowRescueOnLightEffect();
        EventDispatcher.GameWorld.DispatchEvent("fightDataRoleWaitRescue", roleID);
	}

	/// <summary>
	/// Ignored unless the role is waiting. A positive waitTime only chooses a delayed completion;
	/// the delay itself is CStageDefine.RESCUE_LIGHT_EFFECT_TIME.
	/// </summary>
	public void SetRescue(float waitTime, int nextEventID)
	{
		if (m_isWaitRescue)
		{
			m_setRescueNextEventID = nextEventID;
			ShowRescueOffLightEffect();
			ResetLastRoleActTime();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_ACT);
			if (waitTime > 0)
			{
				Invoke("SetRescueComplete", CStageDefine.RESCUE_LIGHT_EFFECT_TIME);
			}
			else
			{
				SetRescueComplete();
			}
			EventDispatcher.GameWorld.DispatchEvent("fightDataRoleRescue", roleID);
		}
	} 

	/// <summary>
	/// Reports the rescue to the server and to the statistics, makes the role usable again, and
	/// then runs the follow-up trigger event if one was given.
	/// </summary>
	public void SetRescueComplete()
	{
		CData.fight.SendBattleRescueOptMsg(roleServerID);
		CFightStage.singleton.fightStatistics.AppendRescueRole(roleServerID, roleFront, roleTypeID, roleType, CFightStage.singleton.fightTime);
		ClearRescueLightEffect();
		SetUsed();
		m_isWaitRescue = false;
		if (m_setRescueNextEventID > 0)
		{
			CFightStage.singleton.RunTriggerEvent(m_setRescueNextEventID);
		}
	}

	/// <summary>
	/// Kills an attendant whose follow role died; a role already dead is left alone.
	/// </summary>
	public void SetAttendantFollowRoleDead()
	{
		if (life > 0)
		{
			SetAttackTargetRole(null);
			CancelAllDelay();
			StopDestination();
			life = 0;
			CFightStage.singleton.SetRoleDead(roleID, 0);
		}
	}

	public void StatusBeControlled()
	{
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	public void StatusBeTaunt(CFightRole attackRole)
	{
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		SetAttackTargetRole(attackRole, true);
	}

	/// <summary>
	/// Disabling and re-enabling the agent drops its current path before it is stopped.
	/// </summary>
	public void StatusBeChaosGlamour()
	{
		ClearRunStatus();
		m_attackTargetRole = null;
		CancelAllDelay();
		if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = false;
			m_navMeshAgent.enabled = true;
			m_navMeshAgent.Stop();
		}
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}
	
	public void StatusRemoveChaos()
	{
		m_attackTargetRole = null;
		CancelAllDelay();
		if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = false;
			m_navMeshAgent.enabled = true;
			m_navMeshAgent.Stop();
		}
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}
	
	public void StatusRemoveGlamour()
	{
		m_attackTargetRole = null;
		CancelAllDelay();
		if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = false;
			m_navMeshAgent.enabled = true;
			m_navMeshAgent.Stop();
		}
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

    /// <summary>
    /// StopToPause and StopToFightOver are identical: they freeze the role in stand with no target
    /// and no pending callbacks. The agent is re-enabled only while the fight container is active.
    /// </summary>
    public void StopToPause()
    {
		m_attackTargetRole = null;
		CancelAllDelay();
        ClearRunStatus();
        if (roleType != ROLE_TYPE_DESTROY_OBJ && CFightStage.singleton.GetFightContainer().activeSelf && m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = true;
            m_navMeshAgent.Stop();
        }
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
    }

    public void StopToFightOver()
    {
		m_attackTargetRole = null;
		CancelAllDelay();
        ClearRunStatus();
        if (roleType != ROLE_TYPE_DESTROY_OBJ && CFightStage.singleton.GetFightContainer().activeSelf && m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = true;
            m_navMeshAgent.Stop();
        }
        AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
    }

	/// <summary>
	/// Resolves one skill hit. A trajectory skill launches a projectile and an area skill places an
	/// area; otherwise targets are gathered by range type and struck at once. The throw types use
	/// targetPos and find nothing when it is Vector3.zero.
	/// </summary>
	public void CalculateSkill(CFightSkill skill, CFightRole skillTargetRole, Vector3 targetPos)
	{
		if (skill != null && skill.Correct())
		{
			if (skill.skillEffectCfg.nTrajectoryNo > 0)
			{
				if (skillTargetRole != null)
				{
					// With a target, the projectile is aimed at the current target's position
					// rather than at targetPos.
					CFightStage.singleton.CreateSkillTrajectory(roleID, transform.position, skillTargetRole, m_attackTargetRole.transform.position, skill);
				}
				else
				{
					CFightStage.singleton.CreateSkillTrajectory(roleID, transform.position, skillTargetRole, targetPos, skill);
				}
			}
			else if (skill.skillEffectCfg.nAreaNo > 0)
			{
				CFightStage.singleton.CreateSkillArea(targetPos, this, skillTargetRole, skill);
			}
			else
			{
				List<CFightRole> tempAttackRoleList = new List<CFightRole>();
				if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_SELF_LINE)
				{
					CFightRole attackRole = skill.GetNearestAttackRoleInAttackRange();
					if (attackRole != null)
					{
						tempAttackRoleList.Add(attackRole);
					}
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_DRAW_LINE)
				{
					tempAttackRoleList = skill.GetAttackRoleInAttackLine(transform.position);
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_THROW_LINE)
				{
					if (targetPos != Vector3.zero)
					{
						tempAttackRoleList = skill.GetAttackRoleInAttackLine(targetPos);
					}
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_SELF_SECTOR)
				{
					tempAttackRoleList = skill.GetAttackRoleInAttackSector(transform.position);
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_THROW_SECTOR)
				{
					if (targetPos != Vector3.zero)
					{
						tempAttackRoleList = skill.GetAttackRoleInAttackSector(targetPos);
					}
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_SELF_ROUND)
				{
					tempAttackRoleList = skill.GetAttackRoleInAttackRound(transform.position);
				}
				else if (skill.skillEffectCfg.nRangeType == CFightSkillEffect.RANGE_TYPE_THROW_ROUND)
				{
					if (targetPos != Vector3.zero)
					{
						tempAttackRoleList = skill.GetAttackRoleInAttackRound(targetPos);
					}
				}

				if (tempAttackRoleList.Count > 0)
				{
					for (int i = 0; i < tempAttackRoleList.Count; i++)
					{
						// Each struck role takes the damage for the current hit count, then the
						// skill's extra effects; the hit sound and attack effect play once per
						// hit, not once per target.
						CFightStage.singleton.SetRoleUnderSkillAttack(this, tempAttackRoleList[i], skill, m_currentSkillHitTimes);
						skill.UseSkillEffect(tempAttackRoleList[i]);
                        if (skill.skillEffectCfg.nUnderAttackLight > 0)
                        {
                            CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nUnderAttackLight, tempAttackRoleList[i].transform.position, transform.rotation);
                        }
					}
					CSkillSoundUnitConfig skillSoundCfg = roleSkill.GetSkillSoundCfg();
					if (skillSoundCfg != null)
					{
						if (skillSoundCfg.nSkillHit > 0)
						{
							CSoundManager.singleton.PlayEffect(skillSoundCfg.nSkillHit.ToString(), skillSoundCfg.nVolume);
						}
					}
					if (skill.skillEffectCfg.nAttackLight > 0)
					{
                        CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nAttackLight, targetPos, transform.rotation);
					}
				}
			}
		}
	}

	/// <summary>
	/// Called after speed statuses change, so the agent's speed follows GetMoveSpeed.
	/// </summary>
	public void UpdateStatusAddition()
	{
		if (m_navMeshAgent != null)
		{
			m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
		}
	}
	
	/// <summary>
	/// Statuses are refused for roles that cannot fight, for destroyable objects and constructions,
	/// and for an enemy walking home after a reset.
	/// </summary>
	public void AddStatus(int statusID, CFightRole attackRole = null, CWuSkillUnitConfig skillCfg = null)
	{
		if (!CanBeEnemy())
		{
			return;
		}

		if (roleType == ROLE_TYPE_DESTROY_OBJ || roleType == ROLE_TYPE_CONSTRUCTION)
		{
			return;
		}

		if (!m_enemyPursueResetting)
		{
            roleStatus.AddStatus(statusID, attackRole, skillCfg);
		}
	}
	
	/// <summary>
	/// Lets allies share a target. A role takes it only when it has none, or when its target is the
	/// guarded NPC. An attendant accepts it only while within its follow role's vision range.
	/// </summary>
	public void SetFollowAttackTarget(CFightRole targetRole)
	{
		if (roleType == ROLE_TYPE_DESTROY_OBJ)
		{
			return;
		}
		
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}

        if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.roleAbility == ROLE_ABILITY_TYPE_GUARD))
		{
			if (!isAttendant)
			{
				SetAttackTargetRole(targetRole);
			}
			else
			{
				if (attendantFollowRole != null)
				{
					float distance = Vector3.Distance(attendantFollowRole.transform.position, 
					                                  new Vector3(transform.position.x, attendantFollowRole.transform.position.y, transform.position.z));
					if (distance <= attendantFollowRole.visionRange)
					{
						SetAttackTargetRole(targetRole);
					}
				}
				else
				{
					SetAttackTargetRole(targetRole);
				}
			}
		}
	}

	/// <summary>
	/// Places an attendant on its formation slot at once; the agent is toggled so it follows.
	/// </summary>
	public void SetAttendantStandToFollowRole()
	{
		if (isAttendant && attendantFollowRole != null && attendantFollowPosition.Count >= attendantIndex)
		{
			transform.position = GetAttentantSelfStandPos();
			UpdateAgent();
		}
	}

	/// <summary>
	/// Like SetAttendantStandToFollowRole, but it first stops everything and snaps the slot onto
	/// the nav mesh. An infinite coordinate is treated as a failed sample; then the attendant goes
	/// onto the follow role when that role is alive, and otherwise onto the raw slot.
	/// </summary>
	public void SetAttendantStopAnytingStandToFollowRole()
	{
		if (isAttendant && attendantFollowRole != null && attendantFollowPosition.Count >= attendantIndex)
		{
			Vector3 standPos = GetAttentantSelfStandPos();
			ClearRunStatus();
			CancelAllDelay();
			StopDestination();
			NavMeshHit hit;
			NavMesh.SamplePosition(standPos, out hit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, CStageDefine.OBSTACLE_WALK_ABLE);
			if (hit.position.x == float.PositiveInfinity || 
			    hit.position.y == float.PositiveInfinity || 
			    hit.position.z == float.PositiveInfinity)
			{
				if (attendantFollowRole != null && attendantFollowRole.life > 0)
				{
					transform.position = attendantFollowRole.transform.position;
				}
				else
				{
					transform.position = standPos;
				}
			}
			else
			{
				transform.position = hit.position;
			}
			UpdateAgent();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		}
	}

	/// <summary>
	/// Teleports onto the nearest nav-mesh point. When sampling fails the raw position is used and
	/// the agent is left untouched.
	/// </summary>
	public void SetPortalTo(Vector3 pos)
	{
        CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		NavMeshHit hit;
		NavMesh.SamplePosition(pos, out hit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, CStageDefine.OBSTACLE_WALK_ABLE);
		if (hit.position.x == float.PositiveInfinity || 
		    hit.position.y == float.PositiveInfinity || 
		    hit.position.z == float.PositiveInfinity)
		{
			transform.position = pos;
		}
		else
		{
			transform.position = hit.position;
			UpdateAgent();
		}
	}

	public void SetMoveTo(Vector3 pos)
	{
        CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
        RunTo(pos);
	}

	/// <summary>
	/// True when the role may be deactivated: not resetting, not flagged to stay active, standing,
	/// and within 0.1 of home.
	/// </summary>
	public bool CanActivationFalse()
	{
		if (m_enemyPursueResetting)
		{
			return false;
		}

		if (alwaysActivation != 0)
		{
			return false;
		}

		float distance = Vector3.Distance(transform.position, m_initPosition);
		if (distance < 0.1f && m_animationStatus == CStageDefine.ROLE_ANIMATOR_STAND_STATUS)
		{
			return true;
		}
		return false;
	}

	public void SetUnused()
	{
		m_unused = true;
	}

	public void SetUsed()
	{
		m_unused = false;
	}

	/// <summary>
	/// Ends an auto-fight run; the agent must exist here. The run clip is switched to stand only
	/// when no attack or skill clip is playing.
	/// </summary>
	public void StopAutoGame()
	{
		if (m_navMeshAgent.enabled && m_navMeshAgent.remainingDistance > 0.0f && m_runStatus == RUN_STATUS_NORMAL)
		{
			StopDestination();
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
			{
				return;
			}
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		}
	}

	/// <summary>
	/// AI for the steered role, run once per AI interval. In auto-fight, or during a one-shot
	/// attack, it fights the current target or picks a new one through GetRoleInAutoFight. In
	/// manual mode it only drops a target that has drifted SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT
	/// away.
	/// </summary>
	protected void UpdateSelfControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			float attackTargetDistance = 0.0f;
			if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
			    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL || oneAutoFightAttack || oneTargetAutoFightAttack)
			{
				if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					// The distance ignores height and subtracts both body radii, matching
					// attackRange's edge-to-edge rule.
					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						// A role that arrives while running stops first and attacks on the next
						// tick.
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							LookTo(m_attackTargetRole.transform.position);
							SelfAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
					    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						SetAttackTargetRole(CFightStage.singleton.GetRoleInAutoFight(roleID, transform.position, GetEnemyRoleFront()));
						if (m_attackTargetRole == null)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
					}
					else
					{
						// A one-target chase ends once its target is gone.
						if (oneTargetAutoFightAttack)
						{
							oneTargetAutoFightAttack = false;
						}
					}
				}
			}
			else
			{
				if (m_attackTargetRole != null)
				{
					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, transform.position) - GetBodyRadius() 
						- m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance >= CStageDefine.SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT)
					{
						SetAttackTargetRole(null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same as UpdateSelfControl in escort battles, except that with no target the role only looks
	/// within the escorted role's vision range. With nothing found it runs to one unit in front of
	/// the escort: position minus forward × -1 equals position plus forward.
	/// </summary>
	protected void UpdateSelfEscortControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			float attackTargetDistance = 0.0f;
			if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
			    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL || oneAutoFightAttack || oneTargetAutoFightAttack)
			{
				if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							LookTo(m_attackTargetRole.transform.position);
							SelfAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
					    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}

						if (escortRole != null && escortRole.life > 0)
						{
							SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position,
							    escortRole.visionRange, GetEnemyRoleFront(), true));
						}

						if (m_attackTargetRole == null)
						{
							if (escortRole != null && escortRole.life > 0)
							{
								RunTo(escortRole.transform.position - escortRole.transform.forward * -1f);
							}
							else
							{
								StopDestination();
								AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
							}
						}
					}
					else
					{
						if (oneTargetAutoFightAttack)
						{
							oneTargetAutoFightAttack = false;
						}
					}
				}
			}
			else
			{
				if (m_attackTargetRole != null)
				{
					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, transform.position) - GetBodyRadius() 
						- m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance >= CStageDefine.SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT)
					{
						SetAttackTargetRole(null);
					}
				}
			}
		}
	}

	/// <summary>
	/// AI for non-steered teammates. Called only when controlRole is set, since it is used
	/// unchecked. A NORMAL-duty role too far from the steered role drops its target. Otherwise it
	/// fights, or with no target it hunts within vision while close enough, and else returns to its
	/// formation slot.
	/// </summary>
	protected void UpdateTeammateControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			float controlRoleDistance = Vector3.Distance(controlRole.transform.position, new Vector3(transform.position.x, 
			                                                                                         controlRole.transform.position.y, transform.position.z));
			if (m_attackTargetRole != null)
			{
				if (roleAbility == ROLE_ABILITY_TYPE_NORMAL && controlRoleDistance >= CConfig.Config.teammateCallBackDistanceLimit)
				{
					SetAttackTargetRole(null);
					return;
				}
				if (m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							TeammateAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					SetAttackTargetRole(null);
				}
			}
			else
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				if (roleAbility == ROLE_ABILITY_TYPE_NORMAL ||
				    roleAbility == ROLE_ABILITY_TYPE_RESCUE_ROLE ||
				    roleAbility == ROLE_ABILITY_TYPE_RESCUE_NPC)
				{
					if (controlRoleDistance < CConfig.Config.teammateCallBackDistanceLimit)
					{
						SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position,
						                                                                       visionRange, GetEnemyRoleFront(), true));
					}
				}

				if (m_attackTargetRole == null)
				{
					if (roleAbility == ROLE_ABILITY_TYPE_NORMAL ||
					    roleAbility == ROLE_ABILITY_TYPE_RESCUE_ROLE ||
					    roleAbility == ROLE_ABILITY_TYPE_RESCUE_NPC)
					{
						// Formation following needs at least two offsets; followRole1 uses slot 0
						// and followRole2 slot 1.
						if (followPosition.Count > 1 && controlRole != null && controlRole.roleID != roleID)
						{
							Vector3 controlRolePos = controlRole.transform.position;
							Vector3 followRolePos = Vector3.zero;
							if (followRole1 != null && followRole1.roleID == roleID)
							{
								followRolePos = (controlRole.transform.rotation * followPosition[0]) + controlRole.transform.position;
							}
							else if (followRole2 != null && followRole2.roleID == roleID)
							{
								followRolePos = (controlRole.transform.rotation * followPosition[1]) + controlRole.transform.position;
							}
							float distance1 = Vector3.Distance(followRolePos, new Vector3(transform.position.x, followRolePos.y, transform.position.z));
							float distance2 = Vector3.Distance(controlRolePos, new Vector3(transform.position.x, controlRolePos.y, transform.position.z));
							// The follower stands once it is close to the steered role or to its
							// slot, and then looks for an enemy within attack range.
							if (distance2 <= CStageDefine.TEAMMATE_NEAR_TO_STAND_DISTANCE_LIMIT || 
							    distance1 <= CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
							{
								StopDestination();
								AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
								SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, attackRange, 
								                                                                       GetEnemyRoleFront(), true));
							}
							else
							{
								// A follower far behind runs at boosted speed to catch up;
								// otherwise its speed is reset.
								if (distance2 > CStageDefine.ROLE_TEAMMATE_FAR_DISTANCE_LIMIT)
								{
									m_navMeshAgent.speed = GetMoveSpeed() * CStageDefine.ROLE_TEAMMATE_FAR_MOVE_SPEED_SCALE 
										* CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
								}
								else
								{
									m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
								}
								if (followRole1 != null && followRole1.roleID == roleID)
								{
									RunTo((controlRole.transform.rotation * followPosition[0]) + controlRole.transform.position);
								}
								else if (followRole2 != null && followRole2.roleID == roleID)
								{
									RunTo((controlRole.transform.rotation * followPosition[1]) + controlRole.transform.position);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// AI for ordinary enemies. Straying beyond pursueRange from home, unless the role is an action
	/// role or is held by an immune-move status, starts a reset: drop the target, run home, and
	/// maybe refill life. The reset ends within 0.1 of home. Each tick it also fights its target or
	/// switches to a closer one within range.
	/// </summary>
	protected void UpdateEnemyControl()
	{
		if (m_enemyPursueResetting)
		{
			float distance = Vector3.Distance(m_initPosition, transform.position);
			if (distance > 0.1f)
			{
				RunTo(m_initPosition);
			}
			else
			{
				m_enemyPursueResetting = false;
				StopDestination();
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			}
			return;
		}
		else if (!isActionRole && !roleStatus.HaveImmuneMoveStatus() && Vector3.Distance(m_initPosition, transform.position) > pursueRange)
		{
			m_enemyPursueResetting = true;
			SetAttackTargetRole(null);
			CancelAllDelay();
			RunTo(m_initPosition);
			SetOutOffFightLifeMax();
			return;
		}

		if (m_attackTargetRole != null)
		{
			if (m_attackTargetRole.CanBeEnemy())
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
					- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						EnemyAutoAttack(m_attackTargetRole.transform.position);
					}
					return;
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					CFightRole tempRole = CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position,
						attackRange, GetEnemyRoleFront(), true);
					if (tempRole != null)
					{
						SetAttackTargetRole(tempRole);
					}
				}
			}
			else
			{
				SetAttackTargetRole(null);	
			}
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
		{
			return;
		}

		// The chase and return runs only once per AI interval; the attack checks above run every
		// call.
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole == null && roleAttackType == ROLE_ATTACK_TYPE_ACTIVE)
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position,
					visionRange, GetEnemyRoleFront(), true));
			}

			if (m_attackTargetRole != null)
			{
				RunTo(m_attackTargetRole.transform.position);
			}
			else
			{
				float distance = Vector3.Distance(m_initPosition, transform.position);
				if (distance > CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
				{
					RunTo(m_initPosition);
				}
				else
				{
					StopDestination();
					AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
				}
			}
		}
	}

	/// <summary>
	/// AI for modes where every role fights on its own. It targets the nearest enemy at any
	/// distance and attacks with TeammateAutoAttack's skill choice.
	/// </summary>
	protected void UpdateArenaControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.life <= 0))
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, MAX_RANGE, GetEnemyRoleFront(), true));
			}

			if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						TeammateAutoAttack(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}
					RunTo(m_attackTargetRole.transform.position);
				}
			}
			else
			{
                SetAttackTargetRole(null);
			}
		}
	}

	/// <summary>
	/// In expedition and budokai the steered role uses arena AI during auto-fight, and the self AI
	/// otherwise.
	/// </summary>
	protected void UpdateSelfExpeditionControl()
	{
		if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
		    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
		{
			UpdateExpeditionControl();
		}
		else
		{
			UpdateSelfControl();
		}
	}

	protected void UpdateExpeditionControl()
	{
		UpdateArenaControl();
	}

	protected void UpdateSelfBudokaiControl()
	{
		if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
		    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
		{
			UpdateBudokaiControl();
		}
		else
		{
			UpdateSelfControl();
		}
	}

	protected void UpdateBudokaiControl()
	{
		UpdateArenaControl();
	}

	/// <summary>
	/// Enemy AI for defend battles: it never returns home, it targets the nearest enemy at any
	/// distance, and it replaces a target once that target's life reaches 0.
	/// </summary>
	protected void UpdateDefendEnemyControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.life <= 0))
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, MAX_RANGE, GetEnemyRoleFront(), true));
			}
			if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}
				
				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
					- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						EnemyAutoAttack(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}
					RunTo(m_attackTargetRole.transform.position);
				}
			}
			else
			{
                SetAttackTargetRole(null);
			}
		}
	}

	protected void UpdateDefendSelfControl()
	{
		UpdateSelfControl();
	}

	protected void UpdateDefendTeammateControl()
	{
		UpdateTeammateControl();
	}

	/// <summary>
	/// Steered role's AI in guard battles. Like UpdateSelfControl, but with nothing in vision in
	/// auto mode it returns to its home point and stands there. The manual drop distance here does
	/// not subtract body radii.
	/// </summary>
	protected void UpdateDefendNPCSelfControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			float attackTargetDistance = 0.0f;
			if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
			    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL || oneAutoFightAttack || oneTargetAutoFightAttack)
			{
				if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							SelfAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
					    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						
						SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
							visionRange, GetEnemyRoleFront(), true));
						if (m_attackTargetRole == null && controlRole != null && controlRole.roleID == roleID)
						{
							attackTargetDistance = Vector3.Distance(m_initPosition, new Vector3(transform.position.x, 
							                                                                    m_initPosition.y, transform.position.z));
							if (attackTargetDistance <= CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
							{
								StopDestination();
								AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
								SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, attackRange, 
								                                                                       GetEnemyRoleFront(), true));
							}
							else
							{
								RunTo(m_initPosition);
							}
						}
					}
					else
					{
						if (oneTargetAutoFightAttack)
						{
							oneTargetAutoFightAttack = false;
						}
					}
				}
			}
			else
			{
				if (m_attackTargetRole != null)
				{
					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, transform.position);
					if (attackTargetDistance >= CStageDefine.SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT)
					{
						SetAttackTargetRole(null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Teammate AI in guard battles: fight a target, else hunt within vision, else return home and
	/// stand.
	/// </summary>
	protected void UpdateDefendNPCTeammateControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole != null)
			{
				if (m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							TeammateAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					SetAttackTargetRole(null);
				}
			}
			else
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
					visionRange, GetEnemyRoleFront(), true));
				if (m_attackTargetRole == null && controlRole != null && controlRole.roleID != roleID)
				{
					float attackTargetDistance = Vector3.Distance(m_initPosition, new Vector3(transform.position.x, 
					                                                                          m_initPosition.y, transform.position.z));
					if (attackTargetDistance <= CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, attackRange, 
						                                                                       GetEnemyRoleFront(), true));
					}
					else
					{
						RunTo(m_initPosition);
					}
				}
			}
		}
	}

	/// <summary>
	/// Guard-battle enemy AI: it prefers any enemy within vision range, and otherwise falls back to
	/// the guard role and the nearest enemy at any distance.
	/// </summary>
	protected void UpdateDefendNPCEnemyControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			CFightRole tempRole = CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
				visionRange, GetEnemyRoleFront(), true);
			if (tempRole != null)
			{
				SetAttackTargetRole(tempRole);
			}
            else
            {
                SetAttackTargetRole(CFightStage.singleton.GetGuardRole(GetEnemyRoleFront()));
                SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, MAX_RANGE, GetEnemyRoleFront(), true));
            }

			if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
					- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						EnemyAutoAttack(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}
					RunTo(m_attackTargetRole.transform.position);
				}
			}
			else
			{
                SetAttackTargetRole(null);
			}
		}
	}

	protected void UpdateDefendNanManEnemyControl()
	{
		UpdateDefendNPCTeammateControl();
	}

	/// <summary>
	/// In pursuit battles the pursued role with FEATURE_UNATTACK only runs toward the end point,
	/// and one with FEATURE_NON_INVINCIBLE does nothing. Every other enemy uses defend AI, which
	/// applies its own AI interval on top of this check.
	/// </summary>
	protected void UpdatePursuitEnemyControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
		{
			if (roleAbility == ROLE_ABILITY_TYPE_PURSUIT)
			{
				if (feature == FEATURE_UNATTACK)
				{
					m_lastFixedUpdateTime = Time.time;
					RunTo(rolePursuitEscortEndPos);
				}
				else if (feature == FEATURE_NON_INVINCIBLE)
				{
				}
				else
				{
					UpdateDefendEnemyControl();
				}
			}
			else
			{
				UpdateDefendEnemyControl();
			}
		}
	}

	/// <summary>
	/// AI for the escorted teammate: it fights what comes within vision, and otherwise walks toward
	/// the route's end point.
	/// </summary>
	protected void UpdateEscortTeammateControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole != null)
			{
				if (m_attackTargetRole.CanBeEnemy())
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}

					float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							TeammateAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					SetAttackTargetRole(null);
				}
			}
			else
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
					visionRange, GetEnemyRoleFront(), true));
				if (m_attackTargetRole == null)
				{
					RunTo(rolePursuitEscortEndPos);
				}
			}
		}
	}

	protected void UpdateEscortEnemyControl()
	{
		UpdateDefendEnemyControl();
	}

	/// <summary>
	/// AI for attendants on their own shorter interval. A chase stops when the attendant is farther
	/// than pursueRange from its follow role; it then returns at the call-back speed. Chases use
	/// the attack move speed. With no target it takes the enemy nearest to itself within the follow
	/// role's vision, and otherwise returns to its slot at normal speed.
	/// </summary>
	protected void UpdateAttendantControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.ATTENDANT_AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
			{
				return;
			}

			if (m_attackTargetRole != null)
			{
				float attackTargetDistance = 0.0f;
				if (attendantFollowRole != null)
				{
					attackTargetDistance = Vector3.Distance(attendantFollowRole.transform.position, new Vector3(transform.position.x, attendantFollowRole.transform.position.y, transform.position.z));
					if (attackTargetDistance > pursueRange)
					{
						SetAttackTargetRole(null);
						m_navMeshAgent.speed = attendantCallBackMoveSpeed * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
						return;
					}
				}
				
				if (m_attackTargetRole.CanBeEnemy())
				{
					attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							AttendantAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						m_navMeshAgent.speed = attendantAttackMoveSpeed * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					SetAttackTargetRole(null);
				}
			}
			else
			{
				// attendantFollowRole is used here without a null check, so attendants reach this
				// branch only with a follow role set.
				float attendantFollowRoleDistance = Vector3.Distance(transform.position, attendantFollowRole.transform.position);
				if (attendantFollowRoleDistance <= attendantFollowRole.visionRange)
				{
					SetAttackTargetRole(CFightStage.singleton.GetPosNearestAttendantRoleInAttackRange(attendantFollowRole.roleID,
						attendantFollowRole.transform.position, attendantFollowRole.visionRange, 
						transform.position, attendantFollowRole.GetEnemyRoleFront()));
				}
				
				if (m_attackTargetRole == null)
				{
					Vector3 standPos = GetAttentantSelfStandPos();
					float distance = Vector3.Distance(standPos, new Vector3(transform.position.x, standPos.y, transform.position.z));
					if (distance < CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
						RunTo(standPos);
					}
				}
			}
		}
	}

	/// <summary>
	/// AI for summoned roles. They fight within their summoner's attack range and otherwise keep a
	/// fixed distance in front of the summoner. A summoner that cannot be found leaves the role
	/// idle.
	/// </summary>
	protected void UpdateCallRoleControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.ATTENDANT_AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
			{
				return;
			}
			else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
			{
				return;
			}

			if (m_attackTargetRole != null)
			{
				if (m_attackTargetRole.CanBeEnemy())
				{
					float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
					if (attackTargetDistance <= attackRange)
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							CallRoleAutoAttack(m_attackTargetRole.transform.position);
						}
					}
					else
					{
						if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
						{
							return;
						}
						else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
						{
							return;
						}
						RunTo(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					SetAttackTargetRole(null);
				}
			}
			else
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}
				CFightRole follow = CFightStage.singleton.GetRole(callRoleID);
				if (follow != null)
				{
					CFightRole tempRole = CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, 
						follow.attackRange, GetEnemyRoleFront(), true);
					SetAttackTargetRole(tempRole);
					if (m_attackTargetRole == null)
					{
						Vector3 callRolePos = follow.transform.position + follow.transform.forward * CStageDefine.CALL_ROLE_FOLLOW_DISTANCE_LIMIT;
						float distance = Vector3.Distance(callRolePos, new Vector3(transform.position.x, callRolePos.y, transform.position.z));
						if (distance < CStageDefine.ROLE_STOP_DISTANCE_LIMIT)
						{
							StopDestination();
							AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
						}
						else
						{
							m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
							RunTo(callRolePos);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Chaos AI: targets the nearest role of any side (ROLE_FRONT_NONE) at any distance and attacks
	/// it as an enemy would.
	/// </summary>
	protected void UpdateChaoControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.life <= 0))
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, MAX_RANGE, 
					ROLE_FRONT_NONE, true));
			}
			if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
			{
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						EnemyAutoAttack(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}
					RunTo(m_attackTargetRole.transform.position);
				}
			}
			else
			{
                SetAttackTargetRole(null);
			}
		}
	}

	/// <summary>
	/// Glamour AI: GetEnemyRoleFront now returns the role's own side, so it hunts its allies. A
	/// target that is not on its own side is dropped and the role stands.
	/// </summary>
	protected void UpdateClamourControl()
	{
		if (Time.time - m_lastFixedUpdateTime > CStageDefine.AI_UPDATE_LIMIT_TIME)
		{
			m_lastFixedUpdateTime = Time.time;
			if (m_attackTargetRole == null || (m_attackTargetRole != null && m_attackTargetRole.life <= 0))
			{
				SetAttackTargetRole(CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position, MAX_RANGE, 
					GetEnemyRoleFront(), true));
			}
			if (m_attackTargetRole != null && m_attackTargetRole.CanBeEnemy())
			{
				if (m_attackTargetRole.roleFront != roleFront)
				{
					SetAttackTargetRole(null);
					StopDestination();
					AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					return;
				}
				if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
				{
					return;
				}
				else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
				{
					return;
				}

				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, new Vector3(transform.position.x, m_attackTargetRole.transform.position.y, transform.position.z)) 
						- GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
				if (attackTargetDistance <= attackRange)
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_RUN_STATUS)
					{
						StopDestination();
						AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
					}
					else
					{
						EnemyAutoAttack(m_attackTargetRole.transform.position);
					}
				}
				else
				{
					if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
					{
						return;
					}
					else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
					{
						return;
					}
					RunTo(m_attackTargetRole.transform.position);
				}
			}
			else
			{
                SetAttackTargetRole(null);
			}
		}
	}
	
	/// <summary>
	/// Delayed start of the open show. Enemies play their appearance sound, after a delay if
	/// configured, and the steered role may speak. The animator is unfrozen, and OpenShowComplete
	/// follows after the clip length.
	/// </summary>
	protected void InitOpenShowAnimator()
	{
		if (roleFront == ROLE_FRONT_ENEMY)
		{
			if (monsterOpenSoundDelay == 0.0f)
			{
				PlayMonsterOpenSound();
			}
			else
			{
				Invoke("PlayMonsterOpenSound", monsterOpenSoundDelay);
			}
		}

		if (controlRole != null && controlRole.roleID == roleID)
		{
			RandomPlayRoleDialogSound();
		}

		if (m_animator != null)
		{
			m_animator.enabled = true;
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_OPEN_SHOW);
			CancelInvoke("OpenShowComplete");
			Invoke("OpenShowComplete", roleAttack.GetOpenShowTime());
		}
	}

	protected void InitNoOpenShowAnimator()
	{
		if (m_animator != null)
		{
			m_animator.enabled = true;
			OpenShowComplete();
		}
	}

	/// <summary>
	/// Finishes a role's entrance: monster statuses 1 to 3 are added, the role stands unless it was
	/// force-completed, and the fight shader is applied. When an enemy appears, the steered role is
	/// told so it can re-target.
	/// </summary>
	protected void OpenShowComplete()
	{
		if (isMonsterData || isActionRole)
		{
			CMonsterDataUnitConfig monsterDataCfg = CConfig.MonsterData.GetMonsterTypeByID(roleTypeID);
			if (monsterDataCfg != null)
			{
				if (monsterDataCfg.nStatus1 > 0)
				{
					AddStatus(monsterDataCfg.nStatus1, null, null);
				}
				if (monsterDataCfg.nStatus2 > 0)
				{
					AddStatus(monsterDataCfg.nStatus2, null, null);
				}
				if (monsterDataCfg.nStatus3 > 0)
				{
					AddStatus(monsterDataCfg.nStatus3, null, null);
				}
			}
		}
		// A role whose open show was force-completed may already be moving, so it is not forced
		// back into stand.
		if (!m_isOpenShowComplete)
		{
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		}
		SetFightShader();
		InitForFightComplete();
		if (controlRole != null && roleFront == ROLE_FRONT_ENEMY)
		{
			controlRole.SetEnemyRoleAppear();
		}
	}

	/// <summary>
	/// The z-test shader is used only when the global flag is on and this model's visual config
	/// asks for it; the dead shader swaps back and cancels a pending FlashComplete.
	/// </summary>
	protected void SetFightShader()
	{
		if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag && m_bodyRender != null)
		{
			m_bodyRender.material.shader = CStageDefine.ZTD_SHADER;
		}
	}

	protected void SetFightDeadShader()
	{
		if (CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag && m_bodyRender != null)
		{
			CancelInvoke("FlashComplete");
			m_bodyRender.material.shader = CStageDefine.LOW_SHADER;
		}
	}

	protected void InitForFightComplete()
	{
		m_isOpenShowComplete = true;
		m_allInitComplete = true;
	}

	protected void PlayMonsterOpenSound()
	{
		if (monsterOpenSound > 0)
		{
			CSoundManager.singleton.PlayStaticEffect(monsterOpenSound.ToString());
		}
	}
	
	/// <summary>
	/// Attack choice for the steered role. Under a no-attack status it does nothing, and under a
	/// no-skill status it makes a normal attack. In auto-fight it casts the skill the helper picks,
	/// or makes a normal attack. In manual mode it acts only during a one-shot attack, casting the
	/// remembered skill if one was pressed.
	/// </summary>
	protected void SelfAutoAttack(Vector3 lookPos)
	{
		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleType != ROLE_TYPE_CONSTRUCTION)
		{
			LookTo(lookPos);
		}
		
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
		}
		else if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			SetControlAttack();
		}
		else
		{
			if (controlRole != null && controlRole.roleID == roleID)
			{
				if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
				    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
				{
					int skillToCast = roleSkill.GetSkillToCast();
					if (skillToCast == 0)
					{
						SetControlAttack();
					}
					else
					{
						SetControlSkillAttack(skillToCast);
					}
				}
				else
				{
					if (oneAutoFightAttack || oneTargetAutoFightAttack)
					{
						if (oneTargetAutoFightAttackSkillIndex > 0)
						{
							SetControlSkillAttack(oneTargetAutoFightAttackSkillIndex);
						}
						else
						{
							SetControlAttack();
						}
					}
				}
			}
		}
		
		if (controlRole != null && controlRole.roleID == roleID)
		{
			oneAutoFightAttack = false;
		}
	}

	/// <summary>
	/// Attack choice for AI roles. Like SelfAutoAttack, but it always asks the skill helper and
	/// falls back to a normal attack when the helper returns 0. EnemyAutoAttack,
	/// AttendantAutoAttack and CallRoleAutoAttack use the same logic.
	/// </summary>
	protected void TeammateAutoAttack(Vector3 lookPos)
	{
		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleType != ROLE_TYPE_CONSTRUCTION)
		{
			LookTo(lookPos);
		}
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
		}
		else if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			SetControlAttack();
		}
		else
		{
			int skillToCast = roleSkill.GetSkillToCast();
			if (skillToCast == 0)
			{
				SetControlAttack();
			}
			else
			{
				SetControlSkillAttack(skillToCast);
			}
		}
	}
	
	protected void EnemyAutoAttack(Vector3 lookPos)
	{
		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleType != ROLE_TYPE_CONSTRUCTION)
		{
			LookTo(lookPos);
		}
		
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
		}
		else if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			SetControlAttack();
		}
		else
		{
			int skillToCast = roleSkill.GetSkillToCast();
			if (skillToCast == 0)
			{
				SetControlAttack();
			}
			else
			{
				SetControlSkillAttack(skillToCast);
			}
		}
	}

	protected void AttendantAutoAttack(Vector3 lookPos)
	{
		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleType != ROLE_TYPE_CONSTRUCTION)
		{
			LookTo(lookPos);
		}
		
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
		}
		else if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			SetControlAttack();
		}
		else
		{
			int skillToCast = roleSkill.GetSkillToCast();
			if (skillToCast == 0)
			{
				SetControlAttack();
			}
			else
			{
				SetControlSkillAttack(skillToCast);
			}
		}
	}

	protected void CallRoleAutoAttack(Vector3 lookPos)
	{
		if (feature == FEATURE_UNATTACK)
		{
			return;
		}

		if (feature == FEATURE_NON_INVINCIBLE)
		{
			return;
		}

		if (roleType != ROLE_TYPE_CONSTRUCTION)
		{
			LookTo(lookPos);
		}
		
		if (roleStatus.HaveNoAttackAndSkillAttackControlStatus())
		{
		}
		else if (roleStatus.HaveNoSkillAttackControlStatus())
		{
			SetControlAttack();
		}
		else
		{
			int skillToCast = roleSkill.GetSkillToCast();
			if (skillToCast == 0)
			{
				SetControlAttack();
			}
			else
			{
				SetControlSkillAttack(skillToCast);
			}
		}
	}

	/// <summary>
	/// Called by name when the flinch clip ends; returns the role to stand.
	/// </summary>
	protected void UnderAttackComplete()
	{
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// Death delay before sinking; it is longer while the role is flying from a hit.
	/// </summary>
	protected void DelayDeadDown()
	{
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			Invoke("DeadDown", CStageDefine.DEAD_BEGIN_DONW_FLYING_DELAY_TIME);
		}
		else
		{
			Invoke("DeadDown", CStageDefine.DEAD_BEGIN_DOWN_DELAY_TIME);
		}
	}
	
	/// <summary>
	/// Sinks the body one unit over DEAD_DOWN_TIME, then destroys the object and removes the role
	/// from the stage.
	/// </summary>
	protected void DeadDown()
	{
		Vector3 deadNowPos = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("position", deadNowPos, "easetype", iTween.EaseType.linear, "time",
		                                      CStageDefine.DEAD_DOWN_TIME));
		CancelInvoke("DeadDownComplete");
		Invoke("DeadDownComplete", CStageDefine.DEAD_DOWN_TIME);
	}
	
	protected void DeadDownComplete()
	{
		Destroy(gameObject);
		CFightStage.singleton.DestroyRole(roleID);
	}

	/// <summary>
	/// Attendants vanish instead: after the delay they move to their parent's origin and are not
	/// destroyed.
	/// </summary>
	protected void DelayDeadDisappear()
	{
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			Invoke("DeadDisappearComplete", CStageDefine.DEAD_BEGIN_DONW_FLYING_DELAY_TIME);
		}
		else
		{
			Invoke("DeadDisappearComplete", CStageDefine.DEAD_BEGIN_DOWN_DELAY_TIME);
		}
	}

	protected void DeadDisappearComplete()
	{
		transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Leaves any special movement and returns to NORMAL. Hit-fly restores the frozen rigidbody,
	/// the agent and the shadow. Sprints clear their hit list and restore speed. A move-damage
	/// skill applies its damage here, so it lands whenever the move ends, including when it is
	/// interrupted.
	/// </summary>
	protected void ClearRunStatus()
	{
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			m_rigidbody.useGravity = false;
			m_rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | 
					RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
			{
				m_navMeshAgent.enabled = true;
			}
			ShowShadow(true);
		}
		else if (m_runStatus == RUN_STATUS_SKILL_SPRINTING)
		{
			m_sprintHitEnemyList.Clear();
			StopDestination();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
		}
		else if (m_runStatus == RUN_STATUS_SKILL_MOVE_DAMAGE)
		{
			CFightSkill skill = roleSkill.GetSkill();
			CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
			StopDestination();
			m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		}
		else if (m_runStatus == RUN_STATUS_SKILL_REPEATEDLY_SPRINTING)
		{
			m_sprintHitEnemyList.Clear();
			StopDestination();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
		}
		m_runStatus = RUN_STATUS_NORMAL;
	}

	/// <summary>
	/// Gatekeeper for m_runStatus. Entering the current state is refused, except for repeated
	/// sprinting, which re-enters on every hit. Skill movements are refused during hit-fly. Hit-fly
	/// cuts a sprint short first. It returns true when the state changed.
	/// </summary>
	protected bool RunStatus(int runStatus)
	{
		if (runStatus == m_runStatus && runStatus != RUN_STATUS_SKILL_REPEATEDLY_SPRINTING)
		{
			return false;
		}

		if (runStatus == RUN_STATUS_NORMAL)
		{
			m_runStatus = runStatus;
			return true;
		}
		else if (runStatus == RUN_STATUS_HIT_FLY)
		{
			if (m_runStatus == RUN_STATUS_SKILL_SPRINTING)
			{
				SprintHitTimeComplete();
			}
			else if (m_runStatus == RUN_STATUS_SKILL_MOVE_DAMAGE)
			{
			}
			else if (m_runStatus == RUN_STATUS_SKILL_REPEATEDLY_SPRINTING)
			{
				RepeatedlySprintHitTimeComplete();
			}
			m_runStatus = runStatus;
			return true;
		}
		else if (runStatus == RUN_STATUS_SKILL_SPRINTING)
		{
			if (m_runStatus == RUN_STATUS_HIT_FLY)
			{
				return false;
			}
			m_runStatus = runStatus;
			return true;
		}
		else if (runStatus == RUN_STATUS_SKILL_MOVE_DAMAGE)
		{
			if (m_runStatus == RUN_STATUS_HIT_FLY)
			{
				return false;
			} 
			m_runStatus = runStatus;
			return true;
		}
		else if (runStatus == RUN_STATUS_SKILL_REPEATEDLY_SPRINTING)
		{
			if (m_runStatus == RUN_STATUS_HIT_FLY)
			{
				return false;
			}
			m_runStatus = runStatus;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Launches the role with a physics force. It is refused for objects, constructions,
	/// alarm-immune roles, shapeshifting roles and roles already flying. Gravity comes on and the
	/// height freeze and the agent go off until Update sees the role fall below its start height.
	/// </summary>
	public void SetHitFly(Vector3 force)
	{
		if (roleType == ROLE_TYPE_DESTROY_OBJ || roleType == ROLE_TYPE_CONSTRUCTION)
		{
			return;
		}
		if (m_skillAlarmImmune)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		if (RunStatus(RUN_STATUS_HIT_FLY))
		{
			CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
			CancelAllDelay();
			StopDestination();
			AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			m_saveHitFlyPos = transform.position;
			m_rigidbody.useGravity = true;
			m_rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | 
				RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY;
			m_navMeshAgent.enabled = false;
			ShowShadow(false);
			transform.rigidbody.AddForce(force);
		}
	}

	/// <summary>
	/// Pushes the role with a force without leaving the ground. It is refused in the same cases as
	/// SetHitFly.
	/// </summary>
	public void SetHitBack(Vector3 force)
	{
		if (roleType == ROLE_TYPE_DESTROY_OBJ || roleType == ROLE_TYPE_CONSTRUCTION)
		{
			return;
		}

		if (m_skillAlarmImmune)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;	
		}
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			return;
		}

		CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		transform.rigidbody.AddForce(force);
	}
	
	/// <summary>
	/// Pulls the role to a point by teleporting it, with the same refusals as SetHitBack.
	/// </summary>
	public void SetPullPortalTo(Vector3 pos)
	{
		if (roleType == ROLE_TYPE_DESTROY_OBJ || roleType == ROLE_TYPE_CONSTRUCTION)
		{
			return;
		}

		if (m_skillAlarmImmune)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			return;
		}
		CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
		ClearRunStatus();
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		SetPortalTo(pos);
	}

	protected void SprintHitTimeComplete()
	{
		ClearRunStatus();
	}

	protected void MoveDamageComplete()
	{
		ClearRunStatus();
	}

	protected void RepeatedlySprintHitTimeComplete()
	{
		ClearRunStatus();
	}

	protected void HitFlyComplete()
	{
		ClearRunStatus();
	}

	protected bool CheckSprintEnemyAlready(long id)
	{
		for (int i = 0; i < m_sprintHitEnemyList.Count; i++)
		{
			if (m_sprintHitEnemyList[i] == id)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Strikes every enemy within m_sprintRadius not yet hit during this sprint, called each frame
	/// while sprinting; the damage uses hit count 0.
	/// </summary>
	protected void CheckSprintEnemy()
	{
		CFightSkill skill = roleSkill.GetSkill();
		if (skill != null && skill.Correct())
		{
			List<CFightRole> attackRoleList = CFightStage.singleton.GetRolesInAttackRange(roleID, transform.position, m_sprintRadius, GetEnemyRoleFront());
			for (int i = 0; i < attackRoleList.Count; i++)
			{
				if (!CheckSprintEnemyAlready(attackRoleList[i].roleID))
				{
					m_sprintHitEnemyList.Add(attackRoleList[i].roleID);
					CFightStage.singleton.SetRoleUnderSkillAttack(this, attackRoleList[i], skill, 0);
					skill.UseSkillEffect(attackRoleList[i]);
                    if (skill.skillEffectCfg.nUnderAttackLight > 0)
                    {
                        CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nUnderAttackLight, attackRoleList[i].transform.position, transform.rotation);
                    }
				}
			}
		}
	}

	protected void CheckRepeatedlySprintEnemy()
	{
		CheckSprintEnemy();
	}

	/// <summary>
	/// Called by name at the hit point of a normal attack. If the target is still within
	/// attackRange, near roles strike now and far roles fire trajectories. A positive hit amount
	/// widens the attack to that many roles in a line of the step's width. Shake is used only by
	/// the steered role.
	/// </summary>
	protected void ControlAttackHit()
	{
		bool completeLastHit = false;
		if (m_attackTargetRole != null)
		{
			float attackTargetDistance = Vector3.Distance(transform.position, m_attackTargetRole.transform.position) - 
				GetBodyRadius() - m_attackTargetRole.GetBodyRadius();
			if (attackTargetDistance <= attackRange)
			{
				int attackShake = 0;
				if (controlRole != null && controlRole.roleID == roleID)
				{
					attackShake = roleAttack.GetAttackShake(m_attackIndex);
				}
				int hitAmount = roleAttack.GetAttackHitTargetAmount(m_attackIndex);
				if (attackRangeType == ATTACK_RANGE_TYPE_NEAR)
				{
					if (hitAmount > 0)
					{
						List<CFightRole> rolesInLine = CFightStage.singleton.GetRolesInAttackLine(roleID, transform.position, 
						                                                                          attackRange, roleAttack.GetAttackHitAreaWidth(m_attackIndex), GetEnemyRoleFront());
						for (int i = 0; i < rolesInLine.Count; i++)
						{
							if (hitAmount > 0)
							{
								CFightStage.singleton.SetRoleUnderAttack(this, rolesInLine[i], m_attackIndex);
								hitAmount--;
							}
						}
					}
					else
					{
						CFightStage.singleton.SetRoleUnderAttack(this, m_attackTargetRole, m_attackIndex);
					}
					if (controlRole != null && controlRole.roleID == roleID)
					{
						CFightStage.singleton.Shake(attackShake);
					}
					CSoundManager.singleton.PlayEffect(roleAttack.GetAttackHitSound(m_attackIndex), roleAttack.GetAttackVolume());
				}
				else if (attackRangeType == ATTACK_RANGE_TYPE_FAR)
				{
					float tempScale = 1.0f;
					if (scale > 0.0f)
					{
						tempScale = scale;
					}
					Vector3 tempStartPos = transform.position + transform.forward * 0.1f + new Vector3(0.0f, roleAttack.GetTrajectoryHigh(m_attackIndex) * tempScale, 0.0f);
					float trajectoryTime = GetAttackTrajectoryTime(m_attackIndex, m_attackTargetRole.transform.position);
					int tempEffectID = roleAttack.GetAttackTrajectoryEffectID(m_attackIndex);
					int tempEndEffectID = roleAttack.GetAttackTrajectoryEndEffectID(m_attackIndex);
					if (hitAmount > 0)
					{
						List<CFightRole> rolesInLine = CFightStage.singleton.GetRolesInAttackLine(roleID, transform.position, 
						                                                                          attackRange, roleAttack.GetAttackHitAreaWidth(m_attackIndex), GetEnemyRoleFront());
						for (int i = 0; i < rolesInLine.Count; i++)
						{
							if (hitAmount > 0)
							{
								trajectoryTime = GetAttackTrajectoryTime(m_attackIndex, rolesInLine[i].transform.position);
								CFightStage.singleton.CreateAttackTrajectory(roleID, tempStartPos, rolesInLine[i], 
								                                             rolesInLine[i].transform.position, m_attackIndex, tempEffectID, tempEndEffectID, trajectoryTime, attackShake);
								hitAmount--;
							}
						}
					}
					else
					{
						CFightStage.singleton.CreateAttackTrajectory(roleID, tempStartPos, m_attackTargetRole, m_attackTargetRole.transform.position, 
						                                             m_attackIndex, tempEffectID, tempEndEffectID, trajectoryTime, attackShake);
					}
					CSoundManager.singleton.PlayEffect(roleAttack.GetAttacTrajectorySound(m_attackIndex), roleAttack.GetAttackVolume());
				}
			}
			else
			{
				completeLastHit = true;
			}
		}
		else
		{
			completeLastHit = true;
		}
		
		// A far role whose target is gone or out of reach still fires its shot, with no target, to
		// a point attackRange ahead.
		if (completeLastHit)
		{
			if (attackRangeType == ATTACK_RANGE_TYPE_FAR)
			{
				float tempScale = 1.0f;
				if (scale > 0)
				{
					tempScale = scale;
				}
				Vector3 tempStartPos = transform.position + transform.forward * 0.1f + new Vector3(0.0f, roleAttack.GetTrajectoryHigh(m_attackIndex) * tempScale, 0.0f);
				Vector3 tempEndPos = transform.position + transform.forward * attackRange;
				float trajectoryTime = GetAttackTrajectoryTime(m_attackIndex, tempEndPos);
				int tempEffectID = roleAttack.GetAttackTrajectoryEffectID(m_attackIndex);
				int tempEndEffectID = roleAttack.GetAttackTrajectoryEndEffectID(m_attackIndex);
				CFightStage.singleton.CreateAttackTrajectory(roleID, tempStartPos, null, 
				                                             tempEndPos, m_attackIndex, tempEffectID, tempEndEffectID, trajectoryTime, 0);
			}
		}
	}

	/// <summary>
	/// Cancel point of the steered role's attack: movement may interrupt from here on.
	/// </summary>
	protected void ControlCancelComplete()
	{
		if (controlRole != null && controlRole.roleID == roleID)
		{
			m_controlRoleAttackMoveable = true;
		}
	}

	/// <summary>
	/// Marks the end time the attack interval is measured from, and resets speed and combo step.
	/// </summary>
	protected void ControlAttackComplete()
	{
		m_attackOverLastTime = Time.time;
		if (m_animator != null)
		{
			m_animator.speed = 1.0f;
		}
		m_attackIndex = 0;
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// One skill hit, dispatched by skill type. Call skills summon and report to the server, or to
	/// the replay. Sprints dash along a nav raycast. A jump teleports on its first hit and deals
	/// damage later. Shapeshift and visual transform swap the model, and continue-run keeps moving.
	/// Every other type simply resolves damage.
	/// </summary>
	protected void ControlSkillAttackHit()
	{
		m_currentSkillHitTimes++;
		CFightSkill skill = roleSkill.GetSkill();
		if (skill != null && skill.Correct())
		{
			if (skill.skillEffectCfg.nType != CFightSkillEffect.SKILL_TYPE_CONTINUE_RUN)
			{
				LookTo(m_skillAttackTargetPos);
			}

			if (controlRole != null && controlRole.roleID == roleID)
			{
				int skillShake = roleAttack.GetSkillAttackShake(skill.index, m_currentSkillHitTimes);
				if (skillShake > 0)
				{
					CFightStage.singleton.Shake(skillShake);
				}
			}

			if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_CALL)
			{
				CFightStage.singleton.CallRoleDead(roleID);
				callRolePos = m_skillAttackTargetPos;
				if (CData.fight.GetFightReplay())
				{
					EventDispatcher.GameWorld.DispatchEvent("fightDataCallRole", roleServerID);
				}
				else
				{
					CData.fight.SendBattleCallOptMsg(roleServerID, skill.skillCfg.nID);
				}
				CalculateSkill(skill, null, m_skillAttackTargetPos);
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_SPRINTING)
			{
				if (RunStatus(RUN_STATUS_SKILL_SPRINTING))
				{
					NavMeshHit hit;
					// The sprint distance is nAngle in thousandths. The raycast stops at the first
					// nav-mesh edge, so the dash ends at a wall.
					m_navMeshAgent.Raycast(transform.position + transform.forward * (skill.skillEffectCfg.nAngle * 0.001f), out hit);
					m_navMeshAgent.speed = CStageDefine.ROLE_SPRINTNAV_SPEED;
					StopDestination();
					Destination(hit.position);
					m_sprintRadius = skill.skillEffectCfg.nRadius * 0.001f;
				}
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_MOVE_DAMAGE)
			{
				if (RunStatus(RUN_STATUS_SKILL_MOVE_DAMAGE))
				{
					NavMeshHit hit;
					// The move-damage dash stops FIGHT_JUMP_DISTANCE_LIMIT short of the aim point;
					// its damage lands in ClearRunStatus.
					m_navMeshAgent.Raycast(transform.position + transform.forward * 
					                       (Vector3.Distance(m_skillAttackTargetPos, transform.position) - CStageDefine.FIGHT_JUMP_DISTANCE_LIMIT), out hit);
					m_navMeshAgent.speed = CStageDefine.ROLE_MOVE_DAMAGE_SPEED;
					StopDestination();
					Destination(hit.position);
					m_runStatus = RUN_STATUS_SKILL_MOVE_DAMAGE;
				}
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_JUMP)
			{
				if (m_currentSkillHitTimes == CFightRoleAttack.FIRST_HIT_TIME)
				{
					ClearRunStatus();
					Vector3 jumpToPos = m_skillAttackTargetPos;
					if (m_attackTargetRole != null)
					{
						float distance = Vector3.Distance(transform.position, jumpToPos);
						// A jump lands FIGHT_JUMP_DISTANCE_LIMIT in front of the aim point, or in
						// place when already that close; with no target it does not move.
						if (distance <= CStageDefine.FIGHT_JUMP_DISTANCE_LIMIT)
						{
							jumpToPos = transform.position;
						}
						else
						{
							jumpToPos = m_skillAttackTargetPos + transform.forward * -CStageDefine.FIGHT_JUMP_DISTANCE_LIMIT;
						}
						NavMeshHit hit;
						m_navMeshAgent.Raycast(jumpToPos, out hit);
						transform.position = hit.position;
					}
					if (skill.skillEffectCfg.nAttackLight > 0)
					{
                        CFightStage.singleton.CreateLightingEffect(skill.skillEffectCfg.nAttackLight, transform.position, transform.rotation);
					}
				}
				else
				{
					CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
				}
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_REPEATEDLY_SPRINTING)
			{
				// Each repeated-sprint hit clears the hit list and dashes through the nearest
				// enemy within nDistance; with none, the sprint ends at once.
				if (RunStatus(RUN_STATUS_SKILL_REPEATEDLY_SPRINTING))
				{
					m_sprintHitEnemyList.Clear();
					CFightRole tempRole = CFightStage.singleton.GetNearestRoleInAttackRange(roleID, transform.position,
					                                                                        skill.skillEffectCfg.nDistance * 0.001f, GetEnemyRoleFront(), false);
					if (tempRole != null)
					{
						LookTo(tempRole.transform.position);
						NavMeshHit hit;
						m_navMeshAgent.Raycast(tempRole.transform.position + transform.forward * (skill.skillEffectCfg.nAngle * 0.001f), out hit);
						m_navMeshAgent.speed = CStageDefine.ROLE_REPEATEDLY_SPRINTING_SPEED;
						StopDestination();
						Destination(hit.position);
						m_sprintRadius = skill.skillEffectCfg.nRadius * 0.001f;
					}
					else
					{
						RepeatedlySprintHitTimeComplete();
					}
				}
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_SHAPESHIFT)
			{
				SetRoleShapeshift(skill.skillEffectCfg.nShapeshift, skill.skillEffectCfg.nRoleSize * 0.001f);
				CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_TRANSFORM_VISUAL)
			{
				SetRoleTransformVisual(skill.skillEffectCfg.nTransformVisual, skill.skillEffectCfg.nRoleSize * 0.001f);
				CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
			}
			else if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_CONTINUE_RUN)
			{
				m_continueSkillRun = true;
				CalculateSkill(skill, null, transform.position);
			}
			else
			{
				CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
			}
		}
	}

	/// <summary>
	/// Last scheduled hit. For the steered role it may free movement early (nCancelAct). A jump
	/// skill whose only hit is this one deals its damage before the jump, because
	/// ControlSkillAttackHit would otherwise just move the role.
	/// </summary>
	protected void ControlSkillAttackLastHit()
	{
		if (controlRole != null && controlRole.roleID == roleID)
		{
			CFightSkill skill = roleSkill.GetSkill();
			if (skill != null && skill.Correct())
			{
				if (skill.skillEffectCfg.nCancelAct != 0 && controlRole != null && controlRole.roleID == roleID)
				{
					m_controlRoleAttackMoveable = true;
				}
				
				if (skill.skillEffectCfg.nType == CFightSkillEffect.SKILL_TYPE_JUMP && m_currentSkillHitTimes + 1 == CFightRoleAttack.FIRST_HIT_TIME)
				{
					CalculateSkill(skill, m_attackTargetRole, m_skillAttackTargetPos);
				}
			}
		}
		ControlSkillAttackHit();
	}

	/// <summary>
	/// Clip end of a skill: movement states end, which lands a pending move-damage, and the role
	/// stands.
	/// </summary>
	protected void ControlSkillAttackComplete()
	{
		m_continueSkillRun = false;
		ClearRunStatus();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// Per-frame work once the role has finished its open show and can fight. Special run states
	/// track their own progress. Otherwise, for non-attendants, skill auto-cast is checked, and
	/// twice a second the boss meeting, enemy activation and idle animations run.
	/// </summary>
	public void Update()
	{
		if (CFightStage.singleton.isPause)
		{
			return;
		}
		
		if (!m_isOpenShowComplete)
		{
			return;
		}
		
		if (!CanBeEnemy())
		{
			return;
		}
		
		// Hit-fly ends when the body falls below the height it started from.
		if (m_runStatus == RUN_STATUS_HIT_FLY)
		{
			if (transform.position.y < m_saveHitFlyPos.y)
			{
				HitFlyComplete();
			}
		}
		else if (m_runStatus == RUN_STATUS_SKILL_SPRINTING)
		{
			CheckSprintEnemy();
		}
		else if (m_runStatus == RUN_STATUS_SKILL_MOVE_DAMAGE)
		{
		}
		else if (m_runStatus == RUN_STATUS_SKILL_REPEATEDLY_SPRINTING)
		{
			CheckRepeatedlySprintEnemy();
		}
		else
		{
			// A role held in place with a target skips everything else this frame.
			if (m_attackTargetRole != null && roleStatus.HaveImmuneMoveStatus())
			{
				return;
			}
			if (!isAttendant)
			{
				CheckSkillCast();
				if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
				{
					m_lastUpdateTime = Time.time;
					CheckBossMeetControlRole();
					if (controlRole != null && controlRole.roleID == roleID)
					{
						CFightStage.singleton.ActivationEnemy();
					}
					if ((controlRole1 != null && controlRole1.roleID == roleID) || 
						(controlRole2 != null && controlRole2.roleID == roleID) ||
							(controlRole3 != null && controlRole3.roleID == roleID))
					{
						if (m_animator != null && m_animationStatus == CStageDefine.ROLE_ANIMATOR_STAND_STATUS && !roleStatus.HaveStatus())
						{
							// Random.Range with ints excludes 1000, so values run from 0 to 999;
							// for example, a threshold of 990 plays the idle act in 9 of 1000
							// checks.
							if (Random.Range(0, 1000) > CStageDefine.ROLE_ACT_RANDOM)
							{
								AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_ACT);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fixed-step work, called by its owner since Unity does not call this name. It advances
	/// timers, keeps roles from piling up, and then runs one AI routine. The AI is chosen in order:
	/// chaos, glamour, call role, attendant, then by duplicate type and battle type and by whether
	/// this is the player's steered role.
	/// </summary>
	public void FixedUpdated()
	{
		if (!CanBeEnemy())
		{
			return;
		}

		if (roleType == ROLE_TYPE_DESTROY_OBJ)
		{
			return;
		}

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}

		CheckSkillCastTime();
		CheckSecondTime();

		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_UNDERATTACK_STATUS)
		{
			return;
		}

		if (m_runStatus == RUN_STATUS_HIT_FLY || m_runStatus == RUN_STATUS_SKILL_SPRINTING ||
		    m_runStatus == RUN_STATUS_SKILL_MOVE_DAMAGE)
		{
			return;
		}
		// Overlap handling: while the count is below OVER_LAP_FORCE_MOVE_TIMES, each overlapping
		// tick sidesteps, adds one and skips AI. With a limit of 3, ticks one and two sidestep and
		// the third runs AI. After that it only checks without moving, and a clear tick resets the
		// count to 0.
		if (Time.time < m_checkOverLapLockFidexUpdateTime)
		{
			return;
		}
		else
		{
			if (m_checkOverLapCount < CStageDefine.OVER_LAP_FORCE_MOVE_TIMES)
			{
				if (CheckOverLap(true))
				{
					m_checkOverLapCount++;
				}
				else
				{
					m_checkOverLapCount = 0;
				}
			}
			else
			{
				if (!CheckOverLap(false))
				{
					m_checkOverLapCount = 0;
				}
			}
		}
		
		if (m_checkOverLapCount > 0 && m_checkOverLapCount < CStageDefine.OVER_LAP_FORCE_MOVE_TIMES)
		{
			return;
		}

		// The duplicate-type numbers below select which family of AI routines applies; unlisted
		// types run no AI here.
		int duplicateType = CData.fight.GetDuplicateType();
		if (roleStatus.HaveChaosStatus())
		{
			UpdateChaoControl();
			return;
		}
		else if (roleStatus.HaveGlamourStatus())
		{
			UpdateClamourControl();
			return;
		}
		else if (isCallRole)
		{
			UpdateCallRoleControl();
			return;
		}
		else if (isAttendant)
		{
			UpdateAttendantControl();
			return;
		}
		else if (duplicateType == 0 || duplicateType == 1 || duplicateType == 2 || duplicateType == 20 ||
		         duplicateType == 21 || duplicateType == 25 || duplicateType == 3 || duplicateType == 5 ||
		         duplicateType == 8 || duplicateType == 9 || duplicateType == 13 || duplicateType == 16 ||
		         duplicateType == 18 || duplicateType == 23)
		{
			if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_SCUFFLE)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateSelfControl();
					}
					else
					{
						UpdateTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_DEFEND)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateDefendEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateDefendSelfControl();
					}
					else
					{
						UpdateDefendTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_GUARD)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateDefendNPCEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateDefendNPCSelfControl();
					}
					else
					{
						UpdateDefendNPCTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_WAIT_RESCUE_TEAMMATE)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateSelfControl();
					}
					else
					{
						UpdateTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_WAIT_RESCUE_MONSTER)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateSelfControl();
					}
					else
					{
						UpdateTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_PURSUIT)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdatePursuitEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateSelfControl();
					}
					else
					{
						UpdateTeammateControl();
					}
				}
			}
			else if (CData.fight.GetDuplicateBattleType() == CFightCameraFlow.BATTLE_TYPE_ESCORT)
			{
				if (roleFront == ROLE_FRONT_ENEMY)
				{
					UpdateEscortEnemyControl();
				}
				else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
				{
					if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
					{
						UpdateSelfEscortControl();
					}
					else if (roleAbility == ROLE_ABILITY_TYPE_ESCORT)
					{
						UpdateEscortTeammateControl();
					}
					else
					{
						UpdateTeammateControl();
					}
				}
			}
		}
		else if (duplicateType == 10 || duplicateType == 6 || duplicateType == 14 || duplicateType == 15 ||
		         duplicateType == 17 || duplicateType == 19 || duplicateType == 27 || duplicateType == 28)
		{
			if (roleFront == ROLE_FRONT_ENEMY)
			{
				UpdateArenaControl();
			}
			else if (roleFront == ROLE_FRONT_SELF)
			{
				UpdateArenaControl();
			}
		}
		else if (duplicateType == 30)
		{
			if (roleFront == ROLE_FRONT_ENEMY)
			{
				UpdateExpeditionControl();
			}
			else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
			{
				if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
				{
					UpdateSelfExpeditionControl();
				}
				else
				{
					UpdateExpeditionControl();
				}
			}
		}
		else if (duplicateType == 4 || duplicateType == 11 || duplicateType == 12 || 
		         duplicateType == 24 || duplicateType == 26)
		{
			if (roleFront == ROLE_FRONT_ENEMY)
			{
				UpdateEnemyControl();
			}
			else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
			{
				if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
				{
					UpdateSelfControl();
				}
				else
				{
					UpdateTeammateControl();
				}
			}
		}
		else if (duplicateType == 22)
		{
			if (roleFront == ROLE_FRONT_ENEMY)
			{
				UpdateBudokaiControl();
			}
			else if (roleFront == ROLE_FRONT_SELF && controlRole != null)
			{
				if (controlRole.roleID == roleID && controlRole.playerID == CData.playerInfo.nAccountID)
				{
					UpdateSelfBudokaiControl();
				}
				else
				{
					UpdateBudokaiControl();
				}
			}
		}
	}

	/// <summary>
	/// Fight start: the duplicate's buffs are applied before the skill helper starts.
	/// </summary>
	public void StartFight()
	{
		SetFightStatus();
		roleSkill.StartFight();
	}
	
	/// <summary>
	/// In auto-fight, when a new enemy appears and the current target is out of attack range, the
	/// steered role switches to the auto-fight pick if it differs.
	/// </summary>
	public void SetEnemyRoleAppear()
	{
		if (CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_ENHANCE ||
		    CFightStage.singleton.autoFightType == CFightStage.AUTO_FIGHT_TYPE_NORMAL)
		{
			if (m_runStatus == RUN_STATUS_NORMAL && m_attackTargetRole != null)
			{
				float attackTargetDistance = Vector3.Distance(m_attackTargetRole.transform.position, transform.position);
				if (attackTargetDistance > attackRange)
				{
					CFightRole tempRole = CFightStage.singleton.GetRoleInAutoFight(roleID, transform.position, 
						GetEnemyRoleFront());
					if (tempRole == null)
					{
						return;
					}

					if (m_attackTargetRole != null && m_attackTargetRole.roleID == tempRole.roleID)
					{
						return;
					}
					SetAttackTargetRole(tempRole);
				}
			}
		}
	}

	/// <summary>
	/// Scripted walk to a ground point snapped onto the nav mesh; it stops everything first.
	/// </summary>
	public void ActionMove(float xPos, float zPos)
	{
		if (life == 0)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		NavMeshHit hit;
		NavMesh.SamplePosition(new Vector3(xPos, 0.0f, zPos), out hit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, CStageDefine.OBSTACLE_WALK_ABLE);
		RunTo(hit.position);
	}

	/// <summary>
	/// Scripted teleport at ground level; uses the raw point when nav sampling fails and then
	/// stands.
	/// </summary>
	public void ActionPortal(float xPos, float zPos)
	{
		if (life == 0)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		Vector3 pos = new Vector3(xPos, 0.0f, zPos);
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		NavMeshHit hit;
		NavMesh.SamplePosition(pos, out hit, CStageDefine.INIT_SAMPLE_POSITION_DISTANCE, CStageDefine.OBSTACLE_WALK_ABLE);
		if (hit.position.x == float.PositiveInfinity || 
		    hit.position.y == float.PositiveInfinity || 
		    hit.position.z == float.PositiveInfinity)
		{
			transform.position = pos;
		}
		else
		{
			transform.position = hit.position;
			UpdateAgent();
		}
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	public void ActionDirection(float direction)
	{
		transform.localEulerAngles = new Vector3(0.0f, direction, 0.0f);
		if (m_destroyObjectObstacle != null)
		{
			m_destroyObjectObstacle.transform.localEulerAngles = Vector3.zero;
		}
	}

	public void ActionStand()
	{
		if (!m_allInitComplete)
		{
			return;
		}
		if (life == 0)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// Scripted removal: stops the role, destroys it, removes it from the stage and reports it as
	/// dead.
	/// </summary>
	public void ActionDestroy()
	{
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		if (m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = false;
		}
		Destroy(gameObject);
		CFightStage.singleton.DestroyRole(roleID);
		EventDispatcher.GameWorld.DispatchEvent("fightDataRoleDie", roleID, roleTypeID, step, markID, 0, isCallRole);
	}

	/// <summary>
	/// Refills an enemy's life when it resets after a chase, if the duplicate asks for it; the
	/// refill is logged as negative damage and shown as a cure.
	/// </summary>
	public void SetOutOffFightLifeMax()
	{
		if (CData.fight.GetDuplicateOutFightEnemyFullLife())
		{
			if (life != maxLife)
			{
				int addLife = maxLife - life;
				life = maxLife;
				CFightStage.singleton.AppendFightRoleDamageData(CStageDefine.DAMAGE_TYPE_FULL_HP_ENLARGE, 0, roleID, 0, -1 * addLife, false);
                EventDispatcher.GameWorld.DispatchEvent("fightDataLifeChange", 0L, roleID, POP_LIFE_TYPE_CURE, 0, false, true);
			}
		}
	}

	/// <summary>
	/// The kill methods deal damage equal to the remaining life with damage type 0, so shields are
	/// skipped and no pop-up appears. Each uses its own action type for the statistics.
	/// </summary>
	public void Kill()
	{
		ActionStand();
		Up((int)CStageDefine.DAMAGE_TYPE_KILL, 0, life, 0, false, 0, false, false);
	}

	public void SurivvalTimeKill()
	{
		ActionStand();
		Up((int)CStageDefine.DAMAGE_TYPE_SURVIVAL_TIME_KILL, 0, life, 0, false, 0, false, false);
	}

	public void CallRoleKill()
	{
		ActionStand();
		Up((int)CStageDefine.DAMAGE_TYPE_CALL_ROLE_KILL, 0, life, 0, false, 0, false, false);
	}

	/// <summary>
	/// Scripted stand that waits out attack, skill and transform clips instead of cutting them.
	/// </summary>
	public void ChangeRoleToStand()
	{
		if (!m_allInitComplete)
		{
			return;
		}
		if (life == 0)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE)
		{
			return;
		}
		else if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SKILL_CAST_STATUS)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
        ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}
	
	/// <summary>
	/// Ends the fight for this role. Shapeshift and transform data are reset even for dead roles;
	/// living ones then stop and stand.
	/// </summary>
	public void EndFightStopAnything()
	{
		roleShapeshift.ResetRoleDeadData();
		roleTransformVisual.ResetRoleDeadData();
		if (life == 0)
		{
			return;
		}
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		ClearRunStatus();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
	}

	/// <summary>
	/// Random.Range(0, 10) returns 0 to 9, so the first line plays with a 4-in-10 chance and the
	/// third line otherwise.
	/// </summary>
	public void RandomPlayRoleDialogSound()
	{
		if (m_soundEffectCfg != null)
		{
			if (Random.Range(0, 10) > 5)
			{
				if (m_soundEffectCfg.nStandDialog1 > 0)
				{
					CSoundManager.singleton.PlayStaticEffect(m_soundEffectCfg.nStandDialog1.ToString());
				}
			}
			else if (m_soundEffectCfg.nStandDialog3 > 0)
			{
				CSoundManager.singleton.PlayStaticEffect(m_soundEffectCfg.nStandDialog3.ToString());
			}
		}
	}

	/// <summary>
	/// Clears movement states, callbacks and every status, then resets agent speed that statuses
	/// had changed.
	/// </summary>
	public void ClearAllStatus()
	{
		ClearRunStatus();
		CancelAllDelay();
		roleStatus.ClearAllStatus();
		if (m_navMeshAgent != null)
		{
			m_navMeshAgent.speed = GetMoveSpeed() * CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
		}
	}

	public void ClearForeverHalo()
	{
		if (m_foreverHalo != null)
		{
			DestroyImmediate(m_foreverHalo);
		}
	}

	/// <summary>
	/// Revives with the given life and logs the heal. An attendant is teleported back to its slot.
	/// Statuses and cleared effects are not restored.
	/// </summary>
	public void Relive(int reliveLife)
	{
		life = reliveLife;
		CancelAllDelay();
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
		if (isAttendant)
		{
			SetPortalTo(GetAttentantSelfStandPos());
		}
		if (roleType != ROLE_TYPE_DESTROY_OBJ && m_navMeshAgent != null)
		{
			m_navMeshAgent.enabled = true;
			m_navMeshAgent.Stop();
		}
		CFightStage.singleton.AppendFightRoleDamageData(CStageDefine.DAMAGE_TYPE_RELIVE, 0, roleID, 0, -1 * reliveLife, false);
	}

	/// <summary>
	/// Death sequence: death skill, must-kill bookkeeping and effect cleanup, then the role is
	/// fully stopped. The agent is disabled and the body becomes kinematic so nothing moves it
	/// while it sinks. A shapeshifting role only resets its shape data.
	/// </summary>
	public void Dead()
	{
		roleShapeshift.ResetRoleDeadData();
		roleTransformVisual.ResetRoleDeadData();
		if (m_animationStatus == CStageDefine.ROLE_ANIMATOR_SHAPESHIFT_STATUS)
		{
			return;
		}
		roleDeadSkill.Cast();
		CData.fight.KillMustKillMonster(roleServerID);
		CFightStage.singleton.DestroyBelongRoleLightingEffectByRoleID(roleID);
        ClearAllStatus();
		ClearForeverHalo();
		SetAttackTargetRole(null);
		CancelAllDelay();
		StopDestination();
		if (m_navMeshAgent != null)
		{
			if (m_navMeshAgent.hasPath)
			{
				m_navMeshAgent.Stop();
			}
			m_navMeshAgent.enabled = false;
		}
		if (m_rigidbody != null)
		{
			m_rigidbody.isKinematic = true;
		}
		if (m_destroyObjectObstacle != null)
		{
			DestroyImmediate(m_destroyObjectObstacle);
		}
		AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_DEAD);
		SetFightDeadShader();
		// Most roles sink; only attendants vanish, unless the duplicate type is 14, where every
		// role sinks.
		if (CData.fight.GetDuplicateType() == 14)
		{
			DelayDeadDown();
		}
		else if (roleFront == ROLE_FRONT_ENEMY)
		{
			DelayDeadDown();
		}
		else if (isCallRole)
		{
			DelayDeadDown();
		}
		else if (isAttendant)
		{
			DelayDeadDisappear();
		}
		else
		{
			DelayDeadDown();
		}
		if (monsterDeadEffect > 0)
		{
            CFightStage.singleton.CreateLightingEffect(monsterDeadEffect, transform.position, transform.rotation);
		}
		if (m_soundEffectCfg != null && m_soundEffectCfg.nDead > 0)
		{
			CSoundManager.singleton.PlayEffect(m_soundEffectCfg.nDead.ToString());
		}
	}

	/// <summary>
	/// Rebound is a thousandths share of the damage: 500 physical damage with a rebound of 200
	/// returns 100, truncated toward zero.
	/// </summary>
	public int GetReboundDamageStatusDamage(int damageType, int damage)
	{
		float rebound = 0.0f;
		if (damageType == DAMAGE_TYPE_PHYSICAL)
		{
			rebound = damage * (GetPhysicalRebound() * 0.001f);
		}
		else if (damageType == DAMAGE_TYPE_MAGIC)
		{
			rebound = damage * (GetMagicRebound() * 0.001f);
		}
		else if (damageType == DAMAGE_TYPE_IGNORE)
		{
			return 0;
		}
		return (int)rebound;
	}

	public int GetPhysicalAttack()
	{
		return physicalAttack + roleStatus.physicalAttackStatusAddition;
	}
	
	public int GetPhysicalDefend()
	{
		return physicalDefend + roleStatus.physicalDefendStatusAddition;
	}
	
	public int GetMagicAttack()
	{
		return magicAttack + roleStatus.magicAttackStatusAddition;
	}
	
	public int GetMagicDefend()
	{
		return magicDefend + roleStatus.magicDefendStatusAddition;
	}
	
	/// <summary>
	/// Thousandths to a multiplier; 1250 plus no status gives 1.25. It sets the attack animator
	/// speed and divides the attack timings.
	/// </summary>
	public float GetAttackSpeed()
	{
		return (attackSpeed + roleStatus.attackSpeedStatusAddition) * 0.001f;
	}
	
	/// <summary>
	/// Attendants copy their follow role's speed unless that role is itself an attendant; others
	/// use their own speed plus statuses in thousandths. Negative results become 0, which makes
	/// RunTo refuse to move.
	/// </summary>
	public float GetMoveSpeed()
	{
		float attack = 0.0f;
		if (isAttendant && attendantFollowRole != null && !attendantFollowRole.isAttendant)
		{
			attack = attendantFollowRole.GetMoveSpeed();
		}
		else
		{
			attack = (moveSpeed + roleStatus.moveSpeedStatusAddition) * 0.001f;
		}
		if (attack < 0.0f)
		{
			attack = 0.0f;
		}
		return attack;
	}
	
	public int GetCrit()
	{
		return crit + roleStatus.critStatusAddition;
	}
	
	public int GetCritDamage()
	{
		return critDamage + roleStatus.critDamageStatusAddition;
	}
	
	public int GetHit()
	{
		return hit + roleStatus.hitStatusAddition;
	}
	
	public int GetDodge()
	{
		return dodge + roleStatus.dodgeStatusAddition;
	}
	
	public int GetLifeCure()
	{
		return 1000 + roleStatus.lifeCureStatusAddition;
	}
	
	/// <summary>
	/// Penetration is config default plus own value plus statuses, clamped to the config's minimum
	/// and maximum; the magic and resist variants clamp the same way.
	/// </summary>
	public int GetPhysicalPenetration()
	{
		int penetration = CConfig.Config.nPenetrationDefault + physicalPenetration + roleStatus.physicalPenetrationStatusAddition;
		if (penetration < CConfig.Config.nPenetrationMin)
		{
			penetration = CConfig.Config.nPenetrationMin;
		}
		else if (penetration > CConfig.Config.nPenetrationMax)
		{
			penetration = CConfig.Config.nPenetrationMax;
		}
		return penetration;
	}
	
	public int GetMagicPenetration()
	{
		int penetration = CConfig.Config.nPenetrationDefault + magicPenetration + roleStatus.magicPenetrationStatusAddition;
		if (penetration < CConfig.Config.nPenetrationMin)
		{
			penetration = CConfig.Config.nPenetrationMin;
		}
		else if (penetration > CConfig.Config.nPenetrationMax)
		{
			penetration = CConfig.Config.nPenetrationMax;
		}
		return penetration;
	}
	
	public int GetPhysicalVampire()
	{
		return physicalVampire + roleStatus.physicalVampireStatusAddition;
	}
	
	public int GetMagicVampire()
	{
		return magicVampire + roleStatus.magicVampireStatusAddition;
	}
	
	public int GetCritDamageProtective()
	{
		return critDamageProtective + roleStatus.critDamageProtectiveStatusAddition;
	}
	
	public int GetResistPhysicalPenetration()
	{
		int penetration = CConfig.Config.nResistPenetrationDefault + resistPhysicalPenetration + roleStatus.resistPhysicalPenetrationStatusAddition;
		if (penetration < CConfig.Config.nResistPenetrationMin)
		{
			penetration = CConfig.Config.nResistPenetrationMin;
		}
		else if (penetration > CConfig.Config.nResistPenetrationMax)
		{
			penetration = CConfig.Config.nResistPenetrationMax;
		}
		return penetration;
	}
	
	public int GetResistMagicPenetration()
	{
		int penetration = CConfig.Config.nResistPenetrationDefault + resistMagicPenetration + roleStatus.resistMagicPenetrationStatusAddition;
		if (penetration < CConfig.Config.nResistPenetrationMin)
		{
			penetration = CConfig.Config.nResistPenetrationMin;
		}
		else if (penetration > CConfig.Config.nResistPenetrationMax)
		{
			penetration = CConfig.Config.nResistPenetrationMax;
		}
		return penetration;
	}
	
	public int GetPhysicalRebound()
	{
		return physicalRebound + roleStatus.physicalReboundStatusAddition;
	}
	
	public int GetMagicRebound()
	{
		return magicRebound + roleStatus.magicReboundStatusAddition;
	}
	
	public int GetResistCrit()
	{
		return resistCrit + roleStatus.resistCritStatusAddition;
	}
	
	/// <summary>
	/// A scale of 0 counts as 1, so the radius is then the raw bodySize.
	/// </summary>
	public float GetBodyRadius()
	{
		if (scale == 0.0f)
		{
			return bodySize;
		}
		return bodySize * scale;
	}

	public int GetStatusShieldLife()
	{
		return roleStatus.GetShieldLife();
	}

	public Transform GetStatusEffectTopTransform()
	{
		if (m_topStatusEffectTransform != null)
		{
			return m_topStatusEffectTransform;
		}
		return transform;
	}

	public Transform GetStatusEffectZeroTransform()
	{
		if (m_zeroStatusEffectTransform != null)
		{
			return m_zeroStatusEffectTransform;
		}
		return transform;
	}

	public bool GetSkillAlarmImmune()
	{
		return m_skillAlarmImmune;
	}

	/// <summary>
	/// Glamour swaps the sides this role treats as its own and as enemy.
	/// </summary>
	public int GetSelfRoleFront()
	{
		if (roleStatus.HaveGlamourStatus())
		{
			return GetEnemyFront(roleFront);
		}
		return roleFront;
	}

	public int GetEnemyRoleFront()
	{
		if (roleStatus.HaveGlamourStatus())
		{
			return roleFront;
		}
		return GetEnemyFront(roleFront);
	}

	/// <summary>
	/// Player level wins, then role level; with neither set the level is 1.
	/// </summary>
	public int GetCalculateLevel()
	{
		if (playerLevel > 0)
		{
			return playerLevel;
		}
		if (level > 0)
		{
			return level;
		}
		return 1;
	}

	/// <summary>
	/// A role can fight or be fought only when active, past its open show, in use and alive. An
	/// attendant borrows the in-use flag of its follow role, so attendants of a role waiting for
	/// rescue drop out too.
	/// </summary>
	public bool CanBeEnemy()
	{
		bool isUnused = unused;
		if (isAttendant && attendantFollowRole != null)
		{
			isUnused = attendantFollowRole.unused;
		}
		if (gameObject.activeSelf && m_isOpenShowComplete && !isUnused && life > 0)
		{
			return true;
		}
		return false;
	}

	public void ClearSkillCD()
	{
		roleSkill.ClearSkillCD();
	}

	/// <summary>
	/// showShadow 0 forces the shadow off whatever is asked.
	/// </summary>
	public void ShowShadow(bool isShow)
	{
		if (showShadow == 0)
		{
			if (m_shadow != null)
			{
				m_shadow.SetActive(false);
			}
			return;
		}
		if (m_shadow != null)
		{
			m_shadow.SetActive(isShow);
		}
	}

	/// <summary>
	/// Shows or hides the model and the component. A living role shown again is reset to stand with
	/// no target or pending callbacks; hiding also drops the target.
	/// </summary>
	public void SetEnabled(bool isEnabled)
	{
		if (m_animator != null && m_animator.gameObject.activeSelf != isEnabled)
		{
			m_animator.gameObject.SetActive(isEnabled);
			if (isEnabled && life > 0)
			{
				ClearRunStatus();
				SetAttackTargetRole(null);
				CancelAllDelay();
				m_animationStatus = CStageDefine.ROLE_ANIMATOR_RUN_STATUS;
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			}
		}
		if (!isEnabled)
		{
			m_attackTargetRole = null;
		}
		enabled = isEnabled;
	}

	/// <summary>
	/// Like SetEnabled, but it leaves the component enabled and the target in place when hiding.
	/// </summary>
	public void SetAnimatorEnabled(bool isEnabled)
	{
		if (m_animator != null && m_animator.gameObject.activeSelf != isEnabled)
		{
			m_animator.gameObject.SetActive(isEnabled);
			if (isEnabled && life > 0)
			{
				ClearRunStatus();
				SetAttackTargetRole(null);
				CancelAllDelay();
				m_animationStatus = CStageDefine.ROLE_ANIMATOR_RUN_STATUS;
				AnimatorPlay(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
			}
		}
	}

	/// <summary>
	/// Makes the current spot the role's home; the joystick calls this every step.
	/// </summary>
	public void UpdateInitPostion()
	{
		m_initPosition = transform.position;
	}

	/// <summary>
	/// Stops the named callbacks so none run on a destroyed role.
	/// </summary>
	public void OnDestroy()
	{
		CancelAllDelay();
	}

	/// <summary>
	/// Looks up the attendant type's army type in monster config for monster roles and in role-type
	/// config otherwise; 0 when the entry is missing.
	/// </summary>
	public int GetArmyType()
	{
		if (isMonsterData)
		{
			CMonsterDataUnitConfig monsterDataCfg = CConfig.MonsterData.GetMonsterTypeByID(attendantTypeID);
			if (monsterDataCfg != null)
			{
				return monsterDataCfg.nArmyType;
			}
		}
		else
		{
			CRoleTypeUnitConfig roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(attendantTypeID);
			if (roleTypeCfg != null)
			{
				return roleTypeCfg.nArmyTypeID;
			}
		}
		return 0;
	}

	// Sides of a role (roleFront): 0 is none/any side (CFightStage's lookups), 1 the player's side,
	// 2 the enemy (CFightStage.SetRoleUnderSkillAttack: the pursued enemy is front 2).
	public enum ROLE_IN_BATTLE_COMP
	{
		SELF_COMP = 1,
		ENEMY_COMP = 2,
	}

	// hideInfo: the life bar is shown only for INFO_ON, a role's default (0).
	public enum ROLE_HIDE_TYPE
	{
		INFO_ON = 0,
	}

	// roleAbility: 0 a plain role, 3 one waiting for rescue (FightHudMainPanelSubRole); the guard
	// target is ROLE_ABILITY_TYPE_GUARD, as a guard battle sets it.
	public enum ROLE_ABILITY
	{
		GUARD = ROLE_ABILITY_TYPE_GUARD,
	}

	// Monster features (feature, from CMonsterDataUnitConfig.nFeature): CMonsterDataConfig's
	// FEATURE_TYPE_* (1 attacks without moving, 2 neither moves nor attacks, 3 moves without
	// attacking), as CFightRole's move checks (1, 2) and attack checks (3, 2) pair them.
	public const int FEATURE_UNMOVE = CMonsterDataConfig.FEATURE_TYPE_ATTACK_NO_MOVE;			// 1
	public const int FEATURE_NON_INVINCIBLE = CMonsterDataConfig.FEATURE_TYPE_NO_ATTACK_NO_MOVE;	// 2
	public const int FEATURE_UNATTACK = CMonsterDataConfig.FEATURE_TYPE_MOVE_NO_ATTACK;		// 3

	// Skill slot of the third skill (CFightRoleSkill treats index 3 apart).
	public const int ROLE_SKILL_3_INDEX = 3;

	// Battle types of a duplicate (CData.fight.GetDuplicateBattleType()): CDuplicateTypeConfig's
	// DUPLICATE_BATTLE_TYPE_* (the guard is the defended NPC, the rescues the rescued role / NPC).
	public const int DUPLICATE_BATTLE_TYPE_GUARD = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_DEFINE_NPC;				// 3
	public const int DUPLICATE_BATTLE_TYPE_WAIT_RESCUE_TEAMMATE = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_RESCUE_ROLE;	// 10
	public const int DUPLICATE_BATTLE_TYPE_WAIT_RESCUE_MONSTER = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_RESCUE_NPC;	// 11
	public const int DUPLICATE_BATTLE_TYPE_PURSUIT = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_PURSUIT;				// 13
	public const int DUPLICATE_BATTLE_TYPE_ESCORT = CDuplicateTypeConfig.DUPLICATE_BATTLE_TYPE_ESCORT;				// 14
}
