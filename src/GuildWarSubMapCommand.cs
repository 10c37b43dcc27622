/*
 * Popup for a tower on the guild war map with mark and go buttons, hidden until
 * event_guild_war_map_show_command brings a tower ID in 0 to 6 and the owning corps ID. It then
 * shows the tower name, the owner's corps name and an attack or defend label depending on whether
 * the owner is another corps or the player's own. Mark sends flag 1 (attack) or 2 (defend) for
 * that tower only for corps positions 1 or 2 and only when the tower is not already the current
 * target of that kind; Go moves the stage to the tower. Either button hides the popup.
 */
using UnityEngine;

public class GuildWarSubMapCommand : MonoBehaviour 
{
	private int m_nTowerID;
	/// <summary>
	/// Owner corps from the show event; compared with the player's corps ID to choose attack or
	/// defend.
	/// </summary>
	private long m_nCorpsID;

	private UIWidget m_widget;
	private UILabel m_labelAttack;
	private UILabel m_labelDefend;
	private UILabel m_labelTower;
	private UILabel m_labelGuild;
	private ExButton m_btnMark;

	private void Awake()
	{
		CreateUI();

		EventDispatcher.GameWorld.Regist("event_guild_war_map_show_command", OnEventShowCommand);
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("event_guild_war_map_show_command", OnEventShowCommand);
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform, null, false, true);
		m_widget.alpha = 0f;
		Utils.AttachComponentByPath<ExButton>(ref m_btnMark, this.transform, "BtnMark", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelAttack, this.transform, "BtnMark/LabelAttack", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelDefend, this.transform, "BtnMark/LabelDefend", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelTower, this.transform, "LabelTower", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelGuild, this.transform, "LabelGuild", false, true);

		Utils.UIOnClick(this.gameObject, "BtnMark", OnClickBtnMark, true);
		Utils.UIOnClick(this.gameObject, "BtnGo", OnClickBtnGo, true);
	}

	private void OnClickBtnMark(GameObject go)
	{
		// Other positions get a tip; for positions 1 or 2 whose tower is already the current
		// target nothing is sent, but the popup still closes.
		int nPos = CData.corps.GetMyPosition();
		if (nPos == 1 || nPos == 2)
		{
			if (m_nCorpsID != CData.playerInfo.nCorpsID && CData.guildwar.nAttackCommandTowerID != m_nTowerID)
			{
				CData.guildwar.GuildWarSetTowerFlag(CGlobalData.nGuildWarCastleID, m_nTowerID, 1);
				EventDispatcher.GameWorld.DispatchEvent("event_guild_war_map_mark_tower_attack", m_nTowerID);
			}
			else if (m_nCorpsID == CData.playerInfo.nCorpsID && CData.guildwar.nDefendCommandTowerID != m_nTowerID)
			{
				CData.guildwar.GuildWarSetTowerFlag(CGlobalData.nGuildWarCastleID, m_nTowerID, 2);
				EventDispatcher.GameWorld.DispatchEvent("event_guild_war_map_mark_tower_defend", m_nTowerID);
			}
		}
		else
		{
			CUIPanelContral.ShowTipByKey("guild_war_map_command_fail_not_leader");
		}

		m_widget.alpha = 0f;
	}

	private void OnClickBtnGo(GameObject go)
	{
		// Same 0 to 6 range that the show event accepts.
		if (m_nTowerID >= 0 && m_nTowerID <= 6)
		{
			CSocialStage.singleton.MoveToFamilyTower(m_nTowerID);
		}
		
		m_widget.alpha = 0f;
	}
	#region Event Callback
	private object OnEventShowCommand(params object[] objs)
	{
		// An ID outside 0 to 6 hides the popup and leaves the previous corps ID in place.
		m_nTowerID = EventDispatcher.GetParamValue<int>(0, objs);
		if (m_nTowerID >= 0 && m_nTowerID <= 6)
		{
			m_nCorpsID = EventDispatcher.GetParamValue<long>(1, objs);
			m_widget.alpha = 1f;

			m_labelTower.text = CData.guildwar.GetTowerName(m_nTowerID);
			if (m_nCorpsID != CData.playerInfo.nCorpsID)
			{
				m_labelAttack.alpha = 1f;
				m_labelDefend.alpha = 0f;
			}
			else
			{
				m_labelAttack.alpha = 0f;
				m_labelDefend.alpha = 1f;
			}

			int nPos = CData.corps.GetMyPosition();
			if (nPos != 1 && nPos != 2)
			{
				m_btnMark.isGrayModel = true;
			}

			CGuildWarSubTowerInfoData towerInfo = CData.guildwar.GetTowerBriefInfo(m_nTowerID);
			// The owner name comes from the brief tower info, not the corps ID in the event; a
			// missing record or corps ID 0 shows the comm_key_no string.
			if (towerInfo != null && towerInfo.n64CorpsID != 0)
			{
				m_labelGuild.text = (towerInfo.n64CorpsID == CData.playerInfo.nCorpsID) ? Utils.FormatString ("[a2ff00]", towerInfo.strCorpsName) : Utils.FormatString ("[ff3131]", towerInfo.strCorpsName);
			}
			else
			{
				m_labelGuild.text = CConfig.CString.GetStr ("comm_key_no");
			}
		}
		else
		{
			m_widget.alpha = 0f;
		}

		return null;
	}
	#endregion
}
