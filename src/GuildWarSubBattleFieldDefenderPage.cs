/*
 * Shows the defender guards of the tower held in CGlobalData.nGuildWarTowerID as a recycled scroll
 * list, with a count label, an empty-list hint and a retreat button. Awake builds the widgets and
 * subscribes to three game-world events: the query event reloads the defender ID list and re-sorts
 * the rows, the update event reloads it and refreshes the current rows, and the no-defender event
 * shows a tip. OnInitializeItem fills each pooled row from the guard data at that index in
 * m_lstGuards. The retreat button is the mirror of the attacker page: it shows only when the tower
 * belongs to the player's own corps and the player has a guard on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarSubBattleFieldDefenderPage : MonoBehaviour 
{
	// data item 
	private const string ITEM_NAME = "0";
	
	/// <summary>
	/// Tower whose defenders are listed, refreshed from CGlobalData.nGuildWarTowerID whenever a
	/// query or update event is handled while the page is active.
	/// </summary>
	private int m_nTowerID;
	/// <summary>
	/// Defender guard IDs in display order; row index i shows the guard with ID m_lstGuards[i].
	/// </summary>
	private List<int> m_lstGuards = new List<int>();
	// ui
	private GuildWarSubBattleFieldTeamItem m_teamItem;
	
	private UILabel m_labelTeam;
	private UILabel m_labelNoTeam;
	private UIWidget m_widgetBtnRetreat;
	private ScrollViewWrapContent m_wrapContent;
	
	void Awake()
	{
		CreateUI();
		
		EventDispatcher.GameWorld.Regist("event_query_guild_war_single_tower_guard", new MyEventHandler(OnEventQueryGuildWarSingleTower));
		EventDispatcher.GameWorld.Regist("event_update_guild_war_single_tower_guard", new MyEventHandler(OnEventUpdateGuildWarTowerGuard));
		// Only this page listens for the no-defender failure, so the tip appears only while the
		// defender page is active.
		EventDispatcher.GameWorld.Regist("event_guild_war_attack_tower_fail_no_defender", new MyEventHandler(OnEventAttackTowerFailNoDefender));
	}
	
	void OnDestroy()
	{
		// Each UnRegist passes a new delegate over the same handler; C# delegates over the same
		// method and target compare equal.
		EventDispatcher.GameWorld.UnRegist("event_query_guild_war_single_tower_guard", new MyEventHandler(OnEventQueryGuildWarSingleTower));
		EventDispatcher.GameWorld.UnRegist("event_update_guild_war_single_tower_guard", new MyEventHandler(OnEventUpdateGuildWarTowerGuard));
		EventDispatcher.GameWorld.UnRegist("event_guild_war_attack_tower_fail_no_defender", new MyEventHandler(OnEventAttackTowerFailNoDefender));
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath<UILabel>(ref m_labelTeam, this.transform, "LabelTeam", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelNoTeam, this.transform, "LabelNoTeam", false, true);
		
		// Hint text is set once here; its visibility is driven later by the guard count.
		m_labelNoTeam.text = CConfig.CString.GetStr("guild_war_battle_field_no_defender");
		m_labelNoTeam.alpha = 0f;
		
		Utils.AttachComponentByPath<GuildWarSubBattleFieldTeamItem>(ref m_teamItem, this.transform, "BattleFieldTeamItem", false, true);
		Utils.SetActiveSafety<GuildWarSubBattleFieldTeamItem>(m_teamItem, false);
		
		// The template's widget height is passed to both InitChilds and InitWrapInfo as the row
		// height.
		int iHeight = m_teamItem.GetComponent<UIWidget>().height;
		
		Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_wrapContent, this.transform, "Scroll View/WrapContent", false, true);

		// All row content comes through OnInitializeItem; the wrap content itself holds no guard
		// data.
		m_wrapContent.onInitializeItem = new ScrollViewWrapContent.OnInitializeItem(OnInitializeItem);
		m_wrapContent.InitChilds<GuildWarSubBattleFieldTeamItem>(m_teamItem.gameObject, 1, 6, 0, iHeight, false);
		
		m_wrapContent.InitWrapInfo(iHeight, string.Empty);
		
		Utils.AttachComponentByPath<UIWidget>(ref m_widgetBtnRetreat, this.transform, "BtnRetreat", false, true);
		// Starts hidden; UpdateRetreatBtn shows it only after a tower event.
		m_widgetBtnRetreat.alpha = 0f;
		
		Utils.UIOnClick(this.gameObject, "BtnRetreat", OnClickBtnRetreat, true);
	}
	
	#region Event Callback
	
	/// <summary>
	/// Full refresh: reload, count, re-sort rows, then re-evaluate the retreat button.
	/// </summary>
	private object OnEventQueryGuildWarSingleTower(params object[] objs)
	{
		if (this.gameObject.activeInHierarchy)
		{
			m_nTowerID = CGlobalData.nGuildWarTowerID;
			m_lstGuards = CData.guildwar.GetGuildWarTowerDefenderGuardIDList(m_nTowerID);
			// Requires GetGuildWarTowerDefenderGuardIDList to return a list, since Count is used
			// before any null check.
			m_labelTeam.text = m_lstGuards.Count.ToString();
			ResetGuards();
			UpdateRetreatBtn();
		}
		return null;
	}
	
	/// <summary>
	/// Lighter refresh than the query handler: the same reload and button update, but rows are
	/// refreshed with UpdateCurrItems instead of re-sorted.
	/// </summary>
	private object OnEventUpdateGuildWarTowerGuard(params object[] objs)
	{
		if (this.gameObject.activeInHierarchy)
		{
			m_nTowerID = CGlobalData.nGuildWarTowerID;
			m_lstGuards = CData.guildwar.GetGuildWarTowerDefenderGuardIDList(m_nTowerID);
			m_labelTeam.text = m_lstGuards.Count.ToString();
			UpdateGuards();
			UpdateRetreatBtn();
		}
		return null;
	}
	
	/// <summary>
	/// Shows a tip only; the guard list and rows are left untouched.
	/// </summary>
	private object OnEventAttackTowerFailNoDefender(params object[] objs)
	{
		if (this.gameObject.activeInHierarchy)
		{
			CUIPanelContral.ShowTipByKey("guild_war_tip_attack_guard_fail_no_defender");
		}
		return null;
	}
	
	#endregion
	
	private void ResetGuards()
	{
		if (m_lstGuards != null)
		{
			m_wrapContent.minIndex = 0;
			// Range 0..Count; with 4 defenders rows 0 to 3 are filled and any row at index 4 or
			// beyond is deactivated in OnInitializeItem.
			m_wrapContent.maxIndex = m_lstGuards.Count;
			m_wrapContent.SortBasedOnScrollMovement();
		}
		
		// The hint is shown only when the defender list is empty.
		m_labelNoTeam.alpha = (m_lstGuards.Count > 0) ? 0 : 1;
	}
	
	private void UpdateGuards()
	{
		if (m_lstGuards != null)
		{
			m_wrapContent.minIndex = 0;
			m_wrapContent.maxIndex = m_lstGuards.Count;
			m_wrapContent.UpdateCurrItems();
		}
		
		m_labelNoTeam.alpha = (m_lstGuards.Count > 0) ? 0 : 1;
	}

	/// <summary>
	/// Leaves the alpha unchanged when no tower record exists.
	/// </summary>
	private void UpdateRetreatBtn()
	{
		CGuildWarSubTowerData data = CData.guildwar.GetGuildWarTowerData(m_nTowerID);
		if (data != null)
		{
			// Unlike the attacker page, the player's own corps must own the tower for the button
			// to appear.
			if (data.nCorpsID == CData.playerInfo.nCorpsID)
			{
				CGuildWarSubTowerGuardData guardData = CData.guildwar.GetMyGuardByTowerID(m_nTowerID);
				if (guardData != null)
				{
					m_widgetBtnRetreat.alpha = 1f;
				}
				else
				{
					m_widgetBtnRetreat.alpha = 0f;
				}
			}
			else
			{
				m_widgetBtnRetreat.alpha = 0f;
			}
		}
	}
	
	/// <summary>
	/// Callback from the wrap content for each pooled row; negative realIndex is ignored.
	/// </summary>
	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (null == go) 
		{
			return;
		}
		if (realIndex < 0) 
		{
			return;
		}
		
		int logicIndex = realIndex;
		
		Transform trsTeamItem = go.transform.FindChild(ITEM_NAME);
		if (null == trsTeamItem) 
		{
			return;
		}
		
		GuildWarSubBattleFieldTeamItem teamItem = trsTeamItem.GetComponent<GuildWarSubBattleFieldTeamItem>();
		if (null == teamItem) 
		{
			return;
		}
		
		// Out-of-range rows are deactivated so none keeps text from an earlier, longer list.
		if (logicIndex < m_lstGuards.Count && logicIndex >= 0)
		{
			Utils.SetActiveSafety(go, true);
			int thisGuardID = m_lstGuards[logicIndex];
			// Guard data is fetched by tower and guard ID; a null result returns early and leaves
			// the row active with its old content.
			CGuildWarSubTowerGuardData data = CData.guildwar.GetGuildWarTowerGuardData(CGlobalData.nGuildWarTowerID, thisGuardID);
			if (data == null)
			{
				return;
			}
			Utils.SetActiveSafety<GuildWarSubBattleFieldTeamItem>(teamItem, true);
			teamItem.SetData(data);
		}
		else
		{
			Utils.SetActiveSafety(go, false);
		}
	}

	/// <summary>
	/// Retreats the player's own guard from this tower in the current castle; without one a failure
	/// tip is shown.
	/// </summary>
	private void OnClickBtnRetreat(GameObject go)
	{
		CGuildWarSubTowerGuardData data = CData.guildwar.GetMyGuardByTowerID(m_nTowerID);
		if (data != null)
		{
			CData.guildwar.RetreatGuildWarGuard(m_nTowerID, data.nGuardID, CGlobalData.nGuildWarCastleID);
		}
		else
		{
			CUIPanelContral.ShowTipByKey("guild_war_battle_field_retreat_fail_no_roles");
		}
	}
}
