/*
 * Shows the attacker guards of the tower held in CGlobalData.nGuildWarTowerID as a recycled scroll
 * list, with a count label, an empty-list hint and a retreat button. Awake builds the widgets and
 * subscribes to two game-world events. The query event reloads the guard ID list and calls
 * SortBasedOnScrollMovement; the update event reloads it and calls UpdateCurrItems. Rows are
 * filled on demand by OnInitializeItem, which maps each row index into m_lstGuards. The retreat
 * button shows only when the tower's corps differs from the player's and the player has a guard
 * there.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarSubBattleFieldAttackerPage : MonoBehaviour 
{
	// data item 
	private const string ITEM_NAME = "0";

	/// <summary>
	/// Copied from CGlobalData.nGuildWarTowerID on each event, so the retreat button check and the
	/// retreat request use the tower whose list is shown.
	/// </summary>
	private int m_nTowerID;
	/// <summary>
	/// Guard IDs in display order; a row's realIndex indexes straight into this list.
	/// </summary>
	private List<int> m_lstGuards = new List<int>();
	// UI
	private GuildWarSubBattleFieldTeamItem m_teamItem;

	private UILabel m_labelTeam;
	private UILabel m_labelNoTeam;
	private UIWidget m_widgetBtnRetreat;
	private ScrollViewWrapContent m_wrapContent;

	void Awake()
	{
		CreateUI();

		// Both handlers ignore events while the page is inactive in the hierarchy, so a hidden
		// page keeps its last list until an event arrives while it is shown.
		EventDispatcher.GameWorld.Regist("event_query_guild_war_single_tower_guard", new MyEventHandler(OnEventQueryGuildWarSingleTower));
		EventDispatcher.GameWorld.Regist("event_update_guild_war_single_tower_guard", new MyEventHandler(OnEventUpdateGuildWarTowerGuard));
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("event_query_guild_war_single_tower_guard", new MyEventHandler(OnEventQueryGuildWarSingleTower));
		EventDispatcher.GameWorld.UnRegist("event_update_guild_war_single_tower_guard", new MyEventHandler(OnEventUpdateGuildWarTowerGuard));
	}
	
	private void CreateUI()
	{
		Utils.AttachComponentByPath<UILabel>(ref m_labelTeam, this.transform, "LabelTeam", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelNoTeam, this.transform, "LabelNoTeam", false, true);
		
		// The hint starts hidden; ResetGuards and UpdateGuards show it only when the list is
		// empty.
		m_labelNoTeam.text = CConfig.CString.GetStr("guild_war_battle_field_no_attacker");
		m_labelNoTeam.alpha = 0f;
		
		Utils.AttachComponentByPath(ref m_teamItem, this.transform, "BattleFieldTeamItem", false, true);
		Utils.SetActiveSafety(m_teamItem, false);
		
		// Read before InitChilds and InitWrapInfo, which both take it as the row height.
		int iHeight = m_teamItem.GetComponent<UIWidget>().height;
		
		Utils.AttachComponentByPath(ref m_wrapContent, this.transform, "Scroll View/WrapContent", false, true);

		m_wrapContent.onInitializeItem = new ScrollViewWrapContent.OnInitializeItem(OnInitializeItem);
		m_wrapContent.InitChilds<GuildWarSubBattleFieldTeamItem>(m_teamItem.gameObject, 1, 6, 0, iHeight, false);
		
		m_wrapContent.InitWrapInfo(iHeight, string.Empty);

		Utils.AttachComponentByPath<UIWidget>(ref m_widgetBtnRetreat, this.transform, "BtnRetreat", false, true);
		// Hidden until UpdateRetreatBtn decides otherwise.
		m_widgetBtnRetreat.alpha = 0f;

		Utils.UIOnClick(this.gameObject, "BtnRetreat", OnClickBtnRetreat, true);
	}
	
	#region Event Callback

	/// <summary>
	/// Rebuild path: reloads the list and re-lays out the rows with SortBasedOnScrollMovement,
	/// where the update handler only calls UpdateCurrItems.
	/// </summary>
	private object OnEventQueryGuildWarSingleTower(params object[] objs)
	{
		if (this.gameObject.activeInHierarchy)
		{
			m_nTowerID = CGlobalData.nGuildWarTowerID;
			m_lstGuards = CData.guildwar.GetGuildWarTowerAttackerGuardIDList(m_nTowerID);
			// Count is read here without a null check, so this requires the data layer to return a
			// list.
			m_labelTeam.text = m_lstGuards.Count.ToString();
			ResetGuards();
			UpdateRetreatBtn();
		}
		return null;
	}
	
	private object OnEventUpdateGuildWarTowerGuard(params object[] objs)
	{
		if (this.gameObject.activeInHierarchy)
		{
			m_nTowerID = CGlobalData.nGuildWarTowerID;
			m_lstGuards = CData.guildwar.GetGuildWarTowerAttackerGuardIDList(m_nTowerID);
			m_labelTeam.text = m_lstGuards.Count.ToString();
			UpdateGuards();
			UpdateRetreatBtn();
		}
		return null;
	}

	#endregion

	private void ResetGuards()
	{
		if (m_lstGuards != null)
		{
			m_wrapContent.minIndex = 0;
			// Sets the scroll range from the list size; OnInitializeItem also hides any row whose
			// index is not below Count.
			m_wrapContent.maxIndex = m_lstGuards.Count;
			m_wrapContent.SortBasedOnScrollMovement();
		}
		
		// Example: 0 guards gives alpha 1 and shows the hint; 3 guards gives alpha 0.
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
	/// If the tower record is null the button keeps its previous alpha; otherwise it is shown only
	/// for a tower owned by another corps on which GetMyGuardByTowerID finds the player's guard.
	/// </summary>
	private void UpdateRetreatBtn()
	{
		CGuildWarSubTowerData data = CData.guildwar.GetGuildWarTowerData(m_nTowerID);
		if (data != null)
		{
			if (data.nCorpsID != CData.playerInfo.nCorpsID)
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
	/// Invoked by the wrap content per pooled row; realIndex is the list position, wrapIndex is not
	/// used.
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

		// Rows past the end of m_lstGuards are deactivated rather than filled, so a pool larger
		// than the list shows no leftover rows.
		if (logicIndex < m_lstGuards.Count && logicIndex >= 0)
		{
			Utils.SetActiveSafety(go, true);
			int thisGuardID = m_lstGuards[logicIndex];
			// Looks up the guard under the global tower ID, the same value m_nTowerID copied at
			// the last event.
			CGuildWarSubTowerGuardData data = CData.guildwar.GetGuildWarTowerGuardData(CGlobalData.nGuildWarTowerID, thisGuardID);
			// When the guard data is missing the row stays active but its team item is left as it
			// was.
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
	/// Sends the retreat for the player's own guard on this tower and the current castle; if none
	/// is found a tip is shown instead.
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
