/*
 * Runs the individual actions a scripted fight or cutscene sequence asks for, on the fight stage.
 * One group works on the live fight: control roles chosen by slot index 1 to 3 from the static
 * CFightRole.controlRole1..3, and roles in m_roleList found by roleID or markID. A second group
 * builds and drives cutscene roles, effects and camera moves; the cutscene roles are tracked in
 * m_operaRoleList and looked up through GetOperaRoleByID. Positions, distances, speeds and times
 * arrive as integers in thousandths and are multiplied by 0.001f, so 1500 becomes 1.5. Many
 * cutscene handlers call ActionDone themselves, either right away or when their target is missing,
 * while camera tweens report done later through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CFightStage : CStage
{
	/// <summary>
	/// Teleports the control role in slot index to the given position in thousandths. If no slot
	/// matches, nControlRoleID stays 0 and the attendant pass below is skipped.
	/// </summary>
	public void ActionPortalRole(int index, int xPos, int yPos, int zPos)
	{		
		long nControlRoleID = 0;

		if (CFightRole.controlRole1 != null && index == 1)
		{
			nControlRoleID = CFightRole.controlRole1.roleID;
			CFightRole.controlRole1.SetPortalTo(new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f));
		}
		else if (CFightRole.controlRole2 != null && index == 2)
		{
			nControlRoleID = CFightRole.controlRole2.roleID;
			CFightRole.controlRole2.SetPortalTo(new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f));
		}
		else if (CFightRole.controlRole3 != null && index == 3)
		{
			nControlRoleID = CFightRole.controlRole3.roleID;
			CFightRole.controlRole3.SetPortalTo(new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f));
		}

		//分身随从也随之传送
		if (nControlRoleID > 0)
		{
			// Every live attendant that follows the teleported role is told to drop what it is
			// doing and follow again, so it is not left at the old spot.
			foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
			{
				if (roleData.Value != null
				    && roleData.Value.isAttendant
				    && roleData.Value.attendantFollowRoleID == nControlRoleID
				    && roleData.Value.life > 0)
				{
					roleData.Value.SetAttendantStopAnytingStandToFollowRole();
				}
			}
		}
	}

	/// <summary>
	/// The direction value is passed to the role unchanged. An index other than 1 to 3, or an empty
	/// slot, does nothing.
	/// </summary>
	public void ActionDirectionRole(int index, int direction)
	{
		if (CFightRole.controlRole1 != null && index == 1)
		{
			CFightRole.controlRole1.ActionDirection(direction);
		}
		else if (CFightRole.controlRole2 != null && index == 2)
		{
			CFightRole.controlRole2.ActionDirection(direction);
		}
		else if (CFightRole.controlRole3 != null && index == 3)
		{
			CFightRole.controlRole3.ActionDirection(direction);
		}
	}

	/// <summary>
	/// A nonzero value calls SetUnused and zero calls SetUsed. For example, value 1 on slot 2 marks
	/// controlRole2 unused.
	/// </summary>
	public void ActionSetControlRoleUsed(int index, int value)
	{
		CFightRole role = null;

		if (CFightRole.controlRole1 != null && index == 1)
		{
			role = CFightRole.controlRole1;
		}
		else if (CFightRole.controlRole2 != null && index == 2)
		{
			role = CFightRole.controlRole2;
		}
		else if (CFightRole.controlRole3 != null && index == 3)
		{
			role = CFightRole.controlRole3;
		}

		if (role != null)
		{
			if (value != 0)
			{
				role.SetUnused();
			}
			else
			{
				role.SetUsed();
			}
		}
	}

	/// <summary>
	/// Creates the attendants recorded in fight data for the slot's role, then plays the effect at
	/// that role's position and rotation.
	/// </summary>
	public void ActionCreateControlRoleAttendant(int index, int effect)
	{
		List<CFightRoleUnitData> attendantList = new List<CFightRoleUnitData>();
		CFightRole toRole = null;
		
		if (CFightRole.controlRole1 != null && index == 1)
		{
			attendantList = CData.fight.GetRoleAttendants(CFightRole.controlRole1.roleServerID);
			toRole = CFightRole.controlRole1;
		}
		else if (CFightRole.controlRole2 != null && index == 2)
		{
			attendantList = CData.fight.GetRoleAttendants(CFightRole.controlRole2.roleServerID);
			toRole = CFightRole.controlRole2;
		}
		else if (CFightRole.controlRole3 != null && index == 3)
		{
			attendantList = CData.fight.GetRoleAttendants(CFightRole.controlRole3.roleServerID);
			toRole = CFightRole.controlRole3;
		}

		// Runs even when no slot matched: toRole is then null and the list is the empty one made
		// above. Only the effect step is guarded.
		CreateRoleAttendantList(toRole, attendantList);
		if (toRole != null)
		{
			CreateLightingEffect(effect, toRole.transform.position, toRole.transform.rotation, null, 0.1f);
		}
	}

	/// <summary>
	/// The slot index takes priority, and markID is used only when index is 0 or less.
	/// </summary>
	public void ActionClearSkillCD(int index, int markID)
	{
		if (index > 0)
		{
			if (CFightRole.controlRole1 != null && index == 1)
			{
				CFightRole.controlRole1.ClearSkillCD();
				// The clear-CD event is raised only when this slot's role is the role currently
				// under control, so only the active role's skill display is told.
				if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == CFightRole.controlRole1.roleID)
				{
					EventDispatcher.GameWorld.DispatchEvent(CFightDataEvents.fightDataControlRoleSkillClearCD);
				}
			}
			else if (CFightRole.controlRole2 != null && index == 2)
			{
				CFightRole.controlRole2.ClearSkillCD();
				if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == CFightRole.controlRole2.roleID)
				{
					EventDispatcher.GameWorld.DispatchEvent(CFightDataEvents.fightDataControlRoleSkillClearCD);
				}
			}
			else if (CFightRole.controlRole3 != null && index == 3)
			{
				CFightRole.controlRole3.ClearSkillCD();
				if (CFightRole.controlRole != null && CFightRole.controlRole.roleID == CFightRole.controlRole3.roleID)
				{
					EventDispatcher.GameWorld.DispatchEvent(CFightDataEvents.fightDataControlRoleSkillClearCD);
				}
			}
		}
		else if (markID > 0)
		{
			// There is no break here, so every role with this markID gets its cooldowns cleared,
			// and no event is raised on this path.
			foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
			{
				if (roleData.Value != null && roleData.Value.markID == markID)
				{
					roleData.Value.ClearSkillCD();
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the stop flag only when both the current duplicate type and the battle type match the
	/// arguments. Nothing in this file clears it again.
	/// </summary>
	public void ActionStopCreateEnemyInFight(int duplicateType, int duplicateBattleType)
	{
		if (CData.fight.GetDuplicateType() == duplicateType && CData.fight.GetDuplicateBattleType() == duplicateBattleType)
		{
			m_stopCreateEnemyInFight = true;
		}
	}

	/// <summary>
	/// Chooses how to spawn enemies from the current duplicate type and battle type. Any type pair
	/// that is not listed spawns nothing.
	/// </summary>
	public void ActionStartCreateEnemyInFight()
	{
		if (CData.fight.GetDuplicateType() == 0
		    || CData.fight.GetDuplicateType() == 1
		    || CData.fight.GetDuplicateType() == 2
		    || CData.fight.GetDuplicateType() == 20
		    || CData.fight.GetDuplicateType() == 21
		    || CData.fight.GetDuplicateType() == 25
		    || CData.fight.GetDuplicateType() == 3
		    || CData.fight.GetDuplicateType() == 8
		    || CData.fight.GetDuplicateType() == 9
		    || CData.fight.GetDuplicateType() == 13
		    || CData.fight.GetDuplicateType() == 16
		    || CData.fight.GetDuplicateType() == 18
		    || CData.fight.GetDuplicateType() == 23)
		{
			// In this group, battle types 2 and 3 spawn the next defend wave, while 1, 10, 11, 13
			// and 14 spawn all enemies.
			if (CData.fight.GetDuplicateBattleType() == 1)
			{
				CreateAllEnemyRole();
			}
			//保卫
			else if (CData.fight.GetDuplicateBattleType() == 2)
			{
				CreateDefendNextStepEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 3)
			{
				CreateDefendNextStepEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 10)
			{
				CreateAllEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 11)
			{
				CreateAllEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 13)
			{
				CreateAllEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 14)
			{
				CreateAllEnemyRole();
			}
		}
		else if (CData.fight.GetDuplicateType() == 5)
		{
			// For duplicate type 5 the same mapping applies, but only battle types 1, 2, 3, 10, 11
			// and 13 are handled.
			if (CData.fight.GetDuplicateBattleType() == 1)
			{
				CreateAllEnemyRole();
			}
			//保卫
			else if (CData.fight.GetDuplicateBattleType() == 2)
			{
				CreateDefendNextStepEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 3)
			{
				CreateDefendNextStepEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 10)
			{
				CreateAllEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 11)
			{
				CreateAllEnemyRole();
			}
			else if (CData.fight.GetDuplicateBattleType() == 13)
			{
				CreateAllEnemyRole();
			}
		}
		else if (CData.fight.GetDuplicateType() == 4
		         || CData.fight.GetDuplicateType() == 11
		         || CData.fight.GetDuplicateType() == 12
		         || CData.fight.GetDuplicateType() == 24
		         || CData.fight.GetDuplicateType() == 26)
		{
			CreateAllEnemyRole();
		}
		else if (CData.fight.GetDuplicateType() == 30
		         || CData.fight.GetDuplicateType() == 10
		         || CData.fight.GetDuplicateType() == 6
		         || CData.fight.GetDuplicateType() == 14
		         || CData.fight.GetDuplicateType() == 15
		         || CData.fight.GetDuplicateType() == 19
		         || CData.fight.GetDuplicateType() == 27
		         || CData.fight.GetDuplicateType() == 28)
		{
			CreateArenaEnemyRole();
		}
		else if (CData.fight.GetDuplicateType() == 22)
		{
			// The stage's own step counters pick the wave, for example m_budokaiStep for type 22
			// and m_multipleWheelWarEnemyStep for type 17.
			CreateBudokaiEnemyRole(m_budokaiStep);
		}
		else if (CData.fight.GetDuplicateType() == 17)
		{
			CreateMultipleWheelWarEnemyRole(m_multipleWheelWarEnemyStep);
		}
	}

	/// <summary>
	/// Destroys the first role with this roleID, destroys its attendants, and then raises the
	/// role-die event.
	/// </summary>
	public void ActionDestroyRoleByID(long roleID)
	{
		foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
		{
			if (roleData.Value != null && roleData.Value.roleID == roleID)
			{
				//角色死亡后触发事件
				int roleStep = roleData.Value.step;
				// Step and type are read before ActionDestroy, so the die event carries the role's
				// values from before it was torn down.
				int roleTypeID = roleData.Value.roleTypeID;

				//打开组件（用于判定销毁组件）
				roleData.Value.enabled = true;
				roleData.Value.ActionDestroy();
	
				DestroyRoleAttendant(roleID);

				EventDispatcher.GameWorld.DispatchEvent(CFightDataEvents.fightDataRoleDie, roleID, roleTypeID, roleStep);

				// Only the first match is handled, and the dictionary is not enumerated any
				// further after the destroy calls.
				break;
			}
		}
	}

	/// <summary>
	/// Same sequence as ActionDestroyRoleByID, but the role is matched by markID. Only the first
	/// role with that markID is destroyed.
	/// </summary>
	public void ActionDestroyRole(int markID)
	{
		foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
		{
			if (roleData.Value != null && roleData.Value.markID == markID)
			{
				//角色死亡后触发事件
				long roleID = roleData.Value.roleID;
				int roleTypeID = roleData.Value.roleTypeID;
				int roleStep = roleData.Value.step;

				//打开组件（用于判定销毁组件）
				roleData.Value.enabled = true;
				roleData.Value.ActionDestroy();

				DestroyRoleAttendant(roleID);

				EventDispatcher.GameWorld.DispatchEvent(CFightDataEvents.fightDataRoleDie, roleID, roleTypeID, roleStep);

				break;
			}
		}
	}

	/// <summary>
	/// Calls Kill on the first role with this markID. Unlike the destroy actions, it does not
	/// remove attendants and does not raise the die event here.
	/// </summary>
	public void ActionKillRole(int markID)
	{
		foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
		{
			if (roleData.Value != null && roleData.Value.markID == markID)
			{
				//打开组件（用于判定销毁组件）
				roleData.Value.enabled = true;
				roleData.Value.Kill();

				break;
			}
		}
	}

	/// <summary>
	/// Sets the feature on the first role with this markID only.
	/// </summary>
	public void ActionSetRoleFeature(int markID, int feature)
	{
		foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
		{
			if (roleData.Value != null && roleData.Value.markID == markID)
			{
				roleData.Value.SetFeature(feature);

				break;
			}
		}
	}

	/// <summary>
	/// Only slots 2 and 3 can be rescued, so index 1 is ignored. waitTime is in milliseconds, so
	/// 3000 becomes 3.0 seconds.
	/// </summary>
	public void ActionFightRescueRole(int index, int waitTime, int nextEventID)
	{
		if (index == 2)
		{
			if (CFightRole.controlRole2 != null)
			{
				CFightRole.controlRole2.SetRescue(waitTime * 0.001f, nextEventID);
			}
		}
		else if (index == 3)
		{
			if (CFightRole.controlRole3 != null)
			{
				CFightRole.controlRole3.SetRescue(waitTime * 0.001f, nextEventID);
			}
		}
	}

	/// <summary>
	/// Finds the first non-attendant role on the player's own side that has this markID, starts its
	/// rescue, and stops searching.
	/// </summary>
	public void ActionFightRescueNPC(int markID, int waitTime, int nextEventID)
	{
		foreach (KeyValuePair<long, CFightRole> roleData in m_roleList)
		{
			if (roleData.Value != null
			    && !roleData.Value.isAttendant
		        && roleData.Value.roleFront == CFightRole.ROLE_FRONT_SELF
		        && roleData.Value.markID == markID)
			{
				roleData.Value.SetRescue(waitTime * 0.001f, nextEventID);
				
				return;
			}
		}
	}

	/// <summary>
	/// Gives control to the slot's role, passing false as the second argument of SetControlRole.
	/// </summary>
	public void ActionFightCameraControlRole(int index)
	{
		if (CFightRole.controlRole1 != null && index == 1)
		{
			SetControlRole(CFightRole.controlRole1, false);
		}
		else if (CFightRole.controlRole2 != null && index == 2)
		{
			SetControlRole(CFightRole.controlRole2, false);
		}
		else if (CFightRole.controlRole3 != null && index == 3)
		{
			SetControlRole(CFightRole.controlRole3, false);
		}
	}

	public void ActionFightLose()
	{
		Lose();
	}

	//剧情演出	
	public void ActionCreateOperaRole(int opreaRoleID, int roleTypeID, int xPos, int yPos, int zPos, int yDir, int quality, int scale, string strAction)
	{
		// A scale of 0 means the default size of 1. Otherwise it is in thousandths, so 1200 gives
		// 1.2.
		float s = 1f;
		if (scale != 0)
		{
			s = scale * 0.001f;
		}
		
		long roleID = opreaRoleID;
		
		// The GameObject is created before the monster config is looked up. If that config is
		// missing, the object stays under the container but is not initialised or added to
		// m_operaRoleList, so GetOperaRoleByID will not find it.
		GameObject role = new GameObject();
		role.name = "Role" + roleID.ToString();
		role.transform.parent = m_operaRoleContainer.transform;
		role.transform.localPosition = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		role.transform.localScale = new Vector3(s, s, s);
		// yDir is used as degrees directly and is not scaled.
		role.transform.localEulerAngles = new Vector3(0f, yDir, 0f);
		
		COperaFightRole roleCom = role.AddComponent<COperaFightRole>();
		
		// Each cutscene role gets its own layer ID. The same ID is passed to the model and shadow
		// loaders below.
		int layerID = COperaFightRole.GetLayerID();
		roleCom.layerID = layerID;
		roleCom.roleID = roleID;
		roleCom.roleTypeID = roleTypeID;
		roleCom.strInitAction = strAction;

		CMonsterDataUnitConfig monsterDataUnit = CConfig.MonsterData.GetMonsterTypeByID(roleTypeID);
		if (monsterDataUnit != null)
		{
			roleCom.level = monsterDataUnit.nLevel;
			roleCom.life = monsterDataUnit.nLife;
			roleCom.maxLife = monsterDataUnit.nLife;
			roleCom.physicalAttack = monsterDataUnit.nPhysicalAttack;
			roleCom.magicAttack = monsterDataUnit.nMagicAttack;
			roleCom.physicalDefend = monsterDataUnit.nPhysicalDefense;
			roleCom.magicDefend = monsterDataUnit.nMagicDefense;
			roleCom.attackSpeed = monsterDataUnit.nAttackFrequency;
			roleCom.moveSpeed = monsterDataUnit.nMoveSpeed;

			// Ranges are stored in thousandths in the monster config and converted here, so an
			// nAttackDist of 2500 becomes 2.5.
			roleCom.attackRange = monsterDataUnit.nAttackDist * 0.001f;
			roleCom.visionRange = monsterDataUnit.nFieldVision * 0.001f;
			roleCom.pursueRange = monsterDataUnit.nChaseField * 0.001f;

			roleCom.crit = monsterDataUnit.nCrit;
			roleCom.critDamage = monsterDataUnit.nCritDamage;
			roleCom.hit = monsterDataUnit.nHit;
			roleCom.dodge = monsterDataUnit.nDodge;

			roleCom.skillID1 = monsterDataUnit.nWuSkill1;
			roleCom.skillID2 = monsterDataUnit.nWuSkill2;
			roleCom.skillID3 = monsterDataUnit.nWuSkill3;

			roleCom.attendantTypeID = monsterDataUnit.nID;

			roleCom.scale = s;

			roleCom.foreverHaloEffect = monsterDataUnit.nBossAura;
			roleCom.foreverHaloEffectScale = monsterDataUnit.nSizeAura * 0.001f;
			
			// The role is added to the list before Init and model loading, so later actions in the
			// sequence can find it by ID straight away.
			m_operaRoleList.Add(roleCom);
			
			roleCom.Init();
			
			// Quality 2 uses the dedicated cutscene model loader. Any other value goes to the
			// normal loader, which receives the quality value.
			if (quality == 2) //精细点影响性能
			{
				role.AddComponent<CStageOperaRoleModelLoader>().Create(monsterDataUnit.nRoleVisualID, layerID, roleCom);
			}
			else
			{
				role.AddComponent<CStageRoleModelLoader>().Create(monsterDataUnit.nRoleVisualID, quality, layerID, false, true, roleCom);
			}

			role.AddComponent<CStageRoleShadowLoader>().Create(layerID);
		}
	}



	/// <summary>
	/// Builds a cutscene copy of the player's control role in slot index, using the role type from
	/// fight data in place of a monster config. If the slot has no data, the action is reported
	/// done so the sequence can continue.
	/// </summary>
	public void ActionCreateOperaControlRole(int opreaRoleID, int index, int xPos, int yPos, int zPos, int yDir, int quality, int scale, string strAction)
	{
		CFightRoleUnitData roleFightData = CData.fight.GetControlIndexRole(index);
		if (roleFightData != null)
		{
			float s = 1f;
			if (scale != 0)
			{
				s = scale * 0.001f;
			}
			
			long roleID = opreaRoleID;
			
			GameObject role = new GameObject();
			role.name = "Role" + roleID.ToString();
			role.transform.parent = m_operaRoleContainer.transform;
			role.transform.localPosition = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
			role.transform.localScale = new Vector3(s, s, s);
			role.transform.localEulerAngles = new Vector3(0f, yDir, 0f);
			
			COperaFightRole roleCom = role.AddComponent<COperaFightRole>();
			
			int layerID = COperaFightRole.GetLayerID();
			roleCom.layerID = layerID;
			roleCom.roleID = roleID;
			roleCom.roleTypeID = roleFightData.roleTypeID;
			roleCom.strInitAction = strAction;
			
			// Only the visual ID and the scale come from the role type config. Combat stats are
			// not copied for this kind of cutscene role.
			CRoleTypeUnitConfig roleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(roleFightData.roleTypeID);
			if (roleTypeUnitConfig != null)
			{
				roleCom.scale = s;
				
				m_operaRoleList.Add(roleCom);
				
				roleCom.Init();
				
				if (quality == 2) //精细点影响性能
				{
					role.AddComponent<CStageOperaRoleModelLoader>().Create(roleTypeUnitConfig.nRoleVisualID, layerID, roleCom);
				}
				else
				{
					role.AddComponent<CStageRoleModelLoader>().Create(roleTypeUnitConfig.nRoleVisualID, quality, layerID, false, true, roleCom);
				}
				
				role.AddComponent<CStageRoleShadowLoader>().Create(layerID);
			}
		}
		else
		{
			singleton.ActionDone();
		}
	}
	
	/// <summary>
	/// Spawns a scripted event object whose animation names are built as "Run" followed by the
	/// number. For example, nAniName 3 gives "Run3".
	/// </summary>
	public void ActionRunEvent(int rightNowDone, int nAniName, int nDoneAniName, int nSyncCameraState, int nAllowPass, string strAction)
	{
		
		GameObject eventObj = new GameObject();
		eventObj.name = "Event" + strAction;
		eventObj.transform.parent = m_operaEventContainer.transform;
		eventObj.transform.localPosition = Vector3.zero;
		eventObj.transform.localScale = Vector3.one;
		eventObj.transform.localEulerAngles = Vector3.zero;
		
		COperaFightEvent eventCom = eventObj.AddComponent<COperaFightEvent>();
		eventCom.strEventName = strAction;
		eventCom.strAniName = string.Format("Run{0:d}", nAniName);
		
		// A done-animation number of 0 means the start animation is reused. For example, 3 with 0
		// gives "Run3" for both names.
		if (nDoneAniName == 0)
		{
			nDoneAniName = nAniName;
		}
		eventCom.strDoneAniName = string.Format("Run{0:d}", nDoneAniName);
		eventCom.nRightNowDone = rightNowDone;
		eventCom.nSyncCameraState = nSyncCameraState;
		
		eventCom.gameObject.AddComponent<CStageEventModelLoader>().Create(strAction);
		
		// A nonzero rightNowDone finishes the action as soon as the event is spawned. With 0, this
		// method does not call ActionDone.
		if (rightNowDone != 0)
		{
			ActionDone();
		}
		
		// A nonzero nAllowPass shows the drama panel through ShowFightDramaPanelByEventPassCG.
		if (nAllowPass != 0)
		{
			CUIPanelContral.ShowFightDramaPanelByEventPassCG();
		}
	}

	/// <summary>
	/// Moves a cutscene role, with position and speed given in thousandths. A missing role is
	/// reported done at once, so the sequence does not wait on it.
	/// </summary>
	public void ActionMoveOperaRole(int opreaRoleID, int xPos, int yPos, int zPos, int speed, int rightNowDone, string strAction)
	{
		long roleID = opreaRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}
		
		role.ActionMove(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f, speed * 0.001f, rightNowDone, strAction);
	}
	/// <summary>
	/// Teleports a cutscene role on the ground plane. x and z are in thousandths, while yDir is
	/// passed as it is.
	/// </summary>
	public void ActionPortalOperaRole(int opreaRoleID, int xPos, int zPos, int yDir)
	{
		long roleID = opreaRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}
		
		role.ActionPortal(xPos * 0.001f, zPos * 0.001f, yDir);
	}
	public void ActionOperaPlayAnimator(int opreaRoleID, string strAction)
	{
		long roleID = opreaRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}

		role.ActionPlayAnimator(strAction);
	}
	public void ActionDirectionOperaRole(int opreaRoleID, int yDir)
	{
		long roleID = opreaRoleID;

		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}

		role.ActionDirection(yDir);
	}
	/// <summary>
	/// Destroys the first cutscene role with this ID and removes it from m_operaRoleList. A missing
	/// ID does nothing and does not call ActionDone.
	/// </summary>
	public void ActionDestroyOperaRole(int opreaRoleID)
	{
		long roleID = opreaRoleID;
		
		foreach (COperaFightRole role in m_operaRoleList)
		{
			if (null != role && role.roleID == roleID)
			{
				role.ActionDestroy();
				// The break right after Remove is needed, because changing a List during foreach
				// makes the next step of the enumeration throw InvalidOperationException.
				m_operaRoleList.Remove(role);
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Attaches an effect to a cutscene role and destroys it after delayDestroyTime milliseconds. A
	/// missing role or an effect ID of 0 finishes the action without creating anything.
	/// </summary>
	public void ActionCreateOperaLightingEffect(int lightingEffectID, int opreaRoleID, int delayDestroyTime)
	{
		long roleID = opreaRoleID;
		
		float disableTime = delayDestroyTime * 0.001f;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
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
		// The effect is parented to the role, so it moves with it.
		lightingEffect.transform.parent = role.transform;
		lightingEffect.transform.localPosition = Vector3.zero;		
		lightingEffect.transform.localEulerAngles = Vector3.zero;
		
		lightingEffect.AddComponent<COperaFightLightingEffect>().DelayDestroy(disableTime, 0);
		lightingEffect.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID);
	}
	
	/// <summary>
	/// Plays an effect at a world position. When moveLight is nonzero, data is a speed and the
	/// effect travels to the target position. Otherwise data is a lifetime. Either way it is in
	/// thousandths, so data 2000 means speed 2.0 or 2 seconds.
	/// </summary>
	public void ActionCreateOperaPosLightingEffect(int lightingEffectID, int moveLight, int attackPosX, int attackPosY, int attackPosZ, int targetPosX, int targetPosY, int targetPosZ, int data, int rightNowReturn)
	{
		Vector3 vectorAttackPos = new Vector3(attackPosX * 0.001f, attackPosY * 0.001f, attackPosZ * 0.001f);
		
		Vector3 vectorTargetPos = new Vector3(targetPosX * 0.001f, targetPosY * 0.001f, targetPosZ * 0.001f);
		
		if (lightingEffectID == 0)
		{
			singleton.ActionDone();
			return;
		}
		
		GameObject lightingEffect = new GameObject();
		lightingEffect.name = "skill";
		lightingEffect.transform.parent = m_operaSkillContainer.transform;
		// This sets the world position, not a local one, so the container's own offset does not
		// change where the effect appears.
		lightingEffect.transform.position = vectorAttackPos;
		lightingEffect.transform.localEulerAngles = Vector3.zero;
		
		if (moveLight != 0)
		{
			float speed = data * 0.001f;
			
			lightingEffect.AddComponent<COperaFightLightingEffect>().MoveDestroy(vectorTargetPos, speed, rightNowReturn);
		}
		else
		{
			float disableTime = data * 0.001f;
			
			lightingEffect.AddComponent<COperaFightLightingEffect>().DelayDestroy(disableTime, rightNowReturn);
		}
		
		lightingEffect.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID);
	}
	
	/// <summary>
	/// Makes the camera follow a cutscene role. Unlike positions, distance, viewAngle and
	/// yViewRotate are given to the camera as they are, without the 0.001 scale.
	/// </summary>
	public void ActionCameraOperaLookRole(int opreaRoleID, int viewAngle, int distance, int yViewRotate)
	{
		long roleID = opreaRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}
		
		SetCameraTarget(role.gameObject);
		
		m_camera.distance = distance;
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
	}
	
	/// <summary>
	/// Tweens the camera over time milliseconds to look at a point. The camera is placed distance
	/// units behind the point along the view rotation. For example, angles 0 and 0 with distance 10
	/// and point (1,0,2) give a camera position of (1,0,-8).
	/// </summary>
	public void ActionCameraOperaLookPos(int xPos, int yPos, int zPos, int viewAngle, int distance, int yViewRotate, int time)
	{
		float t = 0f;
		if (time != 0)
		{
			t = time * 0.001f;
		}
		
		Vector3 pos = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		Quaternion qr = Quaternion.Euler((float)viewAngle, (float)yViewRotate, 0f);
		Vector3 cameraPos = qr * new Vector3(0.0f, 0.0f, 0f - (float)distance) + pos;
		
		// The follow target is cleared and free movement is switched on, so following a role does
		// not fight the tween below.
		SetCameraTarget(null);
		
		m_camera.distance = distance;
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
		m_camera.SetMovePos(true);
		
		// Any leftover position or rotation tween is removed immediately before new ones start, so
		// an unfinished earlier move cannot carry on.
		TweenPosition cameraTPos = m_camera.GetComponent<TweenPosition>();
		if (cameraTPos != null)
		{
			DestroyImmediate(cameraTPos);
		}
		
		TweenRotationEx cameraTRot = m_camera.GetComponent<TweenRotationEx>();
		if (cameraTRot != null)
		{
			DestroyImmediate(cameraTRot);
		}
		
		TweenRotationEx.Begin(m_camera.gameObject, t, qr);
		TweenPosition.Begin(m_camera.gameObject, t, cameraPos);
		// Invoke looks the method up by name, so a renamed done method would never run and the
		// action would never finish. With time 0, t is 0 and the done call comes almost at once.
		Invoke("ActionCameraOperaLookPosDone", t);
	}
	
	/// <summary>
	/// Places the camera at once and then reports done. The point is moved distance/1000 along the
	/// heading yViewRotate, and the height is then replaced. For example, a heading of 90 with
	/// distance 2000 moves the point by (2,0,0).
	/// </summary>
	public void ActionCameraOperaHorizontalPos(int xPos, int yPos, int zPos, int yViewRotate, int distance, int yCameraPos)
	{
		SetCameraTarget(null);
		
		Vector3 pos = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		
		Quaternion qr = Quaternion.AngleAxis((float)yViewRotate * 1.0f, Vector3.up);
		Vector3 lookat = (qr * Vector3.forward) * (distance * 0.001f);
		pos += lookat;
		
		pos.y = yCameraPos * 0.001f;
		m_camera.transform.localPosition = pos;
		
		ActionOperaDone();
	}
	
	/// <summary>
	/// Tweens the camera straight to an absolute position and angle. A time of 0 falls back to 0.5
	/// seconds, and the move finishes through ActionCameraOperaMoveDone.
	/// </summary>
	public void ActionCameraOperaMove(int xPos, int yPos, int zPos, int viewAngle, int yViewRotate, int time)
	{
		float t = 0.5f;
		if (time != 0)
		{
			t = time * 0.001f;
		}
		
		Quaternion qr = Quaternion.Euler((float)viewAngle, (float)yViewRotate, 0f);
		Vector3 pos = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		
		SetCameraTarget(null);
		
		m_camera.viewAngle = viewAngle;
		m_camera.yViewRotate = yViewRotate;
		m_camera.SetMovePos(true);
		
		TweenRotationEx.Begin(m_camera.gameObject, t, qr);
		TweenPosition.Begin(m_camera.gameObject, t, pos);
		Invoke("ActionCameraOperaMoveDone", t);
	}
	
	//选角色	
	public void JumpActionSelectRole(int opreaRoleID1, int opreaRoleID2, int opreaRoleID3)
	{
		

		
		// The selection is reset first, so the three checks below pick the first of the given role
		// IDs whose cutscene role type exists in the player's role data. If none qualifies, the
		// selection stays 0.
		opreaSelectRoleID = 0;
		if (opreaSelectRoleID == 0)
		{
			COperaFightRole roleConfig = GetOperaRoleByID(opreaRoleID1);
			if(null != roleConfig)
			{
				CRoleUnitData roleData = CData.role.GetRoleByTypeID(roleConfig.roleTypeID);
				if (roleData != null)
				{
					opreaSelectRoleID = opreaRoleID1;
				}
			}
		}
		
		if (opreaSelectRoleID == 0)
		{
			COperaFightRole roleConfig = GetOperaRoleByID(opreaRoleID2);
			if(null != roleConfig)
			{
				CRoleUnitData roleData = CData.role.GetRoleByTypeID(roleConfig.roleTypeID);
				if (roleData != null)
				{
					opreaSelectRoleID = opreaRoleID2;
				}
			}
		}
		
		if (opreaSelectRoleID == 0)
		{
			COperaFightRole roleConfig = GetOperaRoleByID(opreaRoleID3);
			if(null != roleConfig)
			{
				CRoleUnitData roleData = CData.role.GetRoleByTypeID(roleConfig.roleTypeID);
				if (roleData != null)
				{
					opreaSelectRoleID = opreaRoleID3;
				}
			}
		}
		
		singleton.ActionDone();
	}
	
	public void ActionChooseNameDone()
	{
		ActionDone();
	}
	/// <summary>
	/// Moves the selected cutscene role, with y fixed at 0. Role 2 is then moved to the starting
	/// spot of whichever side role was chosen, role 1 or role 3. Choosing role 2 moves nothing
	/// else.
	/// </summary>
	public void ActionSelectRoleMove(int xPos, int zPos, int speed, int rightNowDone, string strAction)
	{
		long roleID = opreaSelectRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}
		
		role.ActionMove(xPos * 0.001f, 0f, zPos * 0.001f, speed * 0.001f, rightNowDone, strAction);
		
		if (opreaSelectRoleID == opreaSelectRoleID1)
		{
			MoveOperaSelectRole(opreaSelectRoleID2, vPosSelectRole1Init, speedSelectRole);
		}
		else if (opreaSelectRoleID == opreaSelectRoleID3)
		{
			MoveOperaSelectRole(opreaSelectRoleID2, vPosSelectRole3Init, speedSelectRole);
		}
	}
	
	public void ActionChooseName()
	{

	}
	/// <summary>
	/// Raises the choose-name confirm event only. Finishing the action is left to whoever handles
	/// that event.
	/// </summary>
	public void ActionChooseNameConfirm()
	{
		EventDispatcher.GameWorld.DispatchEvent(COperaEvents.operaChooseNameConfirm);
	}
	public void JumpActionChooseName()
	{
		singleton.ActionDone();
	}
	
	/// <summary>
	/// Needs a selected cutscene role, or the action is reported done. A missing opreaRoleID
	/// returns without calling ActionDone. Movement uses y 0 and values in thousandths.
	/// </summary>
	public void ActionSelectArmyMove(int opreaRoleID, int xPos, int zPos, int speed, int rightNowDone, int armyType, string strAction)
	{
		COperaFightRole role = GetOperaRoleByID(opreaSelectRoleID);
		if (null == role)
		{
			singleton.ActionDone();
			return;
		}
		
		long roleID = opreaRoleID;
		
		COperaFightRole role1 = GetOperaRoleByID(roleID);
		if (null == role1)
		{
			return;
		}

  	    role1.ActionMove(xPos * 0.001f, 0f, zPos * 0.001f, speed * 0.001f, rightNowDone, strAction);
	}
	
	public int GetOperaSelectRoleID()
	{
		return opreaSelectRoleID;
	}

	/// <summary>
	/// Helper that moves a side role during selection. A missing role is skipped silently and
	/// nothing is reported done.
	/// </summary>
	void MoveOperaSelectRole(int opreaRoleID, Vector3 vPos, float speed)
	{
		long roleID = opreaRoleID;
		
		COperaFightRole role = GetOperaRoleByID(roleID);
		if (null == role)
		{
			return;
		}
		
		role.ActionSelectRoleMove(vPos, speed);
	}
	
	/// <summary>
	/// Tween-end callback: it switches camera free movement off and finishes the action.
	/// </summary>
	public void ActionCameraOperaLookPosDone()
	{
		m_camera.SetMovePos(false);
		
		ActionOperaDone();
	}
	
	public void ActionCameraOperaMoveDone()
	{
		m_camera.SetMovePos(false);
		
		ActionOperaDone();
	}
	
	public void ActionOperaDone()
	{
		singleton.ActionDone();
	}
	
	/// <summary>
	/// Linear search that returns the first cutscene role with this ID, or null if there is none.
	/// Every cutscene action above depends on this lookup to find its target.
	/// </summary>
	COperaFightRole GetOperaRoleByID( long nRoleID )
	{
		foreach( COperaFightRole role in m_operaRoleList )
		{
			if( null != role && role.roleID == nRoleID )
			{
				return role;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Places a guide marker at a world position with a yaw in degrees. The sizes are in
	/// thousandths, and the fields are filled in before Init so that Init can use them.
	/// </summary>
	public void CreateGuideMovePosition(int rangeType, int xPos, int yPos, int zPos, int size1, int size2, int lighttingEffect, int triggerEventID, int direction, int monsterMarkID
    )
	{
		GameObject guideMove = new GameObject();
		guideMove.name = "guideMoveModel";
		guideMove.transform.parent = m_fightContainer.transform;
		guideMove.transform.position = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
		guideMove.transform.localEulerAngles = new Vector3(0f, direction, 0f);
		
		CFightGuideMove guideMoveCom = guideMove.AddComponent<CFightGuideMove>();
		guideMoveCom.id = CFightGuideMove.GetID();
		guideMoveCom.triggerEventID = triggerEventID;
		guideMoveCom.rangeType = rangeType;
		guideMoveCom.size1 = size1 * 0.001f;
		guideMoveCom.size2 = size2 * 0.001f;
        guideMoveCom.monsterMarkID = monsterMarkID;
		
		guideMoveCom.Init();
		
		guideMove.AddComponent<CStageLightingEffectLoader>().Create(lighttingEffect);
	}
	
	/// <summary>
	/// Passes the trigger to the running opera when there is one. Otherwise the trigger is dropped.
	/// </summary>
	public void RunTriggerEvent(int triggerEventID)
	{
		if (m_opera != null)
		{
			m_opera.RunTriggerEvent(triggerEventID);
		}
	}
}
