/*
 * Switches the team boss screen between its no-team and team subpanels. When the UI loader reports
 * this panel, it queries the remaining fight times and the daily cooldown, then picks a subpanel
 * from the player's current team ID. Creating a team moves to the team view, and the player's own
 * leave moves back. The help and chat buttons open shared panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamBossPanel : MonoBehaviour
{
    private GameObject goMainPanel;

    private TeamBossNoTeam m_scriptTeamBossNoTeam;
    private TeamBossTeam m_scriptTeamBossTeam;

    void Awake()
    {
        goMainPanel = transform.FindChild("MainPanel").gameObject;

        m_scriptTeamBossNoTeam = goMainPanel.transform.FindChild("NoTeamPanel").GetComponent<TeamBossNoTeam>();
        m_scriptTeamBossTeam = goMainPanel.transform.FindChild("TeamPanel").GetComponent<TeamBossTeam>();

        ExButton btnHelp = goMainPanel.transform.FindChild("HelpBtn").GetComponent<ExButton>();
        btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));

        UIEventListener.Get(goMainPanel.transform.FindChild("ChatBtn").gameObject).onClick = OnClickChatBtn;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("DuplicateTeamCreateTeam", OnTeamBossCreateTeam);
        // Both this and the create handler are tied to the create event, so one create event runs
        // InitHaveTeam twice.
        EventDispatcher.GameWorld.Regist("DuplicateTeamCreateTeam", OnTeamBossJoinTeam);
        EventDispatcher.GameWorld.Regist("DuplicateTeamLeaveTeam", OnTeamBossLeaveTeam);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("DuplicateTeamCreateTeam", OnTeamBossCreateTeam);
        EventDispatcher.GameWorld.UnRegist("DuplicateTeamCreateTeam", OnTeamBossJoinTeam);
        EventDispatcher.GameWorld.UnRegist("DuplicateTeamLeaveTeam", OnTeamBossLeaveTeam);
	}

    object OnLoadUIComplete(params object[] objs)
    {
        // The loader event is raised for every panel; only this panel's ID gets past this check.
        int iUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIPanelID != CUIIDDefine.UI_TEAM_BOSS_PANEL_ID)
        {
            return null;
        }

        CData.duplicate.QueryDuplicateTeamLeftTimes(CData.playerInfo.nAccountID);

        List<int> listSysModelID = new List<int>();
        listSysModelID.Add((int)ESystemModelID.SYS_DAILY_TEAM_DUPLICATE);
        CData.playerInfo.QueryCDInfo(listSysModelID);

        int iTeamID = CData.duplicate.GetTeamBossMyTeamID();
        if (iTeamID == 0)
		{
			InitNoTeam();
		}
		else
		{
			// InitHaveTeam only sets the award, so the teammate slots are filled later by the team
			// view's own event handlers.
			CData.duplicate.QueryTeamBossTeamMemberInfo(iTeamID);
            CData.duplicate.QueryDuplicateTeamLeftTimes(CData.playerInfo.nAccountID);
			InitHaveTeam();
		}

        return null;
    }

    void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(3007);
    }

	object OnTeamBossCreateTeam(params object[] objs)
	{
		InitHaveTeam();

		return null;
	}

	object OnTeamBossJoinTeam(params object[] objs)
	{
        InitHaveTeam();

		return null;
	}

    void InitHaveTeam()
    {
        // Hides the other subpanel before activating this one, so only one is shown at a time.
        m_scriptTeamBossNoTeam.gameObject.SetActive(false);
        m_scriptTeamBossTeam.gameObject.SetActive(true);
        m_scriptTeamBossTeam.InitTeamBossTeam();
    }

    void InitNoTeam()
    {
        m_scriptTeamBossTeam.gameObject.SetActive(false);
        m_scriptTeamBossNoTeam.gameObject.SetActive(true);
        m_scriptTeamBossNoTeam.InitNoTeam();
    }

    object OnTeamBossLeaveTeam(params object[] objs)
    {
        // Leave events can name any member; the view changes only when the user leaving is this
        // player.
        long lUserID = EventDispatcher.GetParamValue<long>(Utils.NUMBER_ZERO, objs);
        if (CData.playerInfo.nAccountID == lUserID)
        {
            InitNoTeam();
        }

        return null;
    }

    void OnClickChatBtn(GameObject go)
    {
        CUIPanelContral.ShowChatPanel();
    }
}
