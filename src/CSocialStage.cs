/*
 * Builds and runs a map stage in Unity that has two modes: a scripted opera driven by
 * CSocialOpera, or the live social map. Init sets up the camera and scene lighting from scene
 * config, and then Create picks one of the two modes. In social mode the controlled player's role,
 * portal and sound are built at once. Other players and activity monsters are queued by ID, and
 * Update builds at most one of each per delay interval. Handlers registered in Awake react to game
 * events to spawn or remove roles, bosses, task objects and effects. The Action* methods are
 * called by the opera and hand control back through ActionDone.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stage component. It uses transform, Instantiate and Invoke, which it reaches through CStage,
/// and it registers itself as the static singleton when it wakes.
/// </summary>
public class CSocialStage : CStage
{
	/// <summary>
	/// Empty constructor. All setup happens in Awake (singleton and event registration) and in
	/// Start, which runs Init.
	/// </summary>
	public CSocialStage()
	{

	}

	/// <summary>
	/// Create asks this opera whether a script exists, and that decides whether the social map is
	/// built at all. Update advances it at a throttled rate, and IsOperaRun checks it before any
	/// social camera change.
	/// </summary>
	private CSocialOpera m_opera = new CSocialOpera();
	/// <summary>
	/// Polled from Update at most once per half-second interval.
	/// </summary>
	private CSocialStageCitySelectChecker m_citySelectChecker = new CSocialStageCitySelectChecker();
	/// <summary>
	/// Gets m_tourContainer in CreateTour. OnWorldTourUpdateHandler refreshes it, and
	/// CheckTooFarTour passes the distance check through to it.
	/// </summary>
	private CSocialStageTour m_tour = new CSocialStageTour();
	/// <summary>
	/// Gets m_familyTowerContainer in CreateFamilyTower. It also answers tower positions and owner
	/// changes on map type 4.
	/// </summary>
	private CSocialStageFamilyTower m_familyTower = new CSocialStageFamilyTower();
	/// <summary>
	/// Gets m_portalContainer in CreatePortal. It is built right away with the controlled role, not
	/// in the delayed pass.
	/// </summary>
	private CSocialStagePortal m_portal = new CSocialStagePortal();
	private CSocialStageTreasure m_treasure = new CSocialStageTreasure();
	/// <summary>
	/// Gets m_soundContainer in CreateSound. It is muted and restored when the city main panel
	/// opens and closes on map type 1.
	/// </summary>
	private CSocialStageSound m_sound = new CSocialStageSound();
	/// <summary>
	/// Defaults to 1.0 and is replaced in Init when scene config exists. Config stores thousandths,
	/// so nMoveSpeed 1500 gives 1.5.
	/// </summary>
	private float m_sceneMoveSpeed = 1.0f;

	/// <summary>
	/// Also serves as the built-once flag: InitSocialStage creates the whole container tree only
	/// while this is null.
	/// </summary>
	private GameObject m_socialContainer; // container for all social stage object

	private GameObject m_roleContainer; // container for all roles
	private GameObject m_monsterContainer; // container for all monster
	private GameObject m_tourContainer; // container for guide
	private GameObject m_portalContainer; // container for portal
	private GameObject m_treasureContainer; // container for all treasure
	private GameObject m_taskContainer; // container for all task object
	private GameObject m_campaignContainer; // container for campaign object
	private GameObject m_familyTowerContainer; // container for family tower object
	private GameObject m_soundContainer; // container for all sound object
	private GameObject m_lightEffectContainer; // container for light effect object

	/// <summary>
	/// Same built-once role as m_socialContainer, but for the opera tree created in InitOperaStage.
	/// </summary>
	private GameObject m_operaContainer; // container for opera stage object
	private GameObject m_operaRoleContainer; // container for opera role object
	private GameObject m_operaSkillContainer; // container for opera skill object
	private GameObject m_operaEventContainer; // container for opera event object
	/// <summary>
	/// Changed only in SetOperaRun, which fires the run and end events only when the value actually
	/// flips.
	/// </summary>
	private bool m_operaRunning = false; // opera is running

	/// <summary>
	/// Each boss reference is kept so its Clear method can destroy the old object before a new one
	/// is built. The code holds at most one of each kind at a time.
	/// </summary>
	private CSocialWorldBossObject m_worldBossObject = null; // object for world boss
	private CSocialFamilyBossObject m_familyBossObject = null; // object for family boss
	private CSocialFamilyResBossObject m_familyResBossObject = null; // object for family resource boss
	/// <summary>
	/// The single current task object. CreateTaskObject replaces it, and RemoveTaskObject clears it
	/// only when the task ID matches.
	/// </summary>
	private CSocialTaskObject m_taskObject = null; // object for task

	/// <summary>
	/// Keyed by player ID and holding the controlled role as well as others. Its Count, not
	/// m_currentRoleAmount, is checked against the role creation limit.
	/// </summary>
	private Dictionary<long, CSocialRole> m_roleList = new Dictionary<long, CSocialRole>(); // role object list
	/// <summary>
	/// Keyed by monster ID. GetActivityMonster, creation and removal all use the same int ID.
	/// </summary>
	private Dictionary<int, CSocialActivityMonster> m_activityMonsterList = new Dictionary<int, CSocialActivityMonster>(); // activity monster object list

	/// <summary>
	/// Incremented in CreateRole and decremented in DestroyRole, with a guard that keeps it from
	/// dropping below zero.
	/// </summary>
	private int m_currentRoleAmount = 0; // current amount for role
	private CSocialCamera m_camera;

	/// <summary>
	/// Records whether the left-button press began off the UI, so Update can tell a click from a
	/// drag on release.
	/// </summary>
	private bool m_movePressDown = false;
	private Vector3 m_movePressPosition = Vector3.zero;
	/// <summary>
	/// Timestamp for the half-second city-select check in Update.
	/// </summary>
	private float m_lastUpdateTime = 0;
	/// <summary>
	/// Timestamp for the throttled opera update in Update.
	/// </summary>
	private float m_lastOperUpdateTime = 0;
	
	/// <summary>
	/// FIFO queue of player IDs waiting to be created. AddRoleToCreateList keeps each ID in it at
	/// most once, moving a repeated ID to the back.
	/// </summary>
	private List<long> m_roleCreateList = new List<long>(); // list for role need to create

	/// <summary>
	/// Shared throttle for CheckRoleCreate, so one queued role is created per
	/// SOCIAL_CREATE_ROLE_DELAY_TIME.
	/// </summary>
	private float m_lastCreateRoleUpdateTime = 0; // last create role time
	/// <summary>
	/// FIFO queue of monster IDs, deduplicated the same way as the role queue.
	/// </summary>
	private List<int> m_activityMonsterCreateList = new List<int>(); // list for activity monster need to create
	private float m_lastCreateActivityMonsterUpdateTime = 0; // last create activity monster time
	
	/// <summary>
	/// Found by tag in Init; it may be null. UpdateStageEffect switches it on or off by the
	/// graphics definition setting.
	/// </summary>
	private GameObject m_stageEffect;

	// for family fire
	private GameObject m_familyStageFireEffect;

	// for family boss
	private GameObject m_familyStageBossEffect;

	/// <summary>
	/// Opera roles made by ActionCreateOperaRole. Lookups scan the list for the first roleID match.
	/// </summary>
	private List<COperaSocialRole> m_operaRoleList = new List<COperaSocialRole>(); // opera role list

	/// <summary>
	/// Set in Awake; the most recently woken instance wins. It reads null before any instance has
	/// woken.
	/// </summary>
	private static CSocialStage _singleton = null;
	public static CSocialStage singleton
	{
		get
		{
			return _singleton;
		}
	}

	/// <summary>
	/// InitOperaStage runs first so the opera containers exist before RunOpera can create roles,
	/// effects or events in them. The social map is built only when there is no opera.
	/// </summary>
	private void Create()
	{
		// opera stage
		InitOperaStage();
		m_opera.Init();
		if (m_opera.HaveOpera())
		{
			m_opera.RunOpera();
		}
		else
		{
			// social stage
			InitSocialStage();
		}
	}

	//-----------------------------------------------------------------
	private void InitSocialStage()
	{
		// On a repeat call the existing containers are reused, while the creation steps below
		// still run again.
		if (m_socialContainer == null)
		{
			m_socialContainer = new GameObject();
			m_socialContainer.name = "socialContainer";
			// Every container sits under this stage's transform, so destroying the stage also
			// destroys all spawned objects.
			m_socialContainer.transform.parent = transform;
			m_socialContainer.SetActive(true);

			m_roleContainer = new GameObject();
			m_roleContainer.name = "roleContainer";
			m_roleContainer.transform.parent = m_socialContainer.transform;

			m_monsterContainer = new GameObject();
			m_monsterContainer.name = "monsterContainer";
			m_monsterContainer.transform.parent = m_socialContainer.transform;

			m_tourContainer = new GameObject();
			m_tourContainer.name = "tourContainer";
			m_tourContainer.transform.parent = m_socialContainer.transform;

			m_portalContainer = new GameObject();
			m_portalContainer.name = "portalContainer";
			m_portalContainer.transform.parent = m_socialContainer.transform;

			m_treasureContainer = new GameObject();
			m_treasureContainer.name = "treasureContainer";
			m_treasureContainer.transform.parent = m_socialContainer.transform;

			m_taskContainer = new GameObject();
			m_taskContainer.name = "taskContainer";
			m_taskContainer.transform.parent = m_socialContainer.transform;

			m_campaignContainer = new GameObject();
			m_campaignContainer.name = "campaignContainer";
			m_campaignContainer.transform.parent = m_socialContainer.transform;

			m_familyTowerContainer = new GameObject();
			m_familyTowerContainer.name = "familyTowerContainer";
			m_familyTowerContainer.transform.parent = m_socialContainer.transform;

			m_soundContainer = new GameObject();
			m_soundContainer.name = "soundContainer";
			m_soundContainer.transform.parent = m_socialContainer.transform;

			m_lightEffectContainer = new GameObject();
			m_lightEffectContainer.name = "lightEffectContainer";
			m_lightEffectContainer.transform.parent = m_socialContainer.transform;
		}

		// sound object
		CreateSound();

		// control role
		CreateSelfRole();

		// portal
		CreatePortal();

		// other object
		m_bCreateDelayedObj = false;
		// Order matters here. Sound, the controlled role (which also sets the camera target) and
		// the portal are built at once. The flag is then cleared so the delayed pass can run for
		// this initialisation; if the HUD mode blocks it now, OnSceneHUDModelChange retries it
		// later.
		CheckDelayedObjCreate();
	}

	//-----------------------------------------------------------------
	private void InitOperaStage()
	{
		// Creates the opera tree once and reuses it afterwards. Its role, skill and event
		// containers receive the objects built by the opera Action methods.
		if (m_operaContainer == null)
		{
			m_operaContainer = new GameObject();
			m_operaContainer.name = "operaContainer";
			m_operaContainer.transform.parent = transform;

			m_operaRoleContainer = new GameObject();
			m_operaRoleContainer.name = "roleContainer";
			m_operaRoleContainer.transform.parent = m_operaContainer.transform;

			m_operaSkillContainer = new GameObject();
			m_operaSkillContainer.name = "skillContainer";
			m_operaSkillContainer.transform.parent = m_operaContainer.transform;

			m_operaEventContainer = new GameObject();
			m_operaEventContainer.name = "eventContainer";
			m_operaEventContainer.transform.parent = m_operaContainer.transform;
		}
	}

	/// <summary>
	/// Set to true after the delayed pass finishes. Later HUD-change events then do nothing, so
	/// objects are not created twice.
	/// </summary>
	private bool m_bCreateDelayedObj = false;

	//-----------------------------------------------------------------
	private void CheckDelayedObjCreate()
	{
		// Already done; repeat calls return at once.
		if (m_bCreateDelayedObj)
			return;

		// Waits while in the world scene with a HUD mode other than the world model. Outside the
		// world scene the pass runs at once.
		if (CSceneManager.singleton.IsInWorldScene() && CSceneManager.singleton.IsHUDModelWorld() == false)
			return;

		// other role
		CreateOtherRole();

		// activity monster
		CreateSelfActivityMonster();

		// tour
		CreateTour();

		// family
		CreateFamilyTower();

		// treasure
		CreateTreasure();

		// for world boss
		CheckCreateWorldBoss();

		// for family boss
		CheckCreateFamilyBoss();

		// for family resource boss
		CheckCreateFamilyResBoss();

		// Set only after every step above has run, so an early return at the HUD check leaves the
		// pass pending.
		m_bCreateDelayedObj = true;
	}

	//-----------------------------------------------------------------
	private void CheckRoleCreate()
	{
		// Dequeues at most one role per call, and only once the delay has passed since the last
		// dequeue. For example, with a 0.2 s delay, ten queued players appear over roughly two
		// seconds of Update calls.
		if (m_roleCreateList.Count > 0 && Time.time - m_lastCreateRoleUpdateTime > CStageDefine.SOCIAL_CREATE_ROLE_DELAY_TIME)
		{
			// The timestamp moves even when the lookup below fails, so a stale ID still uses up
			// one interval.
			m_lastCreateRoleUpdateTime = Time.time;

			// create role object
			CMapPlayerUnitData mapPlayerUnitData = CData.social.GetMapPlayerByID(CData.social.GetCurrentMapID(), m_roleCreateList[0]);
			if (mapPlayerUnitData != null)
			{
				CSocialRole roleObj = GetRole(mapPlayerUnitData.nPlayerID);
				if (roleObj == null)
				{
					// After this call the player's map entry is deleted whether or not CreateRole
					// built anything. CreateRole can return early because of an opera, the newbie
					// guide or the role limit.
					CreateRole(mapPlayerUnitData);

					// remove from map player database
					CData.social.DelMapPlayerList(CData.social.GetCurrentMapID(), mapPlayerUnitData.nPlayerID);
				}
			}

			// The head is removed in every case, so an ID that can't be created does not block the
			// queue.
			m_roleCreateList.RemoveAt(0);
		}
	}

	//-----------------------------------------------------------------
	private void CheckActivityMonsterCreate()
	{
		// Uses the same delay constant as role creation, one monster per interval.
		if (m_activityMonsterCreateList.Count > 0 && Time.time - m_lastCreateActivityMonsterUpdateTime > CStageDefine.SOCIAL_CREATE_ROLE_DELAY_TIME)
		{
			m_lastCreateActivityMonsterUpdateTime = Time.time;

			// create role object
			CWorldMonsterUnitData mapPlayerUnitData = CData.worldMonster.GetMonsterByID(m_activityMonsterCreateList[0]);
			if (mapPlayerUnitData != null)
			{
				// Skips IDs that already have an object, so a queued ID that was created another
				// way is not built twice.
				CSocialActivityMonster activityMonsterObj = GetActivityMonster(m_activityMonsterCreateList[0]);
				if (activityMonsterObj == null)
				{
					CreateActivityMonster(mapPlayerUnitData);
				}
			}

			// The head is removed even when the monster data is missing, so a bad entry does not
			// block the queue.
			m_activityMonsterCreateList.RemoveAt(0);
		}
	}

	//-----------------------------------------------------------------
	private void CheckRoleLeave(long roleID)
	{
		// remove from create list
		RemoveRoleInCreateList(roleID);
	}

	//-----------------------------------------------------------------
	private void CreateRole(CMapPlayerUnitData unit)
	{
		if (unit == null)
		{
			return;
		}

		// While an opera exists no social roles are created, including the player's own role.
		if (m_opera != null && m_opera.HaveOpera())
		{
			return;
		}

		// 新手引导中。非自己的角色先屏蔽
		if(CNewbieGuideManager.singleton.IsInNewbieGuideEvent() && unit.nPlayerID != CData.playerInfo.nAccountID)
		{
			return;
		}

		// A player who already has an object is ignored. This also covers duplicate enter events.
		if (m_roleList.ContainsKey(unit.nPlayerID))
		{
			return;
		}

		// Other players are created only while the role count is below the configured limit; the
		// player's own account bypasses the limit. For example, with a limit of 30 and 30 roles
		// present, a new stranger is skipped and the own role still appears.
		if (m_roleList.Count < CConfig.Config.socialRoleCreateAmountLimit || unit.nPlayerID == CData.playerInfo.nAccountID)
		{
			// No container exists before InitSocialStage, so roles queued before then produce
			// nothing.
			if (m_roleContainer != null)
			{
				// create role object
				int layerID = -1; // dynamic change
				GameObject gameObj = new GameObject();
				gameObj.name = "Role" + unit.nPlayerID.ToString();
				gameObj.transform.parent = m_roleContainer.transform;
				// Positions arrive in thousandths of a unit: nPosX 12500 becomes x 12.5.
				gameObj.transform.localPosition = new Vector3(unit.nPosX * 0.001f, unit.nPosY * 0.001f, unit.nPosZ * 0.001f);
				gameObj.transform.localScale = Vector3.one;
				// usDirection is used directly as the yaw in degrees around Y.
				gameObj.transform.localEulerAngles = new Vector3(0, unit.usDirection, 0);

				CSocialRole roleObj = gameObj.AddComponent<CSocialRole>();
				
				// collider
				Object sentryObj = CModelManager.singleton.GetRoleColliderModel();
				// The collider prefab is optional. Without it the role has no click collider but
				// is otherwise complete.
				if (sentryObj != null)
				{
					GameObject obj = (GameObject)Instantiate(sentryObj, Vector3.zero, Quaternion.identity);
					obj.transform.parent = gameObj.transform;
					// The collider child is raised and scaled by the stage constants.
					// CSocialRoleCollider keeps a back reference so the collider can reach its
					// role.
					obj.transform.localPosition = new Vector3(0, CStageDefine.ROLE_COLLIDER_UP_MOVE, 0);
					obj.transform.localScale = new Vector3(CStageDefine.ROLE_COLLIDER_SIZE, CStageDefine.ROLE_COLLIDER_HIGH, CStageDefine.ROLE_COLLIDER_SIZE);
					obj.name = "collider";
					CSocialRoleCollider roleObjCollider = obj.AddComponent<CSocialRoleCollider>();
					roleObjCollider.socialRole = roleObj;
				}
				
				roleObj.layerID = layerID;
				roleObj.roleID = unit.nPlayerID;
				roleObj.roleName = unit.strPlayerName;
				roleObj.status = unit.ucStatus;
				roleObj.roleTypeID = unit.nGeneralsTypeID;
				roleObj.roleSkinID = unit.nGeneralsSkinID;
				roleObj.vipLevel = unit.nVipLev;
				roleObj.lev = unit.nUserLev;
				roleObj.title = unit.nTitle;
				roleObj.mountID = unit.nMountID;
				roleObj.coprsID = unit.nCorpsID; 
				roleObj.corpsName = unit.strCorpName;
				
				// The role is registered by ID before Init and before its model loads, so GetRole
				// finds it while the visual is still loading.
				m_roleList.Add(roleObj.roleID, roleObj);
				// Init runs after every field above is assigned. The visual ID passed to the
				// loader is read from the role after Init.
				roleObj.Init();
				
				// load visual model
				gameObj.AddComponent<CStageRoleModelLoader>().Create(roleObj.roleVisualID, CModelManager.LOW_QUALITY, layerID, false, true, roleObj);

				// 骑战
				if (roleObj.mountID > 0)
				{
					// A mount loader is added only for a positive mount ID; zero or negative means
					// no mount.
					gameObj.AddComponent<CStageMountModelLoader>().Create(roleObj.mountID, CModelManager.LOW_QUALITY, layerID);
				}
				
				// The player's own role becomes the static controlRole, which all movement, click
				// and distance logic reads, and the camera follows it.
				if (unit.nPlayerID == CData.playerInfo.nAccountID)
				{
					CSocialRole.controlRole = roleObj;
					// camera
					SetCameraTarget(CSocialRole.controlRole.gameObject);
				}
				
				m_currentRoleAmount += 1;

				// Listeners receive the new role's ID as the single argument.
				EventDispatcher.GameWorld.DispatchEvent("strSocialRoleCreate", new object[] { roleObj.roleID });
			}
		}
	}

	//-----------------------------------------------------------------
	private void DestroyRole(long roleID)
	{
		// for role leave
		CheckRoleLeave(roleID);

		// DestroyRole clears the role from the pending queue first. Destruction, the counter
		// change and the destroy event happen only when the ID is present, so unknown IDs cause no
		// event.
		if (m_roleList.ContainsKey(roleID))
		{
			m_roleList[roleID].DestroySelf();
			m_roleList.Remove(roleID);

			// The counter stops at zero, so it cannot go negative if the counts ever drift apart.
			if (m_currentRoleAmount > 0)
			{
				m_currentRoleAmount -= 1;
			}

			EventDispatcher.GameWorld.DispatchEvent("strSocialRoleDestroy", new object[] { roleID });
		}
	}

	//-----------------------------------------------------------------
	private void CreateActivityMonster(CWorldMonsterUnitData unit)
	{
		// Uses the same guards as CreateRole, except that during the newbie guide every monster is
		// blocked, with no exemption.
		if (unit == null)
		{
			return;
		}

		if (m_opera != null && m_opera.HaveOpera())
		{
			return;
		}

        // 新手引导中，先屏蔽
        if (CNewbieGuideManager.singleton.IsInNewbieGuideEvent())
        {
            return;
        }

		// One object per monster ID; a repeat create request is ignored.
		if (m_activityMonsterList.ContainsKey(unit.nID))
		{
			return;
		}

		if (m_monsterContainer != null)
		{
			// A monster whose visual model ID has no StageObjectVisual config is skipped silently.
			// Its queue entry has already been consumed by the caller.
			CStageObjectVisualUnitConfig objectVisualUnit = CConfig.StageObjectVisual.GetData(unit.nVisualModelID);
			if (objectVisualUnit != null)
			{
				// create role object
				int layerID = -1; // dynamic change
				GameObject gameObj = new GameObject();
				gameObj.name = "ActivityMonster" + unit.nID.ToString();
				gameObj.transform.parent = m_monsterContainer.transform;
				gameObj.transform.localPosition = new Vector3(unit.nPosX * 0.001f, unit.nPosY * 0.001f, unit.nPosZ * 0.001f);
				gameObj.transform.localScale = Vector3.one;
				// Monsters get no spawn rotation, unlike roles, which use the direction from their
				// data.
				gameObj.transform.localEulerAngles = new Vector3(0, 0, 0);

				CSocialActivityMonster roleObj = gameObj.AddComponent<CSocialActivityMonster>();

				// collider
				Object sentryObj = CModelManager.singleton.GetRoleColliderModel();
				if (sentryObj != null)
				{
					GameObject obj = (GameObject)Instantiate(sentryObj, Vector3.zero, Quaternion.identity);
					obj.transform.parent = gameObj.transform;
					obj.transform.localPosition = new Vector3(0, CStageDefine.ROLE_COLLIDER_UP_MOVE, 0);
					obj.transform.localScale = new Vector3(CStageDefine.ROLE_COLLIDER_SIZE, CStageDefine.ROLE_COLLIDER_HIGH, CStageDefine.ROLE_COLLIDER_SIZE);
					obj.name = "collider";
					CSocialActivityMonsterCollider roleObjCollider = obj.AddComponent<CSocialActivityMonsterCollider>();
					roleObjCollider.activityMonster = roleObj;
				}

				
				roleObj.roleID = unit.nID;
				roleObj.roleVisualID = objectVisualUnit.nModelID;
				roleObj.roleType = objectVisualUnit.nModeType;
				roleObj.lookRoleFlag = objectVisualUnit.lookRoleFlag;
				roleObj.roleAnimationFlag = objectVisualUnit.nRandomActionFlag;
				// The interval is stored in milliseconds: nIntervalTime 2500 becomes 2.5 seconds.
				roleObj.roleAnimationIntervalTime = objectVisualUnit.nIntervalTime * 0.001f;
				roleObj.status = unit.nStatus;
				// Up to three random idle animation names are collected, skipping empty config
				// strings.
				if (objectVisualUnit.strRandom1.Length > 0)
				{
					roleObj.animationList.Add(objectVisualUnit.strRandom1);
				}
				if (objectVisualUnit.strRandom2.Length > 0)
				{
					roleObj.animationList.Add(objectVisualUnit.strRandom2);
				}
				if (objectVisualUnit.strRandom3.Length > 0)
				{
					roleObj.animationList.Add(objectVisualUnit.strRandom3);
				}
				
				// Registered before Init, as with roles, so ID lookups succeed while the model is
				// still loading.
				m_activityMonsterList.Add(roleObj.roleID, roleObj);
				roleObj.Init();
				
				// load visual model
				gameObj.AddComponent<CStageRoleModelLoader>().Create(roleObj.roleVisualID, CModelManager.LOW_QUALITY, layerID, false, true, roleObj);

				// 光效
				GameObject lightEffectObj = new GameObject();
				// The light effect child is raised by nLightingEffectY thousandths above the
				// monster, for example 1800 becomes 1.8 units.
				lightEffectObj.name = "monsterLightEffect";
				lightEffectObj.transform.parent = gameObj.transform;
				lightEffectObj.transform.localPosition = new Vector3(0, objectVisualUnit.nLightingEffectY * 0.001f, 0);
				lightEffectObj.AddComponent<CStageLightingEffectLoader>().Create(objectVisualUnit.nLightingEffectID, 1.0f, 1.0f, layerID);

				// Listeners receive the monster ID.
				EventDispatcher.GameWorld.DispatchEvent("strSocialActivityMonsterCreate", new object[] { roleObj.roleID });
			}
		}
	}

	//-----------------------------------------------------------------
	private void CreateSelfRole()
	{
		// create role
		List<CMapPlayerUnitData> mapPlayerUnitList = CData.social.GetAllMapPlayerByMapID(CData.social.GetCurrentMapID());
		// Scans the current map's players for the own account and creates only the first match. If
		// the own account is absent, no controlled role exists and many actions do nothing.
		for (int i = 0; i < mapPlayerUnitList.Count; ++i)
		{
			if (mapPlayerUnitList[i].nPlayerID == CData.playerInfo.nAccountID)
			{
				CreateRole(mapPlayerUnitList[i]);
				
				break;
			}
		}
	}

	//-----------------------------------------------------------------
	private void CreateOtherRole()
	{
		// create other in create list
		List<CMapPlayerUnitData> allMapPlayerUnitList = CData.social.GetAllMapPlayerByMapID(CData.social.GetCurrentMapID());
		// Queues every other player on the map with no distance filter, unlike
		// CheckCreateStageRole, which queues only players near the controlled role.
		for (int i = 0; i < allMapPlayerUnitList.Count; ++i)
		{
			if (allMapPlayerUnitList[i].nPlayerID != CData.playerInfo.nAccountID)
			{
				AddRoleToCreateList(allMapPlayerUnitList[i].nPlayerID);
			}
		}
	}

	//-----------------------------------------------------------------
	private void CreateSelfActivityMonster()
	{
		// With the world-monster feature locked in config, nothing is queued.
		if (CConfig.FunOpen.IsLocked((int)FunOpenConst.WORLD_MONSTER))
		{
			return;
		}

		// Monsters are queued only on map type 1, and only while the world-monster state reads 1.
		int currentMapType = CData.social.GetCurrentMapType();

		// world
		if (currentMapType == 1)
		{
			int worldMonsterStatus = CData.worldMonster.GetActivifyState();

			// start
			if (worldMonsterStatus == 1)
			{
				List<CWorldMonsterUnitData> unitList = CData.worldMonster.GetAllActivifyMonster();
				for (int i = 0; i < unitList.Count; ++i)
				{
					AddActivityMonsterToCreateList(unitList[i].nID);
				}
			}
		}
	}

	//-----------------------------------------------------------------
	private void UpdateActivityMonsterStatus(int roleID)
	{
		// Same feature and map-type gates as creation, so status syncs for other maps are ignored.
		if (CConfig.FunOpen.IsLocked((int)FunOpenConst.WORLD_MONSTER))
		{
			return;
		}
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			CSocialActivityMonster roleObj = GetActivityMonster(roleID);
			CWorldMonsterUnitData unit = CData.worldMonster.GetMonsterByID(roleID);
			if (unit != null && roleObj != null)
			{
				// A fully initialised monster applies the new status through UpdateStatus.
				// Otherwise only the field is set, without calling UpdateStatus.
				if (roleObj.IsAllInitComplete())
				{
					roleObj.UpdateStatus(unit.nStatus);
				}
				else
				{
					roleObj.status = unit.nStatus;
				}
			}
		}
	}

	//-----------------------------------------------------------------
	private void RefreshActivityMonster()
	{
		// Clears before checking the lock, so a locked feature leaves no monsters.
		// ClearAllActivityMonster itself acts only on map type 1.
		ClearAllActivityMonster();

		if (CConfig.FunOpen.IsLocked((int)FunOpenConst.WORLD_MONSTER))
		{
			return;
		}

		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Re-queues every current monster. The queue's deduplication keeps IDs unique, and the
			// throttled Update rebuilds them one per interval.
			List<CWorldMonsterUnitData> allMonsterList = CData.worldMonster.GetAllActivifyMonster();
			for (int i = 0; i < allMonsterList.Count; ++i)
			{
				AddActivityMonsterToCreateList(allMonsterList[i].nID);
			}
		}
	}

	//-----------------------------------------------------------------
	private void CreateTour()
	{
		// Called from the delayed pass. The tour helper builds its objects under the given
		// container.
		m_tour.Init(m_tourContainer);
	}

	//-----------------------------------------------------------------
	private void CreateFamilyTower()
	{
		m_familyTower.Init(m_familyTowerContainer);
	}

	//-----------------------------------------------------------------
	private void CreatePortal()
	{
		// Called straight from InitSocialStage rather than from the delayed pass.
		m_portal.Init(m_portalContainer);
	}

	//-----------------------------------------------------------------
	private void CreateTreasure()
	{
		m_treasure.Init(m_treasureContainer);
	}

	//-----------------------------------------------------------------
	private void CreateTaskObject(long taskID, CTaskTemplateUnitConfig taskTemplateCfg)
	{
		// The visual model ID comes from nData4 for main-type tasks and from nData1 for all other
		// task types.
		int visualModelID = 0;

		if (taskTemplateCfg.nTaskType == CTaskTemplateConfig.TYPE_MAIN)
		{
			visualModelID = taskTemplateCfg.nData4;
		}
		else
		{
			visualModelID = taskTemplateCfg.nData1;
		}

		// If the visual config is missing nothing changes, and the current task object stays in
		// place.
		CStageObjectVisualUnitConfig objectVisualUnit = CConfig.StageObjectVisual.GetData(visualModelID);
		if (objectVisualUnit != null)
		{
			// Only one task object exists at a time, so the previous one is destroyed before the
			// new one is built.
			ClearTaskObject();

			GameObject gameObj = new GameObject();
			gameObj.name = "task" + taskID.ToString();
			// Needs m_taskContainer, so the social stage must have been initialised.
			gameObj.transform.parent = m_taskContainer.transform;
			gameObj.transform.localPosition = new Vector3(taskTemplateCfg.nPosX * 0.001f, taskTemplateCfg.nPosY * 0.001f, taskTemplateCfg.nPosZ * 0.001f);
			// Uniform scale in thousandths: nModelScale 1200 gives 1.2 on every axis.
			gameObj.transform.localScale = new Vector3(objectVisualUnit.nModelScale * 0.001f, objectVisualUnit.nModelScale * 0.001f, objectVisualUnit.nModelScale * 0.001f);
			gameObj.transform.localEulerAngles = Vector3.zero;

			m_taskObject = gameObj.AddComponent<CSocialTaskObject>();
			m_taskObject.taskID = taskID;

			m_taskObject.objectType = objectVisualUnit.nModeType;
			m_taskObject.objectName = taskTemplateCfg.strObjName;
			m_taskObject.lookRoleFlag = objectVisualUnit.lookRoleFlag;
			m_taskObject.roleAnimationFlag = objectVisualUnit.nRandomActionFlag;
			m_taskObject.roleAnimationIntervalTime = objectVisualUnit.nIntervalTime * 0.001f;
			if (objectVisualUnit.strRandom1.Length > 0)
			{
				m_taskObject.animationList.Add(objectVisualUnit.strRandom1);
			}
			if (objectVisualUnit.strRandom2.Length > 0)
			{
				m_taskObject.animationList.Add(objectVisualUnit.strRandom2);
			}
			if (objectVisualUnit.strRandom3.Length > 0)
			{
				m_taskObject.animationList.Add(objectVisualUnit.strRandom3);
			}
			m_taskObject.Init();
			
			// An object-mode visual uses the object loader. A role-mode visual gets a shadow plus
			// the role loader. Any other mode gets no model but still gets the light effect below.
			if (objectVisualUnit.nModeType == CStageDefine.STAGE_OBJECT_VISUAL_MODE_TYPE_OBJECT)
			{
				gameObj.AddComponent<CStageObjectModelLoader>().Create(objectVisualUnit.nModelID);
			}
			else if (objectVisualUnit.nModeType == CStageDefine.STAGE_OBJECT_VISUAL_MODE_TYPE_ROLE)
			{
				// shadow
				Object roleShadowObj = CModelManager.singleton.GetRoleShadow();
				if (roleShadowObj != null)
				{
					GameObject obj = (GameObject)Instantiate(roleShadowObj, Vector3.zero, Quaternion.identity);
					obj.name = "roleShadow";
					obj.transform.parent = gameObj.transform;
					// The shadow sits 0.01 above the base, just over the ground.
					obj.transform.localPosition = new Vector3(0.0f, 0.01f, 0.0f);
				}
				
				gameObj.AddComponent<CStageRoleModelLoader>().Create(objectVisualUnit.nModelID, CModelManager.LOW_QUALITY, -1, false, true, m_taskObject);
			}
			
			// 光效
			GameObject lightEffectObj = new GameObject();
			lightEffectObj.name = "taskLightEffect";
			lightEffectObj.transform.parent = gameObj.transform;
			lightEffectObj.transform.localPosition = new Vector3(0, objectVisualUnit.nLightingEffectY * 0.001f, 0);
			lightEffectObj.AddComponent<CStageLightingEffectLoader>().Create(objectVisualUnit.nLightingEffectID, 1.0f, 1.0f, -1);

			// Listeners receive the task ID after the object and its loaders are set up.
			EventDispatcher.GameWorld.DispatchEvent("strSocialTaskObjectCreate", new object[] { taskID });
		}
	}

	//-----------------------------------------------------------------
	private void RemoveTaskObject(long taskID)
	{
		// Only the object for this exact task is removed; cancelling or completing another task
		// leaves it alone.
		if (m_taskObject != null && m_taskObject.taskID == taskID)
		{
			m_taskObject.DestroySelf();
			m_taskObject = null;
		}
	}

	//-----------------------------------------------------------------
	private void ClearTaskObject()
	{
		// Clears whatever task object exists, whatever its task ID.
		if (m_taskObject != null)
		{
			m_taskObject.DestroySelf();
			m_taskObject = null;
		}
	}

	//-----------------------------------------------------------------
	private void CreateSound()
	{
		m_sound.Init(m_soundContainer);
	}

	//-----------------------------------------------------------------
	private void CheckCreateWorldBoss()
	{
		// The world boss appears only when the feature is unlocked, the map type is 1 and the boss
		// status reads 1. A different status does not clear an existing boss here; only the die
		// handler does that.
		if (CConfig.FunOpen.IsLocked((int)FunOpenConst.WORLD_BOSSS))
		{
			return;
		}
		
		// current map ID
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			int worldBossStatus = CData.duplicate.GetWorldBossStatus();
			if (worldBossStatus == 1)
			{
				// world boss
				Vector3 position = CData.duplicate.GetWorldBossPos();
				// The position is passed as is and converted from thousandths in
				// CreateWorldBossObject.
				CreateWorldBossObject(position.x, position.y, position.z, CData.duplicate.GetWorldBossDuplicateID());
			}
		}
	}

	//-----------------------------------------------------------------
	private void CreateWorldBossObject(float xPos, float yPos, float zPos, int duplicateID)
	{
		// A duplicate ID of zero or less means no boss, and nothing changes.
		if (duplicateID <= 0)
		{
			return;
		}
		
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Unlike the family bosses, there is no same-ID shortcut, so every start or status
			// event destroys and rebuilds the world boss.
			ClearWorldBossObject();

			// On top of the config lock checked by the caller, the player's own function-open
			// state must allow the world boss.
			if (CData.playerInfo.IsFunOpen(((int)FunOpenConst.WORLD_BOSSS)))
			{
				int visualScale = 0;
				int visualDirection = 0;
				int visualID = 0;
				int quality = 0;
				// The duplicate ID picks one of three configured boss setups. Any other ID leaves
				// scale, direction, model and quality at 0, and the object is still created with
				// those values.
				if (duplicateID == CConfig.Config.socialWorldBoss_1_DuplicateID)
				{
					visualScale = CConfig.Config.socialWorldBoss_1_Scale;
					visualDirection = CConfig.Config.socialWorldBoss_1_Direction;
					visualID = CConfig.Config.socialWorldBoss_1_Model;
					quality = CConfig.Config.socialWorldBoss_1_ModelQuality;
				}
				else if (duplicateID == CConfig.Config.socialWorldBoss_2_DuplicateID)
				{
					visualScale = CConfig.Config.socialWorldBoss_2_Scale;
					visualDirection = CConfig.Config.socialWorldBoss_2_Direction;
					visualID = CConfig.Config.socialWorldBoss_2_Model;
					quality = CConfig.Config.socialWorldBoss_2_ModelQuality;					
				}
				else if (duplicateID == CConfig.Config.socialWorldBoss_3_DuplicateID)
				{
					visualScale = CConfig.Config.socialWorldBoss_3_Scale;
					visualDirection = CConfig.Config.socialWorldBoss_3_Direction;
					visualID = CConfig.Config.socialWorldBoss_3_Model;
					quality = CConfig.Config.socialWorldBoss_3_ModelQuality;					
				}
				
				GameObject gameObj = new GameObject();
				gameObj.name = "worldBoss";
				gameObj.transform.parent = m_campaignContainer.transform;
				gameObj.transform.localPosition = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
				// Scale is in thousandths: 2000 doubles the model.
				gameObj.transform.localScale = new Vector3(visualScale * 0.001f, visualScale * 0.001f, visualScale * 0.001f);
				gameObj.transform.localEulerAngles = new Vector3(0, visualDirection, 0);
				
				// collider
				Object sentryObj = CModelManager.singleton.GetRoleColliderModel();
				if (sentryObj != null)
				{
					GameObject obj = (GameObject)Instantiate(sentryObj, Vector3.zero, Quaternion.identity);
					obj.transform.parent = gameObj.transform;
					obj.transform.localPosition = new Vector3(0, CStageDefine.ROLE_COLLIDER_UP_MOVE, 0);
					obj.transform.localScale = new Vector3(CStageDefine.ROLE_COLLIDER_SIZE, CStageDefine.ROLE_COLLIDER_HIGH, CStageDefine.ROLE_COLLIDER_SIZE);
					obj.name = "collider";
					CSocialWorldBossCollider roleObjCollider = obj.AddComponent<CSocialWorldBossCollider>();
				}
				
				// The boss component is stored before its model loader is added, so
				// GetWorldBossObject returns it while loading.
				m_worldBossObject = gameObj.AddComponent<CSocialWorldBossObject>();
				m_worldBossObject.roleVisualID = visualID;
				m_worldBossObject.Init();
				
				// Uses the configured quality rather than LOW_QUALITY, which is what ordinary
				// roles use.
				gameObj.AddComponent<CStageRoleModelLoader>().Create(visualID, quality, -1, false, true, m_worldBossObject);
			}
		}
	}

	//-----------------------------------------------------------------
	private void ClearWorldBossObject()
	{
		// Acts only on map type 1. On other maps the reference is kept.
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1 && m_worldBossObject != null)
		{
			m_worldBossObject.DestroySelf();
			m_worldBossObject = null;
		}
	}

	//-----------------------------------------------------------------
	private void CheckCreateFamilyBoss()
	{
		// The family boss exists only on map type 3. Status 1 creates it or keeps it, and any
		// other status removes it.
		if (CConfig.FunOpen.IsLocked((int)FunOpenConst.CORP_BOSS))
		{
			return;
		}

		// current map ID
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			int familyBossStatus = CData.duplicate.GetCorpBossStatus();
			if (familyBossStatus == 1)
			{
				// family boss
				Vector3 pos = CConfig.Config.vecCorpBossPosition;
				// The position comes from fixed config, not from duplicate data as with the world
				// boss.
				CreateFamilyBossObject(pos.x, pos.y, pos.z, CData.duplicate.GetCorpBossDuplicateID());
			}
			else
			{
				ClearFamilyBossObject();
			}
		}
	}

	void CreateFamilyBossObject(float xPos, float yPos, float zPos, int duplicateID)
	{
		// If a boss for the same duplicate already exists, it is kept, so repeated status events
		// don't rebuild it.
		if (m_familyBossObject != null && m_familyBossObject.duplicateID == duplicateID)
		{
			// same
			return;
		}

		if (duplicateID <= 0)
		{
			return;
		}
		
		// current map ID
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			ClearFamilyBossObject();

			// The scale, direction, model and quality are fixed config values, the same for every
			// duplicate ID.
			int visualScale = CConfig.Config.nCropBossScale;
			int visualDirection = CConfig.Config.nCropBossDirection;
			int visualID = CConfig.Config.nCropBossModel;
			int quality = CConfig.Config.nCropBossModelQuality;
			
			GameObject gameObj = new GameObject();
			gameObj.name = "familyBoss";
			gameObj.transform.parent = m_campaignContainer.transform;
			gameObj.transform.localPosition = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
			gameObj.transform.localScale = new Vector3(visualScale * 0.001f, visualScale * 0.001f, visualScale * 0.001f);
			gameObj.transform.localEulerAngles = new Vector3(0, visualDirection, 0);
			
			// collider
			Object sentryObj = CModelManager.singleton.GetRoleColliderModel();
			if (sentryObj != null)
			{
				GameObject obj = (GameObject)Instantiate(sentryObj, Vector3.zero, Quaternion.identity);
				obj.transform.parent = gameObj.transform;
				obj.transform.localPosition = new Vector3(0, CStageDefine.ROLE_COLLIDER_UP_MOVE, 0);
				obj.transform.localScale = new Vector3(CStageDefine.ROLE_COLLIDER_SIZE, CStageDefine.ROLE_COLLIDER_HIGH, CStageDefine.ROLE_COLLIDER_SIZE);
				obj.name = "collider";
				CSocialFamilyBossCollider roleObjCollider = obj.AddComponent<CSocialFamilyBossCollider>();
			}
			
			m_familyBossObject = gameObj.AddComponent<CSocialFamilyBossObject>();
			// The duplicate ID is stored so the same-ID check at the top can match later calls.
			m_familyBossObject.duplicateID = duplicateID;
			m_familyBossObject.roleVisualID = visualID;
			m_familyBossObject.Init();
			
			gameObj.AddComponent<CStageRoleModelLoader>().Create(visualID, quality, -1, false, true, m_familyBossObject);			
		}
	}

	//-----------------------------------------------------------------
	private void ClearFamilyBossObject()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3 && m_familyBossObject != null)
		{
			m_familyBossObject.DestroySelf();
			m_familyBossObject = null;
		}
	}

	//-----------------------------------------------------------------
	private void CheckCreateFamilyResBoss()
	{
		// The player's function-open state must allow the resource boss and the config must not
		// lock it. It then appears on map type 1 when status is 1 and is cleared otherwise.
		if (CData.playerInfo.IsFunOpen((int)FunOpenConst.CORP_RES_BOSS))
		{
			if (CConfig.FunOpen.IsLocked((int)FunOpenConst.CORP_RES_BOSS))
			{
				return;
			}
			
			// current map ID
			int currentMapType = CData.social.GetCurrentMapType();
			if (currentMapType == 1)
			{
				int familyResBossStatus = CData.corps.GetCorpResBossStatus();
				if (familyResBossStatus == 1)
				{
					// family resource boss
					Vector3 position = CData.corps.GetCorpResResBossPos();
					CreateFamilyResBossObject(position.x, position.y, position.z, CData.corps.GetCorpResBossDuplicateID());
				}
				else
				{
					ClearFamilyResBossObject();
				}
			}
		}
	}

	void CreateFamilyResBossObject(float xPos, float yPos, float zPos, int duplicateID)
	{
		// Same-duplicate shortcut as the family boss, so repeated status updates keep the existing
		// object.
		if (m_familyResBossObject != null && m_familyResBossObject.duplicateID == duplicateID)
		{
			// same
			return;
		}

		if (duplicateID <= 0)
		{
			return;
		}
		
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			ClearFamilyResBossObject();
			
			int visualScale = 0;
			int visualDirection = 0;
			int visualID = 0;
			int quality = 0;
			// Three configured setups, as with the world boss. An unmatched ID leaves every visual
			// value at 0.
			if (duplicateID == CConfig.Config.socialFamilyResBoss_1_DuplicateID)
			{
				visualScale = CConfig.Config.socialFamilyResBoss_1_Scale;
				visualDirection = CConfig.Config.socialFamilyResBoss_1_Direction;
				visualID = CConfig.Config.socialFamilyResBoss_1_Model;
				quality = CConfig.Config.socialFamilyResBoss_1_ModelQuality;
			}
			else if (duplicateID == CConfig.Config.socialFamilyResBoss_2_DuplicateID)
			{
				visualScale = CConfig.Config.socialFamilyResBoss_2_Scale;
				visualDirection = CConfig.Config.socialFamilyResBoss_2_Direction;
				visualID = CConfig.Config.socialFamilyResBoss_2_Model;
				quality = CConfig.Config.socialFamilyResBoss_2_ModelQuality;					
			}
			else if (duplicateID == CConfig.Config.socialFamilyResBoss_3_DuplicateID)
			{
				visualScale = CConfig.Config.socialFamilyResBoss_3_Scale;
				visualDirection = CConfig.Config.socialFamilyResBoss_3_Direction;
				visualID = CConfig.Config.socialFamilyResBoss_3_Model;
				quality = CConfig.Config.socialFamilyResBoss_3_ModelQuality;					
			}
			
			GameObject gameObj = new GameObject();
			gameObj.name = "familyResBoss";
			gameObj.transform.parent = m_campaignContainer.transform;
			gameObj.transform.localPosition = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
			gameObj.transform.localScale = new Vector3(visualScale * 0.001f, visualScale * 0.001f, visualScale * 0.001f);
			gameObj.transform.localEulerAngles = new Vector3(0, visualDirection, 0);

			// collider
			Object sentryObj = CModelManager.singleton.GetRoleColliderModel();
			if (sentryObj != null)
			{
				GameObject obj = (GameObject)Instantiate(sentryObj, Vector3.zero, Quaternion.identity);
				obj.transform.parent = gameObj.transform;
				obj.transform.localPosition = new Vector3(0, CStageDefine.ROLE_COLLIDER_UP_MOVE, 0);
				obj.transform.localScale = new Vector3(CStageDefine.ROLE_COLLIDER_SIZE, CStageDefine.ROLE_COLLIDER_HIGH, CStageDefine.ROLE_COLLIDER_SIZE);
				obj.name = "collider";
				CSocialFamilyResBossCollider roleObjCollider = obj.AddComponent<CSocialFamilyResBossCollider>();
			}
			
			m_familyResBossObject = gameObj.AddComponent<CSocialFamilyResBossObject>();
			m_familyResBossObject.duplicateID = duplicateID;
			m_familyResBossObject.roleVisualID = visualID;
			m_familyResBossObject.Init();
			
			gameObj.AddComponent<CStageRoleModelLoader>().Create(visualID, quality, -1, false, true, m_familyResBossObject);	
		}
	}

	//-----------------------------------------------------------------
	private void ClearFamilyResBossObject()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1 && m_familyResBossObject != null)
		{
			m_familyResBossObject.DestroySelf();
			m_familyResBossObject = null;
		}
	}

	//-----------------------------------------------------------------
	private void RemoveActivityMonster(int roleID)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Searches by the stored roleID rather than the key. The break straight after the
			// Remove is needed, because changing a Dictionary while a foreach is enumerating it
			// throws on the next step.
			foreach (KeyValuePair<int, CSocialActivityMonster> kvp in m_activityMonsterList)
			{
				if (kvp.Value != null && kvp.Value.roleID == roleID)
				{
					kvp.Value.DestroySelf();
					m_activityMonsterList.Remove(roleID);
					
					EventDispatcher.GameWorld.DispatchEvent("strSocialActivityMonsterDestroy", new object[] { roleID });
					
					break;
				}
			}
		}
	}

	//-----------------------------------------------------------------
	private void ClearAllActivityMonster()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Every monster is destroyed. The pending queue is cleared too, so IDs queued earlier
			// are not rebuilt after the event ends. Nothing happens outside map type 1.
			foreach (KeyValuePair<int, CSocialActivityMonster> kvp in m_activityMonsterList)
			{
				if (kvp.Value != null)
				{
					kvp.Value.DestroySelf();
				}
			}
			
			m_activityMonsterList.Clear();
			m_activityMonsterCreateList.Clear();
		}
	}

	//-----------------------------------------------------------------
	private void RoleMoveControl()
	{
		// Runs for a tap (a short click) once the controlled role has fully initialised. It casts
		// a ray from the main camera through the mouse position.
		if (CSocialRole.controlRole != null && CSocialRole.controlRole.allInitComplete)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				// Only hits on the object named as ground move the role, and only while the role's
				// status is STAGE_ROLE_STATUS_NONE.
				if (hit.transform.name == CSocialCamera.CAMERA_RAY_CAST_HIT_GROUND)
				{
					if (CSocialRole.controlRole.status == CStageDefine.STAGE_ROLE_STATUS_NONE)
					{
						int currentMapType = CData.social.GetCurrentMapType();
						if (currentMapType == 1)
						{
							// in city range
							int cityID = CConfig.CityType.InCityRange(hit.point);
							// On map type 1, a hit inside a configured city range (InCityRange
							// gives -1 for none) routes the role to that city instead of the exact
							// point.
							if(cityID != -1)
							{
								ControlRoleMoveToCity(cityID);
							}
							else
							{
								Vector3 toVec = new Vector3(hit.point.x, hit.point.y, hit.point.z);
								CSocialRole.controlRole.MoveTo(toVec);
							}
						}
						else if (currentMapType == 2 ||
						         currentMapType == 3 ||
						         currentMapType == 4)
						{
							// Map types 2, 3 and 4 move straight to the hit point. Other map types
							// ignore ground taps.
							Vector3 toVec = new Vector3(hit.point.x, hit.point.y, hit.point.z);
							CSocialRole.controlRole.MoveTo(toVec);
						}
					}
				}
				else if (hit.transform.name == CSocialCamera.CAMERA_RAY_CAST_HIT_OUTSIDE)
				{
					// move outside range
					EventDispatcher.GameWorld.DispatchEvent("strSocialMoveUnreachable", new object[] { });
				}
			}
		}
	}
	//-----------------------------------------------------------------
	private void OnRefreshRoleRankEffect()
	{
		// Tells every live role to refresh its rank effect. It is called after a world tour data
		// update.
		foreach (KeyValuePair<long, CSocialRole> kvp in m_roleList)
		{
			if (kvp.Value != null)
			{
				kvp.Value.UpdateRankEffect();
			}
		}
	}

	//-----------------------------------------------------------------
	private object OnRoleEnterHandler(params object[] objs)
	{
		// Argument 0 is the player ID as a long. The own role is ignored, and other players join
		// the creation queue rather than being created at once.
		long ID = EventDispatcher.GetParamValue<long>(0, objs);
		
		if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == ID)
		{
			return null;
		}

		AddRoleToCreateList(ID);
		
		return null;
	}

	//-----------------------------------------------------------------
	private object OnRoleLeaveHandler(params object[] objs)
	{
		long ID = EventDispatcher.GetParamValue<long>(0, objs);
		
		if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == ID)
		{
			return null;
		}
		
		// The own role is never destroyed by a leave event. Others go through DestroyRole, which
		// also drops any pending queue entry.
		DestroyRole(ID);
		
		return null;
	}

	//-----------------------------------------------------------------
	private object OnRoleMoveHandler(params object[] objs)
	{
		long ID = EventDispatcher.GetParamValue<long>(0, objs);
		// Arguments 1 to 3 are integer coordinates in thousandths. For example, 15000, 0, -4000
		// becomes (15, 0, -4).
		int xPos = EventDispatcher.GetParamValue<int>(1, objs);
		int yPos = EventDispatcher.GetParamValue<int>(2, objs);
		int zPos = EventDispatcher.GetParamValue<int>(3, objs);
		int polling = EventDispatcher.GetParamValue<int>(4, objs);
		
		if (CSocialRole.controlRole != null && CSocialRole.controlRole.roleID == ID)
		{
			return null;
		}
		
		// move to point
		CSocialRole roleObj = GetRole(ID);
		// Only roles that already have an object move. A player still waiting in the queue is
		// unaffected.
		if (roleObj != null)
		{
			roleObj.MoveTo(new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f));
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	private object OnGraphicQualitySettingHandler(params object[] objs)
	{
		// Re-applies the stage effect visibility when the graphics definition setting changes.
		UpdateStageEffect();
		
		return null;
	}

	//-----------------------------------------------------------------
	private object OnWorldTourUpdateHandler(params object[] objs)
	{
		m_tour.UpdateTour();

		OnRefreshRoleRankEffect();
		
		return null;
	}

	//-----------------------------------------------------------------
	private object OnSceneHUDModelChange(params object[] objs)
	{
		// Retries the delayed creation pass after a HUD mode change. Once the pass has finished
		// this does nothing.
		CheckDelayedObjCreate();

		return null;
	}

	//-----------------------------------------------------------------
	public override void SetControlMove(float posX, float posY)
	{
		if (CSocialRole.controlRole != null && CSocialRole.controlRole.allInitComplete)
		{
			// A joystick dead zone of 0.1 on either axis. For example, (0.05, 0.08) stops the role
			// and (0.2, 0) moves it. Movement is refused on the default world map unless the HUD
			// type is the world type.
			if (Mathf.Abs(posX) >= 0.1f || Mathf.Abs(posY) >= 0.1f)
			{
				// 非世界地图，禁止摇杆
				if (CData.social.GetCurrentMapID() == CSocialData.DEFAULT_WORLD_MAP_ID && CSceneManager.singleton.GetHUDModelType() != CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
				{
					return;
				}

				CSocialRole.controlRole.SetControlMove(posX, posY);
			}
			else
			{
				CSocialRole.controlRole.SetControlMoveStop();
			}
		}
	}

	//-----------------------------------------------------------------
	public object OnTaskMoveHandler(params object[] objs)
	{
		// Needs the controlled role. An unknown task or template leaves everything unchanged.
		if (CSocialRole.controlRole != null)
		{
			long taskID = EventDispatcher.GetParamValue<long>(0, objs);
			CTaskUnitData taskUnit = CData.taskData.GetTaskByID(taskID);
			if (taskUnit != null)
			{
				CTaskTemplateUnitConfig taskTemplateCfg = CConfig.Task.GetTaskByID(taskUnit.nTaskTemplateID);
				if (taskTemplateCfg != null)
				{
					// create task object
					CreateTaskObject(taskID, taskTemplateCfg);
					// After the task object is built, the role heads to a random point around it
					// rather than to its exact centre.
					if (m_taskObject != null)
					{
						// move
						CSocialRole.controlRole.TaskMoveTo(m_taskObject.GetRandomPosition());
					}
				}
			}
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnTaskRefreshHandler(params object[] objs)
	{
		// A task refresh removes the current task object whatever its task ID.
		ClearTaskObject();
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnTaskCancelHandler(params object[] objs)
	{
		long taskID = EventDispatcher.GetParamValue<long>(0, objs);
		
		// Removes the task object only if it belongs to the cancelled task.
		RemoveTaskObject(taskID);
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnTaskCompleteHandler(params object[] objs)
	{
		long taskID = EventDispatcher.GetParamValue<long>(0, objs);
		
		RemoveTaskObject(taskID);
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnControlRoleMoveToCityHandler(params object[] objs)
	{
		// Guards against an empty argument array, so a call with no city ID does nothing.
		if (objs.Length > 0) 
		{
			int cityID = EventDispatcher.GetParamValue<int>(0, objs);
			ControlRoleMoveToCity(cityID);
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnUpdateMapHandler(params object[] objs)
	{
		long roleID = EventDispatcher.GetParamValue<long>(0, objs);
		
		// Argument 0 is the player ID whose map data changed.
		UpdateMapRole(roleID);
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnWorldBossStartHandler(params object[] objs)
	{
		// Start and status-update events both go through CheckCreateWorldBoss, which rebuilds the
		// boss each time it finds status 1.
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			CheckCreateWorldBoss();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnWorldBossDieHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			ClearWorldBossObject();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnWorldBossUpdateStatusHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			CheckCreateWorldBoss();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyFireStartHandler(params object[] objs)
	{
		// Fire start and fire end do the same work. Both helpers read the current fire state from
		// data, so one path serves both.
		UpdateFamilyStageFireEffect();
		UpdateFamilyFireRoleEffect();

		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyFireOverHandler(params object[] objs)
	{
		UpdateFamilyStageFireEffect();
		UpdateFamilyFireRoleEffect();

		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyBossStartHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		// Re-checks the boss object and then syncs the stage boss effect, which reads the same
		// status.
		if (currentMapType == 3)
		{
			CheckCreateFamilyBoss();

			UpdateFamilyStageBossEffect();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyBossDieHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			ClearFamilyBossObject();

			UpdateFamilyStageBossEffect();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyBossUpdateStatusHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			CheckCreateFamilyBoss();

			UpdateFamilyStageBossEffect();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyResBossStartHandler(params object[] objs)
	{
		// Outside map type 1 the resource boss events are ignored.
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			CheckCreateFamilyResBoss();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyResBossDieHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			ClearFamilyResBossObject();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnFamilyResBossUpdateStatusHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			CheckCreateFamilyResBoss();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterStartHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Queues the monsters, so they appear over later frames rather than all at once.
			CreateSelfActivityMonster();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterOverHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Ends the event by destroying every monster and emptying the pending queue.
			ClearAllActivityMonster();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterUpdateHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Rebuilds the whole monster set from current data: clear, then queue again.
			RefreshActivityMonster();
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterDestroyHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Argument 0 is the monster's int ID.
			int ID = EventDispatcher.GetParamValue<int>(0, objs);
			RemoveActivityMonster(ID);
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterStatusSyncHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			int roleID = EventDispatcher.GetParamValue<int>(0, objs);
			UpdateActivityMonsterStatus(roleID);
		}
		
		return null;		
	}

	//-----------------------------------------------------------------
	public object OnActivityMonsterMoveToHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			int roleID = EventDispatcher.GetParamValue<int>(0, objs);
			CSocialActivityMonster roleObj = GetActivityMonster(roleID);
			if (CSocialRole.controlRole != null && roleObj != null)
			{
				// Marks the target monster first, then sends the controlled role to a random point
				// near it.
				roleObj.SetRoleOut();
				
				CSocialRole.controlRole.ActivityMonsterMoveTo(roleObj.GetRandomPosition());
			}
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnFamilyTowerOwnerChangeHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 4)
		{
			// Argument 0 is the tower ID and argument 1 the new owner's faction ID as a long. They
			// are applied only on map type 4.
			int ID = EventDispatcher.GetParamValue<int>(0, objs);
			long factionID = EventDispatcher.GetParamValue<long>(1, objs);

			m_familyTower.SetTowerOwnerChange(ID, factionID);
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnMineDigStartHandler(params object[] objs)
	{
		// Argument 0 is a visual ID handed to the controlled role for the digging state.
		int roleVisual = EventDispatcher.GetParamValue<int>(0, objs);

		if (CSocialRole.controlRole != null)
		{
			CSocialRole.controlRole.SetStartMineDig(roleVisual);
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnMineDigStopHandler(params object[] objs)
	{
		if (CSocialRole.controlRole != null)
		{
			CSocialRole.controlRole.SetStopMineDig();
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnOpenUIHandler(params object[] objs)
	{
		// Only the city main panel matters here: opening it on map type 1 mutes the map sound, and
		// other UI IDs are ignored.
		int uiID = EventDispatcher.GetParamValue<int>(0, objs);
		
		switch (uiID)
		{
			case CUIIDDefine.UI_CITY_MAIN_PANEL:
			{
				int currentMapType = CData.social.GetCurrentMapType();
				if (currentMapType == 1)
				{
					m_sound.SetSound(false);
				}

                break;
			}
		}

		return null;
	}

	//-----------------------------------------------------------------
	public object OnCloseUIHandler(params object[] objs)
	{
		// Closing the city main panel on map type 1 turns the map sound back on.
		int uiID = EventDispatcher.GetParamValue<int>(0, objs);
		
		switch (uiID) // close ui form
		{
			case CUIIDDefine.UI_CITY_MAIN_PANEL:
			{
				int currentMapType = CData.social.GetCurrentMapType();
				if (currentMapType == 1)
				{
					m_sound.SetSound(true);
				}

                break;
			}
		}
		
		return null;
	}

	//-----------------------------------------------------------------
	public object OnSoundSettingChangeHandler(params object[] objs)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Re-applies sound with no argument after a settings change, on map type 1 only.
			m_sound.SetSound();
		}

		return null;
	}

	//-----------------------------------------------------------------
	public void CreateLightingEffect(int lightingEffectID, Vector3 pos, Quaternion rotation, Transform parent = null, float delayDestroyTime = 0.1f)
	{
		// An effect ID of zero or less creates nothing. Without a parent the effect goes under
		// m_lightEffectContainer, and position and rotation are set in world space.
		if (lightingEffectID > 0)
		{
			if (parent == null)
			{
				parent = m_lightEffectContainer.transform;
			}

			GameObject effectObj = new GameObject();
			effectObj.name = "effect";
			effectObj.transform.parent = parent;
			effectObj.transform.position = pos;
			effectObj.transform.rotation = rotation;
			
			// A configured effect time replaces the argument and is given in milliseconds: nTime
			// 1500 becomes 1.5 s.
			CEffectTimeUnitConfig effectTimeCfg = CConfig.EffectTime.GetData(lightingEffectID);
			if (effectTimeCfg != null)
			{
				delayDestroyTime = effectTimeCfg.nTime * 0.001f;
			}
			// With a final delay of zero or less no destroy component is added, so the effect
			// object stays until its parent is destroyed.
			if (delayDestroyTime > 0)
			{
				CSocialLightingEffect socialLightingEffect = effectObj.AddComponent<CSocialLightingEffect>();
				socialLightingEffect.DelayDestroy(delayDestroyTime);
			}
			
			effectObj.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, 1.0f, 1.0f, -1);
		}
	}

	//-----------------------------------------------------------------
	public void ControlRoleMoveToCity(int cityID)
	{
		// An unknown city ID does nothing. CSocialRole.controlRole must be set before this is
		// called.
		CCityTypeUnitConfig cityCfg = CConfig.CityType.GetCityByID(cityID);
		if (cityCfg != null)
		{
			// Each horizontal axis gets a random offset from about -D to +D around the city
			// centre, where D is SOCIAL_TASK_POSTION_RANDOM_DISTANCE. This spreads arrival points.
			float xRandom = UnityEngine.Random.Range(0, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
			float zRandom = UnityEngine.Random.Range(0, CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE * 2) - CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE;
			Vector3 toVec = new Vector3(cityCfg.nPosX * 0.001f + xRandom, cityCfg.nPosY * 0.001f, cityCfg.nPosZ * 0.001f + zRandom);
			// Distance is compared on the horizontal plane, because the target is given the role's
			// own height, and it is measured from the randomised point. A city radius of 5000
			// means within 5 units: the role stops and the city menu opens; otherwise it walks
			// there.
			if (Vector3.Distance(new Vector3(toVec.x, CSocialRole.controlRole.transform.position.y, toVec.z), CSocialRole.controlRole.transform.position) <= cityCfg.nRadius * 0.001f)
			{
				// in city
				DispatcherPopCityMenuEvent(cityID); 

				CSocialRole.controlRole.StopToStand();
			}
			else
			{
				// not in city
				CSocialRole.controlRole.CityMineMoveTo(cityID, toVec);
			}
		}
	}

	//-----------------------------------------------------------------
	public void UpdateMapRole(long roleID)
	{
		// Applies changes only for players present in the current map's data.
		CMapPlayerUnitData mapPlayerUnit = CData.social.GetMapPlayerByID(CData.social.GetCurrentMapID(), roleID);
		if (mapPlayerUnit != null)
		{
			if (m_roleList.ContainsKey(roleID))
			{
				CSocialRole roleObj = GetRole(roleID);
				if (roleObj != null)
				{
					// visual Data
					if (roleObj.roleTypeID != mapPlayerUnit.nGeneralsTypeID || roleObj.roleSkinID != mapPlayerUnit.nGeneralsSkinID)
					{
						// A change of general type or skin resets the visual data and adds a new
						// role model loader for the new visual ID.
						roleObj.ResetRoleVisualData(mapPlayerUnit.nGeneralsTypeID, mapPlayerUnit.nGeneralsSkinID);
						roleObj.gameObject.AddComponent<CStageRoleModelLoader>().Create(roleObj.roleVisualID, CModelManager.LOW_QUALITY, -1, false, true, roleObj);	
					}

					//mount
					if (roleObj.mountID != mapPlayerUnit.nMountID)
					{
						roleObj.mountID = mapPlayerUnit.nMountID;
						// A positive new mount ID loads that mount; zero or less dismounts the
						// role.
						if (roleObj.mountID > 0)
						{
							roleObj.gameObject.AddComponent<CStageMountModelLoader>().Create(roleObj.mountID, CModelManager.LOW_QUALITY, -1);
						}
						else
						{
							roleObj.Dismount();
						}
					}
				}
			} 
			else
			{
				// If the own account has map data but no object yet, the own role is created at
				// once. Other missing players are left to the creation queue.
				if (CData.playerInfo.nAccountID == roleID)
				{
					// control role
					CreateSelfRole();
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void SetClickRole(CSocialRole role)
	{
		// Clicks on the own role are ignored. Any other role flashes and dispatches its ID.
		if (role != null && CSocialRole.controlRole != null && role.roleID != CSocialRole.controlRole.roleID)
		{
			role.Flash();
			
			EventDispatcher.GameWorld.DispatchEvent("strSocialRoleClick", new object[] { role.roleID });
		}
	}

	//-----------------------------------------------------------------
	public void SetClickWorldBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// The world boss panel event fires only on map type 1 and only when a controlled role
			// exists.
			if (CSocialRole.controlRole != null)
			{
				// dispatch world boss ui
				EventDispatcher.GameWorld.DispatchEvent("WorldBossShowPanel", new object[] { });
			}
		}
	}

	//-----------------------------------------------------------------
	public void SetClickFamilyBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			if (CSocialRole.controlRole != null)
			{
				// dispatch family boss ui
				EventDispatcher.GameWorld.DispatchEvent("CorpBossShowPanel", new object[] { });
			}
		}
	}

	//-----------------------------------------------------------------
	public void SetClickFamilyResBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			if (CSocialRole.controlRole != null)
			{
				// dispatch family resource boss ui
				EventDispatcher.GameWorld.DispatchEvent("strCorpResBossShowPanel", new object[] { });
			}
		}
	}

	//-----------------------------------------------------------------
	public void SetClickFamilyTower(int id)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 4)
		{
			// The tower panel event carries the tower ID and fires only on map type 4.
			if (CSocialRole.controlRole != null)
			{
				// dispatch family tower ui
				EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_tower_panel", new object[] { id});
			}
		}
	}

	//-----------------------------------------------------------------
	public void SetClickActivityMonster(CSocialActivityMonster monster)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// Clicking a monster walks the controlled role to a random point near it. Unlike the
			// move-to handler, it does not call SetRoleOut.
			if (CSocialRole.controlRole != null && monster != null)
			{
				CSocialRole.controlRole.ActivityMonsterMoveTo(monster.GetRandomPosition());
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToWorldBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
		   if (CSocialRole.controlRole != null && m_worldBossObject != null)
		   {
				// Measures horizontal distance by giving the boss point the role's height. Within
				// SOCIAL_ROLE_ACTION_DISTANCE_LIMIT the panel opens instead of moving.
				float distance = Vector3.Distance(CSocialRole.controlRole.transform.position, new Vector3(m_worldBossObject.transform.position.x, CSocialRole.controlRole.transform.position.y, m_worldBossObject.transform.position.z));
				if (distance <= CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
				{
					// open ui world boss
					singleton.SetClickWorldBoss();
				}
				else
				{
					// The role turns to face the boss first, so its new forward points at the boss
					// and the target lies 0.5 units short of the boss along that line.
					CSocialRole.controlRole.transform.LookAt(m_worldBossObject.transform);
					Vector3 position = m_worldBossObject.transform.position - CSocialRole.controlRole.transform.forward * 0.5f;
					
					// move to world boss
					CSocialRole.controlRole.MoveTo(position);	   
				}
		   }
		}
	}

	//-----------------------------------------------------------------
	public void MoveToWorldBoss(Vector3 pos)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			// With a live boss object this uses the distance logic above. Otherwise the role walks
			// to pos, shifted 0.5 back along its current facing; no LookAt is done and a
			// controlled role must exist.
			if (m_worldBossObject != null)
			{
				MoveToWorldBoss();
			}
			else
			{
				Vector3 position = pos - CSocialRole.controlRole.transform.forward * 0.5f;
				CSocialRole.controlRole.MoveTo(position);	   				
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToFamilyBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			if (CSocialRole.controlRole != null && m_familyBossObject != null)
			{
				// Same approach as the world boss, but for the family boss on map type 3.
				float distance = Vector3.Distance(CSocialRole.controlRole.transform.position, new Vector3(m_familyBossObject.transform.position.x, CSocialRole.controlRole.transform.position.y, m_familyBossObject.transform.position.z));
				if (distance <= CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
				{
					// open family boss ui
					singleton.SetClickFamilyBoss();
				}
				else
				{
					CSocialRole.controlRole.transform.LookAt(m_familyBossObject.transform);
					Vector3 position = m_familyBossObject.transform.position - CSocialRole.controlRole.transform.forward * 0.5f;
					
					// move to family boss
					CSocialRole.controlRole.MoveTo(position);	   
				}
				
				
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToFamilyBoss(Vector3 pos)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			if (m_familyBossObject != null)
			{
				// Falls back to the given position when the family boss object does not exist yet.
				// A controlled role must exist.
				MoveToFamilyBoss();
			}
			else
			{
				Vector3 position = pos - CSocialRole.controlRole.transform.forward * 0.5f;
				CSocialRole.controlRole.MoveTo(position);	   				
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToFamilyResBoss()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			if (CSocialRole.controlRole != null && m_familyResBossObject != null)
			{
				// Same approach as the world boss, for the resource boss on map type 1.
				float distance = Vector3.Distance(CSocialRole.controlRole.transform.position, new Vector3(m_familyResBossObject.transform.position.x, CSocialRole.controlRole.transform.position.y, m_familyResBossObject.transform.position.z));
				if (distance <= CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT)
				{
					// open family resource boss ui
					singleton.SetClickFamilyResBoss();
				}
				else
				{
					CSocialRole.controlRole.transform.LookAt(m_familyResBossObject.transform);
					Vector3 position = m_familyResBossObject.transform.position - CSocialRole.controlRole.transform.forward * 0.5f;
					
					// move to family resource boss
					CSocialRole.controlRole.MoveTo(position);	   
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToFamilyResBoss(Vector3 pos)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			if (m_familyResBossObject != null)
			{
				MoveToFamilyResBoss();
			}
			else
			{
				Vector3 position = pos - CSocialRole.controlRole.transform.forward * 0.5f;
				CSocialRole.controlRole.MoveTo(position);	   				
			}
		}
	}

	//-----------------------------------------------------------------
	public void MoveToFamilyTower(int id)
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 4)
		{
			// The tower position comes from the tower helper and the action distance from
			// per-tower config. Outside that distance the role walks to the exact tower position,
			// with no 0.5 offset. A controlled role must exist.
			Vector3 towerPos = m_familyTower.GetFamilyTowerPos(id);
			float distance = Vector3.Distance(CSocialRole.controlRole.transform.position, new Vector3(towerPos.x, CSocialRole.controlRole.transform.position.y, towerPos.z));
			if (distance <= CConfig.Config.GetFamilyTowerActionDistance(id))
			{
				// open family tower ui
				singleton.SetClickFamilyTower(id);
			}
			else
			{
				// move to family tower
				CSocialRole.controlRole.MoveTo(towerPos);
			}
		}
	}

	//-----------------------------------------------------------------
	public void DispatcherPopCityMenuEvent(int cityID)
	{
		// Listeners receive the city ID.
		EventDispatcher.GameWorld.DispatchEvent("strSocialCityMenu", new object[] { cityID });
	}

	//-----------------------------------------------------------------
	public void CheckTooFarRole()
	{
		if (CSocialRole.controlRole != null)
		{
			foreach (KeyValuePair<long, CSocialRole> kvp in m_roleList)
			{
				if (kvp.Value != null)
				{
					if (kvp.Value.roleID != CSocialRole.controlRole.roleID)
					{
						// Distance is checked per axis, so the allowed area is a box, not a
						// circle. With limits of 20 on X and 15 on Z, a role 25 units away on X is
						// removed even if Z is 0.
						float distanceX = Mathf.Abs(CSocialRole.controlRole.transform.position.x - kvp.Value.transform.position.x);
						float distanceZ = Mathf.Abs(CSocialRole.controlRole.transform.position.z - kvp.Value.transform.position.z);
						
						// Past either limit, the role leaves the pending queue, its current-map
						// player entry is deleted, and its object is destroyed.
						if (distanceX > CConfig.Config.socialRoleTooFarDistanceLimitX || distanceZ > CConfig.Config.socialRoleTooFarDistanceLimitZ)
						{
							// remove from create list
							RemoveRoleInCreateList(kvp.Value.roleID);

							// remove from database
							CData.social.DelMapPlayerList(CData.social.GetCurrentMapID(), kvp.Value.roleID);

							// destroy role
							DestroyRole(kvp.Value.roleID);
							
							// At most one role is removed per call. Returning right away also
							// stops the foreach over m_roleList, which DestroyRole has just
							// changed.
							return;
						}
					}
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void CheckTooFarTour()
	{
		// Delegates the distance check to the tour helper.
		m_tour.CheckTooFarTour();
	}
	
	//-----------------------------------------------------------------
	public void CheckTooFarTreasure()
	{
		m_treasure.CheckTooFarTreasure();
	}

	//-----------------------------------------------------------------
	public void AddRoleToCreateList(long roleID)
	{
		// remove from create list
		for (int i = 0; i < m_roleCreateList.Count; ++i)
		{
			// Removes every earlier copy of the ID before adding it at the end. For example, [5,
			// 7, 5] plus 5 becomes [7, 5]. The step back after RemoveAt keeps the loop from
			// skipping the element that slid into place.
			if (m_roleCreateList[i] == roleID)
			{
				m_roleCreateList.RemoveAt(i);
				i--;
			}
		}
		
		// add to create list
		m_roleCreateList.Add(roleID);
	}

	//-----------------------------------------------------------------
	public void RemoveRoleInCreateList(long roleID)
	{
		// remove from create list
		for (int i = 0; i < m_roleCreateList.Count; ++i)
		{
			// Removes every copy, using the same index step-back as the add method.
			if (m_roleCreateList[i] == roleID)
			{
				m_roleCreateList.RemoveAt(i);
				i--;
			}
		}
	}

	//-----------------------------------------------------------------
	public void CheckCreateStageRole()
	{
		// Without a controlled role there is no reference point, so nothing is queued.
		if (CSocialRole.controlRole != null)
		{
			// get all socials role in my range
			List<CMapPlayerUnitData> allMapPlayerUnitList = CData.social.GetAllMapPlayerByMapID(CData.social.GetCurrentMapID());
			for (int i = 0; i < allMapPlayerUnitList.Count; ++i)
			{
				// Only players other than the own account that have no object yet are considered.
				if (allMapPlayerUnitList[i].nPlayerID != CData.playerInfo.nAccountID)
				{
					CSocialRole roleObj = GetRole(allMapPlayerUnitList[i].nPlayerID);
					if (roleObj == null)
					{
						// in role range
						float distanceX = Mathf.Abs(allMapPlayerUnitList[i].nPosX * 0.001f - CSocialRole.controlRole.transform.position.x);
						float distanceZ = Mathf.Abs(allMapPlayerUnitList[i].nPosZ * 0.001f - CSocialRole.controlRole.transform.position.z);
						// A player is queued when its data position lies inside the same per-axis
						// box CheckTooFarRole uses, so roles that drift back into range are
						// created again.
						if (distanceX <= CConfig.Config.socialRoleTooFarDistanceLimitX && distanceZ <= CConfig.Config.socialRoleTooFarDistanceLimitZ)
						{
							AddRoleToCreateList(allMapPlayerUnitList[i].nPlayerID);
						}
					}
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void AddActivityMonsterToCreateList(int roleID)
	{
		// remove from create list
		for (int i = 0; i < m_activityMonsterCreateList.Count; ++i)
		{
			// Same dedupe-then-append rule as the role queue.
			if (m_activityMonsterCreateList[i] == roleID)
			{
				m_activityMonsterCreateList.RemoveAt(i);
				i--;
			}
		}
		
		// add to create list
		m_activityMonsterCreateList.Add(roleID);
	}

	//-----------------------------------------------------------------
	public void RemoveActivityMonsterInCreateList(long monsterID)
	{
		// remove from create list
		for (int i = 0; i < m_activityMonsterCreateList.Count; ++i)
		{
			// The long argument is compared with the int entries through implicit widening.
			if (m_activityMonsterCreateList[i] == monsterID)
			{
				m_activityMonsterCreateList.RemoveAt(i);
				i--;
			}
		}
	}

	//-----------------------------------------------------------------
	public CSocialRole GetRole(long roleID)
	{
		// Returns null for unknown IDs. Callers rely on that to tell whether a role has been
		// created.
		if (m_roleList.ContainsKey(roleID))
		{
			return m_roleList[roleID];
		}
		return null;
	}

	//-----------------------------------------------------------------
	public CSocialActivityMonster GetActivityMonster(int roleID)
	{
		// Returns null when no monster object exists for the ID.
		if (m_activityMonsterList.ContainsKey(roleID))
		{
			return m_activityMonsterList[roleID];
		}
		return null;
	}

	//-----------------------------------------------------------------
	public CSocialTaskObject GetTaskObject()
	{
		return m_taskObject;
	}

	//-----------------------------------------------------------------
	public CSocialWorldBossObject GetWorldBossObject()
	{
		return m_worldBossObject;
	}

	//-----------------------------------------------------------------
	public void SetOperaRun(bool isRunning)
	{
		// Nothing happens unless the running state actually changes. On start every social role's
		// animator is enabled before the run event fires.
		if (m_operaRunning != isRunning)
		{
			m_operaRunning = isRunning;
			
			if (m_operaRunning)
			{
				// set animator run
				SetAllRoleAnimatorRun();

				// dispatch opera start event
				EventDispatcher.GameWorld.DispatchEvent("socialOperaRun", new object[] { }); 
			}
			else
			{
				// dispatch opera end event
				EventDispatcher.GameWorld.DispatchEvent("socialOperaEnd", new object[] { }); 
			}
		}
	}
	
	//-----------------------------------------------------------------
	public void SetAllRoleAnimatorRun()
	{
		foreach (KeyValuePair<long, CSocialRole> kvp in m_roleList)
		{
			if (kvp.Value != null)
			{
				kvp.Value.SetAnimatorEnabled(true);
			}
		}
	}

	//-----------------------------------------------------------------
	public void ResetSocialCamera()
	{
		// Does nothing while an opera runs, so the social camera never overrides opera camera
		// work.
		if (IsOperaRun())
		{
			return;
		}

		if (m_camera != null)
		{
			m_camera.ResetToSocial();
			
			if (CSocialRole.controlRole != null)
				SetCameraTarget(CSocialRole.controlRole.gameObject);
		}
	}

	//-----------------------------------------------------------------
	public void HideSocialStageDisaplay()
	{
		if (IsOperaRun())
		{
			return;
		}

		if (m_camera != null)
		{
			// The target is cleared first, so the camera does not follow the role back, and then
			// the camera is parked at CAMERA_DISAPPEAR_POS.
			SetCameraTarget(null);
			m_camera.transform.position = CStage.CAMERA_DISAPPEAR_POS;
		}
	}

	//-----------------------------------------------------------------
	public void ActivationActivityMonster()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 1)
		{
			if (IsOperaRun())
			{
				return;
			}

			if (CSocialRole.controlRole != null)
			{
				foreach (KeyValuePair<int, CSocialActivityMonster> kvp in m_activityMonsterList)
				{
					// Full 3D distance against enemyActivationDistanceLimit: closer monsters are
					// enabled. Farther ones are disabled only when CanActivationFalse allows it.
					// This runs on map type 1 only and not during an opera.
					if (Vector3.Distance(CSocialRole.controlRole.transform.position, kvp.Value.transform.position) < CConfig.Config.enemyActivationDistanceLimit)
					{
						kvp.Value.SetEnabled(true);
					}
					else
					{
						if (kvp.Value.CanActivationFalse())
						{
							kvp.Value.SetEnabled(false);
						}
					}
				}
			}
		}
	}

	public void Awake()
	{
		// The singleton is set in Awake so other code can reach the stage before Start runs Init.
		_singleton = this;

		// Every event registered here has a matching UnRegist in OnDestroy. Unregistering uses a
		// new delegate for the same method and instance, which C# treats as equal to the
		// registered one.
		EventDispatcher.GameWorld.Regist("EnterMapSync", new MyEventHandler(OnRoleEnterHandler));
		EventDispatcher.GameWorld.Regist("LeaveMapSync", new MyEventHandler(OnRoleLeaveHandler));
		EventDispatcher.GameWorld.Regist("MapPlayerMoveSync", new MyEventHandler(OnRoleMoveHandler));
		
		EventDispatcher.GameWorld.Regist("strActionTaskGo", new MyEventHandler(OnTaskMoveHandler));
		EventDispatcher.GameWorld.Regist("strActionRefresh", new MyEventHandler(OnTaskRefreshHandler));
		EventDispatcher.GameWorld.Regist("strActionCancel", new MyEventHandler(OnTaskCancelHandler));
		EventDispatcher.GameWorld.Regist("strActionTaskComplete", new MyEventHandler(OnTaskCompleteHandler));
		EventDispatcher.GameWorld.Regist("strSocialMoveToCity", new MyEventHandler(OnControlRoleMoveToCityHandler));
		
		EventDispatcher.GameWorld.Regist("UpdateMapSync", new MyEventHandler(OnUpdateMapHandler));
		
		EventDispatcher.GameWorld.Regist("WorldBossStart", new MyEventHandler(OnWorldBossStartHandler));
		EventDispatcher.GameWorld.Regist("WorldBossDie", new MyEventHandler(OnWorldBossDieHandler));
		EventDispatcher.GameWorld.Regist("WorldBossUpdateStatus", new MyEventHandler(OnWorldBossUpdateStatusHandler));

		EventDispatcher.GameWorld.Regist("str_corp_family_fire_on", new MyEventHandler(OnFamilyFireStartHandler));
		EventDispatcher.GameWorld.Regist("str_corp_family_fire_off", new MyEventHandler(OnFamilyFireOverHandler));
		
		EventDispatcher.GameWorld.Regist("CorpBossStart", new MyEventHandler(OnFamilyBossStartHandler));
		EventDispatcher.GameWorld.Regist("CorpBossDie", new MyEventHandler(OnFamilyBossDieHandler));
		EventDispatcher.GameWorld.Regist("CorpBossUpdateStatus", new MyEventHandler(OnFamilyBossUpdateStatusHandler));
		
		EventDispatcher.GameWorld.Regist("CorpResBossStart", new MyEventHandler(OnFamilyResBossStartHandler));
		EventDispatcher.GameWorld.Regist("CorpResBossDie", new MyEventHandler(OnFamilyResBossDieHandler));
		EventDispatcher.GameWorld.Regist("CorpResBossUpdateStatus", new MyEventHandler(OnFamilyResBossUpdateStatusHandler));
		
		EventDispatcher.GameWorld.Regist("strWorldMonsterActivifyStart", new MyEventHandler(OnActivityMonsterStartHandler));
		EventDispatcher.GameWorld.Regist("strWorldMonsterActivifyEnd", new MyEventHandler(OnActivityMonsterOverHandler));
		EventDispatcher.GameWorld.Regist("strWorldMonsterNpcUpdateList", new MyEventHandler(OnActivityMonsterUpdateHandler));
		EventDispatcher.GameWorld.Regist("strWorldMonsterNpcRemove", new MyEventHandler(OnActivityMonsterDestroyHandler));
		EventDispatcher.GameWorld.Regist("strWorldMonsterNpcStateSync", new MyEventHandler(OnActivityMonsterStatusSyncHandler));
		EventDispatcher.GameWorld.Regist("strWorldMonsterGo", new MyEventHandler(OnActivityMonsterMoveToHandler));
		
		EventDispatcher.GameWorld.Regist("event_guild_war_tower_owner_change", new MyEventHandler(OnFamilyTowerOwnerChangeHandler));

		EventDispatcher.GameWorld.Regist("strMinProgressBegin", new MyEventHandler(OnMineDigStartHandler));
		EventDispatcher.GameWorld.Regist("strMinProgressEnd", new MyEventHandler(OnMineDigStopHandler));

		EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnOpenUIHandler));
		EventDispatcher.GameWorld.Regist("DestroyUIPanel", new MyEventHandler(OnCloseUIHandler));
		EventDispatcher.GameWorld.Regist("soundSettingChange", new MyEventHandler(OnSoundSettingChangeHandler));

		EventDispatcher.GameWorld.Regist("definitionSettingChange", new MyEventHandler(OnGraphicQualitySettingHandler));
		EventDispatcher.GameWorld.Regist("worldTourDataUpdate", new MyEventHandler(OnWorldTourUpdateHandler));
		
		EventDispatcher.GameWorld.Regist("SceneHUDModelChange", new MyEventHandler(OnSceneHUDModelChange));
	}

	public void Start()
	{
		// Init runs in Start, after every object's Awake, so the other singletons it reads have
		// been set up.
		Init();
	}
	
	public void OnDestroy()
	{
		// Empties the opera role list. The opera objects themselves are children of this stage and
		// are destroyed with it.
		m_operaRoleList.Clear();

		EventDispatcher.GameWorld.UnRegist("EnterMapSync", new MyEventHandler(OnRoleEnterHandler));
		EventDispatcher.GameWorld.UnRegist("LeaveMapSync", new MyEventHandler(OnRoleLeaveHandler));
		EventDispatcher.GameWorld.UnRegist("MapPlayerMoveSync", new MyEventHandler(OnRoleMoveHandler));
		
		EventDispatcher.GameWorld.UnRegist("strActionTaskGo", new MyEventHandler(OnTaskMoveHandler));
		EventDispatcher.GameWorld.UnRegist("strActionRefresh", new MyEventHandler(OnTaskRefreshHandler));
		EventDispatcher.GameWorld.UnRegist("strActionCancel", new MyEventHandler(OnTaskCancelHandler));
		EventDispatcher.GameWorld.UnRegist("strActionTaskComplete", new MyEventHandler(OnTaskCompleteHandler));
		EventDispatcher.GameWorld.UnRegist("strSocialMoveToCity", new MyEventHandler(OnControlRoleMoveToCityHandler));
		
		EventDispatcher.GameWorld.UnRegist("UpdateMapSync", new MyEventHandler(OnUpdateMapHandler));
		
		EventDispatcher.GameWorld.UnRegist("WorldBossStart", new MyEventHandler(OnWorldBossStartHandler));
		EventDispatcher.GameWorld.UnRegist("WorldBossDie", new MyEventHandler(OnWorldBossDieHandler));
		EventDispatcher.GameWorld.UnRegist("WorldBossUpdateStatus", new MyEventHandler(OnWorldBossUpdateStatusHandler));

		EventDispatcher.GameWorld.UnRegist("str_corp_family_fire_on", new MyEventHandler(OnFamilyFireStartHandler));
		EventDispatcher.GameWorld.UnRegist("str_corp_family_fire_off", new MyEventHandler(OnFamilyFireOverHandler));
		
		EventDispatcher.GameWorld.UnRegist("CorpBossStart", new MyEventHandler(OnFamilyBossStartHandler));
		EventDispatcher.GameWorld.UnRegist("CorpBossDie", new MyEventHandler(OnFamilyBossDieHandler));
		EventDispatcher.GameWorld.UnRegist("CorpBossUpdateStatus", new MyEventHandler(OnFamilyBossUpdateStatusHandler));
		
		EventDispatcher.GameWorld.UnRegist("CorpResBossStart", new MyEventHandler(OnFamilyResBossStartHandler));
		EventDispatcher.GameWorld.UnRegist("CorpResBossDie", new MyEventHandler(OnFamilyResBossDieHandler));
		EventDispatcher.GameWorld.UnRegist("CorpResBossUpdateStatus", new MyEventHandler(OnFamilyResBossUpdateStatusHandler));
		
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterActivifyStart", new MyEventHandler(OnActivityMonsterStartHandler));
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterActivifyEnd", new MyEventHandler(OnActivityMonsterOverHandler));
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcUpdateList", new MyEventHandler(OnActivityMonsterUpdateHandler));
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcRemove", new MyEventHandler(OnActivityMonsterDestroyHandler));
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcStateSync", new MyEventHandler(OnActivityMonsterStatusSyncHandler));
		EventDispatcher.GameWorld.UnRegist("strWorldMonsterGo", new MyEventHandler(OnActivityMonsterMoveToHandler));
		
		EventDispatcher.GameWorld.UnRegist("event_guild_war_tower_owner_change", new MyEventHandler(OnFamilyTowerOwnerChangeHandler));
		
		EventDispatcher.GameWorld.UnRegist("strMinProgressBegin", new MyEventHandler(OnMineDigStartHandler));
		EventDispatcher.GameWorld.UnRegist("strMinProgressEnd", new MyEventHandler(OnMineDigStopHandler));

		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnOpenUIHandler));
		EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", new MyEventHandler(OnCloseUIHandler));
		EventDispatcher.GameWorld.UnRegist("soundSettingChange", new MyEventHandler(OnSoundSettingChangeHandler));

		EventDispatcher.GameWorld.UnRegist("definitionSettingChange", new MyEventHandler(OnGraphicQualitySettingHandler));
		EventDispatcher.GameWorld.UnRegist("worldTourDataUpdate", new MyEventHandler(OnWorldTourUpdateHandler));

		EventDispatcher.GameWorld.UnRegist("SceneHUDModelChange", new MyEventHandler(OnSceneHUDModelChange));
	}
	
	//-----------------------------------------------------------------
	public void Init()
	{
		// Init order matters: the camera is set up before Create, because CreateRole targets the
		// camera, and SetCameraTarget does nothing while m_camera is null.
		SetSceneShader();

		// single touch
		Input.multiTouchEnabled = false;
		
		// camera initial
		CStageCamrea.DEFAULT_DISTANCE = CStageDefine.SOCIAL_CAMERA_DISTANCE;
		// The default camera values are written to the static CStageCamrea fields before the
		// CSocialCamera component is added, so they are already in place when it is added.
		CStageCamrea.DEFAULT_VIEW_ANGLE = CStageDefine.SOCIAL_CAMERA_VIEW_ANGLE;
		CStageCamrea.DEFAULT_VIEW_ROTATE = CStageDefine.SOCIAL_CAMERA_VIWE_ROTATE;
		// The main camera is found by tag, and a CSocialCamera component is added on each Init.
		m_camera = GameObject.FindGameObjectWithTag("MainCamera").AddComponent<CSocialCamera>();
		m_camera.SetFieldOfView(CStageDefine.SOCIAL_CAMERA_FIELD_OF_VIEW);

		// Without scene config the default move speed of 1.0 stays and the camera keeps its
		// existing colours and fog.
		CSceneUnitConfig sceneUnit = CConfig.SceneConfig.GetData(CData.social.GetSceneID());
		if (sceneUnit != null)
		{
			m_sceneMoveSpeed = sceneUnit.nMoveSpeed * 0.001f;
			m_camera.SetBackgroundColor(sceneUnit.nBackgroundColorR, sceneUnit.nBackgroundColorG, sceneUnit.nBackgroundColorB, sceneUnit.nBackgroundColorAlpha);
			m_camera.SetAmbientLight(sceneUnit.nAmbientlighColorR, sceneUnit.nAmbientlighColorG, sceneUnit.nAmbientlighColorB, sceneUnit.nAmbientlighColorAlpha);
			// A nonzero nFog turns fog on, with start and end converted from thousandths: 30000
			// becomes 30 units. Otherwise fog is switched off.
			if (sceneUnit.nFog != 0)
			{
				m_camera.SetFog(sceneUnit.nFogStart * 0.001f, sceneUnit.nFogEnd * 0.001f, sceneUnit.nFogColorR, sceneUnit.nFogColorG, sceneUnit.nFogColorB, sceneUnit.nFogColorAlpha);
			}
			else
			{
				RenderSettings.fog = false;
			}
		}

		// May be null if no object has the tag; UpdateStageEffect checks for that.
		m_stageEffect = GameObject.FindGameObjectWithTag("stageEffect");
		UpdateStageEffect();

		int currentMapType = CData.social.GetCurrentMapType();
		// The family fire and boss effects are looked up and synced only on map type 3. On other
		// maps both stay null, so their update methods do nothing.
		if (currentMapType == 3)
		{
			m_familyStageFireEffect = GameObject.FindGameObjectWithTag("familyStageFireEffect");
			m_familyStageBossEffect = GameObject.FindGameObjectWithTag("familyStageBossEffect");
			UpdateFamilyStageFireEffect();
			UpdateFamilyStageBossEffect();
		}

		// create
		Create();
	}

	//-----------------------------------------------------------------
	public void Update()
	{
		// game pause?
		if (Time.timeScale <= 0)
		{
			// When time scale is zero or less, as when the game is paused, the whole frame is
			// skipped, opera included.
			return;
		}
		
		// The opera advances at most once per NORMAL_UPDATE_LIMIT_TIME, and before the
		// newbie-guide check, so scripted scenes keep running during a guide step.
		if (Time.time - m_lastOperUpdateTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
		{
			m_lastOperUpdateTime = Time.time;

			// opera stage
			m_opera.Update();
		}

		// 是否执行场景逻辑
		CNewbieGuideUnitConfig cNewbieGuideUnitConfig = CNewbieGuideManager.singleton.GetCurNewbieGuideStep();
		// During a guide step with nSoft 0 all stage logic below stops: no spawning, no tap
		// movement and no joystick.
		if(cNewbieGuideUnitConfig != null && cNewbieGuideUnitConfig.nSoft == 0)
		{
			return;
		}
		// Both queues are drained every frame, each limited by its own delay.
		CheckRoleCreate();
		CheckActivityMonsterCreate();
		
		// The city-select check runs at most once per HALF_SECOND_UPDATE_LIMIT_TIME.
		if (Time.time - m_lastUpdateTime >= CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
		{
			m_lastUpdateTime = Time.time;
			
			m_citySelectChecker.Check();
		}
		
		// mouse
		if (Input.GetMouseButtonDown(0))
		{
			// A press over the UI is not recorded, so releasing it never moves the role.
			if (!UICamera.isOverUI)
			{
				m_movePressDown = true;
				m_movePressPosition = Input.mousePosition;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (!UICamera.isOverUI)
			{
				if (m_movePressDown)
				{
					m_movePressDown = false;
					
					float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
					// The press and release are compared in screen pixels. A short movement counts
					// as a tap and moves the role; a longer drag is not a tap.
					if (distance < CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
					{
						// move by role
						if (CSocialRole.controlRole != null)
						{
							RoleMoveControl();
						}
						
						// After a tap the frame ends early, so the joystick is not processed in
						// the same frame.
						return;
					}
				}
			}
		}

		// joystick
		SetJoystick();
		// Joystick input is processed on frames without a tap.
		CheckJoystickControl();
	}

	public void UpdateStageEffect()
	{
		if (m_stageEffect != null)
		{
			// Normal definition hides the stage effect and high definition shows it. Any other
			// definition type leaves it unchanged.
			if (CLocalDataManager.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
			{
				m_stageEffect.SetActive(false);
			}
			else if (CLocalDataManager.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
			{
				m_stageEffect.SetActive(true);
			}
		}
	}

	//-----------------------------------------------------------------
	public void UpdateFamilyStageFireEffect()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3 && m_familyStageFireEffect != null)
		{
			// The fire effect shows only when the feature is unlocked and the family fire is open
			// right now.
			if (CConfig.FunOpen.IsLocked((int)FunOpenConst.FAMILY_FIRE))
			{
				m_familyStageFireEffect.SetActive(false);
			}
			else
			{
				if (CData.corps.IsFamilyFireOpenNow())
				{
					m_familyStageFireEffect.SetActive(true);
				}
				else
				{
					m_familyStageFireEffect.SetActive(false);
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void UpdateFamilyFireRoleEffect()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3)
		{
			// Each live role refreshes its own fire effect, on map type 3 only.
			foreach (KeyValuePair<long, CSocialRole> kvp in m_roleList)
			{
				if (kvp.Value != null)
				{
					kvp.Value.UpdateFireEffect();
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void UpdateFamilyStageBossEffect()
	{
		int currentMapType = CData.social.GetCurrentMapType();
		if (currentMapType == 3 && m_familyStageBossEffect != null)
		{
			// The boss effect shows only when the feature is unlocked and the family boss status
			// reads 1, the same status check CheckCreateFamilyBoss uses.
			if (CConfig.FunOpen.IsLocked((int)FunOpenConst.CORP_BOSS))
			{
				m_familyStageBossEffect.SetActive(false);
			}
			else
			{
				int familyBossStatus = CData.duplicate.GetCorpBossStatus();
				if (familyBossStatus == 1)
				{
					m_familyStageBossEffect.SetActive(true);
				}
				else
				{
					m_familyStageBossEffect.SetActive(false);
				}
			}
		}
	}

	//-----------------------------------------------------------------
	public void UpdateStageFog()
	{
		// Follows the same definition rule as the stage effect: normal turns fog off, high turns
		// it on, other types change nothing.
		if (CLocalDataManager.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
		{
			RenderSettings.fog = false;
		}
		else if (CLocalDataManager.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
		{
			RenderSettings.fog = true;
		}
	}

	//-----------------------------------------------------------------
	public void Shake(int scale)
	{
		if (m_camera != null)
		{
			m_camera.Shake(scale);
		}
	}

	//-----------------------------------------------------------------
	public CSocialCamera GetCamera()
	{
		return m_camera;
	}
	
	//-----------------------------------------------------------------
	public void SetCameraTarget(GameObject go)
	{
		// Before Init creates the camera this silently does nothing.
		if (m_camera != null)
		{
			m_camera.target = go;
		}
	}
	
	//-----------------------------------------------------------------
	public GameObject GetSocialContainer()
	{
		return m_socialContainer;
	}

	//-----------------------------------------------------------------
	public float GetSceneMoveSpeed()
	{
		return m_sceneMoveSpeed;
	}

	//-----------------------------------------------------------------
	// opera function
	private COperaSocialRole GetOperaRoleByID(long nRoleID)
	{
		// Returns the first live opera role with that ID, or null.
		foreach (COperaSocialRole role in m_operaRoleList)
		{
			if (null != role && role.roleID == nRoleID)
			{
				return role;
			}
		}
		return null;
	}
	
	//-----------------------------------------------------------------
	public bool IsOperaRun()
	{
		if (m_opera != null)
		{
			// Without an opera object this reports false.
			return m_opera.IsOperaRun();
		}
		
		return false;
	}
	
	//-----------------------------------------------------------------
	public void ActionDone()
	{
		if (m_opera != null)
		{
			// Moves the opera on by calling RunOpera again. Opera actions call this when they
			// finish, or right away when they don't wait.
			m_opera.RunOpera();
		}
	}

	//-----------------------------------------------------------------
	// event action
	public void ActionRunEvent(int rightNowDone, int nAniName, int nSyncCameraState, string strAction)
	{
		//add a event action
		GameObject obj = new GameObject();
		// Each event object is named after its action string and placed under the event container.
		obj.name = "Event_" + strAction;
		obj.transform.parent = m_operaEventContainer.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localEulerAngles = Vector3.zero;

		COperaSocialEvent e = obj.AddComponent<COperaSocialEvent>();
		e.strEventName = strAction;
		// The animation name is "Run" followed by the number; 3 gives "Run3".
		e.strAniName = string.Format("Run{0:d}", nAniName);
		e.nRightNowDone = rightNowDone;
		e.nSyncCameraState = nSyncCameraState;
		obj.AddComponent<CStageEventModelLoader>().Create(strAction);

		// A nonzero rightNowDone advances the opera at once. Otherwise this method leaves the
		// opera where it is.
		if (rightNowDone != 0)
		{
			ActionDone();
		}
	}
	
	//-----------------------------------------------------------------
	public void ActionCreateOperaRole(int opreaRoleID, int roleTypeID, int xPos, int zPos, int yDir, int quality, int scale, string strAction)
	{
		float realScale = 1.0f;
		// A scale of 0 means 1.0; other values are thousandths, so 1500 gives 1.5.
		if (scale != 0)
		{
			realScale = scale * 0.001f;
		}
		long nRoleID = opreaRoleID;

		GameObject obj = new GameObject();
		obj.name = "Role" + nRoleID.ToString();
		obj.transform.parent = m_operaRoleContainer.transform;
		// Opera roles are placed at height 0, using only X and Z in thousandths.
		obj.transform.localPosition = new Vector3(xPos * 0.001f, 0, zPos * 0.001f);
		obj.transform.localScale = new Vector3(realScale, realScale, realScale);
		obj.transform.localEulerAngles = new Vector3(0, yDir, 0);

		COperaSocialRole role = obj.AddComponent<COperaSocialRole>();
		role.roleID = nRoleID;
		role.roleTypeID = roleTypeID;
		role.strInitAction = strAction;

		// Without monster config for roleTypeID, the object keeps its COperaSocialRole component
		// but is never added to m_operaRoleList, so later actions for that ID find nothing.
		CMonsterDataUnitConfig monsterDataUnit = CConfig.MonsterData.GetMonsterTypeByID(roleTypeID);
		if (monsterDataUnit != null)
		{
			role.level = monsterDataUnit.nLevel;
			role.life = monsterDataUnit.nLife;
			role.maxLife = monsterDataUnit.nLife;
			role.physicalAttack = monsterDataUnit.nPhysicalAttack;
			role.magicAttack = monsterDataUnit.nMagicAttack;
			role.physicalDefend = monsterDataUnit.nPhysicalDefense;
			role.magicDefend = monsterDataUnit.nMagicDefense;
			role.attackSpeed = monsterDataUnit.nAttackFrequency;
			role.moveSpeed = monsterDataUnit.nMoveSpeed;
			// Attack, vision and chase ranges are converted from thousandths; the other stats are
			// copied unchanged.
			role.attackRange = monsterDataUnit.nAttackDist * 0.001f;
			role.visionRange = monsterDataUnit.nFieldVision * 0.001f;
			role.pursueRange = monsterDataUnit.nChaseField * 0.001f;
			role.crit = monsterDataUnit.nCrit;
			role.critDamage = monsterDataUnit.nCritDamage;
			role.hit = monsterDataUnit.nHit;
			role.dodge = monsterDataUnit.nDodge;
			role.skillID1 = monsterDataUnit.nWuSkill1;
			role.skillID2 = monsterDataUnit.nWuSkill2;
			role.skillID3 = monsterDataUnit.nWuSkill3;
			role.skillID4 = monsterDataUnit.nWuSkill4;
			role.attendantTypeID = monsterDataUnit.nID;
			role.scale = realScale;
			role.foreverHaloEffect = monsterDataUnit.nBossAura;
			role.foreverHaloEffectScale = monsterDataUnit.nSizeAura * 0.001f;

			m_operaRoleList.Add(role);
			role.Init();

			// visual Data
			if (quality == (int)CStageDefine.ROLE_MODEL_QUALITY_ENUM.ROLE_MODEL_QUALITY_OPERA)
			{
				obj.AddComponent<CStageOperaRoleModelLoader>().Create(monsterDataUnit.nRoleVisualID, -1, role);
			}
			else
			{
				obj.AddComponent<CStageRoleModelLoader>().Create(monsterDataUnit.nRoleVisualID, quality, -1, false, true, role);
			}
			obj.AddComponent<CStageRoleShadowLoader>().Create(-1);
		}
	}
	
	//-----------------------------------------------------------------
	public void ActionMoveOperaRole(int opreaRoleID, int xPos, int yPos, int zPos, int speed, int rightNowDone, string strAction)
	{
		long nRoleID = opreaRoleID;
		// An unknown opera role ID returns without calling ActionDone.
		COperaSocialRole role = GetOperaRoleByID(nRoleID);
		if (null == role)
		{
			return;
		}

		role.ActionMove(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f, speed * 0.001f, rightNowDone, strAction);
    }

    //-----------------------------------------------------------------
    public void ActionOperaPlayAnimator(int opreaRoleID, int nLoop, string strAction)
    {
        long nRoleID = opreaRoleID;
        COperaSocialRole role = GetOperaRoleByID(nRoleID);
        if (null == role)
        {
            return;
        }

        role.ActionPlayAnimator(nLoop, strAction);
	}

	//-----------------------------------------------------------------
	public void ActionDirectionOperaRole(int opreaRoleID, int yDir)
	{
	    long nRoleID = opreaRoleID;
	    COperaSocialRole role = GetOperaRoleByID(nRoleID);
	    if (null == role)
	    {
	        return;
	    }

	    role.ActionDirection(yDir);
	}

	//-----------------------------------------------------------------
	public void ActionDestroyOperaRole(int opreaRoleID)
	{
		long nRoleID = opreaRoleID;
		// The break right after Remove keeps the foreach from continuing over the changed list.
		foreach (COperaSocialRole role in m_operaRoleList)
		{
			if (null != role && role.roleID == nRoleID)
			{
				role.ActionDestroy();
				m_operaRoleList.Remove(role);
				break;
			}
		}
	}

	//-----------------------------------------------------------------
	public void ActionCreateOperaLightingEffect(int lightingEffectID, int opreaRoleID, int delayDestroyTime)
	{
		long nRoleID = opreaRoleID;
		float delayTime = delayDestroyTime * 0.001f;
		
		// When the role is missing or the effect ID is 0, the opera moves on at once so the script
		// does not wait on an effect that will never exist.
		COperaSocialRole fromRole = GetOperaRoleByID(nRoleID);
		if (null == fromRole)
		{
			singleton.ActionDone();
			return;
		}
		
		if (lightingEffectID == 0)
		{
			singleton.ActionDone();
			return;
		}
		
		GameObject lightingEffect = new GameObject();
		lightingEffect.name = "skill";
		lightingEffect.transform.parent = fromRole.transform;
		lightingEffect.transform.localPosition = Vector3.zero;
		lightingEffect.transform.localEulerAngles = Vector3.zero;
		// The effect follows the role as its child and is destroyed after delayDestroyTime
		// milliseconds, with 0 passed as its second argument.
		lightingEffect.AddComponent<COperaSocailLightingEffect>().DelayDestroy(delayTime, 0);
		lightingEffect.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, 1.0f, 1.0f, -1);
	}

	//-----------------------------------------------------------------
	public void ActionCreateOperaPosLightingEffect(int lightingEffectID, int moveLight, int attackPosX, int attackPosY, int attackPosZ, int targetPosX, int targetPosY, int targetPosZ, int data, int rightNowReturn)
	{
		// Both points convert from thousandths and are used in world space.
		Vector3 attackPos = new Vector3(attackPosX * 0.001f, attackPosY * 0.001f, attackPosZ * 0.001f);
		Vector3 targetPos = new Vector3(targetPosX * 0.001f, targetPosY * 0.001f, targetPosZ * 0.001f);
		
		if (lightingEffectID == 0)
		{
			singleton.ActionDone();
			return;
		}
		
		GameObject lightingEffect = new GameObject();
		lightingEffect.name = "skill";
		lightingEffect.transform.parent = m_operaSkillContainer.transform;
		lightingEffect.transform.position = attackPos;
		lightingEffect.transform.localEulerAngles = Vector3.zero;
		
		// A nonzero moveLight sends the effect from the attack point to the target over data
		// milliseconds. Otherwise the effect stays put and is destroyed after data milliseconds.
		// rightNowReturn is passed on in both cases.
		if (moveLight != 0)
		{
			float time = data * 0.001f;
			lightingEffect.AddComponent<COperaSocailLightingEffect>().MoveDestroy(targetPos, time, rightNowReturn);
		}
		else
		{
			float time = data * 0.001f;
			lightingEffect.AddComponent<COperaSocailLightingEffect>().DelayDestroy(time, rightNowReturn);
		}
		
		lightingEffect.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, 1.0f, 1.0f, -1);
	}
	
	//-----------------------------------------------------------------
	// camera action
	public void CameraLockByAction()
	{
		// Enables the camera's position-move mode, as the tweened camera actions do.
		m_camera.SetMovePos(true);
	}
	
	public void CameraUnLockByAction()
	{
		m_camera.SetMovePos(false);
	}

	//-----------------------------------------------------------------
	public void ActionCameraOperaLookRole(int opreaRoleID, int viewAngle, int distance, int yViewRotate)
	{
		long nRoleID = opreaRoleID;
		COperaSocialRole role = GetOperaRoleByID(nRoleID);
		if (null == role)
		{
			return;
		}

		// The camera is unlocked first so it follows the role. Then the distance, pitch and yaw
		// set how it frames the role.
		CameraUnLockByAction();
		
		SetCameraTarget(role.gameObject);
		m_camera.distance = distance;
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
	}
	
	//-----------------------------------------------------------------
	public void ActionCameraOperaLookPos(int xPos, int yPos, int zPos, int viewAngle, int distance, int yViewRotate, int time)
	{
		float realTime = 0; // now
		// A time of 0 makes the tweens and the completion callback happen at once.
		if (time != 0)
		{
			realTime = time * 0.001f;
		}
		
		CameraUnLockByAction();
		
		Vector3 temp = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		Quaternion camera_rotate = Quaternion.Euler(viewAngle, yViewRotate, 0);
		// The camera is placed by rotating (0, 0, -distance) by the view pitch and yaw and adding
		// the focus point. With pitch 0, yaw 0, distance 10 and focus (0, 0, 0), the camera lands
		// at (0, 0, -10).
		Vector3 toPos = camera_rotate * new Vector3(0f, 0f, -distance) + temp;
		
		SetCameraTarget(null);
		m_camera.distance = distance;
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
		m_camera.SetMovePos(true);
		
		// remove tween
		TweenPosition tweenPos = m_camera.GetComponent<TweenPosition>();
		// Existing tween components are removed immediately, before the new rotation and position
		// tweens begin.
		if (tweenPos != null)
		{
			DestroyImmediate(tweenPos);
		}
		TweenRotationEx tweenRot = m_camera.GetComponent<TweenRotationEx>();
		if (tweenRot != null)
		{
			DestroyImmediate(tweenRot);
		}

		TweenRotationEx.Begin(m_camera.gameObject, realTime, camera_rotate);
		TweenPosition.Begin(m_camera.gameObject, realTime, toPos);
		
		// ActionCameraOperaLookPosDone is scheduled by name to run once the tween time has passed.
		Invoke("ActionCameraOperaLookPosDone", realTime);
	}

	//-----------------------------------------------------------------
	public void ActionCameraOperaMove(int xPos, int yPos, int zPos, int viewAngle, int yViewRotate, int time)
	{
		// A time of 0 means the default of 0.5 s. Unlike LookPos, the given point is the camera's
		// destination, not a focus point, and the distance is left unchanged.
		float realTime = 0.5f; // default 0.5f
		if (time != 0)
		{
			realTime = time * 0.001f;
		}
		
		CameraUnLockByAction();

		Quaternion camera_rotate = Quaternion.Euler(viewAngle, yViewRotate, 0);
		Vector3 toPos = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);

		SetCameraTarget(null);
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
		m_camera.SetMovePos(true);
		TweenRotationEx.Begin(m_camera.gameObject, realTime, camera_rotate);
		TweenPosition.Begin(m_camera.gameObject, realTime, toPos);
		
		// ActionCameraOperaMoveDone runs once the tweens should have finished and hands control
		// back to the opera.
		Invoke("ActionCameraOperaMoveDone", realTime);
	}

	//-----------------------------------------------------------------
	public void ActionCameraOperaMoveDone()
	{
		// Turns the position-move mode back off before advancing the opera, so the next step
		// starts from an unlocked camera.
		m_camera.SetMovePos(false);

		ActionDone();
	}
}
