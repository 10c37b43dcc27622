/*
 * Fills a summary card for one tower. InitTower must run first: it stores the tower ID, sets the
 * name and hooks a click on the tower texture, which moves the stage to the tower and dispatches
 * event_move_to_guild_war_tower with its ID. SetData then fills owner name, guard counts and tower
 * texture from a tower record. The whole widget stays transparent until the first non-null
 * SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarSubInfoItem : MonoBehaviour 
{
	private const string TEXTURE_TOWER_ENEMY = "tower_enemy_{0}";
	private const string TEXTURE_TOWER_SELE = "tower_self_{0}";

	private int m_nTowerID;

	private UIWidget m_widget;
	private UILabel m_labelTower;
	private UILabel m_labelGuild;
	private UILabel m_labelGuard;
	private UILabel m_labelMyGuard;
	private UITexture m_textureTower;

	private void Awake()
	{
		CreateUI();
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform, null, false, true);
		m_widget.alpha = 0f;
		Utils.AttachComponentByPath<UILabel>(ref m_labelTower, this.transform, "LabelTower", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelGuild, this.transform, "LabelGuild", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelGuard, this.transform, "LabelGuard", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelMyGuard, this.transform, "LabelMyGuard", false, true);
		Utils.AttachComponentByPath<UITexture>(ref m_textureTower, this.transform, "TextureTower", false, true);
	}

	public void InitTower(int nTowerID)
	{
		m_nTowerID = nTowerID;
		m_labelTower.text = CData.guildwar.GetTowerName(m_nTowerID);

		Utils.UIOnClick(m_textureTower.gameObject, OnClickBtnTower, true);
	}

	public void SetData(CGuildWarSubTowerData data)
	{
		if (data == null)
		{
			return;
		}

		m_widget.alpha = 1f;
		
		// This owner check drives the name color, whether the player's own count is shown and
		// which texture name pattern is used.
		bool bSelfCorps = (data.nCorpsID == CData.playerInfo.nCorpsID);
		// Corps ID 0 gets the comm_key_no string instead of a corps name.
		if (data.nCorpsID == 0)
		{
			m_labelGuild.text = CConfig.CString.GetStr ("comm_key_no");
		}
		else
		{
			m_labelGuild.text = bSelfCorps ? Utils.FormatString ("[a2ff00]", data.strCorpsName) : Utils.FormatString ("[ff3131]", data.strCorpsName);
		}

		int nGuards = 0;
		int nMyGuards = 0;
		// Guards are fetched by the record's nTowerID, while the level and click use m_nTowerID
		// from InitTower.
		List<CGuildWarSubTowerGuardData> guards = CData.guildwar.GetGuildWarTowerGuardList(data.nTowerID);
		if (guards != null && guards.Count > 0)
		{
			for (int i = 0; i < guards.Count; i++)
			{
				CGuildWarSubTowerGuardData guard = guards[i];
				if (guard == null)
				{
					continue;
				}
				
				// Counts roles, not guards: each of a guard's first three slots with a positive
				// type and positive life adds one; a guard with all types set and lives 500, 0 and
				// 300 adds 2. Slots past a shorter array are skipped.
				for (int nRole = 0; nRole < 3; nRole++)
				{
					if (nRole >= guard.arrRoleTypeID.Length || nRole >= guard.arrRoleLife.Length)
					{
						continue;
					}
					
					if (guard.arrRoleTypeID[nRole] > 0 && guard.arrRoleLife[nRole] > 0)
					{
						nGuards ++;
						// The player's roles are counted only for an own-corps tower, matching the
						// label that is hidden otherwise.
						if (bSelfCorps && guard.nUserID == CData.playerInfo.nAccountID)
						{
							nMyGuards ++;
						}
					}
				}
			}
		}
		
		if (bSelfCorps)
		{
			// show my guards
			m_labelMyGuard.alpha = 1f;
			m_labelMyGuard.text = CConfig.CString.FormatStr ("guild_war_info_tower_my_guard_number", nMyGuards);
		}
		else
		{
			m_labelMyGuard.alpha = 0f;
		}
		// total player
		m_labelGuard.text = CConfig.CString.FormatStr ("guild_war_info_tower_total_guard_number", nGuards);

		// A level of 0 or less keeps the current texture; level 2 on an own tower loads
		// tower_self_2, on another corps' tower tower_enemy_2.
		int nLevel = CData.guildwar.GetTowerLevel(m_nTowerID);
		if (nLevel > 0)
		{
			string strTextureName = bSelfCorps ? string.Format(TEXTURE_TOWER_SELE, nLevel) : string.Format (TEXTURE_TOWER_ENEMY, nLevel);
			CResManager.singleton.LoadGuildWarUIRes (m_textureTower, strTextureName, string.Empty, false, false);
		}
	}


	private void OnClickBtnTower(GameObject go)
	{
		CSocialStage.singleton.MoveToFamilyTower(m_nTowerID);

		EventDispatcher.GameWorld.DispatchEvent("event_move_to_guild_war_tower", new object[]{m_nTowerID});
	}
}
