/*
 * Runs one scripted fight sequence: Init loads a list of event records by eventID and, given a
 * positive trigger ID, the trigger config that StartTriggerCanRun, RoleDieCanRun and WinCanRun
 * check. RunOpera uses the list as a queue. It dispatches the head record by its nType to a stage,
 * UI or event call and removes it. Most types then call RunOpera again to run the next record in
 * the same call. Other types stop and leave the rest for a later call through the managing
 * CFightOpera. When the list is empty, RunOpera restores the camera, resumes the fight, clears the
 * opera-running flag and checks for fight over. eventID must be set before Init, and the trigger
 * config must be loaded before any CanRun check, because those checks read it without a null test.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗中的副本剧情表现
public class CFightOperaTrigger  {

	/// <summary>
	/// Must be assigned before Init, which reads the event list by this ID.
	/// </summary>
	public int eventID;	//对应event.txt配置表ID
	/// <summary>
	/// Stays null, or keeps its old value, when Init gets no positive trigger ID. CanRun and the
	/// *CanRun methods dereference it without a check.
	/// </summary>
	public CEventTriggerUnitConfig eventTriggerCfg;  //对应eventtrigger.txt 配置表数据
	/// <summary>
	/// Index 0 is always the next record to run. RunOpera removes each record as it runs it, so the
	/// list shrinks to empty over the course of the opera. Init replaces this empty list with the
	/// one CConfig.Event returns for eventID.
	/// </summary>
	protected List<CEventUnitConfig> m_operaList = new List<CEventUnitConfig>(); //对应event中配置表数据


	public CFightOperaTrigger() 
	{
		
	}

	/// <summary>
	/// A triggerID of 0 or below leaves eventTriggerCfg untouched. The event list is reloaded from
	/// eventID on every call.
	/// </summary>
	public void Init(int triggerID = 0)
	{
		if (triggerID > 0)
		{
			eventTriggerCfg = CConfig.EventTrigger.GetData(triggerID);	
		}

		m_operaList = CConfig.Event.GetData(eventID);
	}



	/// <summary>
	/// True while any record is still waiting to run.
	/// </summary>
	public bool HaveOpera()
	{
		if (m_operaList.Count > 0)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Peeks at the head without removing it. Type 12 is the record that RunOpera handles by
	/// clearing everything, sending a retreat and switching the scene.
	/// </summary>
	public bool IsOperaNextExit()
	{
		if (m_operaList.Count > 0)
		{
			return (m_operaList[0].nType == 12);
		}
		
		return false;		
	}

    /// <summary>
    /// Peeks for type 17, which RunOpera only drops before moving straight on to the next record.
    /// </summary>
    public bool IsOperaNextEventWait()
    {
        if (m_operaList.Count>0)
        {
            return (m_operaList[0].nType==17);
        }
        return false;
    }


	/// <summary>
	/// Extra conditions shared by every trigger kind. A positive nFightGenerals requires that role
	/// type on our front, and a positive nEquipment requires owning that equipment. A value of 0 or
	/// below skips its check. Example: nFightGenerals 0 and nEquipment 5 gives true only if
	/// equipment 5 is owned.
	/// </summary>
	bool CanRun()
	{
		if (eventTriggerCfg.nFightGenerals > 0)
		{
			if (CData.fight.HaveFrontRoleType(eventTriggerCfg.nFightGenerals, CFightRole.ROLE_FRONT_SELF) == false)
			{
				return false;
			}
		}
		
		if (eventTriggerCfg.nEquipment > 0)
		{				
			if (CData.item.GetRoleHasEquipment(eventTriggerCfg.nEquipment) == false)
			{
				return false;
			}				
		}


		return true;
	}



	/// <summary>
	/// Scans the whole remaining list, not just the head, so it stays true while any type 1 dialog
	/// is still ahead.
	/// </summary>
	public bool HaveDialogEvent()
	{
		for (int i=0; i<m_operaList.Count; i++)
		{
			if (m_operaList[i].nType == 1)
			{
				return true;
			}
		}
		return false;
	}


	//战斗进入触发器判断是否可以触发
	public bool StartTriggerCanRun()
	{
		// An nInDuplicate of 0 or below means this trigger never fires at fight start. Otherwise
		// the value must equal the current duplicate ID and CanRun must pass.
		if (eventTriggerCfg.nInDuplicate > 0)
		{
            if (eventTriggerCfg.nInDuplicate==CData.fight.GetDuplicateID()&& CanRun())
            {
                return true;
            }
		}
		return false;
	}

	//角色死亡触发器判断是否可以触发 含玩家死亡
	public bool RoleDieCanRun(int nStep, long nRoleID)
	{
		//所有敌人死亡触发
		if (eventTriggerCfg.nMonsterStepDead == nStep)
		{
			// The step case fires when the dying role nRoleID leaves no other enemy of step nStep.
			// It is checked first, so if the control-role case would also match, this path returns
			// before it. The dying role is passed to SetOperaActionRoleDead before returning true.
			if (CFightStage.singleton.HaveStepEnemyRoleExcept(nStep, nRoleID) == false && CanRun())
			{
                CFightStage.singleton.SetOperaActionRoleDead(nRoleID);
				return true;
			}
		}

		//我方有一人死亡触发
		if (eventTriggerCfg.nControlRoleDead == 1)
		{
            // nControlRoleDead 1, 2 or 3 chooses which control slot must be the dying role. An
            // empty slot never matches.
            if (CFightRole.controlRole1!=null && CFightRole.controlRole1.roleID == nRoleID && CanRun())
            {
                CFightStage.singleton.SetOperaActionRoleDead(nRoleID);
				return true;
			}							
		}
		else if (eventTriggerCfg.nControlRoleDead == 2)
		{
			if (CFightRole.controlRole2!=null && CFightRole.controlRole2.roleID == nRoleID && CanRun())
			{
                CFightStage.singleton.SetOperaActionRoleDead(nRoleID);
				return true;
			}									
		}
		else if (eventTriggerCfg.nControlRoleDead == 3)
		{
			if (CFightRole.controlRole3!=null && CFightRole.controlRole3.roleID == nRoleID && CanRun())
			{
				CFightStage.singleton.SetOperaActionRoleDead(nRoleID);
				return true;
			}								
		}
		// Reached when nothing matched, including any nControlRoleDead value other than 1 to 3.
		return false;
	}


    /// <summary>
    /// Fires on a win only when nFightWin is positive and CanRun passes.
    /// </summary>
    public bool WinCanRun()
    {
        //胜利
        if (eventTriggerCfg.nFightWin > 0)
        {
            if (CanRun())
            {
                return true;
            }
        }
        return false;
    }



	//不是事件 return false; 是事件 return true
	//tigger为管理类
	public bool RunOpera(CFightOpera tigger)
	{
		// Every branch removes at least one record, so the chain of recursive calls ends once the
		// list is empty. The innermost call then takes the else branch and returns false, while
		// the outer calls still return true. An unknown type also returns true.
		if (m_operaList.Count>0)
		{	
			//如果存在配置的对话框数据，则暂停自动战斗
			if (HaveDialogEvent())
			{
                // Because the whole remaining list is scanned, the pause is requested again on
                // each call while a dialog record is still queued.
                CFightStage.singleton.PauseByOpera();		
			}
            // Set before dispatch on every step. Only the empty-list branch clears it.
            CFightStage.singleton.SetOperaRun(true);
            CEventUnitConfig operaUnit = m_operaList[0];

            if (operaUnit.nType == 1)
            {
                // Type 1 shows dialog nData1 and stops. The next record waits for another RunOpera
                // call.
                CUIPanelContral.ShowDramaDialogPanel(operaUnit.nData1, true);
                m_operaList.RemoveAt(0);
            }
            else if (operaUnit.nType == 11)
            {
                if (operaUnit.nData1 > 0)
                {
                    // Type 11 waits. nData1 is in milliseconds, so 1500 makes the manager pause
                    // until Time.time + 1.5 s without recursing. A value of 0 or below skips the
                    // wait and runs the next record at once.
                    tigger.SetPauseEndTime(Time.time + (float)operaUnit.nData1 * 0.001f);
                    m_operaList.RemoveAt(0);
                }
                else
                {
                    m_operaList.RemoveAt(0);
                    //没时间后，运行下条记录
                    RunOpera(tigger);
                }
            }
            else if (operaUnit.nType == 10)
            {
                if (operaUnit.nData1 > 0)
                {
                    // A shake amount of 0 or below is skipped, but the record is still consumed
                    // and the list continues.
                    CFightStage.singleton.Shake(operaUnit.nData1);
                }

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2)
            {
                // Type 2 shows the HUD and stage and resets the camera. Type 3 below hides both
                // and leaves the camera alone.
                CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID);
                CFightStage.singleton.ActionShowFightStage(true);
                CFightStage.singleton.ResetFightCamera();

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 3)
            {
                CUIManager.singleton.HideUIByID(CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID);
                CFightStage.singleton.ActionShowFightStage(false);

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 12)
            {
                // Type 12 empties both this list and the manager and does not recurse. The
                // empty-list restore in the else branch therefore never runs for an exit.
                m_operaList.Clear();
                tigger.Clear();

                // Only in the newbie-guide duplicate is the local flag set and the ack sent, in
                // that order, before the retreat message and scene switch.
                if (CData.fight.GetDuplicateID() == CConfig.Config.newbieGuideDuplicateID)
                {
                    //本地同步
                    CNewbieGuideManager.singleton.SyncOverDuplicateFlagLocal();

                    CNewbieGuideManager.singleton.AckNewbieGuideDuplicate();
                }

                CData.fight.SendBattleRetreatMsg();

                Singleton<CSceneManager>.singleton.SwitchSceneByFightOver();
            }
            else if (operaUnit.nType == 13)
            {
                // Types 13 and 14 stop and restore the stage time scale and then continue
                // immediately.
                CFightStage.singleton.timeScale.SetTimeScaleStop();

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 14)
            {
                CFightStage.singleton.timeScale.SetTimeScaleNormal();

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 15)
            {
                CFightStage.singleton.ActionPlayStaticSoundEffect(operaUnit.strAction);

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 16)
            {
                // Type 16 sets the manager's break end time in milliseconds, like type 11. It has
                // no positive check, so nData1 0 gives an end time of now. It resumes the stage
                // and stops without recursing.
                tigger.SetBreakEndTime(Time.time + (float)operaUnit.nData1 * 0.001f);

                m_operaList.RemoveAt(0);
                CFightStage.singleton.Continue();
            }
            else if (operaUnit.nType == 17)
            {
                // Type 17 does nothing when run. It is only the marker that IsOperaNextEventWait
                // looks for.
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            //缩地成寸
            else if (operaUnit.nType == 2104)
            {
                // This and the following recursive branches are instant actions: the record's
                // nData fields go straight to the stage call, and the next record runs within the
                // same RunOpera call.
                CFightStage.singleton.ActionMoveRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            //瞬移
            else if (operaUnit.nType == 2105)
            {
                CFightStage.singleton.ActionPortalRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            //敌我
            else if (operaUnit.nType == 2106)
            {
                CFightStage.singleton.ActionDirectionRole(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2107)
            {
                CFightStage.singleton.ActionCreateControlRoleAttendant(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2108)
            {
                CFightStage.singleton.ActionClearSkillCD(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2109)
            {
                CFightStage.singleton.ActionStopCreateEnemyInFight(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2110)
            {
                CFightStage.singleton.ActionStartCreateEnemyInFight();
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2111)
            {
                CFightStage.singleton.ActionDestroyLightingEffect(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2112)
            {
                CFightStage.singleton.ActionSetControlRoleUsed(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2113)
            {
                CFightStage.singleton.ActionCreateRoleLightingEffect(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                    operaUnit.nData5, operaUnit.nData6, operaUnit.nData7);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2200)
            {
                CFightStage.singleton.ActionFightPause();
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2201)
            {
                CFightStage.singleton.ActionFightContinue();
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2101)     //怪物类型（1前段怪物 2后段怪物）
            {
                CFightStage.singleton.ActionMoveMonster(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2102)   //怪物类型（1前段怪物 2后段怪物）
            {
                CFightStage.singleton.ActionPortalMonster(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2103)   //怪物类型（1前段怪物 2后段怪物）
            {
                CFightStage.singleton.ActionDirectionMonster(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2000)
            {
                CFightStage.singleton.ActionCreateRole(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2001)
            {
                CFightStage.singleton.ActionCreateNewPickRole();
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            //删除怪物（含玩家）怪系对象：人，障碍物，机关等
            else if (operaUnit.nType == 2006)
            {
                CFightStage.singleton.ActionDestroyRole(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2007)
            {
                CFightStage.singleton.ActionKillRole(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2008)
            {
                // Types 2008 and 2009 set auto-fight mode 2 and 0 respectively.
                CFightStage.singleton.SetAutoFight(2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2009)   //等于0代表结束
            {
                CFightStage.singleton.SetAutoFight(0);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2010)
            {
                CFightStage.singleton.CreateGuideMovePosition(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4, operaUnit.nData5,
                                operaUnit.nData6, operaUnit.nData7, operaUnit.nData8, operaUnit.nData9, operaUnit.nData10);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2011)
            {
                CFightStage.singleton.ShowAirWall(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2012)
            {
                CFightStage.singleton.HideAirWall(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2013)
            {
                CFightStage.singleton.ActionCreateLightingEffect(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                        operaUnit.nData5, operaUnit.nData6, operaUnit.nData7);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2014)
            {
                // nData1 picks control slot 1 to 3 to stand. Any other value or an empty slot does
                // nothing, but the record is still consumed.
                if (operaUnit.nData1 == 1)
                {
                    if (CFightRole.controlRole1 != null) CFightRole.controlRole1.ActionStand();
                }
                else if (operaUnit.nData1 == 2)
                {
                    if (CFightRole.controlRole2 != null) CFightRole.controlRole2.ActionStand();
                }
                else if (operaUnit.nData1 == 3)
                {
                    if (CFightRole.controlRole3 != null) CFightRole.controlRole3.ActionStand();
                }
                
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2015)
            {
                if (operaUnit.nData1 > 0)
                {
                    // Trap IDs of 0 or below are ignored, for both open and close.
                    CFightStage.singleton.SetTrapOpen(operaUnit.nData1);
                }

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2016)
            {
                if (operaUnit.nData1 > 0)
                {
                    CFightStage.singleton.SetTrapClose(operaUnit.nData1);
                }

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2017)
            {
                CFightStage.singleton.ActionSetRoleFeature(operaUnit.nData1, operaUnit.nData2);

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2018)
            {
                // The fight-lose action does not end the list; the next record still runs.
                CFightStage.singleton.ActionFightLose();

                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2019)
            {
                CFightStage.singleton.ActionFightRescueRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2020)
            {
                CFightStage.singleton.ActionFightRescueNPC(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 2021)
            {
                CFightStage.singleton.ActionFightCameraControlRole(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1000)
            {
                // Branches that remove the record first and then call the stage without recursing,
                // such as 1000, 1300, 1400, 1001, 1006, 1007, 1009, 1105, 1010, 1100, 1101 and
                // 1103, hand control to that action. The head is already the next record while the
                // action runs, and the rest waits for a later RunOpera call.
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCreateOperaRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                    operaUnit.nData5, operaUnit.nData6, operaUnit.nData7, operaUnit.nData8, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1300)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCreateOperaControlRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                    operaUnit.nData5, operaUnit.nData6, operaUnit.nData7, operaUnit.nData8, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1400)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionRunEvent(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4, 
                                    operaUnit.nData5, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1001)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionMoveOperaRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                     operaUnit.nData5, operaUnit.nData6, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1002)
            {
                CFightStage.singleton.ActionPortalOperaRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1003)
            {
                CFightStage.singleton.ActionOperaPlayAnimator(operaUnit.nData1, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1004)
            {
                CFightStage.singleton.ActionDirectionOperaRole(operaUnit.nData1, operaUnit.nData2);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1005)
            {
                CFightStage.singleton.ActionDestroyOperaRole(operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1006) //role_id, res_effect, time, 
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCreateOperaLightingEffect(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
            }
            else if (operaUnit.nType == 1007)// id, res_effect, time, 
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCreateOperaPosLightingEffect(operaUnit.nData1, operaUnit.nData2, 
                                        operaUnit.nData3, operaUnit.nData4, operaUnit.nData5,
                                        operaUnit.nData6, operaUnit.nData7, operaUnit.nData8,
                                        operaUnit.nData9, operaUnit.nData10);
            }
            else if (operaUnit.nType == 1008)
            {
                CFightStage.singleton.ActionCameraOperaLookRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1009)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCameraOperaLookPos(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                            operaUnit.nData5, operaUnit.nData6, operaUnit.nData7);
            }
            else if (operaUnit.nType == 1105)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCameraOperaHorizontalPos(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                            operaUnit.nData5, operaUnit.nData6);
            }
            else if (operaUnit.nType == 1010)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionCameraOperaMove(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                            operaUnit.nData5, operaUnit.nData6);
            }
            //新手副本对白
            else if (operaUnit.nType == 1100)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.JumpActionSelectRole(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3);
            }
            else if (operaUnit.nType == 1101)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionSelectRoleMove(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1103)
            {
                m_operaList.RemoveAt(0);
                CFightStage.singleton.ActionSelectArmyMove(operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4,
                                    operaUnit.nData5, operaUnit.nData6, operaUnit.strAction);
            }
            else if (operaUnit.nType == 1102)
            {
                m_operaList.RemoveAt(0);

                // When the newbie-guide check is true, the choose-name step is jumped and the list
                // stops. Otherwise ActionChooseName runs and the next record follows at once.
                if (CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
                {
                    CFightStage.singleton.JumpActionChooseName();
                }
                else
                {
                    CFightStage.singleton.ActionChooseName();

                    RunOpera(tigger);
                }
            }
            else if (operaUnit.nType == 1104)
            {
                m_operaList.RemoveAt(0);

                // Uses a different guide check but the same JumpActionChooseName. Neither branch
                // recurses.
                if (CNewbieGuideManager.singleton.IsNewbieGuideGeneralsRecruit())
                {
                    CFightStage.singleton.JumpActionChooseName();
                }
                else
                {
                    CFightStage.singleton.ActionChooseNameConfirm();
                }
            }
            else if (operaUnit.nType == 1201)
            {
                // Types 1201 to 1220 broadcast named GameWorld events carrying the record's
                // fields. Most then continue immediately.
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowAutoFight", operaUnit.nData1, operaUnit.nData2, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1202)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIHideAutoFight");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1203)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowSet");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1204)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIHideSet");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1205)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowSkill", operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1206)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIHideSkill", operaUnit.nData1);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1216)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowCreateBlack", operaUnit.nData1, operaUnit.nData2, operaUnit.nData3, operaUnit.nData4, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1218)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowPic", operaUnit.nData1, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                //不需要RunOpera(tigger); 永久存在黑幕
            }
            else if (operaUnit.nType == 1217)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowClearBlack");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1214)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowCreateMask", operaUnit.nData1, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1215)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowClearMask");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1219)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowCreateMask2", operaUnit.strAction, operaUnit.strDesc);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1220)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowClearMask2");
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1208)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowEffectJoystick", operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1209)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowEffectAttack", operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1210)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowEffectSelectRole", operaUnit.nData1, operaUnit.nData2, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1211)
            {
                EventDispatcher.GameWorld.DispatchEvent("operaUIShowEffectDefenceNPC", operaUnit.nData1, operaUnit.strAction);
                m_operaList.RemoveAt(0);
                RunOpera(tigger);
            }
            else if (operaUnit.nType == 1212)
            {
                m_operaList.RemoveAt(0);
                // Types 1212 and 1213 stop after their event, leaving the rest of the list for a
                // later call.
                EventDispatcher.GameWorld.DispatchEvent("operaUILockAttack", operaUnit.nData1);
            }
            else if (operaUnit.nType == 1213)
            {
                m_operaList.RemoveAt(0);
                EventDispatcher.GameWorld.DispatchEvent("operaUILockRole", operaUnit.nData1);
            }
            else 
            {
                // Unknown types are dropped with no action and no recursion, but the method still
                // returns true.
                m_operaList.RemoveAt(0);
            }
			return true;
		}
		else
		{
			// The empty-list path undoes the opera's stage state. The camera, resume and flag
			// calls come before the death check.
			CFightStage.singleton.ResetFightCamera();
			CFightStage.singleton.Continue();
			CFightStage.singleton.SetOperaRun(false);
			//如果有死亡 则检查条件运行
            CFightStage.singleton.CheckRoleDeadFightOver(null,true);
		
			// False tells the caller that no record was run.
			return false;
		}		
	}

}
