/*
 * Runs a battle stage's per-frame logic, turning player input and dispatcher events into actions
 * on the roles kept in m_roleList. FixedUpdate advances m_fightTime, ticks friend and enemy roles
 * on alternating steps, and checks the configured time limits for a win or loss. Update throttles
 * opera updates, out-of-fight checks, timed triggers and wheel-war repositioning, then handles
 * joystick input and drag-panning of the camera for each duplicate type. The flags m_isStart,
 * m_isEnd and m_isPause gate most of this work. m_isShowEnd makes sure that only the first of Win,
 * Lose or TimeUp to run records the final role stats and dispatches its end event.
 */
using System.Collections.Generic;
using UnityEngine;



public partial class CFightStage : CStage
{
    /// <summary>
    /// Called from FixedUpdate right after m_fightTime grows. nData1 in each config is in
    /// thousandths of a second, so a lose limit of 90000 ends the fight once m_fightTime reaches 90
    /// s. The lose check runs first and returns, so when both limits are reached in the same step
    /// the fight ends as a time-up, not a win.
    /// </summary>
    void CheckTimeUp()
    {
        if (m_isStart)
        {
            // m_isEnd is set by InvokeWin, InvokeLose, Win, Lose and TimeUp, so no limit is
            // checked again after any end path has started.
            if (!m_isEnd)
            {
                //检测胜利条件                    
                CBattleWinUnitConfig winCfg = CData.fight.GetCheckWinCfg();
                CBattleLoseUnitConfig loseCfg = CData.fight.GetCheckLoseCfg();
                //有失败条件且为时间类型，并已经超过时间限制
                if (loseCfg!=null && loseCfg.nType == (int)CAsynBattleData.eLOSEMETHOD.TIME && m_fightTime >= loseCfg.nData1 * 0.001f)
                {                   
                    // A lose-by-time ends the fight through TimeUp, which dispatches
                    // fightDataTimeUp rather than the lose event.
                    TimeUp();
                    return;
                }
                //胜利条件为时间类型，并已经超过了此事件
                if (winCfg != null && winCfg.nType == (int)CAsynBattleData.eWINMETHOD.TIME && m_fightTime >= winCfg.nData1 * 0.001f)
                {
                    //胜利剧情未播放完毕（剧情已经移除，不可远程删除副本）
                    if (!CheckFightOverOpera())
                    {
                        Win();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Keeps the stage in fight while any targeting enemy role exists, or while any other role's
    /// target is still within vision range. Only if the scan finds neither does OutOfFight run, and
    /// that is a no-op unless m_isFighting is set. An empty role list therefore always leads to
    /// OutOfFight.
    /// </summary>
    void CheckOutOfFight()
    {

        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            //玩家处于战斗状态并存在目标
            if ((item.Value != null) && (item.Value.attackTargetRole != null) && item.Value.CanBeEnemy())
            {
                //敌方角色有目标时不脱战
                if (item.Value.roleFront == (int)EFightRoleFront.enemy)
                {
                    // Any enemy-side role with a live target keeps the whole stage in fight,
                    // however far away that target is.
                    return;
                }
                //自己如果出了视野范围，需要从战斗状态退出
                float dis = Vector3.Distance(item.Value.transform.position, item.Value.attackTargetRole.transform.position);
                // The range comes from the target role, not the attacker. If dis is 8 and the
                // target's visionRange is 10, the stage stays in fight.
                float visionRange = item.Value.attackTargetRole.visionRange;
                if (item.Value.isAttendant && item.Value.attendantFollowRole != null)
                {
                    // An attendant measures with the vision range of the role it follows instead
                    // of its target's.
                    visionRange = item.Value.attendantFollowRole.visionRange;
                }
                if (dis <= visionRange)
                {
                    return;
                }
            }
        }
        //未找到需跳过的然后设置为脱战
        OutOfFight();
    }
    /// <summary>
    /// Runs only while m_wheelWarStepChanging is set, and is called from Update on the normal
    /// throttle. Each side's role is done once it is within 0.05 units of its configured spot; it
    /// then stands, faces 90 degrees (attacker) or 270 degrees (defender), and its completion flag
    /// latches. If GetRole returns null for a side, that flag is never set and the step change does
    /// not finish.
    /// </summary>
    void CheckWheelWarFight()
    {
        if (m_wheelWarStepChanging)
        {
            //攻击方移动给定位置并且充能
            if (!m_wheelWarAttackRoleChangeComplete)
            {
                CFightRole attackRole = GetRole(m_wheelWarAttackRoleID);
                if (attackRole != null)
                {
                    // The role's height is dropped to 0 before measuring, so its vertical offset
                    // does not count against the 0.05 tolerance.
                    float distance = Vector3.Distance(new Vector3(attackRole.transform.position.x, 0, attackRole.transform.position.z),
                                                      CConfig.Config.GetWheelWarFightAttackRolePos());
                    if (distance <= 0.05f)
                    {
                        attackRole.ActionStand();
                        attackRole.ActionDirection(90f);
                        m_wheelWarAttackRoleChangeComplete = true;
                    }
                }
            }
            //防守方移动给定位置并且充能
            if (!m_wheelWarDefendRoleChangeComplete)
            {
                CFightRole defendRole = GetRole(m_wheelWarDefendRoleID);
                if (defendRole != null)
                {
                    float distance = Vector3.Distance(new Vector3(defendRole.transform.position.x, 0, defendRole.transform.position.z),
                                                      CConfig.Config.GetWheelWarFightDefendRolePos());
                    if (distance <= 0.05f)
                    {
                        defendRole.ActionStand();
                        defendRole.ActionDirection(270f);
                        m_wheelWarDefendRoleChangeComplete = true;
                    }
                }
            }
            // The air wall and SetMinStepRoleUsed come only after both sides have arrived, and
            // clearing the flag stops any further position checks.
            if (m_wheelWarAttackRoleChangeComplete && m_wheelWarDefendRoleChangeComplete)
            {
                m_wheelWarStepChanging = false;
                ShowAirWall(CConfig.Config.GetWheelWarFightAirWallID());
                SetMinStepRoleUsed();
            }
        }
    }
    /// <summary>
    /// Walks living roles that are neither summoned nor attendants back to their start positions.
    /// stepChangeComplete starts true, so with no such roles the step finishes at once.
    /// </summary>
    void CheckMultipleWheelWarFight()
    {
        bool stepChangeComplete = true;
        if (m_multipleWheelWarStepChanging)
        {
            foreach (KeyValuePair<long, CFightRole> item in m_roleList)
            {
                //存在的非召唤角色，非配角角色
                if (item.Value != null && item.Value.life > 0 && !item.Value.isCallRole && !item.Value.isAttendant)
                {
                    //当前地点与出生地点的距离小于0.05视为到达
                    float distance = Vector3.Distance(item.Value.transform.position, item.Value.beginPostion);
                    // A role within 0.05 of beginPostion stands; friend and enemy roles also turn
                    // back to initDirection, while roles of any other front only stand.
                    if (distance < 0.05f)
                    {
                        item.Value.ActionStand();
                        if (item.Value.roleFront == (int)EFightRoleFront.friend)
                        {
                            item.Value.ActionDirection(item.Value.initDirection);
                        }
                        else if (item.Value.roleFront == (int)EFightRoleFront.enemy)
                        {
                            item.Value.ActionDirection(item.Value.initDirection);
                        }
                    }
                    else
                    {
                        //没到达继续移动                       
                        item.Value.ClearAllStatus();
                        // A role still away from its start loses all statuses, is marked unused
                        // and is sent toward beginPostion again on each throttled check.
                        item.Value.SetUnused();
                        item.Value.SetMoveTo(item.Value.beginPostion);
                        stepChangeComplete = false;
                        // The break stops the scan at the first role that has not arrived, so the
                        // remaining roles are not examined until a later check.
                        break;
                    }
                }
            }

            if (stepChangeComplete)
            {
                m_multipleWheelWarStepChanging = false;
                // Unity's Invoke calls the method by name after the delay in seconds, so the
                // string must match a method on this component.
                Invoke("SetMultipleWheelWarUsed", CStageDefine.MULTIPLE_WHEEL_WAR_ROUND_WAIT_TIME);
            }
        }
    }
    //////////////////////////////////////////////////
    void OnPauseByOpera()
    {
        // Only roles that pass CanBeEnemy are stopped; the time scale and the roles' enabled state
        // are left unchanged.
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if ((item.Value != null) && item.Value.CanBeEnemy())
            {
                item.Value.StopToPause();
            }
        }
    }
    void OnPause(bool stopTime = true)
    {
        // Passing false skips the time-scale stop and only disables the roles.
        if (stopTime)
            m_timeScale.SetTimeScaleStop();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                // Disabling each role component stops Unity's own per-frame callbacks on it until
                // OnContinue re-enables it.
                item.Value.enabled = false;
            }
        }
    }
    void OnContinue()
    {
        // Reverses OnPause; every role is also forced back to standing so that none resumes
        // mid-action.
        m_timeScale.SetTimeScaleNormal();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                item.Value.enabled = true;
                item.Value.ChangeRoleToStand();
            }
        }
    }
    void InFight()
    {
        // Side effects run only on the transition into fight, because m_isFighting turns repeated
        // calls into no-ops.
        if (!m_isFighting)
        {
            m_isFighting = true;
            m_roleMarking.HideRoleDirectionArrow();
        }
    }
    void OutOfFight()
    {
        // The enemy-life reset and the arrow show run only once per transition out of fight.
        if (m_isFighting)
        {
            m_isFighting = false;
            SetAllEnemyOutOfFightLifeMax();
            m_roleMarking.ShowRoleDirectionArrow();
        }
    }
    void SetFightOver()
    {
        // Stops everything first, then stores each role's final life and combat stats in
        // CData.fight under its server ID; Win, Lose and TimeUp all call this.
        EndFightStopAnything();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            //记录角色战斗结束时的数据
            if (item.Value != null)
            {
                CData.fight.SetFightRoleEnd(item.Value.roleServerID,
                                            item.Value.life, item.Value.maxLife,
                                            item.Value.physicalAttack, item.Value.magicAttack,
                                            item.Value.physicalDefend, item.Value.magicDefend,
                                            item.Value.moveSpeed,
                                            item.Value.crit, item.Value.critDamage);
            }
        }
    }
    void InvokeWin(bool isOperaOver)
    {
        // Setting m_isEnd at once halts FixedUpdate and CheckTimeUp during the delay before Win
        // runs.
        m_isEnd = true;
        // When the end comes from a finished opera, the fight-over time scale is skipped and the
        // current scale is kept until Win resets it.
        if (!isOperaOver)
            m_timeScale.SetTimeScaleFightOver();
        Invoke("Win", CStageDefine.FIGHT_END_DELAY_TIME);
    }
    void InvokeLose(bool isOperaOver)
    {
        m_isEnd = true;
        if (!isOperaOver)
            m_timeScale.SetTimeScaleFightOver();
        // Unlike InvokeWin, a loss also drops the camera target before the delayed Lose.
        SetCameraTarget(null);
        Invoke("Lose", CStageDefine.FIGHT_END_DELAY_TIME);
    }
    void Win()
    {
        // The time scale is reset even when the guard below fails, so a late Win still restores
        // normal time.
        m_timeScale.SetTimeScaleNormal();
        // m_isShowEnd lets only the first of Win, Lose or TimeUp record data and dispatch; any
        // later call does nothing past the time-scale reset.
        if (m_isStart && !m_isShowEnd)
        {
            m_isShowEnd = true;
            m_isEnd = true;
            SetFightOver();
            EventDispatcher.GameWorld.DispatchEvent("fightDataWin", new object[] { "fightDataWin" });
        }
    }
    void Lose()
    {
        m_timeScale.SetTimeScaleNormal();
        if (m_isStart && !m_isShowEnd)
        {
            m_isShowEnd = true;
            m_isEnd = true;
            SetFightOver();
            EventDispatcher.GameWorld.DispatchEvent("fightDataLose", new object[] { "fightDataLose" });
        }
    }
    void TimeUp()
    {
        // Unlike Win and Lose, TimeUp leaves the time scale as it is.
        if (m_isStart && !m_isShowEnd)
        {
            // m_isTimeUp marks that this end came from a time limit and not from a win or loss.
            m_isTimeUp = true;
            m_isShowEnd = true;
            m_isEnd = true;
            SetFightOver();
            EventDispatcher.GameWorld.DispatchEvent("fightDataTimeUp", new object[] { "fightDataTimeUp" });
        }
    }
    //////////////////////////////////////////////////
    public void FixedUpdate()
    {
        // Nothing advances until the fight has started, nor after it has ended or while it is
        // paused.
        if (!m_isStart)
        {
            return;
        }
        if (m_isEnd)
        {
            return;
        }
        if (m_isPause)
        {
            return ;
        }
        // Unity calls FixedUpdate less often when the time scale is lowered, so m_fightTime
        // follows scaled game time.
        m_fightTime += UnityEngine.Time.fixedDeltaTime;
        CheckTimeUp();
        // While an opera runs, no role is ticked, but fight time still grows and the time limits
        // are still checked.
        if (!m_opera.IsOperaRun())
        {
            // Friend and enemy roles tick on alternate fixed steps; with a 0.02 s step, each side
            // ticks every 0.04 s. Roles of any other front are never ticked here.
            m_fixedUpdateSelf = !m_fixedUpdateSelf;
            foreach (KeyValuePair<long, CFightRole> item in m_roleList)
            {
                if (item.Value != null)
                {
                    if (m_fixedUpdateSelf)
                    {
                        if (item.Value.roleFront == (int)EFightRoleFront.friend)
                        {
                            item.Value.FixedUpdated();
                        }
                    }
                    else
                    {
                        if (item.Value.roleFront == (int)EFightRoleFront.enemy)
                        {
                            item.Value.FixedUpdated();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// All of Update, including input and camera drag, is skipped while the time scale is 0.
    /// </summary>
    public void Update()
    {
        if (Time.timeScale > 0.0f)
        {
            CheckCreateRole();
            //剧情的更新频率
            if (Time.time - m_lastOperUpdateTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
            {
                m_lastOperUpdateTime = Time.time;
                m_opera.Update();
            }
            //战斗的更新频率
            if (m_isStart && !m_isEnd && m_isTimingFightTime)
            {
                // Out-of-fight checks and the time trigger use the slower SECOND_UPDATE_LIMIT_TIME
                // cadence.
                if (Time.time - m_lastUpdateBigTime > CStageDefine.SECOND_UPDATE_LIMIT_TIME)
                {
                    m_lastUpdateBigTime = Time.time;
                    CheckOutOfFight();
                    m_timeTrigger.Update();
                }

                // Wheel-war repositioning is checked on the normal cadence; each method returns at
                // once when its step flag is clear.
                if (Time.time - m_lastUpdateTime > CStageDefine.NORMAL_UPDATE_LIMIT_TIME)
                {
                    m_lastUpdateTime = Time.time;
                    CheckWheelWarFight();
                    CheckMultipleWheelWarFight();
                }
            }
            //////////////////////////////////////////////////
            if (!m_opera.IsOperaRun())
            {

                // Joystick input is read only when no opera is running.
                SetJoystick();
                CheckJoystickControl();
            }
            // Mouse presses and releases over UI are not counted here.
            if (!UICamera.isOverUI)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // The press origin is recorded so that small jitter does not pan the camera;
                    // panning starts only after the pointer moves DRAG_MOVE_LIMIT_DISTANCE screen
                    // pixels away.
                    m_movePressDown = true;
                    m_movePressPosition = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    m_movePressDown = false;
                }
                if (m_isStart)
                {
                    // Each duplicate type pans the camera within its own configured box; any type
                    // not listed never pans.
                    switch (CData.fight.GetDuplicateType())
                    {
                        case (int)DuplicateType.FIGHT_ARENA:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    // The camera moves against the mouse delta at 0.05 units per
                                    // axis unit. A Mouse X of 2 moves x by -0.1 before the clamp.
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightArenaCameraMinPosX, CConfig.Config.fFightArenaCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightArenaCameraMinPosZ, CConfig.Config.fFightArenaCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_CITY_GUARD:
                        case (int)DuplicateType.FIGHT_LEFT_CAMP:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightCityGuardCameraMinPosX, CConfig.Config.fFightCityGuardCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightCityGuardCameraMinPosZ, CConfig.Config.fFightCityGuardCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_WHEEL_WAR:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    // Wheel-war fights pan along x only; the camera's z stays
                                    // fixed.
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fWheelWarFightCameraMinPosX, CConfig.Config.fWheelWarFightCameraMaxPosX);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, m_camera.transform.position.z));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_MINE_1:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightMineCameraMinPosX, CConfig.Config.fFightMineCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightMineCameraMinPosZ, CConfig.Config.fFightMineCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_GUILD_MULTIPLE_WHEEL_WAR:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightMultipleWheelWarCameraMinPosX, CConfig.Config.fFightMultipleWheelWarCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightMultipleWheelWarCameraMinPosZ, CConfig.Config.fFightMultipleWheelWarCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_FAMILY_USER_RES_PVP:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightFamilyResPVPCameraMinPosX, CConfig.Config.fFightFamilyResPVPCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightFamilyResPVPCameraMinPosZ, CConfig.Config.fFightFamilyResPVPCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        case (int)DuplicateType.FIGHT_FAMILY_PVP:
                            if (m_movePressDown)
                            {
                                float distance = Vector3.Distance(m_movePressPosition, Input.mousePosition);
                                if (distance >= CStageDefine.DRAG_MOVE_LIMIT_DISTANCE)
                                {
                                    float screeX = m_camera.transform.position.x - Input.GetAxis("Mouse X") * 0.05f;
                                    float screeZ = m_camera.transform.position.z - Input.GetAxis("Mouse Y") * 0.05f;
                                    screeX = Mathf.Clamp(screeX, CConfig.Config.fFightFamilyPVPCameraMinPosX, CConfig.Config.fFightFamilyPVPCameraMaxPosX);
                                    screeZ = Mathf.Clamp(screeZ, CConfig.Config.fFightFamilyPVPCameraMinPosZ, CConfig.Config.fFightFamilyPVPCameraMaxPosZ);
                                    m_camera.MoveTo(new Vector3(screeX, m_camera.transform.position.y, screeZ));
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
    //////////////////////////////////////////////////
    public void Start()
    {
        // 配置全部场景Shader
        SetSceneShader();

        // 始终支持多点触控
        Input.multiTouchEnabled = true;

        // The camera is found by its MainCamera tag, and the fight camera and its settings are
        // added only if it exists.
        StartFPS();
        //////////////////////////////////////////////////
        Physics.gravity = new Vector3(0, -15f, 0);
        GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
        if (cameraObject != null)
        {
            m_camera = cameraObject.AddComponent<CFightCamera>();
            // Camera values are read from the row for this duplicate; nDistance is in thousandths,
            // so 12000 gives a distance of 12 units.
            CDuplicateCameraUnitConfig cameraConfig = CConfig.DuplicateCamera.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
            if (cameraConfig != null)
            {
                // These static defaults are written before ResetToFight and SetFieldOfView are
                // called.
                CStageCamrea.DEFAULT_DISTANCE = cameraConfig.nDistance * 0.001f;
                CStageCamrea.DEFAULT_VIEW_ANGLE = cameraConfig.nViewAngle;
                CStageCamrea.DEFAULT_VIEW_ROTATE = cameraConfig.nViewRotate;
                m_camera.ResetToFight();
                m_camera.SetFieldOfView(cameraConfig.nFieldOfView * 0.001f);
            }
            CSceneUnitConfig sceneConfig = CConfig.SceneConfig.GetData(CData.fight.GetSceneID());
            if (sceneConfig != null)
            {
                m_camera.SetBackgroundColor(sceneConfig.nBackgroundColorR, sceneConfig.nBackgroundColorG, sceneConfig.nBackgroundColorB, sceneConfig.nBackgroundColorAlpha);
                m_camera.SetAmbientLight(sceneConfig.nAmbientlighColorR, sceneConfig.nAmbientlighColorG, sceneConfig.nAmbientlighColorB, sceneConfig.nAmbientlighColorAlpha);
                // A zero nFog turns fog off; UpdateStageFog runs afterward in either case.
                if (sceneConfig.nFog != 0)
                {
                    m_camera.SetFog(sceneConfig.nFogStart * 0.001f, sceneConfig.nFogEnd * 0.001f, sceneConfig.nFogColorR, sceneConfig.nFogColorG, sceneConfig.nFogColorB, sceneConfig.nFogColorAlpha);
                }
                else
                {
                    RenderSettings.fog = false;
                }
                UpdateStageFog();
            }
        }

        m_camera.gameObject.AddComponent<CFightRaycast>();


        // The stage effect object is found by tag; the graphics-quality handler refreshes it again
        // through UpdateStageEffect.
        m_stageEffect = GameObject.FindGameObjectWithTag("stageEffect");
        UpdateStageEffect();
        // Create runs after the camera and effects are set up, and the power check runs after
        // that.
        Create();
        CData.fight.CheckFightPowerZero();
    }
    //////////////////////////////////////////////////
    public override void SetControlMove(float posX, float posY)
    {
        // Movement input is accepted only during a running, unpaused fight with no opera, when the
        // control switch is on and the controlled role belongs to the local account.
        if (m_isStart && !m_isEnd && !m_isPause && !m_opera.IsOperaRun())
        {
            //判定操作总开关
            if (!CData.fight.GetControlRole())
            {
                return;
            }
            if ((CFightRole.controlRole != null) && (CFightRole.controlRole.playerID == CData.playerInfo.nAccountID))
            {
                // Dead zone of 0.1 per axis: (0.05, 0.08) stops the role, while (0.3, 0) moves it.
                if (Mathf.Abs(posX) >= 0.1f || Mathf.Abs(posY) >= 0.1f)
                {
                    if (!m_opera.IsOperaRun())
                    {
                        //当操作移动时，意味着不自动战斗了
                        SetAutoFight(0);
                        // Every move outside the dead zone first turns auto fight off, so any
                        // manual steering ends auto fight.
                        CFightRole.controlRole.SetControlMove(posX, posY);
                    }
                }
                else
                {
                    CFightRole.controlRole.SetControlMoveStop();
                }
            }
        }
    }
    /// <summary>
    /// Besides the move guards, the controlled role must be in use and fully initialised before it
    /// can attack.
    /// </summary>
    public void SetControlAttack()
    {
        if (m_isStart && !m_isEnd && !m_isPause && !m_opera.IsOperaRun())
        {
            //判定操作总开关
            if (!CData.fight.GetControlRole())
            {
                return;
            }
            //必须为自己能操作的角色才能发起攻击
            if ((CFightRole.controlRole != null) && !CFightRole.controlRole.unused && CFightRole.controlRole.allInitComplete && CFightRole.controlRole.playerID == CData.playerInfo.nAccountID)
            {
                CFightRole.controlRole.SetControlAttack(true);
            }
        }
    }
    /// <summary>
    /// Checks the three control slots separately; every slot holding the given roleID that passes
    /// the checks gets the skill call.
    /// </summary>
    public void SetControlSkillAttack(long roleID, int skillAttackIndex, bool controlClick = false)
    {
        if (m_isStart && !m_isEnd && !m_isPause && !m_opera.IsOperaRun())
        {
            //判定操作总开关
            if (!CData.fight.GetControlRole())
            {
                return;
            }
            if ((CFightRole.controlRole1 != null) && !CFightRole.controlRole1.unused && CFightRole.controlRole1.allInitComplete &&
                CFightRole.controlRole1.roleID == roleID && CFightRole.controlRole1.playerID == CData.playerInfo.nAccountID)
            {
                CFightRole.controlRole1.SetControlSkillAttack(skillAttackIndex, controlClick);
            }
            if ((CFightRole.controlRole2 != null) && !CFightRole.controlRole2.unused && CFightRole.controlRole2.allInitComplete &&
                CFightRole.controlRole2.roleID == roleID && CFightRole.controlRole2.playerID == CData.playerInfo.nAccountID)
            {
                CFightRole.controlRole2.SetControlSkillAttack(skillAttackIndex, controlClick);
            }
            if ((CFightRole.controlRole3 != null) && !CFightRole.controlRole3.unused && CFightRole.controlRole3.allInitComplete &&
                CFightRole.controlRole3.roleID == roleID && CFightRole.controlRole3.playerID == CData.playerInfo.nAccountID)
            {
                CFightRole.controlRole3.SetControlSkillAttack(skillAttackIndex, controlClick);
            }
        }
    }
    //////////////////////////////////////////////////
    public CFightRole GetRole(long roleID)
    {
        // Returns null for an unknown ID; a null entry stored under the key is returned as it is.
        if (m_roleList.ContainsKey(roleID))
        {
            return m_roleList[roleID];
        }
        return null;
    }
    public List<CFightRole> GetRoleAttendant(long roleID)
    {
        // Collects living attendants that follow the given role ID; the list is empty if there are
        // none.
        List<CFightRole> roleList = new List<CFightRole>();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if ((item.Value != null) && item.Value.isAttendant && item.Value.life > 0)
            {
                if (item.Value.attendantFollowRoleID == roleID)
                {
                    roleList.Add(item.Value);
                }
            }
        }
        return roleList;
    }
    /// <summary>
    /// EFightRoleFront.none matches any side. When several roles share the type ID, the one
    /// returned depends on the dictionary's enumeration order.
    /// </summary>
    public CFightRole GetRoleByRoleTypeID(int roleTypeID, int roleFront)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (roleFront == (int)EFightRoleFront.none || item.Value.roleFront == roleFront)
                {
                    if (item.Value.roleTypeID == roleTypeID)
                    {
                        return item.Value;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Matches any role with this markID, with no side filter, and returns the first one found.
    /// </summary>
    public CFightRole GetMonsterRoleByMarkID(int markID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.markID == markID)
                {
                    return item.Value;
                }
            }
        }
        return null;
    }
    public Dictionary<long, CFightRole> GetAllRole()
    {
        // Returns the live dictionary, not a copy; adding or removing entries while the stage
        // enumerates it throws.
        return m_roleList;
    }
    public CFightRole GetRoleByServerID(long roleServerID)
    {
        // Linear scan by server ID, unlike GetRole, which looks up the local role ID key.
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleServerID == roleServerID)
                {
                    return item.Value;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// With includeAttendant false, attendants are left out; all other roles of the matching side
    /// are included.
    /// </summary>
    public List<CFightRole> GetAllRoles(int roleFront, bool includeAttendant = true)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (roleFront == (int)EFightRoleFront.none || item.Value.roleFront == roleFront)
                {
                    if (!item.Value.isAttendant)
                    {
                        roleList.Add(item.Value);
                    }
                    else
                    {
                        if (includeAttendant)
                        {
                            roleList.Add(item.Value);
                        }
                    }
                }
            }
        }
        return roleList;
    }
    /// <summary>
    /// This overload leaves out the attacker itself and any role for which CanBeEnemy is false.
    /// </summary>
    public List<CFightRole> GetAllRoles(long attackRoleID, int roleFront)
    {
        List<CFightRole> roleList = new List<CFightRole>();
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (roleFront == (int)EFightRoleFront.none || item.Value.roleFront == roleFront)
                {
                    if (item.Value.roleID != attackRoleID && item.Value.CanBeEnemy())
                    {
                        roleList.Add(item.Value);
                    }
                }
            }
        }
        return roleList;
    }
    //////////////////////////////////////////////////
    object OnCallRoleHandler(params object[] objs)
    {
        // Param 0 is the server ID of the role data to spawn; zero, a negative value or unknown
        // data ends the handler.
        long callerServerID = EventDispatcher.GetParamValue<long>(0, objs);
        if (callerServerID <= 0)
        {
            return null;
        }
        CFightRoleUnitData roleData = CData.fight.GetRoleData(callerServerID);
        if (roleData == null)
        {
            return null;
        }

        // The data's callRoleID holds the summoner's server ID, which is resolved here to the live
        // role.
        CFightRole callFightRole = GetRoleByServerID(roleData.callRoleID);
        if (callFightRole == null)
        {
            return null;
        }
        roleData.roleFront = callFightRole.roleFront;
        // After this line callRoleID holds the summoner's local roleID, not its server ID.
        roleData.callRoleID = callFightRole.roleID;
        roleData.direction = (int)callFightRole.transform.localEulerAngles.y;
        // Positions are stored in thousandths and truncated: a callRolePos x of 1.2345 becomes
        // 1234.
        roleData.x = (int)(callFightRole.callRolePos.x * 1000);
        roleData.y = (int)(callFightRole.callRolePos.y * 1000);
        roleData.z = (int)(callFightRole.callRolePos.z * 1000);
        CreateRole(roleData, true);
        return null;
    }
    object OnDisconnectHandler(params object[] objs)
    {
        // Losing the connection pauses the fight; the reconnect handler resumes it.
        Pause(true);
        return null;
    }
    object OnReconnectHandler(params object[] objs)
    {
        Continue();
        return null;
    }

    object OnControlSkillPressHandler(params object[] objs)
    {
        if (CFightRole.controlRole != null)
        {
            // Param 0 is a skill config ID; the range effect scale is in thousandths.
            int index = EventDispatcher.GetParamValue<int>(0, objs);
            if (index > 0)
            {
                CWuSkillUnitConfig skillCfg = CConfig.Skill.GetWuSkillData(index);
                if (skillCfg != null)
                {
                    CWuSkillEffectUnitConfig skillEffectCfg = CConfig.SkillEffect.GetWuSkillEffectData(skillCfg.nWuSkillEffectID);
                    if (skillEffectCfg != null)
                    {
                        m_range.ShowControlRange(skillEffectCfg.nSkillRangeEffect, skillEffectCfg.nSkillRangeEffectScale * 0.001f);
                    }
                }
            }
        }
        return null;
    }
    object OnControlSkillReleaseHandler(params object[] objs)
    {
        m_range.CloseControlRange();
        return null;
    }
    object OnControlAttackPressHandler(params object[] objs)
    {
        if (CFightRole.controlRole != null)
        {
            // The attack range marker is shown only when both the configured effect type and the
            // role's attack range are nonzero.
            if (CConfig.Config.attackRangeEffectType != 0 && CFightRole.controlRole.attackRange != 0)
            {
                m_range.ShowControlRange(CConfig.Config.attackRangeEffectType, CFightRole.controlRole.attackRange);
            }
        }
        return null;
    }
    object OnControlAttackReleaseHandler(params object[] objs)
    {
        m_range.CloseControlRange();
        return null;
    }

    object OnRoleStatusBeControlledHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        // Unknown role IDs are ignored by this and the other status handlers.
        CFightRole role = GetRole(roleID);
        if(role != null)
        {
            role.StatusBeControlled();
        }
        return null;
    }
    object OnRoleStatusBeTauntdHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        long enemyRoleID = EventDispatcher.GetParamValue<long>(1, objs);
        CFightRole role = GetRole(roleID);
        // A missing enemy role is still passed on as null; only the taunted role must exist.
        CFightRole enemyRole = GetRole(enemyRoleID);

        if (role != null)
        {
            role.StatusBeTaunt(enemyRole);
        }
        return null;
    }
    object OnRoleStatusBeChaosGlamourHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.StatusBeChaosGlamour();
        }
        return null;
    }
    object OnRoleStatusRemoveChaosHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.StatusRemoveChaos();
        }
        return null;
    }
    object OnRoleStatusRemoveGlamourHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.StatusRemoveGlamour();
        }
        return null;
    }

    /// <summary>
    /// 属性改变时更新状态效果
    /// </summary>
    /// <param name="objs"></param>
    object OnRoleStatusUpdateAdditionHandler(params object[] objs)
    {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.UpdateStatusAddition();
        }
        return null;
    }
    object OnHaveTargetToCastSkillHandler(params object[] objs)
    {
        //如果控制角色有可释放技能的目标不要停止
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        int skillAttackIndex = EventDispatcher.GetParamValue<int>(1, objs);
        CFightRole role = GetRole(roleID);
        if (role != null)
        {
            role.SetControlSkillAttack(skillAttackIndex, false);
        }
        return null;
    }
    object OnFightOverHandler(params object[] objs)
    {
        // The fight-over event ends the fight through EndFight.
        EndFight();
        return null;
    }
    object OnGraphicQualitySettingHandler(params object[] objs)
    {
        // After a graphics-quality change, the stage effect and fog are applied again.
        UpdateStageEffect();
        UpdateStageFog();
        return null;
    }
    object OnFightPauseHandler(params object[] objs)
    {
        // Pausing from an event also clears any running camera shake.
        Pause(true);
        if (m_camera != null)
        {
            m_camera.ClearShake();
        }
        return null;
    }
    object OnFightContinueHandler(params object[] objs)
    {
        // Resumes the fight without any camera changes.
        Continue();
        return null;
    }
}
