/*
 * Drives one teammate slot of a team-boss team view, switching between an occupied layout and an
 * empty "no team" layout. CreateUI runs once, either from Awake or lazily from InitTeamate, and
 * caches every child widget the other methods use. InitTeamate fills the slot from one teammate
 * record. ClearTeamate returns it to the empty state. The cached user ID decides which clicks do
 * anything: empty slots open the invite panel, and only the local player's own slot can change its
 * general or leave.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamBossTeamate:MonoBehaviour
{
	/// <summary>
	/// Exactly one of m_goHaveTeam and m_goNoTeam is active at a time; every method that changes
	/// the slot's state toggles both together.
	/// </summary>
	GameObject m_goHaveTeam;

	GameObject m_goNoTeam;

	GameObject m_goCaptain;

	UILabel m_labelName;

	GameObject m_goLeaveTeamBtn;

	GameObject m_goChangeGeneralBtn;

	List<UISprite> starList = new List<UISprite> ();

	/// <summary>
	/// Zero marks an empty slot; otherwise this holds the user shown in the slot.
	/// </summary>
	long m_lUserID;

	UIRoleIconObject m_roleIcon;

	UILabel m_labelGeneralName;

	UILabel m_labelBattle;

	/// <summary>
	/// Starts true and is cleared by CreateUI, so the widget lookup and click wiring happen only
	/// once even when InitTeamate runs before Awake.
	/// </summary>
	bool m_bCreateUI = true;

	void Awake ()
	{
		if (m_bCreateUI) {
			CreateUI ();
		}
	}

	void CreateUI ()
	{
		Transform tfHaveTeam = transform.FindChild ("HaveTeam");
		Transform tfNoTeam = transform.FindChild ("NoTeam");

		m_goHaveTeam = tfHaveTeam.gameObject;
		m_goNoTeam = tfNoTeam.gameObject;
		m_goCaptain = tfHaveTeam.FindChild ("TeamCaptainSprite").gameObject;
		m_labelName = tfHaveTeam.FindChild ("NameBGSprite/NameLabel").GetComponent<UILabel> ();
		m_goLeaveTeamBtn = tfHaveTeam.FindChild ("LeaveTeamBtn").gameObject;
		m_goChangeGeneralBtn = tfHaveTeam.FindChild ("ChangeGeneralBtn").gameObject;

		m_roleIcon = Utils.FindChildComponentByPath<UIRoleIconObject> (gameObject, "HaveTeam/GeneralBGSprite");
		m_labelGeneralName = transform.FindChild ("HaveTeam/GeneralName").GetComponent<UILabel> ();
		m_labelBattle = transform.FindChild ("HaveTeam/BattleBG/BattleLabel").GetComponent<UILabel> ();

		// Star1 to Star7 are collected in order, so list index i is star i+1; each starts
		// transparent until SetRoleStar runs.
		for (int i = 1; i <= 7; i++) {
			string strModelName = "HaveTeam/StarList/Star" + i;
			UISprite starTemp = transform.FindChild (strModelName).GetComponent<UISprite> ();
			starTemp.alpha	= 0f;
			starList.Add (starTemp);
		}

		UIEventListener.Get (m_goLeaveTeamBtn).onClick = OnClickLeaveTeam;
		UIEventListener.Get (m_goNoTeam).onClick = OnClickAddTeamate;
		Utils.UIOnClick (m_roleIcon.gameObject, OnClickChangeTeamBossGeneral);
		UIEventListener.Get (m_goChangeGeneralBtn).onClick = OnClickChangeTeamBossGeneral;

		// A freshly built slot is empty: user ID zero with the no-team layout shown.
		m_lUserID = 0;

		m_goHaveTeam.SetActive (false);
		m_goNoTeam.SetActive (true);

		m_bCreateUI = false;
	}

	void OnClickLeaveTeam (GameObject go)
	{
		// A team ID of zero means the player is in no team, so no leave request is sent.
		int nTeamID = CData.duplicate.GetTeamBossMyTeamID ();
		if (nTeamID != 0) {
			CData.duplicate.LeaveDuplicateTeamAsk (nTeamID);
		}
	}

	void OnClickAddTeamate (GameObject go)
	{
		// Only an empty slot opens the invite panel; clicking an occupied slot's no-team area does
		// nothing.
		if (m_lUserID == 0) {
			EventDispatcher.GameWorld.DispatchEvent ("TeamBossShowInvitePanel", m_lUserID);
		}
	}

	void OnClickChangeTeamBossGeneral (GameObject go)
	{
		// Only the local player's own slot may change its general; the selection panel is
		// pre-seeded with the general currently set for the team-boss lineup.
		if (m_lUserID == CData.playerInfo.nAccountID) {
			CGlobalData.roleBattleSelectPanelOpenModel = 3;
			List<long> listDefaultSelectRoles = new List<long> ();
			long lRoleID = CData.role.GetTeamBossEstablish ();//取出约战当前布阵
			listDefaultSelectRoles.Add (lRoleID);
			CGlobalData.roleBattleSelectPanelDefaultSelectRoles = listDefaultSelectRoles;
			CUIPanelContral.ShowBattleRoleSelectPanel ();
		}
	}

	/// <summary>
	/// Relies on CreateUI having already run, because the layout objects are cached only there.
	/// </summary>
	public void ClearTeamate ()
	{
		m_goHaveTeam.SetActive (false);
		m_goNoTeam.SetActive (true);

		m_lUserID = 0;
	}

	public void InitTeamate (CTeamBossTeamateSubUnitData dataSub)
	{
		// InitTeamate can be called before Awake, so the widgets are built here on demand.
		if (m_bCreateUI) {
			CreateUI ();
		}

		// A null record leaves the slot in whatever state it already had.
		if (dataSub == null) {
			return;
		}

		m_lUserID = dataSub.n64UserID;

		//如果初始化了队友信息，就显示出队友UI
		m_goNoTeam.SetActive (false);
		m_goHaveTeam.SetActive (true);

		long lTeamCaptainID = CData.duplicate.GetTeamBossTeamLeaderID ();
		if (lTeamCaptainID == dataSub.n64UserID) {
			m_goCaptain.SetActive (true);
		} else {
			m_goCaptain.SetActive (false);
		}
		m_labelName.text = dataSub.szUserName;
		CRoleTypeUnitConfig cgeneralType = CConfig.RoleType.GetRoleTypeByID (dataSub.nGeneralsTypeID);
		if (cgeneralType != null) {
			m_roleIcon.roleType = cgeneralType.nID;
			m_labelGeneralName.text = CStringUtils.GetRoleName (dataSub.nGeneralsTypeID, 2, dataSub.nGeneralsRank);
		}
		m_roleIcon.roleLevel = dataSub.nGeneralsLev;
		m_roleIcon.roleRank = dataSub.nGeneralsRank;
		m_labelBattle.text = dataSub.nBattleForce.ToString ();
		SetRoleStar (dataSub.nGeneralsStar);

		// The leave and change-general buttons appear only on the slot that belongs to the local
		// player.
		if (dataSub.n64UserID == CData.playerInfo.nAccountID) {
			m_goLeaveTeamBtn.SetActive (true);
			m_goChangeGeneralBtn.SetActive (true);
		} else {
			m_goLeaveTeamBtn.SetActive (false);
			m_goChangeGeneralBtn.SetActive (false);
		}
	}

	public long GetUserID ()
	{
		return m_lUserID;
	}

	void SetRoleStar (int nStar)
	{
		// Stars with an index below nStar become opaque and the rest transparent; for nStar = 3,
		// Star1 to Star3 show and Star4 to Star7 hide. Values of 7 or more show all seven, and
		// zero or negative values show none.
		for (int i = 0; i < starList.Count; i++) {
			if (starList [i] == null) {
				continue;
			}
			if (i < nStar) {
				starList [i].alpha = 1f;
			} else {
				starList [i].alpha = 0f;
			}
		}
	}
}
