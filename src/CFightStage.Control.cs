/*
 * Drives the fight stage once a battle is running. When a role dies, it spawns the next enemy wave
 * or settles a round, depending on the duplicate type, and it decides win or loss from the
 * configured win and lose condition types. It also switches the player's control role and its two
 * follow roles, spawns timed lighting effects, and passes trap, air wall, trajectory, effect and
 * skill area requests to the stage subsystems, each guarded by a null check. Most methods walk the
 * shared m_roleList and read or write the static CFightRole slots (controlRole, followRole1/2,
 * controlRole1-3). Pause, continue and end are gated by the m_isStart, m_isEnd and m_isPause
 * flags, and round endings go through Unity Invoke calls by method name, delayed by
 * FIGHT_END_DELAY_TIME.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public partial class CFightStage : CStage {

    /// <summary>
    /// Reacts to one role's death according to the current duplicate type. If roleID is not found
    /// by GetRole, nothing happens, and duplicate types outside the groups tested below are
    /// ignored.
    /// </summary>
    public void CheckCreateStepRoleByDeadRole (long roleID)
    {
        CFightRole deadRole = GetRole(roleID);
        if (deadRole != null)
        {
            // For this group of duplicate types only battle types 2 and 3 act, and both branches
            // do the same thing. Once every enemy is dead and m_currentStep is still below the win
            // config's nData1, the next wave is created. Example: with nData1 = 3, a clear at step
            // 1 or 2 spawns a wave, while a clear at step 3 spawns nothing.
            if (CData.fight.GetDuplicateType() == 0 || CData.fight.GetDuplicateType() == 1 || CData.fight.GetDuplicateType() == 2
             || CData.fight.GetDuplicateType() == 20 || CData.fight.GetDuplicateType() == 21 || CData.fight.GetDuplicateType() == 25
             || CData.fight.GetDuplicateType() == 3 || CData.fight.GetDuplicateType() == 5 || CData.fight.GetDuplicateType() == 8
             || CData.fight.GetDuplicateType() == 9 || CData.fight.GetDuplicateType() == 13 || CData.fight.GetDuplicateType() == 16
             || CData.fight.GetDuplicateType() == 23)
            {
                if (CData.fight.GetDuplicateBattleType() == 2)
                {
                    if (CheckKillAllEnemyWin())
                    {
                        CBattleWinUnitConfig check_cfg = CData.fight.GetCheckWinCfg();
                        if (check_cfg != null)
                        {
                            if (m_currentStep < check_cfg.nData1)
                            {
                                //生成下一批怪物
                                CreateDefendNextStepEnemyRole();
                            }
                        }
                    }
                }
                else if (CData.fight.GetDuplicateBattleType() == 3)
                {
                    if (CheckKillAllEnemyWin())
                    {
                        CBattleWinUnitConfig check_cfg = CData.fight.GetCheckWinCfg();
                        if (check_cfg != null)
                        {
                            if (m_currentStep < check_cfg.nData1)
                            {
                                //生成下一批怪物
                                CreateDefendNextStepEnemyRole();
                            }
                        }
                    }
                }
            }
            else if (CData.fight.GetDuplicateType() == 15)
            {
                // Deaths of roles flagged isCallRole never end a type 15 fight step.
                if (deadRole.isCallRole) return;

                // The winner is taken from the opposite side with GetMinStepFrontRole. The record
                // always lists the self-side role first and the enemy second, and the bool is true
                // only when the self side won, so the argument order differs between the two
                // branches.
                CFightRole winRole = null;
                if (deadRole.roleFront == CFightRole.ROLE_FRONT_SELF)
                {
                    winRole = GetMinStepFrontRole(CFightRole.ROLE_FRONT_ENEMY);
                    if (winRole != null)
                    {
                        this.ClearStageForFightOver();
                        CData.fight.AppendWheelWarFightStepRecord(deadRole.roleTypeID, winRole.roleTypeID, false, deadRole.rank, winRole.rank);
                    }
                }
                else if (deadRole.roleFront == CFightRole.ROLE_FRONT_ENEMY)
                {
                    winRole = GetMinStepFrontRole(CFightRole.ROLE_FRONT_SELF);
                    if (winRole != null)
                    {
                        this.ClearStageForFightOver();
                        CData.fight.AppendWheelWarFightStepRecord(winRole.roleTypeID, deadRole.roleTypeID, true, winRole.rank, deadRole.rank);
                    }
                }

                // These steps run even when no winRole was found. CancelInvoke comes before Invoke
                // so that several deaths within the delay leave only one pending
                // SetWheelWarFightNextStepDelay call.
                this.m_timeScale.SetTimeScaleFightOver();
                //延迟播个结束动作
                this.CancelInvoke("SetWheelWarFightNextStepDelay");
                this.Invoke("SetWheelWarFightNextStepDelay", CStageDefine.FIGHT_END_DELAY_TIME);
            }
            else if (CData.fight.GetDuplicateType() == 22)
            {
                if (deadRole.isCallRole) return;

                // Looks for living roles on each side at the current m_budokaiStep. The self side
                // is tested first, so if both sides are empty the round is recorded as lost
                // (false). If both sides still have living roles, nothing is scheduled.
                int fail_budokai_step = m_budokaiStep;
                bool have_self_role = HaveStepSelfRole(fail_budokai_step);
                bool have_enemy_role = HaveStepEnemyRole(fail_budokai_step);
                if (!have_self_role)
                {
                    SetBudokaiRoundOver(false);
                    this.m_timeScale.SetTimeScaleFightOver();
                    //延迟播个结束动作
                    this.CancelInvoke("SetBudokaiNextStepDelay");
                    this.Invoke("SetBudokaiNextStepDelay", CStageDefine.FIGHT_END_DELAY_TIME);
                }
                else if (!have_enemy_role)
                {
                    SetBudokaiRoundOver(true);
                    this.m_timeScale.SetTimeScaleFightOver();
                    //延迟播个结束动作
                    this.CancelInvoke("SetBudokaiNextStepDelay");
                    this.Invoke("SetBudokaiNextStepDelay", CStageDefine.FIGHT_END_DELAY_TIME);
                }
            }
            else if (CData.fight.GetDuplicateType() == 17)
            {
                if (deadRole.isCallRole) return;

                // Works like the type 22 branch, except that each side is checked at its own step
                // counter. When both sides run out at once, the round again counts as lost because
                // the self check comes first.
                int fail_budokai_self_step = m_multipleWheelWarSelfStep;
                int fail_budokai_enemy_step = m_multipleWheelWarEnemyStep;
                bool have_self_role = HaveStepSelfRole(fail_budokai_self_step);
                bool have_enemy_role = HaveStepEnemyRole(fail_budokai_enemy_step);
                if (!have_self_role)
                {
                    SetMultipleWheelWarRoundOver(false);
                    this.m_timeScale.SetTimeScaleFightOver();
                    //延迟播个结束动作
                    this.CancelInvoke("SetMultipleWheelWarNextStepDelay");
                    this.Invoke("SetMultipleWheelWarNextStepDelay", CStageDefine.FIGHT_END_DELAY_TIME);
                }
                else if (!have_enemy_role)
                {
                    SetMultipleWheelWarRoundOver(true);
                    this.m_timeScale.SetTimeScaleFightOver();
                    //延迟播个结束动作
                    this.CancelInvoke("SetMultipleWheelWarNextStepDelay");
                    this.Invoke("SetMultipleWheelWarNextStepDelay", CStageDefine.FIGHT_END_DELAY_TIME);
                }
            }
        }
    }

    /// <summary>
    /// Calls ClearAllStatus on every non-null role on both sides. The wheel war branch above runs
    /// this before recording a step result.
    /// </summary>
    public void ClearStageForFightOver ()
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                item.Value.ClearAllStatus();
            }
        }
    }

    /// <summary>
    /// Evaluates the fight outcome after a death (deadRole may be null) or after an opera,
    /// forwarding isOperaOver to InvokeWin/InvokeLose. When the whole self side is dead, only the
    /// loss path is checked; otherwise the lose config is checked first and the win config after
    /// it.
    /// </summary>
    public void CheckRoleDeadFightOver(CFightRole deadRole = null, bool isOperaOver = false)
    {
        if (this.CheckSelfAllDeadLose())
        {
            if (CData.fight.GetDuplicateType() == 22)
            {
                // In type 22 a fully dead self side loses the fight only once the enemy has won at
                // least two rounds. Example: with m_budokaiEnemyWinCount = 1 no loss is invoked
                // and the round logic continues.
                if (m_budokaiEnemyWinCount >= 2)
                {
                    InvokeLose(isOperaOver);
                }
            }
            else if (CData.fight.GetDuplicateType() == 17)
            {
                // In type 17 the loss fires only after either side's step counter has passed 2,
                // matching the type 8 win check further down.
                if (m_multipleWheelWarSelfStep > 2 || m_multipleWheelWarEnemyStep > 2)
                {
                    InvokeLose(isOperaOver);
                }
            }
            else
            {
                InvokeLose(isOperaOver);
            }
        }
        else
        {
            // Nothing returns after InvokeLose, so the win checks below still run in the same
            // call.
            CBattleWinUnitConfig win_cfg = CData.fight.GetCheckWinCfg();
            CBattleLoseUnitConfig lose_crg = CData.fight.GetCheckLoseCfg();

            if (lose_crg != null)
            {
                // Lose type 2 fails the fight when the dying self-side role has the roleTypeID
                // stored in nData1. A null deadRole, as in calls made after an opera, can never
                // trigger it.
                if (lose_crg.nType == 2) //保护友军死亡输
                {
                    if (deadRole != null) //友军死亡，战斗失败
                    {
                        if (deadRole.roleFront == CFightRole.ROLE_FRONT_SELF)
                        {
                            if (deadRole.roleTypeID == lose_crg.nData1)
                            {
                                InvokeLose(isOperaOver);
                            }
                        }
                    }
                }
            }
            if (win_cfg != null)
            {
                // Most win types share a pattern. A running win opera counts as an immediate win;
                // otherwise the condition is tested, and InvokeWin is called only when
                // CheckFightOverOpera returns false.
                if (win_cfg.nType == 1)
                {
                    if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                    {
                        InvokeWin(isOperaOver);
                    }
                    else
                    {
                        // Type 1 wins once CheckAllMustKillWin holds.
                        if (CheckAllMustKillWin()) //战斗胜利
                        {
                            if (!CheckFightOverOpera())
                            {
                                InvokeWin(isOperaOver);
                            }
                        }
                    }
                }
                else if (win_cfg.nType == 4)
                {
                    if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                    {
                        InvokeWin(isOperaOver);
                    }
                    else
                    {
                        // Type 4 wins when the dying enemy's roleTypeID equals nData1, whether or
                        // not other enemies are still alive.
                        if (deadRole != null) //敌军死亡，战斗指定目标死亡
                        {
                            if (deadRole.roleFront == CFightRole.ROLE_FRONT_ENEMY)
                            {
                                if (deadRole.roleTypeID == win_cfg.nData1)
                                {
                                    if (!CheckFightOverOpera())
                                    {
                                        InvokeWin(isOperaOver);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (win_cfg.nType == 5)
                {
                    if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                    {
                        InvokeWin(isOperaOver);
                    }
                    else
                    {
                        if (CheckKillAllEnemyWin()) //战斗胜利
                        {
                            if (!CheckFightOverOpera())
                            {
                                InvokeWin(isOperaOver);
                            }
                        }
                    }
                }
                else if (win_cfg.nType == 6)
                {
                    if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                    {
                        InvokeWin(isOperaOver);
                    }
                    else
                    {
                        // Type 6 needs both conditions: all enemies are dead, and the role that
                        // just died belongs to step nData1. With a null deadRole it never wins,
                        // even if the field is clear.
                        if (CheckKillAllEnemyWin())  //战斗胜利
                        {
                            if (deadRole != null)
                            {
                                if (deadRole.step == win_cfg.nData1)
                                {
                                    if (!CheckFightOverOpera())
                                    {
                                        InvokeWin(isOperaOver);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (win_cfg.nType == 2)  //回合胜利
                {
                    // nData1 is in milliseconds and m_fightTime is compared in seconds, so nData1
                    // = 90000 wins once m_fightTime reaches 90. This branch calls Win() directly
                    // and ignores the opera state and isOperaOver.
                    if (m_fightTime >= win_cfg.nData1 * 0.001f)
                    {
                        Win();
                    }
                }
                else if (win_cfg.nType == 7)
                {
                    // Type 7 may win only after m_budokaiSelfWinCount reaches 2; the usual opera
                    // and kill-all checks apply after that.
                    if (m_budokaiSelfWinCount >= 2)
                    {
                        if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                        {
                            InvokeWin(isOperaOver);
                        }
                        else
                        {
                            if (CheckKillAllEnemyWin()) //战斗胜利
                            {
                                if (!CheckFightOverOpera())
                                {
                                    InvokeWin(isOperaOver);
                                }
                            }
                        }
                    }
                }
                else if (win_cfg.nType == 8)
                {
                    // Type 8 waits until either side's step counter has passed 2, then applies the
                    // usual opera and kill-all checks.
                    if (m_multipleWheelWarSelfStep > 2 || m_multipleWheelWarEnemyStep > 2)
                    {
                        if (m_opera.IsWinOperaRun()) //演出的战斗胜利
                        {
                            InvokeWin(isOperaOver);
                        }
                        else
                        {
                            if (CheckKillAllEnemyWin()) //战斗胜利
                            {
                                if (!CheckFightOverOpera())
                                {
                                    InvokeWin(isOperaOver);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Without constraint, the request is honoured only between fight start and end; with
    /// constraint, the start flag is skipped. Both paths go through the overload below, which still
    /// refuses after m_isEnd is set.
    /// </summary>
    public void SetControlRole (long roleID, bool constraint = false)
    {
        if (constraint) //强制指定
        {
            SetControlRole(this.GetRole(roleID), constraint);
        }
        else
        {
            if (m_isStart && !m_isEnd)
            {
                SetControlRole(this.GetRole(roleID), constraint);
            }
        }
    }

    /// <summary>
    /// The switch is allowed by a forced call or by the fight data's control flag. Only self-side
    /// roles that are neither unused nor attendants qualify. Picking the current role again only
    /// re-centres the camera. A dead role cannot replace a different current one, but when no role
    /// is controlled yet the life check is skipped.
    /// </summary>
    public void SetControlRole(CFightRole fightRole, bool constraint = false)
    {
        if (!m_isEnd)
        {
            if (constraint || CData.fight.GetControlRole())
            {
                if (fightRole != null)
                {
                    if (fightRole.roleFront == CFightRole.ROLE_FRONT_SELF && !fightRole.unused && !fightRole.isAttendant)
                    {
                        if (CFightRole.controlRole != null)
                        {
                            if (CFightRole.controlRole.roleID == fightRole.roleID) //当前操作角色就是自己
                            {
                                SetCameraTarget(CFightRole.controlRole.gameObject);
                                return;
                            }
                            else
                            {
                                if (fightRole.life <= 0) return;
                            }
                        }
                        // The dialog sound plays only when control passes from an existing role,
                        // control switching is enabled, and autoFightType is 0.
                        if (CFightRole.controlRole != null && CData.fight.GetControlRole() && this.autoFightType == 0)
                        {
                            fightRole.RandomPlayRoleDialogSound();
                        }

                        // Both follow slots are cleared first, because SetFollowRole only fills
                        // empty slots and would otherwise keep the old followers.
                        CFightRole.controlRole = fightRole;
                        CFightRole.followRole1 = null;
                        CFightRole.followRole2 = null;

                        SetFollowRole();

                        // Remembered so that ActionShowFightStage can restore this role after an
                        // opera scene.
                        m_lastFightStageControlRoleID = CFightRole.controlRole.roleID;

                        m_roleMarking.UpdateForChangeControlRole();

                        SetCameraTarget(CFightRole.controlRole.gameObject);

                        // Listeners receive the new control role's roleID as the only event
                        // argument.
                        EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleChange", new object[] { CFightRole.controlRole.roleID });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills followRole1 and then followRole2 with the first two self-side, non-attendant roles
    /// other than the control role, in m_roleList enumeration order. Further candidates are
    /// ignored. No life check is made here, and a slot that is already set is left as it is.
    /// </summary>
    public void SetFollowRole()
    {
        if (CFightRole.controlRole != null)
        {
            foreach (KeyValuePair<long, CFightRole> item in m_roleList)
            {
                if (item.Value != null)
                {
                    if (!item.Value.isAttendant)
                    {
                        if (item.Value.roleID != CFightRole.controlRole.roleID && item.Value.roleFront == CFightRole.ROLE_FRONT_SELF)
                        {
                            if (CFightRole.followRole1 == null)
                            {
                                CFightRole.followRole1 = item.Value;
                                CFightRole.followRole1.ChangeRoleToStand();
                            }
                            else if (CFightRole.followRole2 == null)
                            {
                                CFightRole.followRole2 = item.Value;
                                CFightRole.followRole2.ChangeRoleToStand();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends every self-side role for which CanBeEnemy returns true to pos.
    /// </summary>
    public void SetPortalRole(Vector3 pos)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleFront == CFightRole.ROLE_FRONT_SELF)
                {
                    if (item.Value.CanBeEnemy())
                    {
                        item.Value.SetPortalTo(pos);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns a lighting effect under parent, defaulting to the skill container; a non-positive ID
    /// spawns nothing. A zero playSpeed returns early and so avoids the division below. When
    /// EffectTime has an entry, its nTime in milliseconds replaces delayDestroyTime, scaled by
    /// speed: nTime = 1500 with playSpeed = 2 gives 0.75 s.
    /// </summary>
    public void CreateLightingEffect(int lightingEffectID, Vector3 pos, Quaternion rotation, Transform parent = null, float delayDestroyTime = 0.1f, float playSpeed = 1f, float scale = 1f)
    {
        if (playSpeed == 0) return;

        if (lightingEffectID > 0)
        {
            if (parent == null)
            {
                parent = this.m_skillContainer.transform;
            }

            GameObject go = new GameObject();
            go.name = "skill";
            go.transform.parent = parent;
            go.transform.position = pos;
            go.transform.rotation = rotation;
            CEffectTimeUnitConfig cef = CConfig.EffectTime.GetData(lightingEffectID);
            if (cef != null)
            {
                delayDestroyTime = cef.nTime * 0.001f / playSpeed;
            }
            // With a non-positive delay, no CFightLightingEffect is attached and no delayed
            // destroy is set, but the loader is still created.
            if (delayDestroyTime > 0)
            {
                CFightLightingEffect lightEffect = go.AddComponent<CFightLightingEffect>();
                lightEffect.DelayDestroy(delayDestroyTime);
            }

            go.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, playSpeed, scale, -1);
        }
    }

    /// <summary>
    /// Like CreateLightingEffect, but the effect is tied to a role. It gets a fresh id from GetID
    /// and records belongRoleID so it can be looked up later by either value. If the computed delay
    /// is not positive, the object is destroyed at once, and no effect is loaded or registered.
    /// </summary>
    public void CreateBelongLightingEffect(long belongRoleID, int lightingEffectID, Vector3 pos, Quaternion rotation, Transform parent = null, float delayDestroyTime = 0.1f, float playSpeed = 1f, float scale = 1f)
    {
        if (playSpeed == 0) return;
        if (lightingEffectID > 0)
        {
            if (parent == null)
            {
                parent = this.m_skillContainer.transform;
            }

            GameObject go = new GameObject();
            go.name = "skill";
            go.transform.parent = parent;
            go.transform.position = pos;
            go.transform.rotation = rotation;

            int id = CFightLightingEffect.GetID();
            CFightLightingEffect lightEffect = go.AddComponent<CFightLightingEffect>();
            lightEffect.id = id;
            lightEffect.belongRoleID = belongRoleID;

            CEffectTimeUnitConfig cef = CConfig.EffectTime.GetData(lightingEffectID);
            if (cef != null)
            {
                delayDestroyTime = cef.nTime * 0.001f / playSpeed;
            }
            if (delayDestroyTime > 0)
            {
                lightEffect.DelayDestroy(delayDestroyTime);

                go.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, playSpeed, scale, -1);
                this.m_belongRoleLightingEffectList.Add(lightEffect);
            }
            else
            {
                GameObject.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Removes the first list entry with this id. The matching GameObject is not touched by this
    /// method.
    /// </summary>
    public void DestroyBelongRoleLightingEffectByID(int id)
    {
        for (int i = 0; i < this.m_belongRoleLightingEffectList.Count; i++)
        {
            if (this.m_belongRoleLightingEffectList[i].id == id)
            {
                this.m_belongRoleLightingEffectList[i] = null;
                this.m_belongRoleLightingEffectList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Calls DestroySelf on every entry owned by roleID. The list itself is not changed here.
    /// </summary>
    public void DestroyBelongRoleLightingEffectByRoleID(long roleID)
    {
        for (int i = 0; i < this.m_belongRoleLightingEffectList.Count; i++)
        {
            if (this.m_belongRoleLightingEffectList[i].belongRoleID == roleID)
            {
                this.m_belongRoleLightingEffectList[i].DestroySelf();
            }
        }
    }

    /// <summary>
    /// The match is found by the role's roleID and then removed by the same value as key. The loop
    /// breaks right after Remove, so the changed collection is not enumerated further.
    /// </summary>
    public void DestroyRole(long roleID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleID == roleID)
                {
                    this.m_roleList.Remove(roleID);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Calls ActionDestroy on every attendant whose attendantFollowRoleID is roleID, while
    /// iterating the live m_roleList.
    /// </summary>
    public void DestroyRoleAttendant(long roleID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.isAttendant && item.Value.attendantFollowRoleID == roleID)
                {
                    item.Value.ActionDestroy();
                }
            }
        }
    }

    /// <summary>
    /// Tells each attendant that follows roleID that its followed role has died.
    /// </summary>
    public void RoleAttendantDead(long roleID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.isAttendant && item.Value.attendantFollowRoleID == roleID)
                {
                    item.Value.SetAttendantFollowRoleDead();
                }
            }
        }
    }

    /// <summary>
    /// Calls CallRoleKill on every role flagged isCallRole whose callRoleID matches roleID.
    /// </summary>
    public void CallRoleDead(long roleID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.isCallRole && item.Value.callRoleID == roleID)
                {
                    item.Value.CallRoleKill();
                }
            }
        }
    }

    public void DestroyAllRole()
    {
        // Roles are copied into a separate list first, so the ActionDestroy calls run over a
        // snapshot and not over m_roleList itself.
        List<CFightRole> reList = new List<CFightRole>();

       foreach(KeyValuePair<long, CFightRole> item in m_roleList)
       {
           if (item.Value != null)
           {
               reList.Add(item.Value);
           }
       }

       for (int i = 0; i < reList.Count; i++)
       {
           reList[i].ActionDestroy();
       }
    }

    /// <summary>
    /// This method and the trap, treasure, air wall, trajectory, action effect and skill area
    /// methods below each forward their arguments unchanged to one stage subsystem, and do nothing
    /// when that subsystem is null.
    /// </summary>
    public void SetTrapOpen (int trapID)
    {
        if (m_stageTrap != null)
        {
            m_stageTrap.SetTrapOpen(trapID);
        }
    }

    public void SetTrapClose (int trapID)
    {
        if (m_stageTrap != null)
        {
            m_stageTrap.SetTrapClose(trapID);
        }
    }

    public void DestroyTrap(int trapID)
    {
        if (m_stageTrap != null)
        {
            m_stageTrap.DestroyTrap(trapID);
        }
    }

    public void DestroyTreasure (int treasureID)
    {
        if (m_stageTreasure != null)
        {
            m_stageTreasure.DestroyTreasure(treasureID);
        }
    }

    public void ShowAirWall (int airWallID)
    {
        if (m_stageMapAirWall != null)
        {
            m_stageMapAirWall.ShowAirWall(airWallID);
        }
    }

    public void HideAirWall (int airWallID)
    {
        if (m_stageMapAirWall != null)
        {
            m_stageMapAirWall.HideAirWall(airWallID);
        }
    }

    public void CreateSkillTrajectory(long roleID, Vector3 attackPos, CFightRole targetRole, Vector3 targetPos, CFightSkill skill)
    {
        if (m_stageTrajectory != null)
        {
            m_stageTrajectory.CreateSkill(roleID, attackPos, targetRole, targetPos, skill);
        }
    }

    public void DestroySkillTrajectory (int trajectoryID)
    {
        if (m_stageTrajectory != null)
        {
            m_stageTrajectory.DestroySkillTrajectory(trajectoryID);
        }
    }

    public void CreateAttackTrajectory(long roleID,Vector3 attackPos, CFightRole targetRole, Vector3 targetPos, int attackIndex, int lightingEffect, int destroyLightingEffect, float flyTime, int hitShake)
    {
        if (m_stageTrajectory != null)
        {
            m_stageTrajectory.CreateAttack(roleID,attackPos,targetRole,targetPos,attackIndex,lightingEffect,destroyLightingEffect,flyTime,hitShake);
        }
    }

    public void DestroyAttackTrajectory(int trajectoryID)
    {
        if (m_stageTrajectory != null)
        {
            m_stageTrajectory.DestroyAttackTrajectory(trajectoryID);
        }
    }

    /// <summary>
    /// The position, direction and time values are passed on as integers, with no conversion made
    /// here.
    /// </summary>
    public void ActionCreateLightingEffect(int id, int lightingEffectID, int xPos, int yPos, int zPos, int direction, int time)
    {
        if (m_stageActionLightEffect != null)
        {
            m_stageActionLightEffect.CreateLightingEffect(id, lightingEffectID, xPos, yPos, zPos, direction, time);
        }
    }

    public void ActionCreateRoleLightingEffect(int id, int lightingEffectID, int isControlRole, int roleIndex, int monsterMarkID, int direction, int time)
    {
        if (m_stageActionLightEffect != null)
        {
            m_stageActionLightEffect.CreateRoleLightingEffect(id, lightingEffectID, isControlRole, roleIndex, monsterMarkID, direction, time);
        }
    }

    public void ActionDestroyLightingEffect(int id)
    {
        if (m_stageActionLightEffect != null)
        {
            m_stageActionLightEffect.ActionDestroyLightingEffect(id);
        }
    }

    public void DestroyActionLightingEffect(int id)
    {
        if (m_stageActionLightEffect != null)
        {
            m_stageActionLightEffect.DestroyActionLightingEffect(id);
        }
    }

    public void CreateSkillArea(Vector3 pos, CFightRole attackRole, CFightRole targetRole, CFightSkill skill)
    {
        if (m_stageSkillArea != null)
        {
            m_stageSkillArea.Create(pos, attackRole, targetRole, skill);
        }
    }

    /// <summary>
    /// Wakes or sleeps enemies by distance, only for duplicate types 0, 1, 2 and 23 with battle
    /// types 1, 10, 11, 13 or 14, and never while an opera runs. A living enemy is enabled if any
    /// of controlRole1-3 that can be an enemy target is closer than enemyActivationDistanceLimit.
    /// Otherwise it is disabled, but only when CanActivationFalse allows it. Example: with a limit
    /// of 10, role1 at 12 and role2 at 8, the enemy is enabled by the second test.
    /// </summary>
    public void ActivationEnemy()
    {
        if (CData.fight.GetDuplicateType() == 0 || CData.fight.GetDuplicateType() == 1 || CData.fight.GetDuplicateType() == 2 || CData.fight.GetDuplicateType() == 23)
        {
            int battle_cfg_type = CData.fight.GetDuplicateBattleType();
            if (battle_cfg_type == 1 || battle_cfg_type == 10 || battle_cfg_type == 11 || battle_cfg_type == 13 || battle_cfg_type == 14)
            {
                if (!m_opera.IsOperaRun())
                {
                    foreach (KeyValuePair<long, CFightRole> item in m_roleList)
                    {
                        if (item.Value != null)
                        {
                            if (item.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && item.Value.life > 0)
                            {
                                if (CFightRole.controlRole1 != null && CFightRole.controlRole1.CanBeEnemy()
                                    && Vector3.Distance(CFightRole.controlRole1.transform.position, item.Value.transform.position) < CConfig.Config.enemyActivationDistanceLimit)
                                {
                                    item.Value.SetEnabled(true);
                                }
                                else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.CanBeEnemy()
                                    && Vector3.Distance(CFightRole.controlRole2.transform.position, item.Value.transform.position) < CConfig.Config.enemyActivationDistanceLimit)
                                {
                                    item.Value.SetEnabled(true);
                                }
                                else if (CFightRole.controlRole3 != null && CFightRole.controlRole3.CanBeEnemy()
                                    && Vector3.Distance(CFightRole.controlRole3.transform.position, item.Value.transform.position) < CConfig.Config.enemyActivationDistanceLimit)
                                {
                                    item.Value.SetEnabled(true);
                                }
                                else
                                {
                                    if (item.Value.CanActivationFalse())
                                    {
                                        item.Value.SetEnabled(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Does nothing after the fight ends or when the type is unchanged. Switching to 0 stops auto
	/// play on the current control role. The change event carries its own name as the only
	/// argument.
	/// </summary>
	public void SetAutoFight (int autoFightType)
	{
        if (!m_isEnd)
        {
            if (m_autoFightType != autoFightType)
            {
                m_autoFightType = autoFightType;

                if (CFightRole.controlRole != null && m_autoFightType == 0)
                {
                    CFightRole.controlRole.StopAutoGame();
                }

                EventDispatcher.GameWorld.DispatchEvent("fightDataAutoFightChange", new object[] { "fightDataAutoFightChange" });
            }
        }
	}

    /// <summary>
    /// Shares m_isPause with Pause, so an opera pause and a normal pause cannot stack. Both are
    /// ignored before start, after end, or while already paused, and the hook runs before the flag
    /// is set.
    /// </summary>
    public void PauseByOpera()
    {
        if (m_isStart && !m_isEnd && !m_isPause)
        {
            this.OnPauseByOpera();

            m_isPause = true;
        }
    }

	public void Pause (bool stopTime = true)
	{
		if (m_isStart && !m_isEnd && !m_isPause)
		{
            this.OnPause(stopTime);

            m_isPause = true;
		}
	}

	/// <summary>
	/// The flag is cleared before OnContinue runs, the reverse of the pause order.
	/// </summary>
	public void Continue ()
	{
		if (m_isStart && !m_isEnd && m_isPause)
		{
			m_isPause = false;
			this.OnContinue();
		}
	}

	/// <summary>
	/// m_isStart is set as well as m_isEnd, so every start/end gate sees the fight as finished.
	/// After this, Pause, Continue, SetAutoFight and SetControlRole have no effect. Only roles for
	/// which CanBeEnemy holds are stopped here.
	/// </summary>
	public void EndFight ()
	{
        m_isStart = true;
        m_isEnd = true;

        foreach(KeyValuePair<long,CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.CanBeEnemy())
                {
                    item.Value.StopToFightOver();
                }
            }
        }
	}

    /// <summary>
    /// Unlike EndFight, every non-null role is stopped, with no CanBeEnemy filter and no change to
    /// the stage flags.
    /// </summary>
    public void EndFightStopAnything()
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                item.Value.EndFightStopAnything();
            }
        }
    }

    /// <summary>
    /// Only stores the flag; no method in this part reads it.
    /// </summary>
    public void SetTimingFightTime(bool isTiming)
    {
        this.m_isTimingFightTime = isTiming;
    }

    /// <summary>
    /// True if any living self-side role (life &gt; 0) has the given step. Dead roles do not count,
    /// which is what lets the round checks above detect an emptied side.
    /// </summary>
    public bool HaveStepSelfRole(int step)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleFront == CFightRole.ROLE_FRONT_SELF && item.Value.life > 0)
                {
                    if (item.Value.step == step)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Enemy-side counterpart of HaveStepSelfRole, with the same life &gt; 0 rule.
    /// </summary>
    public bool HaveStepEnemyRole(int step)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && item.Value.life > 0)
                {
                    if (item.Value.step == step)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same as HaveStepEnemyRole, but ignores the enemy with roleID. This lets a caller ask whether
    /// any other enemy at the step is still alive.
    /// </summary>
    public bool HaveStepEnemyRoleExcept(int step, long roleID)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.roleFront == CFightRole.ROLE_FRONT_ENEMY && item.Value.roleID != roleID && item.Value.life > 0)
                {
                    if (item.Value.step == step)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void Shake(int scale)
    {
        if (m_camera != null)
        {
            m_camera.Shake(scale);
        }
    }

    public void ClearShake()
    {
        if (m_camera != null)
        {
            m_camera.ClearShake();
        }
    }

    public CFightCamera GetCamera()
    {
        return m_camera;
    }

    /// <summary>
    /// A null target is always applied, which clears the follow. A non-null target is applied only
    /// when the duplicate's camera follow setting is not 0; otherwise the camera keeps its previous
    /// target.
    /// </summary>
    public void SetCameraTarget(GameObject go)
    {
        if (m_camera != null)
        {
            if (go == null || CData.fight.GetDuplicateCameraFollowRole() != 0)
            {
                m_camera.target = go;
            }
        }
    }


    /// <summary>
    /// Advances the opera script once a scripted action finishes.
    /// </summary>
    public void ActionDone()
    {
        if (m_opera != null)
        {
            m_opera.RunOpera();
        }
    }

    /// <summary>
    /// Switches between the fight view and the opera view.
    /// </summary>
    public void ActionShowFightStage(bool isShow)
    {
        // Showing the fight re-initialises it, makes CanBeEnemy roles stand, and restores control:
        // first the remembered role if it is still alive among controlRole1-3, otherwise the first
        // living slot. These calls use the non-forced SetControlRole, so they take effect only
        // when the fight data allows control switching.
        if (isShow)
        {
            InitFightStage();
            if (m_fightContainer != null)
            {
                m_fightContainer.SetActive(true);
                foreach (KeyValuePair<long, CFightRole> item in m_roleList)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.CanBeEnemy())
                        {
                            item.Value.ActionStand();
                        }
                    }
                }
            }
            m_operaContainer.SetActive(false);

            bool lastRoleSelected = false;
            //设置前一个场景的操作角色为当前操作对象
            if (m_lastFightStageControlRoleID > 0)
            {
                if (CFightRole.controlRole1 != null && CFightRole.controlRole1.roleID == m_lastFightStageControlRoleID && CFightRole.controlRole1.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole1);
                    lastRoleSelected = true;
                }
                else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.roleID == m_lastFightStageControlRoleID && CFightRole.controlRole2.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole2);
                    lastRoleSelected = true;
                }
                else if (CFightRole.controlRole3 != null && CFightRole.controlRole3.roleID == m_lastFightStageControlRoleID && CFightRole.controlRole3.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole3);
                    lastRoleSelected = true;
                }
            }
            if (!lastRoleSelected)
            {
                if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole1);
                }
                else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole2);
                }
                else if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0)
                {
                    singleton.SetControlRole(CFightRole.controlRole3);
                }
            }
        }
        else
        {
            // Hiding the fight makes CanBeEnemy roles stand before the container is deactivated,
            // then stores the control role's ID, or 0 when there is none. An ID of 0 skips the
            // restore by remembered ID on the next show.
            if (m_fightContainer != null)
            {
                foreach (KeyValuePair<long, CFightRole> item in m_roleList)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.CanBeEnemy())
                        {
                            item.Value.ActionStand();
                        }
                    }
                }
                m_fightContainer.SetActive(false);
            }
            m_operaContainer.SetActive(true);

            if (CFightRole.controlRole != null)
            {
                m_lastFightStageControlRoleID = CFightRole.controlRole.roleID;
            }
            else
            {
                m_lastFightStageControlRoleID = 0;
            }
        }
    }

    //播放音效
    public void ActionPlayStaticSoundEffect(string fileName)
    {
        CSoundManager.singleton.PlayStaticEffect(fileName);
    }

    /// <summary>
    /// Looks up the event role by markID; an unknown mark does nothing. A positive createFlag
    /// creates the role at once. Otherwise only a CFightCreateRole entry with create = true is
    /// queued in m_createRoleList.
    /// </summary>
    public void ActionCreateRole(int markID, int createFlag)
    {
        CFightRoleUnitData create_role_data = CData.fight.GetEventRole(markID);
        if (create_role_data != null)
        {
            if (createFlag > 0)
            {
                CreateRole(create_role_data, true);
            }
            else
            {
                CFightCreateRole _create_role = new CFightCreateRole();
                _create_role.roleID = create_role_data.roleID;
                _create_role.create = true;
                m_createRoleList.Add(_create_role);
            }
        }
    }

    /// <summary>
    /// Uses opreaSelectRoleID as the event role key. It creates that role, rebuilds the control
    /// roles with CreateControlRole, and then notifies listeners so the role info can update.
    /// </summary>
    public void ActionCreateNewPickRole()
    {
        CFightRoleUnitData create_role_data = CData.fight.GetEventRole(opreaSelectRoleID);
        if (create_role_data != null)
        {
            CreateRole(create_role_data, true);
            this.CreateControlRole();

            //更新角色信息
            EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleUpdate", new object[0]);
        }
    }

    /// <summary>
    /// Passes stopTime = false, so this is the Pause path that hands OnPause a false stopTime.
    /// </summary>
    public void ActionFightPause()
    {
        this.Pause(false);
    }

    public void ActionFightContinue()
    {
        this.Continue();
    }

    /// <summary>
    /// Acts on the first role with this markID only. Its component is enabled before it moves, so a
    /// disabled monster still carries out the move.
    /// </summary>
    public void ActionMoveMonster(int markID, float xPos, float zPos)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.markID == markID)
                {
                    item.Value.enabled = true;
                    item.Value.ActionMove(xPos, zPos);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// The integer coordinates are scaled by 0.001, so 2500 becomes 2.5. Only the first role with
    /// the mark is moved. Attendants following it are then told to drop what they are doing and
    /// stand by it. A found ID of 0 counts as no match, so this relies on role IDs being positive.
    /// </summary>
    public void ActionPortalMonster(int markID, int xPos, int zPos)
    {
        long got_monster_role_id = 0;
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.markID == markID)
                {
                    got_monster_role_id = item.Value.roleID;
                    item.Value.enabled = true;
                    item.Value.ActionPortal(xPos * 0.001f, zPos * 0.001f);
                    break;
                }
            }
        }
        if (got_monster_role_id > 0) //获取怪物成功可以做其他相关处理
        {
            foreach (KeyValuePair<long, CFightRole> item in m_roleList)
            {
                if (item.Value != null)
                {
                    if (item.Value.isAttendant && item.Value.attendantFollowRole != null && item.Value.attendantFollowRole.roleID == got_monster_role_id)
                    {
                        item.Value.SetAttendantStopAnytingStandToFollowRole();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the first role with this markID, enabling its component first, as in
    /// ActionMoveMonster.
    /// </summary>
    public void ActionDirectionMonster(int markID, int direction)
    {
        foreach (KeyValuePair<long, CFightRole> item in m_roleList)
        {
            if (item.Value != null)
            {
                if (item.Value.markID == markID)
                {
                    item.Value.enabled = true;
                    item.Value.ActionDirection(direction);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Index 1-3 picks the controlRole slot to move. Any other index, or an empty slot, does
    /// nothing.
    /// </summary>
    public void ActionMoveRole(int index, float xPos, float zPos)
    {
        if (CFightRole.controlRole1 != null && index == 1)
        {
            CFightRole.controlRole1.ActionMove(xPos, zPos);
        }
        else if (CFightRole.controlRole2 != null && index == 2)
        {
            CFightRole.controlRole2.ActionMove(xPos, zPos);
        }
        else if (CFightRole.controlRole3 != null && index == 3)
        {
            CFightRole.controlRole3.ActionMove(xPos, zPos);
        }
    }
}
