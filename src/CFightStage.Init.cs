/*
 * Builds and starts a fight scene and applies trap actions to the roles in it. Create first builds
 * the inactive opera containers, then either runs an opera or calls InitFightStage. InitFightStage
 * builds the fight container tree, initialises the stage subsystems, spawns own and enemy roles,
 * sets the camera by duplicate type and battle type, and for some types starts the fight at once.
 * StartFight and ControlQuit move the shared m_isStart and m_isEnd flags, and RunAction turns a
 * trap's action config into target selection and effects. Awake registers the singleton and event
 * handlers, and OnDestroy clears role lists and unregisters the same pairs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class CFightStage : CStage
{
    /// <summary>
    /// Every role in m_roleList with a matching roleID is turned, not just the first. Direction is
    /// a yaw in degrees, and pitch and roll are reset, so 90 gives (0, 90, 0).
    /// </summary>
    public void ChangeRoleDirection(long roleID, int direction)
    {
        foreach (var kvp in m_roleList)
        {
            if (kvp.Value != null && kvp.Value.roleID == roleID)
            {
                kvp.Value.transform.localEulerAngles = new Vector3(0, (float)direction, 0);
            }
        }
    }

    public void SetOperaRun(bool isRunning)
    {
        // Only a change of state does anything, so repeated calls with the same value send no
        // duplicate events.
        if (this.m_saveOperaRunning != isRunning)
        {
            this.m_saveOperaRunning = isRunning;
            if (m_saveOperaRunning)
            {
                // Animators of every role are switched on before listeners receive
                // "fightOperaRun".
                this.SetAllRoleAnimatorRun();
                EventDispatcher.GameWorld.DispatchEvent("fightOperaRun");
            }
            else
            {
                EventDispatcher.GameWorld.DispatchEvent("fightOperaEnd");
            }
        }
    }

    public void SetAllRoleAnimatorRun()
    {
        // Null entries in m_roleList are skipped.
        foreach (var kvp in m_roleList)
        {
            if (kvp.Value != null)
            {
                kvp.Value.SetAnimatorEnabled(true);
            }
        }
    }

    /// <summary>
    /// Looks up the action unit named by the trap config's nAction and applies it. It gathers
    /// targets, trims them to the cap and applies per-target effects, then runs the unit-wide
    /// effects once. Nothing happens if fightTrap is null or the action id has no config.
    /// </summary>
    public void RunAction(CFightTrap fightTrap, CDuplicateTrapUnitConfig trapCfg)
    {
        if (fightTrap != null)
        {
            CActionUnitConfig unit = CConfig.Action.GetData(trapCfg.nAction);
            if (unit != null)
            {
                // The list starts empty, so a unit with neither target bit still runs the
                // unit-wide effects below.
                List<CFightRole> list = new List<CFightRole>();
                // nTarget is a bit mask: the player bit gathers own-front roles and the monster
                // bit gathers enemy-front roles. Setting both bits gives one combined list with
                // own roles first.
                if ((unit.nTarget & CActionConfig.TARGET_TYPE_PLAYER) != 0)
                {
                    // Sizes are stored in thousandths, so nSize1 = 2500 becomes 2.5. The rectangle
                    // is oriented by the trap's rotation and uses both sizes, while the circle
                    // uses only nSize1. Any other nArea leaves this part of the list empty.
                    if (trapCfg.nArea == 1)
                    {
                        // 矩形范围
                        list = singleton.GetRoleInRectArea(fightTrap.transform.position, fightTrap.transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, unit.nTargetStatusCheck, CFightRole.ROLE_FRONT_SELF);
                    }
                    else if (trapCfg.nArea == 2)
                    {
                        // 圆形范围
                        list = singleton.GetRoleInRoundArea(fightTrap.transform.position, trapCfg.nSize1 * 0.001f, unit.nTargetStatusCheck, CFightRole.ROLE_FRONT_SELF);
                    }
                }

                if ((unit.nTarget & CActionConfig.TARGET_TYPE_MONSTER) != 0)
                {
                    // Enemy-front roles are collected separately and then appended after any
                    // own-front roles.
                    List<CFightRole> monsterList = new List<CFightRole>();
                    if (trapCfg.nArea == 1)
                    {
                        // 矩形范围
                        monsterList = singleton.GetRoleInRectArea(fightTrap.transform.position, fightTrap.transform.rotation, trapCfg.nSize1 * 0.001f, trapCfg.nSize2 * 0.001f, unit.nTargetStatusCheck, CFightRole.ROLE_FRONT_ENEMY);
                    }
                    else if (trapCfg.nArea == 2)
                    {
                        // 圆形范围
                        monsterList = singleton.GetRoleInRoundArea(fightTrap.transform.position, trapCfg.nSize1 * 0.001f, unit.nTargetStatusCheck, CFightRole.ROLE_FRONT_ENEMY);
                    }

                    for (int i = 0; i < monsterList.Count; i++)
                    {
                        list.Add(monsterList[i]);
                    }
                }

                // A cap of 0 or less means no limit. Otherwise the list is cut from the end: 5
                // found with a cap of 3 drops the last 2, and these are enemy-front roles first
                // when both kinds were gathered.
                if (unit.nTargetAmount > 0)
                {
                    while (list.Count > unit.nTargetAmount)
                    {
                        list.RemoveAt(list.Count - 1);
                    }
                }

                for (int i = 0; i < list.Count; i++)
                {
                    // Roles whose CanBeEnemy is false get none of the per-target effects, but the
                    // unit-wide effects after the loop still run.
                    if (list[i].CanBeEnemy())
                    {
                        if (unit.nTargetStatus > 0)
                        {
                            list[i].AddStatus(unit.nTargetStatus);
                        }

                        if (unit.nTargetDamageType > 0)
                        {
                            int damageValue = 0;
                            // nTargetDamageEffect holds two parts: effect / 10000 and the
                            // remainder effect % 10000. The remainder is read in thousandths of
                            // the target's maxLife, so 500 on a role with maxLife 2000 gives 1000.
                            int maxLifeRate = unit.nTargetDamageEffect / 10000;
                            int currentLifeRate = unit.nTargetDamageEffect % 10000;
                            if (maxLifeRate > 0)
                            {
                                damageValue += maxLifeRate;
                            }
                            if (currentLifeRate > 0)
                            {
                                damageValue = (int)(currentLifeRate * 0.001f * list[i].maxLife);
                            }

                            // Type 1 passes the value to Up. Type 2 first scales it by the
                            // target's GetLifeCure in thousandths, so a factor of 1000 keeps it
                            // and 500 halves it, then passes it to Down. Any other type does
                            // nothing.
                            if (unit.nTargetDamageType == 1)
                            {
                                // 回血
                                list[i].Up(7, 0, damageValue, 0);
                            }
                            else if (unit.nTargetDamageType == 2)
                            {
                                // 扣血
                                int damage = (int)(damageValue * list[i].GetLifeCure() * 0.001f);
                                list[i].Down(7, 0, damage, 0);
                            }
                        }

                        // This is the unit's per-target action, separate from trapCfg.nAction,
                        // which chose the unit. Move and portal destinations come from nPosX and
                        // nPosY in thousandths on the ground plane (y = 0), and the portal goes
                        // through SetRolePortalTo by roleID.
                        if (unit.nAction > 0)
                        {
                            if (unit.nAction == 1)
                            {
                                // 移动
                                list[i].SetMoveTo(new Vector3(unit.nPosX * 0.001f, 0, unit.nPosY * 0.001f));
                            }
                            else if (unit.nAction == 2)
                            {
                                // 超重
                            }
                            else if (unit.nAction == 3)
                            {
                                // 传送
                                SetRolePortalTo(list[i].roleID, new Vector3(unit.nPosX * 0.001f, 0, unit.nPosY * 0.001f));
                            }
                            else if (unit.nAction == 4)
                            {
                                // 消失
                                list[i].ActionDestroy();
                            }
                            else if (unit.nAction == 5)
                            {
                                // 死亡
                                list[i].Kill();
                            }
                        }

                        // Effect target 1 plays the effect at each affected role's position and
                        // rotation. Targets 0 and 2 are handled once after the loop.
                        if (unit.nEffect > 0 && unit.nEffectTarget == 1)
                        {
                            // 人物身上特效
                            CreateLightingEffect(unit.nEffect, list[i].transform.position, list[i].transform.rotation);
                        }

                        // Any positive nChangeCamp flips own-front roles to the enemy front, and
                        // every other front value becomes own front.
                        if (unit.nChangeCamp > 0)
                        {
                            // 改变阵营
                            if (list[i].roleFront == CFightRole.ROLE_FRONT_SELF)
                            {
                                list[i].roleFront = CFightRole.ROLE_FRONT_ENEMY;
                            }
                            else
                            {
                                list[i].roleFront = CFightRole.ROLE_FRONT_SELF;
                            }
                        }
                    }
                }

                // Target 0 places the effect at the trap. Target 2 places it at the configured
                // x/z, in thousandths, at the trap's height with no rotation.
                if (unit.nEffect > 0)
                {
                    if (unit.nEffectTarget == 0)
                    {
                        // 陷阱上特效
                        CreateLightingEffect(unit.nEffect, fightTrap.transform.position, fightTrap.transform.rotation);
                    }
                    else if (unit.nEffectTarget == 2)
                    {
                        // 云端特效
                        CreateLightingEffect(unit.nEffect, new Vector3(unit.nEffectPosX * 0.001f, fightTrap.transform.position.y, unit.nEffectPosY * 0.001f), Quaternion.identity);
                    }
                }

                // nOpenFlag 0 closes the trap whose id is nOpenTrapID, and any other value opens
                // it.
                if (unit.nOpenTrapID > 0)
                {
                    if (unit.nOpenFlag == 0)
                    {
                        // 关闭
                        SetTrapClose(unit.nOpenTrapID);
                    }
                    else
                    {
                        // 开启
                        SetTrapOpen(unit.nOpenTrapID);
                    }
                }

                // A positive nOperaID fires the trigger event with that id once per action, not
                // once per target.
                if (unit.nOperaID > 0)
                {
                    RunTriggerEvent(unit.nOperaID);
                }

                // Ten summon slots are checked in order. Each positive id calls TrapCreateRole
                // once, and slots with zero or less are skipped.
                if (unit.nMonsterMarkID1 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID1);
                }
                if (unit.nMonsterMarkID2 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID2);
                }
                if (unit.nMonsterMarkID3 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID3);
                }
                if (unit.nMonsterMarkID4 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID4);
                }
                if (unit.nMonsterMarkID5 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID5);
                }
                if (unit.nMonsterMarkID6 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID6);
                }
                if (unit.nMonsterMarkID7 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID7);
                }
                if (unit.nMonsterMarkID8 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID8);
                }
                if (unit.nMonsterMarkID9 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID9);
                }
                if (unit.nMonsterMarkID10 > 0)
                {
                    // 召怪
                    TrapCreateRole(unit.nMonsterMarkID10);
                }
            }
        }
    }

    public void InitFightStage()
    {
        // The null check on m_fightContainer makes the setup run once; later calls do nothing.
        // Unlike the opera container, this one is active.
        if (m_fightContainer == null)
        {
            m_fightContainer = new GameObject();
            m_fightContainer.name = "fightContainer";
            m_fightContainer.transform.parent = this.transform;
            m_fightContainer.SetActive(true);

            m_roleContainer = new GameObject();
            m_roleContainer.name = "roleContainer";
            m_roleContainer.transform.parent = m_fightContainer.transform;

            m_attendantContainer = new GameObject();
            m_attendantContainer.name = "attendantContainer";
            m_attendantContainer.transform.parent = m_fightContainer.transform;

            m_skillContainer = new GameObject();
            m_skillContainer.name = "skillContainer";
            m_skillContainer.transform.parent = m_fightContainer.transform;

            // Each stage subsystem gets the fight container as its parent, while role marking and
            // range are initialised without one.
            m_stageMapLock.Init(m_fightContainer);
            m_stagePortal.Init(m_fightContainer);
            m_stageMapAirWall.Init(m_fightContainer);
            m_stageTrap.Init(m_fightContainer);
            m_stageTreasure.Init(m_fightContainer);
            m_stageSkillArea.Init(m_fightContainer);
            m_stageTrajectory.Init(m_fightContainer);
            m_stageActionLightEffect.Init(m_fightContainer);
            m_roleMarking.Init();
            m_range.Init();

            // Duplicate types in this group spawn own roles, spawn enemies by battle type and
            // start the fight at once. A battle type not listed below creates no enemies, but the
            // fight still starts.
            if (CData.fight.GetDuplicateType() == 0
               || CData.fight.GetDuplicateType() == 1
               || CData.fight.GetDuplicateType() == 2
               || CData.fight.GetDuplicateType() == 20
               || CData.fight.GetDuplicateType() == 21
               || CData.fight.GetDuplicateType() == 25
               || CData.fight.GetDuplicateType() == 3
               || CData.fight.GetDuplicateType() == 9
               || CData.fight.GetDuplicateType() == 13
               || CData.fight.GetDuplicateType() == 16
               || CData.fight.GetDuplicateType() == 18
               || CData.fight.GetDuplicateType() == 23)
            {
                CreateSelfRole(true);

                // Every enemy spawn in this method is skipped while m_stopCreateEnemyInFight is
                // set; own roles are still created.
                if (CData.fight.GetDuplicateBattleType() == 1)
                {
                    // 歼灭模式1
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 2)
                {
                    // 防守模式2
                    m_currentStep = CData.fight.GetMinEnemyStep() - 1;
                    m_maxStep = CData.fight.GetMaxEnemyStep();
                    if (!m_stopCreateEnemyInFight)
                    {
                        // Before this call the step counter is one below the configured minimum,
                        // so a minimum of 1 gives 0, and maxStep holds the configured maximum.
                        // Battle type 3 seeds them the same way.
                        CreateDefendNextStepEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 3)
                {
                    // 防守波次模式3
                    m_currentStep = CData.fight.GetMinEnemyStep() - 1;
                    m_maxStep = CData.fight.GetMaxEnemyStep();
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateDefendNextStepEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 10)
                {
                    // 竞速模式10
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 11)
                {
                    // 突发事件模式11
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 13)
                {
                    // 棋局对战模式13
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 14)
                {
                    // 国家押运模式14
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }

                // 直接开战
                StartFight();
            }
            else if (CData.fight.GetDuplicateType() == 5)
            {
                // Type 5 spawns by battle type like the group above but does not call StartFight
                // here.
                CreateSelfRole(true);

                if (CData.fight.GetDuplicateBattleType() == 1)
                {
                    // 歼灭模式1
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 2)
                {
                    // 防守模式2
                    m_currentStep = CData.fight.GetMinEnemyStep() - 1;
                    m_maxStep = CData.fight.GetMaxEnemyStep();
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateDefendNextStepEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 3)
                {
                    // 防守波次模式3
                    m_currentStep = CData.fight.GetMinEnemyStep() - 1;
                    m_maxStep = CData.fight.GetMaxEnemyStep();
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateDefendNextStepEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 10)
                {
                    // 竞速模式10
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 11)
                {
                    // 突发事件模式11
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 13)
                {
                    // 棋局对战模式13
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 14)
                {
                    // 国家押运模式14
                    if (!m_stopCreateEnemyInFight)
                    {
                        CreateAllEnemyRole();
                    }
                }
            }
            else if (CData.fight.GetDuplicateType() == 4
                || CData.fight.GetDuplicateType() == 11
                || CData.fight.GetDuplicateType() == 12
                || CData.fight.GetDuplicateType() == 24
                || CData.fight.GetDuplicateType() == 26)
            {
                // These types spawn all enemies whatever the battle type and start the fight at
                // once.
                CreateSelfRole(true);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateAllEnemyRole();
                }
                StartFight();
            }
            else if (CData.fight.GetDuplicateType() == 8)
            {
                // Type 8 spawns all enemies but does not start the fight here.
                CreateSelfRole(true);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateAllEnemyRole();
                }
            }
            else if (CData.fight.GetDuplicateType() == 10)
            {
                // 试炼场
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    // The arena-style types below create enemies with CreateArenaEnemyRole and
                    // place the camera from per-mode config. None of them calls StartFight here.
                    CreateArenaEnemyRole();
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightAreaCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightAreaCameraAngle());
            }
            else if (CData.fight.GetDuplicateType() == 27)
            {
                // 家族资源点PVP
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightFamilyResPVPCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightFamilyResPVPCameraAngle());
            }
            else if (CData.fight.GetDuplicateType() == 28)
            {
                // 家族死亡大乱斗
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightFamilyPVPCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightFamilyPVPCameraAngle());
                // Type 28 also sets a vertical view angle, unlike types 10 and 27.
                m_camera.SetCameraYViewAngle(CConfig.Config.GetFightFamilyPVPCameraYAngle());
            }
            else if (CData.fight.GetDuplicateType() == 30)
            {
                // 远征副本
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightExpedtionCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightExpedtionCameraAngle());

                // Types 30, 6 and 14 also create control roles. Type 30 does this after the camera
                // setup, and types 6 and 14 before it.
                CreateControlRole();
            }
            else if (CData.fight.GetDuplicateType() == 6
                || CData.fight.GetDuplicateType() == 14)
            {
                // 国家帝都战
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                CreateControlRole();

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightCityCameraStartPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightCityCameraStartAngle());

                // The camera is locked at the start pose, then tweened to the end pose while
                // keeping its current yViewRotate. FIGHT_COUNTER_TOTAL_DELAY_TIME is passed for
                // both timing arguments.
                m_camera.SetCameraTweenChangeTo(CConfig.Config.GetFightCityCameraEndPos(), CConfig.Config.GetFightCityCameraEndAngle(), m_camera.yViewRotate, CStageDefine.FIGHT_COUNTER_TOTAL_DELAY_TIME, CStageDefine.FIGHT_COUNTER_TOTAL_DELAY_TIME);
            }
            else if (CData.fight.GetDuplicateType() == 15)
            {
                // 车轮战
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                // SetMinStepRoleUsed runs only after both sides' roles exist.
                SetMinStepRoleUsed();

                m_camera.SetToLockCameraPosition(CConfig.Config.GetWheelWarFightCameraStartPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetWheelWarFightCameraStartAngle());

                m_camera.SetCameraTweenChangeTo(CConfig.Config.GetWheelWarFightCameraEndPos(), CConfig.Config.GetWheelWarFightCameraEndAngle(), m_camera.yViewRotate, CStageDefine.FIGHT_COUNTER_TOTAL_DELAY_TIME, CStageDefine.FIGHT_COUNTER_TOTAL_DELAY_TIME);
            }
            else if (CData.fight.GetDuplicateType() == 19)
            {
                // 矿山
                CreateSelfRole(false);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateArenaEnemyRole();
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightMineCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightMineCameraAngle());
            }
            else if (CData.fight.GetDuplicateType() == 22)
            {
                // 天下布武会
                CreateBudokaiSelfRole(true, m_budokaiStep);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateBudokaiEnemyRole(m_budokaiStep);
                }

                // The camera pose for type 22 is picked by m_budokaiStep, the same step used to
                // build both sides.
                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightBudokaiCameraPos(m_budokaiStep));
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightBudokaiCameraAngle(m_budokaiStep));
                m_camera.SetCameraYViewAngle(CConfig.Config.GetFightBudokaiCameraYAngle(m_budokaiStep));
            }
            else if (CData.fight.GetDuplicateType() == 17)
            {
                // 多轮车轮战
                CheckMultipleWheelWarEmpty();
                // CheckMultipleWheelWarEmpty runs before m_multipleWheelWarSelfStep and
                // m_multipleWheelWarEnemyStep are passed to role creation.
                CreateMultipleWheelWarSelfRole(m_multipleWheelWarSelfStep);
                if (!m_stopCreateEnemyInFight)
                {
                    CreateMultipleWheelWarEnemyRole(m_multipleWheelWarEnemyStep);
                }

                m_camera.SetToLockCameraPosition(CConfig.Config.GetFightMultipleWheelWarCameraPos());
                m_camera.SetCameraViewAngle(CConfig.Config.GetFightMultipleWheelWarCameraAngle());
                m_camera.SetCameraYViewAngle(CConfig.Config.GetFightMultipleWheelWarCameraYAngle());
            }

            // The time trigger is initialised once, after roles exist, for every duplicate type,
            // including types not matched above.
            m_timeTrigger.Init();
        }
    }

    public void InitOperaStage()
    {
        // This method has no guard, unlike InitFightStage. The container starts inactive, and its
        // children reuse the names roleContainer and skillContainer.
        m_operaContainer = new GameObject();
        m_operaContainer.name = "operaContainer";
        m_operaContainer.transform.parent = this.transform;
        m_operaContainer.SetActive(false);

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

    public void Create()
    {
        // Opera containers are built before m_opera.Init, and InitFightStage is called here only
        // when there is no opera.
        InitOperaStage();

        m_opera.Init();
        if (m_opera.HaveOpera())
        {
            m_opera.RunOpera();
        }
        else
        {
            InitFightStage();
        }
    }

    public void StartFight()
    {
        // After isStart or isEnd is set, further calls do nothing, and ControlQuit sets isEnd.
        // Otherwise the timer resets to zero and every non-null role gets StartFight before
        // "fightDataStart" is sent.
        if (!this.m_isStart && !this.m_isEnd)
        {
            this.m_fightTime = 0.0f;
            this.m_isStart = true;
            this.m_isEnd = false;

            foreach (var kvp in m_roleList)
            {
                if (kvp.Value != null)
                {
                    kvp.Value.StartFight();
                }
            }

            EventDispatcher.GameWorld.DispatchEvent("fightDataStart");
        }
    }

    public void UpdateStageEffect()
    {
        if (m_stageEffect != null)
        {
            // Only the NORMAL and HIGH definitions are handled; any other setting, or a null
            // m_stageEffect, leaves the effect as it was.
            if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
            {
                m_stageEffect.SetActive(false);
            }
            else if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
            {
                m_stageEffect.SetActive(true);
            }
        }
    }

    public void UpdateStageFog()
    {
        // As with the stage effect, only NORMAL and HIGH change fog, and other settings keep the
        // current RenderSettings.fog.
        if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
        {
            RenderSettings.fog = false;
        }
        else if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
        {
            RenderSettings.fog = true;
        }
    }

    public GameObject GetFightContainer()
    {
        return m_fightContainer;
    }

    public GameObject GetFightSkillContainer()
    {
        return this.m_skillContainer;
    }

    public void ControlQuit()
    {
        // Both flags are set before SetFightOver, so a later StartFight does nothing.
        m_isTimeUp = true;
        m_isEnd = true;

        this.SetFightOver();
    }

    public void ResetFightCamera()
    {
        // Does nothing when there is no camera.
        if (m_camera != null)
        {
            m_camera.ResetToFight();
        }
    }

    /* 游戏管理器  start */

    public int currentStep
    {
        // Read-only accessors for the fight state; for example, StartFight sets m_isStart and
        // resets m_fightTime.
        get { return this.m_currentStep; }
    }

    public int maxStep
    {
        get { return this.m_maxStep; }
    }

    public float fightTime
    {
        get { return this.m_fightTime; }
    }

    public bool isFighting
    {
        get { return this.m_isFighting; }
    }

    public bool isStart
    {
        get { return this.m_isStart; }
    }

    public bool isPause
    {
        get { return this.m_isPause; }
    }

    public bool isEnd
    {
        get { return this.m_isEnd; }
    }

    public bool isTimeUp
    {
        get { return this.m_isTimeUp; }
    }

    public int autoFightType
    {
        get { return this.m_autoFightType; }
    }

    public int multipleWheelWarSelfStep
    {
        get { return this.m_multipleWheelWarSelfStep; }
    }

    public int multipleWheelWarEnemyStep
    {
        get { return this.m_multipleWheelWarEnemyStep; }
    }

    public CFightRandom fightRandom
    {
        get { return m_fightRandom; }
    }

    public CFightStatistics fightStatistics
    {
        get { return m_fightStatistics; }
    }

    public CFightTimeScale timeScale
    {
        get { return this.m_timeScale; }
    }

    /* 游戏管理器  end */

    /* 脚本测试 start */

    public void EditorWin()
    {
        // These public wrappers forward directly to Win, Lose and TimeUp.
        Win();
    }

    public void EditorLose()
    {
        Lose();
    }

    public void EditorTimeUp()
    {
        TimeUp();
    }

    /* 脚本测试 end */

    public void Awake()
    {
        // The singleton is assigned before any handler is registered.
        _singleton = this;

        // Each Regist here has a matching UnRegist in OnDestroy with the same name and handler, so
        // a handler added here must also be removed there.
        EventDispatcher.GameWorld.Regist("fightDataCallRole", OnCallRoleHandler);
        EventDispatcher.GameWorld.Regist("clientDisconnet", OnDisconnectHandler);
        EventDispatcher.GameWorld.Regist("ReConnectServerSuccess", OnReconnectHandler);

        EventDispatcher.GameWorld.Regist("fightHudPanelUISkillPress", OnControlSkillPressHandler);
        EventDispatcher.GameWorld.Regist("fightHudPanelUISkillUnPress", OnControlSkillReleaseHandler);
        EventDispatcher.GameWorld.Regist("fightHudPanelUIAttackPress", OnControlAttackPressHandler);
        EventDispatcher.GameWorld.Regist("fightHudPanelUIAttackRelease", OnControlAttackReleaseHandler);

        EventDispatcher.GameWorld.Regist("fightRoleBeControlled", OnRoleStatusBeControlledHandler);
        EventDispatcher.GameWorld.Regist("fightRoleBeTaunt", OnRoleStatusBeTauntdHandler);
        EventDispatcher.GameWorld.Regist("fightRoleBeChaosGlamour", OnRoleStatusBeChaosGlamourHandler);

        EventDispatcher.GameWorld.Regist("fightRoleBeChaosGlamour", OnRoleStatusRemoveChaosHandler);
        EventDispatcher.GameWorld.Regist("fightRoleBeChaosGlamour", OnRoleStatusRemoveGlamourHandler);
        EventDispatcher.GameWorld.Regist("fightRoleUpdateStatusAddtion", OnRoleStatusUpdateAdditionHandler);

        EventDispatcher.GameWorld.Regist("fightDataHaveTargetToCastSkill", OnHaveTargetToCastSkillHandler);

        // Three different events share OnFightOverHandler.
        EventDispatcher.GameWorld.Regist("ActTaskProactiveExcute", OnFightOverHandler);
        EventDispatcher.GameWorld.Regist("strBattleOverWin", OnFightOverHandler);
        EventDispatcher.GameWorld.Regist("strBattleOverLose", OnFightOverHandler);

        EventDispatcher.GameWorld.Regist("definitionSettingChange", OnGraphicQualitySettingHandler);

        EventDispatcher.GameWorld.Regist("FightPause", OnFightPauseHandler);
        EventDispatcher.GameWorld.Regist("FightContinue", OnFightContinueHandler);
    }

    public void OnDestroy()
    {
        // Role lists and the opera are cleared before the handlers are unregistered.
        m_roleList.Clear();
        m_operaRoleList.Clear();
        m_opera.Clear();

        EventDispatcher.GameWorld.UnRegist("fightDataCallRole", OnCallRoleHandler);
        EventDispatcher.GameWorld.UnRegist("clientDisconnet", OnDisconnectHandler);
        EventDispatcher.GameWorld.UnRegist("ReConnectServerSuccess", OnReconnectHandler);

        EventDispatcher.GameWorld.UnRegist("fightHudPanelUISkillPress", OnControlSkillPressHandler);
        EventDispatcher.GameWorld.UnRegist("fightHudPanelUISkillUnPress", OnControlSkillReleaseHandler);
        EventDispatcher.GameWorld.UnRegist("fightHudPanelUIAttackPress", OnControlAttackPressHandler);
        EventDispatcher.GameWorld.UnRegist("fightHudPanelUIAttackRelease", OnControlAttackReleaseHandler);

        EventDispatcher.GameWorld.UnRegist("fightRoleBeControlled", OnRoleStatusBeControlledHandler);
        EventDispatcher.GameWorld.UnRegist("fightRoleBeTaunt", OnRoleStatusBeTauntdHandler);
        EventDispatcher.GameWorld.UnRegist("fightRoleBeChaosGlamour", OnRoleStatusBeChaosGlamourHandler);

        EventDispatcher.GameWorld.UnRegist("fightRoleBeChaosGlamour", OnRoleStatusRemoveChaosHandler);
        EventDispatcher.GameWorld.UnRegist("fightRoleBeChaosGlamour", OnRoleStatusRemoveGlamourHandler);
        EventDispatcher.GameWorld.UnRegist("fightRoleUpdateStatusAddtion", OnRoleStatusUpdateAdditionHandler);

        EventDispatcher.GameWorld.UnRegist("fightDataHaveTargetToCastSkill", OnHaveTargetToCastSkillHandler);

        EventDispatcher.GameWorld.UnRegist("ActTaskProactiveExcute", OnFightOverHandler);
        EventDispatcher.GameWorld.UnRegist("strBattleOverWin", OnFightOverHandler);
        EventDispatcher.GameWorld.UnRegist("strBattleOverLose", OnFightOverHandler);

        EventDispatcher.GameWorld.UnRegist("definitionSettingChange", OnGraphicQualitySettingHandler);

        EventDispatcher.GameWorld.UnRegist("FightPause", OnFightPauseHandler);
        EventDispatcher.GameWorld.UnRegist("FightContinue", OnFightContinueHandler);
    }
}
