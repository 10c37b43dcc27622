/*
 * Represents one selectable role in the team-selection list. Awake caches the icon, selection mark
 * and team label and sprite, hides the mark, and wires the click. It also subscribes to an
 * icon-load event whose name is built from the icon component's hash code, and OnDestroy rebuilds
 * the same name to unsubscribe. A click toggles membership: a selected role leaves its team, while
 * an unselected role is refused once nine are chosen or is otherwise marked, shown with a team and
 * announced through "strMartialArtsRoleSelect". SetSelect applies a selection state decided
 * elsewhere and looks up the team with GetTeamByRole.
 */
using UnityEngine;

public class MartialArtsRoleItem : MonoBehaviour {
	
	public bool m_isSelect = false;
	public long m_lRoleID = 0;
	
	private UIRoleIconObject m_roleIcon;
	private GameObject m_goMark;
	private UILabel m_labelTeam;
	private UISprite m_spriteTeam;
	
	// Use this for initialization
	void Awake () 
	{
		m_roleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
		m_goMark = transform.FindChild("selectMark").gameObject;
		m_labelTeam = transform.FindChild("team").GetComponent<UILabel>();
		m_spriteTeam = transform.FindChild("team/Sprite").GetComponent<UISprite>();
		
		m_goMark.SetActive(false);
		m_isSelect = false;
		
		ExButton btn = transform.GetComponent<ExButton>();
		btn.onClick.Add(new EventDelegate(OnClickSelf));
		
		
		// The event name depends on this icon instance's hash code, and OnDestroy must format the
		// identical string to unregister.
		string eventStr = Utils.FormatString("str_ui_role_icon_load_complete_event", m_roleIcon.GetHashCode());
		EventDispatcher.GameWorld.Regist(eventStr, OnEventLoadUIRoleIconComplete);
	
	}
	
	void OnDestroy()
	{
		string eventStr = Utils.FormatString("str_ui_role_icon_load_complete_event", m_roleIcon.GetHashCode());
		EventDispatcher.GameWorld.UnRegist(eventStr, OnEventLoadUIRoleIconComplete);
	}
	
	private object OnEventLoadUIRoleIconComplete(params object[] objs)
	{
		// Each icon completion is forwarded as a single "strLeagueTeamRoleIcon" event with no
		// arguments.
		EventDispatcher.GameWorld.DispatchEvent("strLeagueTeamRoleIcon");
		return null;
	}
	
	public void SetIcon(CRoleUnitData roleData)
	{
		// Null data leaves the stored id and the icon unchanged.
		if (roleData == null) {
			return;
		}
		m_lRoleID = roleData.nID;
		m_roleIcon.roleID = m_lRoleID;
	}
	
	public void SetSelect(bool isSelect)
	{
		m_isSelect = isSelect;
		m_goMark.SetActive(m_isSelect);
		
		// 显示位置
		if(m_isSelect)
		{
			m_labelTeam.gameObject.SetActive(true);
			int nTeam = CData.martialArts.GetTeamByRole(m_lRoleID,-1);
			// The team number selects the sprite, so team 2 gives "team2".
			m_spriteTeam.spriteName = "team" + nTeam.ToString();
		}
		else
		{
			m_labelTeam.gameObject.SetActive(false);
		}
	}
	
	private void OnClickSelf()
	{
		if (m_isSelect) 
		{
			// Local state is cleared after LeaveTeam. No event is dispatched on deselect.
			CData.martialArts.LeaveTeam(m_lRoleID);
			
			m_isSelect = false;
			m_goMark.SetActive(false);
			m_labelTeam.gameObject.SetActive(false);
		} 
		else
		{	
			// Nine is the cap: the tip is shown and the item stays unselected.
			if( CData.martialArts.GetCurRoleCount() >= 9 )
			{
				CUIPanelContral.ShowTipByKey("league_team_role_over");
				return;
			}
			
			m_isSelect = true;
			m_goMark.SetActive(true);
			m_labelTeam.gameObject.SetActive(true);

			// The sprite is set before "strMartialArtsRoleSelect" is dispatched with this role id.
			int nTeam = CData.martialArts.GetHaveEmptyTeam();
			m_spriteTeam.spriteName = "team" + nTeam.ToString();
			
			EventDispatcher.GameWorld.DispatchEvent("strMartialArtsRoleSelect",m_lRoleID);
		}
	}
}
