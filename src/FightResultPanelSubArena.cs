/*
 * Fills the arena fight result panel with both players' names and power, the win and lose flags,
 * the rank change, up to three role icons per side and an award score. Awake binds the child
 * widgets, hides the rank labels and role slots, and wires the replay and exit buttons. Nothing is
 * drawn until UpdateUI supplies the outcome. After that, every OnEnable redraws from CData.fight,
 * CData.arena and the award config, so UpdateUI may come before or after the panel is shown.
 */
using UnityEngine;

public class FightResultPanelSubArena : MonoBehaviour
{
	/// <summary>
	/// Set only by UpdateUI. Until then UpdateDisplayUI does nothing, so enabling the panel before
	/// the outcome is known leaves it blank.
	/// </summary>
	private bool m_bInit;

	private bool m_bWin;

	private UILabel m_labelName;

	private UILabel m_labelName_1;

	private UILabel m_labelForce;

	private UILabel m_labelForce_1;

	private UILabel m_labelAttacker;

	private UILabel m_labelDefender;

	private UILabel m_labelNoRank;

	private UILabel m_labelRankUp;

	private UILabel m_labelRankUpNowRank;

	private UILabel m_labelRankUpNum;

	private UILabel m_labelRankDown;

	private UILabel m_labelAward;

	private UISprite m_spriteRankUp;

	private FightResultPanelSubArenaRole[] m_arrayAtkRoles = new FightResultPanelSubArenaRole[3];

	private FightResultPanelSubArenaRole[] m_arrayDefRoles = new FightResultPanelSubArenaRole[3];

	private void Awake()
	{
		CreateUI();
		Utils.UIOnClick(base.gameObject, "BtnReplay", OnClickBtnReplay);
		Utils.UIOnClick(base.gameObject, "BtnExit", OnClickBtnExit);
	}

	private void OnEnable()
	{
		UpdateDisplayUI();
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath(ref m_labelName, base.transform, "PVPInfo/LabelName");
		Utils.AttachComponentByPath(ref m_labelName_1, base.transform, "PVPInfo/LabelName_1");
		Utils.AttachComponentByPath(ref m_labelForce, base.transform, "PVPInfo/LabelForce");
		Utils.AttachComponentByPath(ref m_labelForce_1, base.transform, "PVPInfo/LabelForce_1");
		Utils.AttachComponentByPath(ref m_labelNoRank, base.transform, "LabelNoRank");
		Utils.AttachComponentByPath(ref m_labelRankUp, base.transform, "LabelRankUp");
		Utils.AttachComponentByPath(ref m_labelRankUpNowRank, base.transform, "LabelRankUp/LabelNowRank");
		Utils.AttachComponentByPath(ref m_spriteRankUp, base.transform, "LabelRankUp/SpriteUp");
		Utils.AttachComponentByPath(ref m_labelRankUpNum, base.transform, "LabelRankUp/SpriteUp/LabelRankUpNum");
		Utils.AttachComponentByPath(ref m_labelRankDown, base.transform, "LabelRankDown");
		Utils.AttachComponentByPath(ref m_labelAttacker, base.transform, "LabelAttacker");
		Utils.AttachComponentByPath(ref m_labelDefender, base.transform, "LabelDefender");
		Utils.AttachComponentByPath(ref m_labelAward, base.transform, "LabelAward");
		// The award label starts invisible, and UpdateAwardScore makes it visible only when the
		// total is non-zero.
		m_labelAward.alpha = 0f;
		Utils.SetActiveSafety(m_labelNoRank, false);
		Utils.SetActiveSafety(m_labelRankUp, false);
		Utils.SetActiveSafety(m_labelRankDown, false);
		// Slot paths are numbered from 1, so index 0 maps to RoleAttack_1. Every slot starts
		// hidden, and UpdateRoles shows only the slots it fills.
		for (int i = 0; i < 3; i++)
		{
			string inPath = $"PVPRoles/RoleAttack_{i + 1}";
			m_arrayAtkRoles[i] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(base.transform, inPath);
			Utils.SetActiveSafety(m_arrayAtkRoles[i], false);
		}
		for (int j = 0; j < 3; j++)
		{
			string inPath2 = $"PVPRoles/RoleDefend_{j + 1}";
			m_arrayDefRoles[j] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(base.transform, inPath2);
			Utils.SetActiveSafety(m_arrayDefRoles[j], false);
		}
	}

	private void UpdateDisplayUI()
	{
		// Both checks must pass. While the panel is inactive, UpdateUI only stores the outcome,
		// and the actual draw happens in OnEnable.
		if (m_bInit && base.gameObject.activeInHierarchy)
		{
			m_labelName.text = CData.fight.GetAttackPlayerName();
			m_labelForce.text = CData.fight.GetAttackPlayerPower().ToString();
			m_labelName_1.text = CData.fight.GetDefendPlayerName();
			m_labelForce_1.text = CData.fight.GetDefendPlayerPower().ToString();
			if (m_bWin)
			{
				// The prefixes are NGUI inline color codes. The winning side gets the first color
				// and the losing side gets the second.
				m_labelAttacker.text = string.Concat("[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
				m_labelDefender.text = "[ff3131]" + CConfig.CString.GetStr("city_pub_flag_lost");
			}
			else
			{
				m_labelAttacker.text = "[ff3131]" + CConfig.CString.GetStr("city_pub_flag_lost");
				m_labelDefender.text = string.Concat("[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
			}
			UpdateRank();
			UpdateRoles();
			UpdateAwardScore();
		}
	}

	public void UpdateUI(bool bWin)
	{
		m_bWin = bWin;
		m_bInit = true;
		UpdateDisplayUI();
	}

	private void UpdateRank()
	{
		// Takes the pair's Key minus its Value. For example, Key 50 and Value 42 give 8, which
		// shows the rank-up label with 42 and 8. Equal values show the no-rank label, and a
		// negative difference shows Value on the rank-down label.
		int nRankUp = CData.arena.rankPair.Key - CData.arena.rankPair.Value;
		if (nRankUp == 0)
		{
			Utils.SetActiveSafety(m_labelNoRank, true);
		}
		else if (nRankUp > 0)
		{
			Utils.SetActiveSafety(m_labelRankUp, true);
			m_labelRankUpNowRank.text = CData.arena.rankPair.Value.ToString();
			m_labelRankUpNum.text = nRankUp.ToString();
			// Lays out the arrow sprite against the now-rank label in RIGHT mode with a 10 unit
			// gap, after the label's text has been set.
			Utils.AdjustTwoWidgets(m_labelRankUpNowRank, m_spriteRankUp, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT, 10f);
		}
		else
		{
			Utils.SetActiveSafety(m_labelRankDown, true);
			m_labelRankDown.text = CData.arena.rankPair.Value.ToString();
		}
	}

	private void UpdateRoles()
	{
		System.Collections.Generic.List<CFightRoleUnitData> selfRole = CData.fight.GetSelfRole();
		if (selfRole != null && selfRole.Count > 0)
		{
			for (int i = 0; i < selfRole.Count; i++)
			{
				CFightRoleUnitData atkRoleData = selfRole[i];
				// Summoned roles and attendants are skipped but still use up their index, so a
				// skipped entry leaves its slot hidden. A role with life 0 is drawn as lost.
				if (atkRoleData != null && i < m_arrayAtkRoles.Length && !(m_arrayAtkRoles[i] == null) && !atkRoleData.IsCallRole() && !atkRoleData.IsAttendant())
				{
					bool bLose = atkRoleData.life == 0;
					m_arrayAtkRoles[i].SetData(atkRoleData.roleTypeID, atkRoleData.level, atkRoleData.rank, bLose);
					Utils.SetActiveSafety(m_arrayAtkRoles[i], true);
				}
			}
			selfRole.Clear();
		}
		// The defending side follows the same rules, using the second row of slots.
		selfRole = CData.fight.GetArenaEnemyRole();
		if (selfRole != null && selfRole.Count > 0)
		{
			for (int j = 0; j < selfRole.Count; j++)
			{
				CFightRoleUnitData defRoleData = selfRole[j];
				if (defRoleData != null && j < m_arrayDefRoles.Length && !(m_arrayDefRoles[j] == null) && !defRoleData.IsCallRole() && !defRoleData.IsAttendant())
				{
					bool bDefLose = defRoleData.life == 0;
					m_arrayDefRoles[j].SetData(defRoleData.roleTypeID, defRoleData.level, defRoleData.rank, bDefLose);
					Utils.SetActiveSafety(m_arrayDefRoles[j], true);
				}
			}
			selfRole.Clear();
		}
	}

	private void UpdateAwardScore()
	{
		CAwardUnitConfig cAwardUnitConfig = null;
		CAwardUnitConfig cAwardUnitConfig2 = null;
		if (m_bWin)
		{
			// Win and loss read different award type IDs. The first config supplies the base score
			// from awardValue0, and the second supplies a bonus.
			cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID(10);
			cAwardUnitConfig2 = CConfig.Award.GetUniqueAwardByTypeID(12);
		}
		else
		{
			cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID(11);
			cAwardUnitConfig2 = CConfig.Award.GetUniqueAwardByTypeID(13);
		}
		int num = 0;
		if (cAwardUnitConfig != null)
		{
			num = cAwardUnitConfig.awardValue0;
		}
		// The bonus applies when either the VIP level reaches data0 or the player level reaches
		// data1. For example, a base of 20 plus a bonus of 5 shows 25, while a total of 0 hides
		// the label.
		if (cAwardUnitConfig2 != null && (CData.playerInfo.nVip >= cAwardUnitConfig2.data0 || CData.playerInfo.nLev >= cAwardUnitConfig2.data1))
		{
			num += cAwardUnitConfig2.awardValue0;
		}
		if (num != 0)
		{
			m_labelAward.alpha = 1f;
			m_labelAward.text = num.ToString();
		}
		else
		{
			m_labelAward.alpha = 0f;
		}
	}

	private void OnClickBtnReplay(GameObject go)
	{
		// Replay needs a recorded fight time. When it is 0, only a log line is written and no
		// panel opens.
		if (CData.arena.nFightTime > 0)
		{
			CUIPanelContral.ShowFightReportArenaPanel(CData.playerInfo.nAccountID, CData.arena.nFightTime);
		}
		else
		{
			Logger.Out("Error : arena fight time is 0 !");
		}
	}

	private void OnClickBtnExit(GameObject go)
	{
		// Exit only raises the return event; whatever leaving the panel involves is left to that
		// event's listeners.
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
	}
}
