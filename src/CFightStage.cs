/*
 * Turns fight role data from CData.fight into GameObjects with CFightRole components, registers
 * them in m_roleList under a client ID, and runs the per-mode flow of a fight stage. Roles are
 * spawned either at once through CreateRole or through two paced queues, m_createSelfRoleList and
 * m_createRoleList. CheckCreateRole drains these queues one entry per delay interval, serving the
 * self queue first. When the self queue empties, CreateSelfRoleComplete wires follow and escort
 * roles and dispatches fightDataInitComplete. Routines for wave defence, wheel war, budokai and
 * multiple wheel war advance their step counters, reset or move roles and queue the next wave. The
 * Check* methods read m_roleList and the static control-role slots to decide win and loss.
 */
using System.Collections.Generic;

public partial class CFightStage : CStage
{
    //自动战斗模式
	public const int AUTO_FIGHT_TYPE_NULL	        = 0;                      //不自动战斗
	public const int AUTO_FIGHT_TYPE_HALF        	= 1;                      //自动战斗一半
	public const int AUTO_FIGHT_TYPE_ALL        	= 2;                      //自动战斗全部
	// CFightRole tests "any auto fight" as AUTO_FIGHT_TYPE_ENHANCE || AUTO_FIGHT_TYPE_NORMAL
	public const int AUTO_FIGHT_TYPE_NORMAL = AUTO_FIGHT_TYPE_HALF;
	public const int AUTO_FIGHT_TYPE_ENHANCE = AUTO_FIGHT_TYPE_ALL;
	
	UnityEngine.GameObject m_fightContainer;
	UnityEngine.GameObject m_operaContainer;
	UnityEngine.GameObject m_operaEventContainer;
	UnityEngine.GameObject m_roleContainer;
	UnityEngine.GameObject m_attendantContainer;
	UnityEngine.GameObject m_skillContainer;
	
	CFightCamera m_camera;
	UnityEngine.GameObject m_stageEffect;
	UnityEngine.GameObject m_operaRoleContainer;
    UnityEngine.GameObject m_operaSkillContainer;

	float speedSelectRole = 0.0f;
    int opreaSelectRoleID = 0;
    int opreaSelectRoleID1 = 0;
    int opreaSelectRoleID2 = 0;
    int opreaSelectRoleID3 = 0;
    UnityEngine.Vector3 vPosSelectRole1Init = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
    UnityEngine.Vector3 vPosSelectRole3Init = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);

    long m_lastFightStageControlRoleID = 0;
    bool m_stopCreateEnemyInFight = false;

    bool m_isTimingFightTime = true;
	float m_fightTime = 0.0f;                   //战斗计算的时间
    float m_lastCreateRoleUpdateTime = 0.0f;    //创建角色时间
    float m_lastOperUpdateTime = 0.0f;          //操作延迟计时
    float m_lastUpdateTime = 0.0f;              //更新系统时间
    float m_lastUpdateBigTime = 0.0f;           //更新较大间隔时间
	bool m_isStart = false;                     //战斗开始
    bool m_isPause = false;                     //暂停战斗
    bool m_isEnd = false;                       //战斗结束
    bool m_isTimeUp = false;                     //设置战斗时间结束
	bool m_isShowEnd = false;                   //显示结果界面
    int m_autoFightType = AUTO_FIGHT_TYPE_NULL; //自动战斗
    bool m_isFighting = false;                  //选角战斗

    /// <summary>
    /// Wave counter, starting at 0. CreateDefendNextStepEnemyRole, CreateMoneyNextStepEnemyRole and
    /// SetMinStepRoleUsed each raise it before using it, so the first wave they produce is step 1.
    /// </summary>
    int m_currentStep = 0;                      //当前波次
    int m_maxStep = 0;                          //守卫波次
    
    bool m_wheelWarStepChanging = false;        //轮回之战战斗中转换
    /// <summary>
    /// Client IDs of the two roles that SetWheelWarFightNextStep sends apart. Their Complete flags
    /// are reset to false there at the start of every separation.
    /// </summary>
    long m_wheelWarAttackRoleID = 0;            //轮回之战的攻击方
    bool m_wheelWarAttackRoleChangeComplete = false; //轮回之战的攻击方转换完成
    long m_wheelWarDefendRoleID = 0;            //轮回之战的防御方
    bool m_wheelWarDefendRoleChangeComplete = false; //轮回之战的防御方转换完成
    /// <summary>
    /// Budokai round number, starting at 1. SetBudokaiRoundOver raises it after every round, and
    /// the next round's teams and camera settings are looked up by it.
    /// </summary>
    int m_budokaiStep = 1;                      //武道大会的步骤
    int m_budokaiSelfWinCount = 0;              //武道大会的我方胜利次数
    int m_budokaiEnemyWinCount = 0;             //武道大会对方的胜利次数

    /// <summary>
    /// Wave index of each side in multiple wheel war, starting at 1.
    /// SetMultipleWheelWarFightNextStep only proceeds while both stay at 2 or below.
    /// </summary>
    int m_multipleWheelWarSelfStep = 1;         //多角轮回战的自己的强敌
    int m_multipleWheelWarEnemyStep = 1;        //多角轮回战的敌人的强敌
    bool m_multipleWheelWarStepChanging = false;    //多角轮回战的变化

	CFightTimeScale m_timeScale = new CFightTimeScale();
    CFightOpera m_opera = new CFightOpera();
    
    CFightStagePortal m_stagePortal = new CFightStagePortal();
    CFightStageTrap m_stageTrap = new CFightStageTrap();
    CFightStageTreasure m_stageTreasure = new CFightStageTreasure();
    CFightStageMapAirWall m_stageMapAirWall = new CFightStageMapAirWall();
    CFightStageMapLock m_stageMapLock = new CFightStageMapLock();
    CFightStageTrajectory m_stageTrajectory = new CFightStageTrajectory();
    CFightStageSkillArea m_stageSkillArea = new CFightStageSkillArea();
    CFightStageActionLightEffect m_stageActionLightEffect = new CFightStageActionLightEffect();
    
    CFightTimeTrigger m_timeTrigger = new CFightTimeTrigger();
    
    CFightStatistics m_fightStatistics = new CFightStatistics();
    
    CFightRandom m_fightRandom = new CFightRandom();
	
	CFightRoleRange m_range = new CFightRoleRange();
    CFightRoleMarking m_roleMarking = new CFightRoleMarking();
    
    /// <summary>
    /// Spawn queues that hold only a server role ID and the addCreate flag per entry.
    /// CheckCreateRole pops from the front, and the self queue must be empty before the general
    /// queue is served.
    /// </summary>
    List<CFightCreateRole> m_createSelfRoleList = new List<CFightCreateRole>();
    List<CFightCreateRole> m_createRoleList = new List<CFightCreateRole>();
    
    /// <summary>
    /// Keyed by the client ID from CFightRole.GetID, not by the server roleID. Dictionary.Add
    /// throws if the same key is added twice.
    /// </summary>
    Dictionary<long, CFightRole> m_roleList = new Dictionary<long, CFightRole>();       //玩家几个人的游戏角色
    
    List<CFightLightingEffect> m_belongRoleLightingEffectList = new List<CFightLightingEffect>();
    
    List<COperaFightRole> m_operaRoleList = new List<COperaFightRole>();
    
    bool m_movePressDown = false;
    UnityEngine.Vector3 m_movePressPosition = new UnityEngine.Vector3(0, 0, 0);
    bool m_fixedUpdateSelf = false;

    bool m_saveOperaRunning = false;
	
    /**
     * 单例
     */
    static CFightStage _singleton = null;
    /// <summary>
    /// Read-only access to the static field; the getter does no creation or lookup of its own.
    /// </summary>
    public static CFightStage singleton
    {
        get
        {
			return _singleton; 
		} 
	}
    
    //创建一个战斗人物
    void CreateRole(CFightRoleUnitData roleData, bool addCreate = false)
    {
        if (roleData != null)
        {
            long roleID = CFightRole.GetID();
            int layerID = 0;
            // A self-side role with a non-zero playerID takes its layer from GetSelfLayerID; every
            // other role uses GetLayerID.
            if (roleData.roleFront == CFightRole.ROLE_FRONT_SELF && roleData.playerID != 0)
            {
                layerID = CFightRole.GetSelfLayerID();
            }
            else 
            {
                layerID = CFightRole.GetLayerID();
            }
            UnityEngine.GameObject role = new UnityEngine.GameObject();
            role.name = "Role" + roleID.ToString();
            role.transform.parent = m_roleContainer.transform;
            // Role data stores positions in thousandths, so x = 2500 places the role at 2.5 world
            // units. The same 0.001 factor is applied below to the three ranges, scale,
            // skillCDAddtion and bodySize.
            role.transform.position = new UnityEngine.Vector3(roleData.x * 0.001f, roleData.y * 0.001f, roleData.z * 0.001f);
            role.transform.localScale = UnityEngine.Vector3.one;
            role.transform.localEulerAngles = new UnityEngine.Vector3(0, roleData.direction, 0);

            CFightRole roleObject = role.AddComponent<CFightRole>();
            roleObject.layerID = layerID;
            roleObject.roleFront = roleData.roleFront;
            roleObject.playerID = roleData.playerID;
            roleObject.playerLevel = roleData.playerLevel;
            roleObject.power = roleData.power;
            roleObject.roleServerID = roleData.roleID;
            roleObject.roleID = roleID;
            roleObject.ownerRoleID = roleData.ownerRoleID;
            // A positive roleTypeID selects role data. Otherwise monsterTypeID fills roleTypeID,
            // and isMonsterData records which source was used.
            if (roleData.roleTypeID > 0)
            {
                roleObject.roleTypeID = roleData.roleTypeID;
                roleObject.isMonsterData = false;
            }
            else 
            {
                roleObject.roleTypeID = roleData.monsterTypeID;
                roleObject.isMonsterData = true;
            }
            roleObject.roleSkinID = roleData.roleSkinID;
            roleObject.star = roleData.star;
            roleObject.rank = roleData.rank;
            roleObject.step = roleData.step;
            roleObject.level = roleData.level;
            roleObject.life = roleData.life;
            roleObject.maxLife = roleData.maxLife;
            roleObject.lifeRecovery = roleData.lifeRecovery;
            roleObject.physicalAttack = roleData.physicalAttack;
            roleObject.magicAttack = roleData.magicAttack;
            roleObject.physicalDefend = roleData.physicalDefend;
            roleObject.magicDefend = roleData.magicDefend;
            roleObject.attackSpeedAddtion = roleData.attackSpeed;
            roleObject.moveSpeed = roleData.moveSpeed;
            roleObject.attackRange = roleData.attackRange * 0.001f;
            roleObject.visionRange = roleData.visionRange * 0.001f;
            roleObject.pursueRange = roleData.pursueRange * 0.001f;
            roleObject.crit = roleData.crit;
            roleObject.critDamage = roleData.critDamage;
            roleObject.hit = roleData.hit;
            roleObject.dodge = roleData.dodge;
            roleObject.physicalPenetration = roleData.physicalPenetration;
            roleObject.magicPenetration = roleData.magicPenetration;
            roleObject.physicalVampire = roleData.physicalVampire;
            roleObject.magicVampire = roleData.magicVampire;
            roleObject.critDamageProtective = roleData.critDamageProtective;
            roleObject.resistPhysicalPenetration = roleData.resistPhysicalPenetration;
            roleObject.resistMagicPenetration = roleData.resistMagicPenetration;
            roleObject.physicalRebound = roleData.physicalRebound;
            roleObject.magicRebound = roleData.magicRebound;
            roleObject.resistCrit = roleData.resistCrit;
            roleObject.skillID1 = roleData.skillID1;
            roleObject.skillID2 = roleData.skillID2;
            roleObject.skillID3 = roleData.skillID3;
            roleObject.ambitSkillID1 = roleData.ambitSkillID1;
            roleObject.ambitSkillID2 = roleData.ambitSkillID2;
            roleObject.ambitSkillID3 = roleData.ambitSkillID3;
            roleObject.ambitSkillID4 = roleData.ambitSkillID4;
            roleObject.attendantTypeID = roleData.attendantTypeID;
            roleObject.attendantStar = roleData.attendantStar;
            roleObject.scale = roleData.scale * 0.001f;
            roleObject.skillCDAddtion = roleData.skillCDAddtion * 0.001f;
            roleObject.bodySize = roleData.bodySize * 0.001f;
            roleObject.markID = roleData.markID;
            roleObject.hideInfo = roleData.hideInfo;
            roleObject.intitateIndex = roleData.intitateIndex;
            // The attendant count is fetched only for roles with a positive server ID; other roles
            // keep the component's default.
            if (roleObject.roleServerID > 0)
            {
                roleObject.attendantAmount = CData.fight.GetRoleAttendantAmount(roleObject.roleServerID);
            }
            // A role is marked as summoned only when both the caller ID and the summoning skill ID
            // are positive.
            if (roleData.callRoleID > 0 && roleData.callRoleSkillID > 0)
            {
                roleObject.isCallRole = true;
                roleObject.callRoleID = roleData.callRoleID;
                roleObject.callRoleSkillID = roleData.callRoleSkillID;
            }
            
            // Fills the three static control slots in creation order: the first player-owned self
            // role goes to controlRole1, the second to controlRole2, the third to controlRole3.
            // Later ones get no slot. Budokai and multiple wheel war clear the slots before
            // spawning a new self team, so the fill order starts over each round.
            if (roleObject.playerID != 0 && roleObject.roleFront == CFightRole.ROLE_FRONT_SELF)
            {// 挑战赛需要循环出场
                if (CFightRole.controlRole1 == null)
                {// 第一个出场角色
                    CFightRole.controlRole1 = roleObject as CFightRole;
                }
                else if (CFightRole.controlRole2 == null)
                {// 第二个出场角色
                    CFightRole.controlRole2 = roleObject as CFightRole;
                }
                else if (CFightRole.controlRole3 == null)
                {// 第三个出场角色
                    CFightRole.controlRole3 = roleObject as CFightRole;
                }
            }
            // The role enters m_roleList before Init and before its model loader is attached, so
            // it is already in the list while both run.
            m_roleList.Add(roleObject.roleID, roleObject);
            roleObject.Init();
            
            InitRoleVisual(layerID, role, roleObject.roleTypeID, roleObject.roleVisualID, addCreate, roleObject);
        
            // Attendants are created after the owner is placed, because CreateRoleAttendant copies
            // the owner's position, yaw and attendantTypeID. Duplicate type 13 skips them for
            // self-side roles only; enemy roles still get theirs.
            if (roleObject.roleServerID > 0)
            {
                if (CData.fight.GetDuplicateType() == 13 && roleObject.roleFront == CFightRole.ROLE_FRONT_SELF)
                {// 不是试练塔的时候才添加侍从

                }
                else
                {// 试练塔可以添加攻击型侍从
                    List<CFightRoleUnitData> roleAttendants = CData.fight.GetRoleAttendants(roleObject.roleServerID);
                    
                    CreateRoleAttendantList(roleObject as CFightRole, roleAttendants, addCreate);
                }
            }
        }
    }
    
    //创建角色战饰（相当于是召唤物）
    void CreateRoleAttendant(CFightRole followRole, CFightRoleUnitData roleData, int index, bool addCreate = false)
    {
        if (roleData != null)
        {
            // The default attendant scale is the CStageDefine constant. A positive
            // fightRoleArmyScale in config replaces it, read in thousandths, so 600 gives 0.6 on
            // all three axes.
            float scale = CStageDefine.FIGHT_ROLE_ATTENDANT_SCALE;
            if (CConfig.Config.fightRoleArmyScale > 0)
            {
                scale = CConfig.Config.fightRoleArmyScale * 0.001f;
            }
            long roleID = CFightRole.GetID();
            int layerID = CFightRole.GetLayerID();
            UnityEngine.GameObject role = new UnityEngine.GameObject();
            role.name = "Role_" + roleID.ToString();
            role.transform.parent = m_roleContainer.transform;
            // The attendant spawns on the owner's current position and yaw, so the owner's
            // transform must already be placed.
            role.transform.position = followRole.transform.position;
            role.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
            role.transform.localEulerAngles = new UnityEngine.Vector3(0, followRole.transform.localEulerAngles.y, 0);
            
            CFightRole roleObject = role.AddComponent<CFightRole>();
            roleObject.roleFront = roleData.roleFront;
            roleObject.playerID = roleData.playerID;
            roleObject.playerLevel = roleData.playerLevel;
            roleObject.power = roleData.power;
            roleObject.roleServerID = roleData.roleID;
            roleObject.roleID = roleID;
            roleObject.ownerRoleID = roleData.ownerRoleID;
            if (roleData.roleTypeID > 0)
            {
                roleObject.roleTypeID = roleData.roleTypeID;
                roleObject.isMonsterData = false;
            }
            else 
            {
                roleObject.roleTypeID = roleData.monsterTypeID;
                roleObject.isMonsterData = true;
            }
            roleObject.star = roleData.star;
            roleObject.rank = roleData.rank;
            roleObject.step = roleData.step;
            roleObject.level = roleData.level;
            roleObject.life = roleData.life;
            roleObject.maxLife = roleData.maxLife;
            roleObject.lifeRecovery = roleData.lifeRecovery;
            roleObject.physicalAttack = roleData.physicalAttack;
            roleObject.magicAttack = roleData.magicAttack;
            roleObject.physicalDefend = roleData.physicalDefend;
            roleObject.magicDefend = roleData.magicDefend;
            roleObject.attackSpeedAddtion = roleData.attackSpeed;
            roleObject.moveSpeed = roleData.moveSpeed;
            roleObject.attackRange = roleData.attackRange * 0.001f;
            roleObject.visionRange = roleData.visionRange * 0.001f;
            // For attendants this value is overwritten further down with attendantCallBackRange,
            // so the copied pursueRange is never kept.
            roleObject.pursueRange = roleData.pursueRange * 0.001f;
            roleObject.crit = roleData.crit;
            roleObject.critDamage = roleData.critDamage;
            roleObject.hit = roleData.hit;
            roleObject.dodge = roleData.dodge;
            roleObject.physicalPenetration = roleData.physicalPenetration;
            roleObject.magicPenetration = roleData.magicPenetration;
            roleObject.physicalVampire = roleData.physicalVampire;
            roleObject.magicVampire = roleData.magicVampire;
            roleObject.critDamageProtective = roleData.critDamageProtective;
            roleObject.resistPhysicalPenetration = roleData.resistPhysicalPenetration;
            roleObject.resistMagicPenetration = roleData.resistMagicPenetration;
            roleObject.physicalRebound = roleData.physicalRebound;
            roleObject.magicRebound = roleData.magicRebound;
            roleObject.resistCrit = roleData.resistCrit;
            roleObject.skillID1 = roleData.skillID1;
            roleObject.skillID2 = roleData.skillID2;
            roleObject.skillID3 = roleData.skillID3;
            roleObject.ambitSkillID1 = roleData.ambitSkillID1;
            roleObject.ambitSkillID2 = roleData.ambitSkillID2;
            roleObject.ambitSkillID3 = roleData.ambitSkillID3;
            roleObject.ambitSkillID4 = roleData.ambitSkillID4;
            roleObject.scale = roleData.scale * 0.001f;
            roleObject.skillCDAddtion = roleData.skillCDAddtion * 0.001f;
            roleObject.bodySize = roleData.bodySize * 0.001f;
            roleObject.markID = roleData.markID;
            roleObject.hideInfo = roleData.hideInfo;
            roleObject.intitateIndex = roleData.intitateIndex;

            //侍从独有属性
            roleObject.attendantAttackMoveSpeed = roleData.attendantAttackMoveSpeed * 0.001f;
            roleObject.attendantCallBackMoveSpeed = roleData.attendantCallBackMoveSpeed * 0.001f;
            roleObject.pursueRange = roleData.attendantCallBackRange * 0.001f;     //转换为召回范围
            
            // Links the attendant to its owner both by client ID and by reference. attendantTypeID
            // comes from the owner, not from roleData, and index is the attendant's position in
            // the owner's list.
            roleObject.isAttendant = true;
            roleObject.attendantTypeID = followRole.attendantTypeID;
            roleObject.attendantFollowRoleID = followRole.roleID;
            roleObject.attendantFollowRole = followRole;
            roleObject.attendantIndex = index;
            
            m_roleList.Add(roleObject.roleID, roleObject);
            roleObject.Init();   
            
            // Unlike CreateRole, no role is handed to the loader here, so its role parameter stays
            // null.
            InitRoleVisual(layerID, role, roleObject.roleTypeID, roleObject.roleVisualID, addCreate);
        }
    }
	
    //创建玩家自己的角色
    void CreateSelfRoleList(List<CFightRoleUnitData> list, bool addCreate)
    {
        // Only the ID and the addCreate flag are queued. CheckCreateRole fetches the full data
        // from CData.fight again when it spawns the entry, so an ID with no data there is dropped
        // at that point.
        for (int i = 0; i < list.Count; i++)
        {
            CFightCreateRole createRole = new CFightCreateRole();
            createRole.roleID = list[i].roleID;
            createRole.create = addCreate;
            m_createSelfRoleList.Add(createRole);
        }
    }
    
    //创建非玩家自己的角色
    void CreateRoleList(List<CFightRoleUnitData> list, bool addCreate)
    {
        for (int i = 0; i < list.Count; i++)
        {
            CFightCreateRole createRole = new CFightCreateRole();
            createRole.roleID = list[i].roleID;
            createRole.create = addCreate;
            m_createRoleList.Add(createRole);
        }
    }
	
	//创建角色战饰
    void CreateRoleAttendantList(CFightRole role, List<CFightRoleUnitData> list, bool addCreate = false)
	{
		// The loop index becomes attendantIndex, so attendants are numbered 0, 1, 2 in list order.
		int length = list.Count;
		for(int i = 0; i < length; i++)
		{
            CreateRoleAttendant(role, list[i], i, addCreate);
		}
	}

    //创建玩家一个人自己的角色
    void CreateSelfRole(bool createControlRole)
    {
        // Duplicate type 4 asks GetSelfRole for the arena form of the data.
        bool isArenaData = false;
        if (CData.fight.GetDuplicateType() == 4)
        {
            isArenaData = true;
        }
		List<CFightRoleUnitData> roleDataList = CData.fight.GetSelfRole(isArenaData);
        if (roleDataList.Count > 0)
        {
            // The first role spawns at once and may take control; the rest are queued. Resetting
            // m_lastCreateRoleUpdateTime makes the next queued role wait the full self delay. With
            // three roles, one is created now and two are queued, and completion runs when
            // CheckCreateRole pops the last one. With one role or none, completion runs
            // immediately.
            CreateRole(roleDataList[0]);
            roleDataList.RemoveAt(0);
            if (createControlRole)
            {
                CreateControlRole();
            }
            m_lastCreateRoleUpdateTime = UnityEngine.Time.time;
        }
        if (roleDataList.Count == 0)
        {
            CreateSelfRoleComplete();
        }
        else
        {
            CreateSelfRoleList(roleDataList, false);
        }
    }

    //创建武道大会自己的角色
    void CreateBudokaiSelfRole(bool createControlRole, int step)
	{
		// Same pattern as CreateSelfRole, but the team is chosen by the budokai round number.
		List<CFightRoleUnitData> roleDataList = CData.fight.GetBudokaiRole(CFightRole.ROLE_FRONT_SELF, step);
		if (roleDataList.Count > 0)
		{
			CreateRole(roleDataList[0]);
			roleDataList.RemoveAt(0);
			if (createControlRole)
			{
				CreateControlRole();
			}
            m_lastCreateRoleUpdateTime = UnityEngine.Time.time;
		}
		if (roleDataList.Count == 0)
		{
			CreateSelfRoleComplete();
		}
		else
		{
			CreateSelfRoleList(roleDataList, false);
		}
	}
	
	void CreateBudokaiEnemyRole(int step)
	{
		// The enemy team goes into the self queue. It therefore spawns at the self-role pace after
		// the queued self roles, and the round's CreateSelfRoleComplete waits until these enemies
		// are created too.
		List<CFightRoleUnitData> roleDataList = CData.fight.GetBudokaiRole(CFightRole.ROLE_FRONT_ENEMY, step);
		CreateSelfRoleList(roleDataList, false);
	}
    
    void CreateMultipleWheelWarSelfRole(int step)
    {
        // Like the budokai enemy team, both sides of multiple wheel war use the self queue, and
        // CheckCreateRole retries CreateControlRole after each spawn.
        List<CFightRoleUnitData> roleDataList = CData.fight.GetMultipleWheelWarRole(CFightRole.ROLE_FRONT_SELF, step);
        CreateSelfRoleList(roleDataList, false);
    }
    
    void CreateMultipleWheelWarEnemyRole(int step)
    {
        List<CFightRoleUnitData> roleDataList = CData.fight.GetMultipleWheelWarRole(CFightRole.ROLE_FRONT_ENEMY, step);
        CreateSelfRoleList(roleDataList, false);
    }
	
	void CreateArenaEnemyRole()
	{
		// Arena enemies are also queued into the self queue and paced by the self delay.
		List<CFightRoleUnitData> roleDataList = CData.fight.GetArenaEnemyRole();
		CreateSelfRoleList(roleDataList, false);
	}
	
    //创建所有敌人
    void CreateAllEnemyRole()
    {
        // Queued into the general queue, which is served only while the self queue is empty, at
        // the FIGHT_CREATE_ROLE_DELAY_TIME pace.
        List<CFightRoleUnitData> roleDataList = CData.fight.GetAllEnemyRole();
        CreateRoleList(roleDataList, false);
    }
    
    //创建当前波次的敌人
    void CreateCurrentStepEnemyRole()
    {
        List<CFightRoleUnitData> roleDataList = CData.fight.GetStepEnemyRole(m_currentStep);
        // Waves queued here carry addCreate = true, unlike the initial enemy list.
        CreateRoleList(roleDataList, true);
    }

    //创创建下一波次的敌人
    void CreateDefendNextStepEnemyRole()
    {
        // The step is raised and announced at once, but the wave spawns after
        // DEFEND_CREATE_ENEMY_DELAY_TIME. Invoke finds the method by its name string, so renaming
        // CreateCurrentStepEnemyRole would stop the call without a compile error.
        ++m_currentStep;

        EventDispatcher.GameWorld.DispatchEvent("fightDataDefendStepChange", m_currentStep);
        base.Invoke("CreateCurrentStepEnemyRole", CStageDefine.DEFEND_CREATE_ENEMY_DELAY_TIME);
    }

    void CreateMoneyNextStepEnemyRole()
    {
        // Same step increase and event as the defend variant, but the wave is queued at once, with
        // no delay.
        ++m_currentStep;

        EventDispatcher.GameWorld.DispatchEvent("fightDataDefendStepChange", m_currentStep);
        CreateCurrentStepEnemyRole();
    }
    
    //陷阱创建角色
    void TrapCreateRole(int markID)
    {
        // Spawns immediately instead of going through a queue; a markID with no trap role data
        // does nothing.
        CFightRoleUnitData roleData = CData.fight.GetTrapRole(markID);
        if (roleData != null)
        {
            CreateRole(roleData, true);
        }
    }
	
    //设置角色
    void CreateControlRole()
    {
        // Runs only while no control role is set. It takes the first role met in m_roleList that
        // belongs to the local account, is on the self side and has normal ability, then passes it
        // to SetControlRole with true.
        if (CFightRole.controlRole == null)
        {
            foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
            {
                if (pair.Value != null && pair.Value.playerID == CData.playerInfo.nAccountID && pair.Value.roleFront == CFightRole.ROLE_FRONT_SELF && (pair.Value as CFightRole).roleAbility == CFightRole.ROLE_ABILITY_TYPE_NORMAL)
                {
                    SetControlRole(pair.Value as CFightRole, true);
                    break;
                }
            }
        }
    }
	
	void CreateEscortRole()
	{
		// Chosen the same way as the control role: the first self-side role with escort ability,
		// and only if no escort role is set yet.
		if (CFightRole.escortRole == null) 
		{
			foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
			{
				if (pair.Value != null && pair.Value.roleFront == CFightRole.ROLE_FRONT_SELF && (pair.Value as CFightRole).roleAbility == CFightRole.ROLE_ABILITY_TYPE_ESCORT)
				{
					CFightRole.escortRole = pair.Value as CFightRole;
					break;
				}
			}
		}
	}
	
	void CreateSelfRoleComplete()
	{
        // Duplicate type 17 skips follow and escort setup; the init-complete event is sent in
        // every case.
        if (CData.fight.GetDuplicateType() == 17)
        {   // 魔魂关卡为人为控制，不需要
            
        }
        else
        {
            SetFollowRole();
            CreateEscortRole();
        }
		EventDispatcher.GameWorld.DispatchEvent("fightDataInitComplete");
	}
    
    void InitRoleVisual(int layerID, UnityEngine.GameObject model, int roleTypeID, int visualID, bool addCreate = false, CFightRole role = null)
    {
        // Model loading is handed to a loader component at low quality on the given layer;
        // addCreate and role are passed straight through.
        CStageRoleModelLoader roleModelLoader = model.AddComponent<CStageRoleModelLoader>() as CStageRoleModelLoader;
        roleModelLoader.Create(visualID, CModelManager.LOW_QUALITY, layerID, addCreate, true, role);
    }
    
    //播放轮回之战的下一步，暂时结束
    void SetWheelWarFightNextStepDelay()
    {
        // Puts the time scale back to normal before separating the next pair.
        m_timeScale.SetTimeScaleNormal();
        SetWheelWarFightNextStep();
    }
    //播放轮回之战的下一步，分离人员
    void SetWheelWarFightNextStep()
    {
        // Picks the living, lowest-step role on each side that is neither summoned nor an
        // attendant. If either lookup returns null, nothing changes and m_wheelWarStepChanging
        // keeps its old value.
        CFightRole roleAttack = GetMinStepFrontRole(CFightRole.ROLE_FRONT_SELF);
        CFightRole roleDefend = GetMinStepFrontRole(CFightRole.ROLE_FRONT_ENEMY);
        if (roleAttack != null && roleDefend != null)
        {
            // Hides the configured air wall, idles both roles and sends them to their configured
            // positions. It then records both IDs with their Complete flags cleared and announces
            // the pair.
            HideAirWall(CConfig.Config.GetWheelWarFightAirWallID());
            roleAttack.SetUnused();
            roleDefend.SetUnused();
            roleAttack.ActionStand();
            roleDefend.ActionStand();
            roleAttack.SetMoveTo(CConfig.Config.GetWheelWarFightAttackRolePos());
            roleDefend.SetMoveTo(CConfig.Config.GetWheelWarFightDefendRolePos());
            m_wheelWarStepChanging = true;
            m_wheelWarAttackRoleID = roleAttack.roleID;
            m_wheelWarAttackRoleChangeComplete = false;
            m_wheelWarDefendRoleID = roleDefend.roleID;
            m_wheelWarDefendRoleChangeComplete = false;
            
            EventDispatcher.GameWorld.DispatchEvent("fightDataWheelWarStepChange", roleAttack.roleID, roleDefend.roleID);
        }
    }

    //武道大会的回合结束
    void SetBudokaiRoundOver(bool selfWin)
    {
        // Stores the round result under the current step (1 for a self win, 2 otherwise), while
        // the event carries 1 or 0. It then clears the stage and raises the step.
        if (selfWin)
        {
			m_budokaiSelfWinCount++;
            CData.fight.SetBudokaiSeflStepWin(m_budokaiStep, 1);
            EventDispatcher.GameWorld.DispatchEvent("fightBudokaiStepResult", 1);
        }
        else
        {
            m_budokaiEnemyWinCount++;
            CData.fight.SetBudokaiSeflStepWin(m_budokaiStep, 2);
            EventDispatcher.GameWorld.DispatchEvent("fightBudokaiStepResult", 0);
        }
		ClearStageForFightOver();
        m_budokaiStep++; //计算 步数增加
        // Best of three: the fight is paused for the next round only while neither side has two
        // wins. Trace: self wins round 1 (1-0, step 2, paused), enemy wins round 2 (1-1, step 3,
        // paused), self wins round 3 (2-1), and m_isStart is left true.
        if (m_budokaiSelfWinCount < 2 && m_budokaiEnemyWinCount < 2)
        {  //停止 战斗 为 开始下一轮做准备
            m_isStart = false;
        }
    }

    //武道大会的战斗步骤延时
    void SetBudokaiNextStepDelay()
    {
        m_timeScale.SetTimeScaleNormal();
        SetBudokaiFightNextStep();
    }

    //武道大会的战斗步骤下一步
    void SetBudokaiFightNextStep()
    {
        // Same two-win guard as SetBudokaiRoundOver. When it passes, all roles are destroyed and
        // both teams for m_budokaiStep are spawned or queued before the camera is set.
        if (m_budokaiSelfWinCount < 2 && m_budokaiEnemyWinCount < 2)
        {
            // Clearing the slots lets CreateRole fill controlRole1..3 again from the new round's
            // roles.
            CFightRole.controlRole1 = null;
            CFightRole.controlRole2 = null;
            CFightRole.controlRole3 = null;
            m_roleMarking.ClearSelfRound();
            DestroyAllRole();
			CreateBudokaiSelfRole(true, m_budokaiStep);
			CreateBudokaiEnemyRole(m_budokaiStep);
			
            SetBudokaiCameraAnimationComplete();
        }
    }
	
    void SetBudokaiCameraAnimationComplete()
    {
        // Restarts the fight and resets the fight timer at once, drops the camera target, and
        // places the camera from config values for this round.
        m_isStart = true;
        m_fightTime = 0.0f;
        SetCameraTarget(null);
        m_camera.SetToLockCameraPosition(CConfig.Config.GetFightBudokaiCameraPos(m_budokaiStep));
        m_camera.SetCameraViewAngle(CConfig.Config.GetFightBudokaiCameraAngle(m_budokaiStep));
        m_camera.SetCameraYViewAngle(CConfig.Config.GetFightBudokaiCameraYAngle(m_budokaiStep));
    }

    //通知检测角色
    void CheckMultipleWheelWarEmpty()
    {
        // HaveFrontStepRole is asked with 1 for each side, and any side without such a role moves
        // to its next step. Both sides can advance in the same call.
        if (CData.fight.HaveFrontStepRole(CFightRole.ROLE_FRONT_SELF, 1) == false)
        {   //玩家没有任何角色了
            m_multipleWheelWarSelfStep++;
        }
        if (CData.fight.HaveFrontStepRole(CFightRole.ROLE_FRONT_ENEMY, 1) == false)
        {   //玩家没有任何角色了
            m_multipleWheelWarEnemyStep++;
        }
    }
    //多角轮回的回合结束
    void SetMultipleWheelWarRoundOver(bool selfWin)
    {
        // The loser's side advances: a self win moves the enemy to its next wave, and a loss moves
        // the player's side.
        if (selfWin)
        {   //玩家胜利
            m_multipleWheelWarEnemyStep++;  //计算 步数增加
        }
        else
        {   //玩家失败
            m_multipleWheelWarSelfStep++;   //计算 步数增加
        }
        
    }
    //多角轮回的战斗步骤延时
    void SetMultipleWheelWarNextStepDelay()
    {
        m_timeScale.SetTimeScaleNormal();
        SetMultipleWheelWarFightNextStep();
    }
    //多角轮回的战斗步骤下一步
    void SetMultipleWheelWarFightNextStep()
    {
        // Stops once either side's step passes 2. Only one side is refilled per call: if the self
        // side is empty it is refilled, and the enemy check is skipped even when the enemy side is
        // empty too.
        if (m_multipleWheelWarSelfStep <= 2 && m_multipleWheelWarEnemyStep <= 2)
        {
            bool haveSelfRole = HaveStepSelfRole(m_multipleWheelWarSelfStep);
            bool haveEnemyRole = HaveStepEnemyRole(m_multipleWheelWarEnemyStep);
            if (haveSelfRole == false)
            {   //自己的角色全部阵亡，需要创建自己下一波的角色
                // The slots are cleared before queuing so CreateRole assigns the new self wave to
                // controlRole1..3.
                CFightRole.controlRole1 = null;
                CFightRole.controlRole2 = null;
                CFightRole.controlRole3 = null;
                CreateMultipleWheelWarSelfRole(m_multipleWheelWarSelfStep);
            }
            else if (haveEnemyRole == false)
            {   //敌人的角色全部阵亡，需要创建敌人自己下一波的角色
                CreateMultipleWheelWarEnemyRole(m_multipleWheelWarEnemyStep);
            }
            
            //在做类似武道大会的处理方法，只是暂时没有删除这些角色而已
            foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
            {
                if (pair.Value != null && pair.Value.life > 0 && pair.Value.isCallRole == false && pair.Value.isAttendant == false)
                {
                    pair.Value.ClearAllStatus();
                    pair.Value.SetUnused();
                    pair.Value.ActionStand();
                    pair.Value.SetMoveTo(pair.Value.beginPostion);
                }
            }

            m_multipleWheelWarStepChanging = true;
        }
    }
    
    void SetMultipleWheelWarUsed()
    {
        // Turns every role in m_roleList back on, summons and attendants included.
        foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
        {
            if (pair.Value != null)
            {
                pair.Value.SetUsed();
            }
        }
    }

    //获取最强的一波的玩家角色和敌人角色
    void SetMinStepRoleUsed()
    {
        // Raises the wave counter, turns off every role that is neither summoned nor an attendant,
        // then turns back on only the living lowest-step role of each side. The comparison is
        // strict, so with equal steps the first role met in enumeration wins. If no role
        // qualifies, the ID stays 0 and GetRole(0) is looked up.
        ++m_currentStep;

        long frontSelfStepMinRoleID = 0;
        long frontSelfStepEnemyRoleID = 0;
        int frontSelfStepMin = 99999;
        int frontEnemyStepMin = 99999;
        foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
        {
           if (pair.Value != null && pair.Value.isAttendant == false && pair.Value.isCallRole == false)
           {
               pair.Value.SetUnused();
               if (pair.Value.roleFront == CFightRole.ROLE_FRONT_SELF && pair.Value.life > 0 && pair.Value.step < frontSelfStepMin) 
               {
                   frontSelfStepMin = pair.Value.step;
                   frontSelfStepMinRoleID = pair.Value.roleID;
               }
               else if (pair.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && pair.Value.life > 0 && pair.Value.step < frontEnemyStepMin) 
               {
                   frontEnemyStepMin = pair.Value.step;
                   frontSelfStepEnemyRoleID = pair.Value.roleID;
               }
           }
        }
        
        CFightRole roleDeal = GetRole(frontSelfStepMinRoleID);
        CFightRole roleEnemy = GetRole(frontSelfStepEnemyRoleID);
        if (roleDeal != null)
        {
            roleDeal.SetUsed();
        }
        if (roleEnemy != null)
        {
            roleEnemy.SetUsed();
        }
    }
    
    CFightRole GetMinStepFrontRole(int front)
    {
        // Same strict-minimum scan as SetMinStepRoleUsed, but for one side and without changing
        // any role. When nothing matches, the result of GetRole(0) is returned.
        long frontSelfStepMinRoleID = 0;
        int frontSelfStepMin = 99999;
        foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
        {
           if (pair.Value != null && pair.Value.isAttendant == false && pair.Value.isCallRole == false && 
              pair.Value.roleFront == front && pair.Value.life > 0 && pair.Value.step < frontSelfStepMin) 
           {
               frontSelfStepMin = pair.Value.step;
               frontSelfStepMinRoleID = pair.Value.roleID;
           }
        }
        return GetRole(frontSelfStepMinRoleID);
    }
    
    void SetAllEnemyOutOfFightLifeMax()
    {
        // Only living enemies are touched, attendants and summons included.
        foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
        {
            if (pair.Value != null)
            {
                if (pair.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && pair.Value.life > 0)
                {
                    pair.Value.SetOutOffFightLifeMax();
                }
            }
        }
    }
    
    private void SetFollowAttack(CFightRole attackRole, CFightRole targetRole) 
    {
        // Ignored before the start and after the end. In duplicate battle type 3, only the target
        // turns on the attacker.
        if (m_isStart && m_isEnd == false)
        {
            if (CData.fight.GetDuplicateBattleType() == 3)
            {
                targetRole.SetFollowAttackTarget(attackRole);
            }
            else if (targetRole.roleFront == CFightRole.ROLE_FRONT_SELF)
            {
                // When the target is on the self side, every self role that is not an attendant
                // follows the attacker if the control role is within its own attackRange of the
                // attacker. The distance is measured from the control role, so either all of these
                // roles react or none do. Enemy summons whose callRoleID equals the attacker's
                // roleID, and enemies in the target's step, join in on the target.
                float distance = 0;
                foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
                {
                    if (pair.Value != null && pair.Value.isAttendant == false)
                    {
                        if (pair.Value.roleFront == CFightRole.ROLE_FRONT_SELF)
                        {
                            if (CFightRole.controlRole != null)
                            {
                                distance = UnityEngine.Vector3.Distance(CFightRole.controlRole.transform.position, attackRole.transform.position);
                                if (distance <= (CFightRole.controlRole as CFightRole).attackRange)
                                {
                                    pair.Value.SetFollowAttackTarget(attackRole);
                                }
                            }
                        }
                        else if (pair.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY)
                        {
                            if (pair.Value.isCallRole && attackRole.roleID == pair.Value.callRoleID)
                            {
                                pair.Value.SetFollowAttackTarget(targetRole);
                            }
                            else if (pair.Value.step == targetRole.step)
                            {
                                pair.Value.SetFollowAttackTarget(targetRole);
                            }
                        }
                    }
                }
            }
            else if (targetRole.roleFront == CFightRole.ROLE_FRONT_ENEMY)
            {
                // When the target is an enemy, every non-attendant enemy in the same step turns on
                // the attacker.
                foreach (KeyValuePair<long, CFightRole> pair in m_roleList)
                {
                    if (pair.Value != null && pair.Value.isAttendant == false)
                    {
                        if (pair.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && pair.Value.step == targetRole.step)
                        {
                            pair.Value.SetFollowAttackTarget(attackRole);
                        }
                    }
                }
            }
        }
    }
    
    //检测创建角色
    void CheckCreateRole()
    {
        // The self queue has priority. One entry spawns once more than
        // FIGHT_CREATE_ROLE_SELF_DELAY_TIME has passed since the last spawn, and the general
        // branch below is not reached until this queue is empty.
        if (m_createSelfRoleList.Count > 0)
        {
            if (UnityEngine.Time.time - m_lastCreateRoleUpdateTime > CStageDefine.FIGHT_CREATE_ROLE_SELF_DELAY_TIME)
            {
                m_lastCreateRoleUpdateTime = UnityEngine.Time.time;
                
                long roleID = m_createSelfRoleList[0].roleID;
                bool addCreate =  m_createSelfRoleList[0].create;
                CFightRoleUnitData sourceRoleData = CData.fight.GetRoleData(roleID);
                // The self path spawns from a clone of the stored data, while the general path
                // below passes the stored object itself.
                CFightRoleUnitData roleData = sourceRoleData != null ? sourceRoleData.Clone() as CFightRoleUnitData : null;
                // The entry is removed even when no data is found, and completion still runs once
                // the last entry is gone.
                m_createSelfRoleList.RemoveAt(0);
                if (roleData != null)
                {
                    CreateRole(roleData, addCreate);
                    // After every self spawn the control role is searched again, so a qualifying
                    // role that arrived through the queue can still become the control role.
                    CreateControlRole();
                }
                if (m_createSelfRoleList.Count == 0)
                {
                    CreateSelfRoleComplete();
                }
            }
        }
        else if (UnityEngine.Time.time - m_lastCreateRoleUpdateTime > CStageDefine.FIGHT_CREATE_ROLE_DELAY_TIME)
        {
            // The timer resets on every elapsed interval even when the queue is empty. An entry
            // added later therefore waits up to one full delay.
            m_lastCreateRoleUpdateTime = UnityEngine.Time.time;
            
            if (m_createRoleList.Count > 0)
            {
                long roleID = m_createRoleList[0].roleID;
                bool addCreate = m_createRoleList[0].create;
                m_createRoleList.RemoveAt(0);
                
                CFightRoleUnitData roleData = (CData.fight.GetRoleData(roleID));
                if (roleData != null)
                {
                    CreateRole(roleData, addCreate);
                }
            }
        }
    }

    bool CheckKillAllEnemyWin()
    {
        // Reports a win only after the start. With no living enemy in m_roleList, including an
        // empty list, it returns true. Enemy attendants and summons count as living enemies.
        if (m_isStart == false)
        {
            return false;
        }
        
		foreach(KeyValuePair<long, CFightRole> pair in m_roleList)
		{
            if (pair.Value != null)
            {
                if (pair.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && pair.Value.life > 0)
                {
                    return false;
                }
            }
		}
		return true;
    }
    
    /// <summary>
    /// The result depends only on CData.fight.HaveMustKillMonster, not on m_roleList.
    /// </summary>
    bool CheckAllMustKillWin()
    {
        if (m_isStart == false)
        {
            return false;
        }

        if (CData.fight.HaveMustKillMonster())
        {
            return false;
        }
        return true;
    }
	
	/// <summary>
	/// Checks only the three static slots. A living slot role prevents the loss unless it has
	/// rescue-role ability and HaveRescueRole is false for its type. Example: controlRole1 dead,
	/// controlRole2 alive with rescue ability and no rescue recorded, controlRole3 null gives true.
	/// All slots null also gives true.
	/// </summary>
	bool CheckSelfAllDeadLose()
    {
        if (m_isStart == false)
        {
            return false;
        }
        if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0)
        {
            if (CFightRole.controlRole1.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
            {
                if (m_fightStatistics.HaveRescueRole(CFightRole.controlRole1.roleTypeID))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0)
        {
            if (CFightRole.controlRole2.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
            {
                if (m_fightStatistics.HaveRescueRole(CFightRole.controlRole2.roleTypeID))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0)
        {
            if (CFightRole.controlRole3.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_ROLE)
            {
                if (m_fightStatistics.HaveRescueRole(CFightRole.controlRole3.roleTypeID))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
