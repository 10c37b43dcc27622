/*
 * Shows the rival's nine generals and total force next to the player's three teams, each with its
 * own force and a summed total. Awake caches nine hidden rival icon slots and, for each of three
 * own-team slots, the icon, its "txtFight" label and its drag component. It also wires the
 * change-team and start buttons and subscribes to "strLeagueInfoUpDate". Every OnEnable redraws
 * both sides from CData.martialArts, while an update event redraws only the player's teams and
 * only when the panel is active in the hierarchy. Start hands off to
 * CData.martialArts.StartBattle, and change opens the team panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MartialArtsRivalPanel : MonoBehaviour {

	/// <summary>
	/// Number of rival slots. The child names run from RoleFace_1 to RoleFace_9, while list indices
	/// run from 0 to 8.
	/// </summary>
	private const int MAX_GENERALS_COUNT = 9;

	private UILabel m_labelMyForce;
	private UILabel m_labelRivalForce;

	/// <summary>
	/// Index i holds the icon named RoleFace_(i+1), filled in that order by Awake.
	/// </summary>
	private List<UIRoleIconObject> m_lstRivalGenerals = new List<UIRoleIconObject>();

	private UIRoleIconObject m_roleFace_1 ;
	private UIRoleIconObject m_roleFace_2 ;
	private UIRoleIconObject m_roleFace_3 ;
	private UILabel m_labelTeamForce_1 ;
	private UILabel m_labelTeamForce_2 ;
	private UILabel m_labelTeamForce_3 ;

	/// <summary>
	/// Found on the same objects as m_roleFace_1..3, so each team slot has both an icon and a drag
	/// component.
	/// </summary>
	private MartialArtsTeamDrag m_TeamDrag_1;
	private MartialArtsTeamDrag m_TeamDrag_2;
	private MartialArtsTeamDrag m_TeamDrag_3;

	void Awake()
	{
		for(int i = 1; i <= MAX_GENERALS_COUNT; i++)
		{
			string name = "RivalList/RoleFace_" + i;
			UIRoleIconObject robject = transform.FindChild(name).GetComponent<UIRoleIconObject>();
			robject.gameObject.SetActive(false);
			m_lstRivalGenerals.Add(robject);
		}

		m_labelMyForce = transform.FindChild("MyForce").GetComponent<UILabel>();
		m_labelRivalForce = transform.FindChild("RivalForce").GetComponent<UILabel>();

		m_roleFace_1 = transform.FindChild("MyRoleList/RoleFace_1").GetComponent<UIRoleIconObject>();
		m_labelTeamForce_1= m_roleFace_1.transform.FindChild("txtFight").GetComponent<UILabel>();
		m_roleFace_2 = transform.FindChild("MyRoleList/RoleFace_2").GetComponent<UIRoleIconObject>();
		m_labelTeamForce_2= m_roleFace_2.transform.FindChild("txtFight").GetComponent<UILabel>();
		m_roleFace_3 = transform.FindChild("MyRoleList/RoleFace_3").GetComponent<UIRoleIconObject>();
		m_labelTeamForce_3= m_roleFace_3.transform.FindChild("txtFight").GetComponent<UILabel>();

		m_TeamDrag_1 = transform.FindChild("MyRoleList/RoleFace_1").GetComponent<MartialArtsTeamDrag>();
		m_TeamDrag_2 = transform.FindChild("MyRoleList/RoleFace_2").GetComponent<MartialArtsTeamDrag>();
		m_TeamDrag_3 = transform.FindChild("MyRoleList/RoleFace_3").GetComponent<MartialArtsTeamDrag>();

		ExButton btnChange = transform.FindChild("MyRoleList/btnChange").GetComponent<ExButton>();
		btnChange.onClick.Add(new EventDelegate(OnChangeTeam));

		ExButton btnstart = transform.FindChild("btnStart").GetComponent<ExButton>();
		btnstart.onClick.Add(new EventDelegate(OnBtnStart));

		EventDispatcher.GameWorld.Regist("strLeagueInfoUpDate", OnUpdateTeam);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("strLeagueInfoUpDate", OnUpdateTeam);
	}

	void OnEnable()
	{
		ShowRivalList ();
		ShowMyTeam ();
	}

	private object OnUpdateTeam(params object[] objs)
	{
		// Skipped while hidden, because OnEnable redraws everything when the panel is shown again.
		if(gameObject.activeInHierarchy)
			ShowMyTeam ();
		return null;
	}

	private void ShowRivalList()
	{
		// With fewer than nine entries nothing is changed, including the force label, so the slots
		// keep whatever state they already had.
		if(CData.martialArts.m_lstRivalGenerals.Count < MAX_GENERALS_COUNT)
			return ;
		
		for(int i = 0; i < MAX_GENERALS_COUNT; i++)
		{
			// A slot whose nRoleType is 0 is hidden. Any other slot gets its type and rank and is
			// shown.
			if( CData.martialArts.m_lstRivalGeneralsInfo[i].nRoleType != 0 )
			{
				m_lstRivalGenerals [i].roleType = CData.martialArts.m_lstRivalGeneralsInfo [i].nRoleType;
				m_lstRivalGenerals [i].roleRank = CData.martialArts.m_lstRivalGeneralsInfo [i].nRoleRank;
				m_lstRivalGenerals [i].gameObject.SetActive (true);
			}
			else
			{
				m_lstRivalGenerals [i].gameObject.SetActive (false);
			}
		}
		m_labelRivalForce.text = CData.martialArts.m_nRivalForce.ToString ();
	}

	private void ShowMyTeam()
	{
		// Each slot always uses the same argument (3, 4 or 5) for its role, drag and force
		// queries, which keeps those three tied to one team.
		m_roleFace_1.roleID = CData.martialArts.GetMaxForceRoleID (3);
		m_roleFace_2.roleID = CData.martialArts.GetMaxForceRoleID (4);
		m_roleFace_3.roleID = CData.martialArts.GetMaxForceRoleID (5);

		// The drag component gets the same role id and team argument as the icon, so the two stay
		// in step.
		m_TeamDrag_1.setRole(m_roleFace_1.roleID,3);
		m_TeamDrag_2.setRole(m_roleFace_2.roleID,4);
		m_TeamDrag_3.setRole(m_roleFace_3.roleID,5);

		int    nForce1 = CData.martialArts.GetForceByTeam (3);
		int    nForce2 = CData.martialArts.GetForceByTeam (4);
		int    nForce3 = CData.martialArts.GetForceByTeam (5);

		m_labelTeamForce_1.text = nForce1.ToString ();
		m_labelTeamForce_2.text = nForce2.ToString ();
		m_labelTeamForce_3.text = nForce3.ToString ();
		
		// 设置己方战力
		m_labelMyForce.text = ( nForce1 + nForce2 + nForce3 ).ToString ();
	}

	private void OnChangeTeam()
	{
		CUIPanelContral.ShowMartialArtsTeamPanel();
	}

	private void OnBtnStart()
	{
		CData.martialArts.StartBattle ();
	}
}
